namespace LifeBookCreator.Common.Notifications
{
    /// <summary>
    /// How important a notification is; the notification centre shows the highest first.
    /// </summary>
    public enum Category
    {
        Info,
        Error,
    }
}
