namespace LifeBookCreator.Common.Notifications
{
    /// <summary>
    /// Shows notifications to the user.
    /// </summary>
    public interface INotificationCenter
    {
        void DeleteNotification(string id);

        void Notify(string id, Category category, string message);
    }
}
