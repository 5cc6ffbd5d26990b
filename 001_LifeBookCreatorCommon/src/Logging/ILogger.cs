namespace LifeBookCreator.Common.Logging
{
    /// <summary>
    /// Writes messages to the program's log at four levels.
    /// </summary>
    public interface ILogger
    {
        void Debug(string message);

        void Error(string message);

        void Info(string message);

        void Warn(string message);
    }
}
