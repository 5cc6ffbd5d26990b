namespace LifeBookCreator.Common.Logging
{
    /// <summary>
    /// Writes error messages to the program's log.
    /// </summary>
    public interface ILogger
    {
        void Error(string message);
    }
}
