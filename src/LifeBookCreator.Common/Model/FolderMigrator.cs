/*
 * Moves each top-level project folder out of a "LifeBookProjects" folder in the user profile into
 * the path the data service reports, and deletes the old folder if it ends up empty. When a folder
 * name is already taken in the target, FindFreeName picks a free name with a "_N" suffix. The
 * moves run on a background task. MigrationCompleted is set at the end of StartMigrate, even when
 * no old folder exists. StartMigrate is async void, so callers cannot await it and must watch
 * MigrationCompleted to learn when it is done.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Prism.Mvvm;
using System.IO;

namespace LifeBookCreator.Common.Model
{
    public class FolderMigrator : BindableBase, IFolderMigrator
    {
        /// <summary>
        /// Supplies the target root; it is queried again for every subfolder rather than cached.
        /// </summary>
        private readonly ILifeBookCreatorDataService dataService;

        bool migrationCompleted;
        public bool MigrationCompleted
        {
            get { return migrationCompleted; }
            private set { SetProperty(ref migrationCompleted, value); }
        }

        private string OldLifeBooksProjectsPath
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "LifeBookProjects"); }
        }
        public FolderMigrator(ILifeBookCreatorDataService dataService)
        {
            this.dataService = dataService;
        }
        public async void StartMigrate()
        {
            var directory = new DirectoryInfo(OldLifeBooksProjectsPath);

            if (directory.Exists)
            {
                // Neues Verzeichnis anlegen, falls es nicht existiert
                Directory.CreateDirectory(dataService.GetLifeBooksProjectsPath());

               // The moves run off the calling thread; the emptiness check below runs only after
               // every move has been attempted.
               await Task.Factory.StartNew(() =>
               {
                   foreach (var subDir in directory.EnumerateDirectories("*", SearchOption.TopDirectoryOnly))
                   {
                       string folderPath = FindFreeName(subDir.Name, dataService.GetLifeBooksProjectsPath());

                       // Eigentliche Migration; Löschen des Source-Verzeichnises wird von MoveTo automatisch erledigt
                       // Sollte ein Fehler auftreten, wird das Verzeichnis nicht erstellt
                       try { subDir.MoveTo(folderPath); }
                       catch (Exception) { }
                   }
               });
                // Verzeichnis löschen, falls keine weiteren Unterordner oder Dateien vorhanden sind
                if (!directory.EnumerateDirectories().Any() && !directory.EnumerateFiles().Any())
                {
                    directory.Delete();
                }
            }

            MigrationCompleted = true;
        }

        /// <summary>
        /// Returns the first free path: if "Book" and "Book_1" exist, it checks "Book_2" and
        /// returns it when that is free.
        /// </summary>
        private static string FindFreeName(string sourceName, string targetDirFullName)
        {
            string targetPath = Path.Combine(targetDirFullName, sourceName);
            if (!Directory.Exists(targetPath))
                return targetPath;

            // Numbering starts at 1, so the first alternative tried is name_1, never name_0.
            int counter = 1;
            while (Directory.Exists(targetPath + "_" + counter))
                counter++;

            return targetPath + "_" + counter;
        }
    }
}
