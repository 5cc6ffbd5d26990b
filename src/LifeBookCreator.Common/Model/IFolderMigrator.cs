using System.ComponentModel;

namespace LifeBookCreator.Common.Model
{
    /// <summary>
    /// Moves the projects of the old projects folder into the current one.
    /// </summary>
    public interface IFolderMigrator : INotifyPropertyChanged
    {
        bool MigrationCompleted { get; }

        void StartMigrate();
    }
}
