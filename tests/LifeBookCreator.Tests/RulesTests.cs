/*
 * Checks rules of the common code: migrating projects from the old folder, the order of the
 * notification centre, notification lifetimes, moving pages, the media object factory and the log
 * appender's header. Each test builds its objects directly and needs no container; the migration
 * and log tests work on real files under a TempHome.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using LifeBookCreator.Common.Logging;
using LifeBookCreator.Common.Media;
using LifeBookCreator.Common.Media.MediaObjects;
using LifeBookCreator.Common.Media.Services;
using LifeBookCreator.Common.Model;
using LifeBookCreator.Common.Notifications;
using LifeBookCreator.Common.Popup;
using log4net.Core;
using log4net.Layout;
using Xunit;

namespace LifeBookCreator.Tests
{
    public class RulesTests
    {
        [Fact]
        public async Task MigrationMovesOldProjectsUnderFreeNamesAndRemovesTheOldFolder()
        {
            using var home = new TempHome();
            var dataService = new LifeBookCreatorDataService(new MediaService(new MediaObjectFactory()));
            var projects = dataService.GetLifeBooksProjectsPath();
            // Taken exists in both the old and the new projects folder, while Free exists only in
            // the old one, so the test covers a clash and a plain move.
            home.File("LifeBookProjects/Taken/Taken.book");
            home.File("LifeBookProjects/Free/Free.book");
            home.File(Path.Combine(projects, "Taken", "Existing.book"));
            var migrator = new FolderMigrator(dataService);
            var completed = new TaskCompletionSource<bool>();
            // TrySetResult keeps only its first result, so the test passes only if the first
            // property change raised is MigrationCompleted.
            migrator.PropertyChanged += (sender, e) => completed.TrySetResult(e.PropertyName == nameof(FolderMigrator.MigrationCompleted));

            migrator.StartMigrate();

            Assert.True(await completed.Task.WaitAsync(TimeSpan.FromSeconds(10)));
            Assert.True(migrator.MigrationCompleted);
            // The clashing project moves to Taken_1 and the project already present keeps its own
            // files.
            Assert.True(File.Exists(Path.Combine(projects, "Taken_1", "Taken.book")));
            Assert.True(File.Exists(Path.Combine(projects, "Taken", "Existing.book")));
            Assert.True(File.Exists(Path.Combine(projects, "Free", "Free.book")));
            Assert.False(Directory.Exists(Path.Combine(home.Path, "LifeBookProjects")));
        }

        [Fact]
        public void TheCentreShowsTheHighestCategoryAndConfirmingShowsTheNext()
        {
            var centre = new NotificationCenterViewModel();
            // The info notification is added first, but the error is shown, so the centre shows
            // the higher category rather than the older one.
            var info = new Notification("info", Category.Info, "i", 60000);
            var error = new Notification("error", Category.Error, "e");
            centre.Notifications.Add(info);
            centre.Notifications.Add(error);
            Assert.Same(error, centre.ShownNotification);

            // Confirming the shown error removes it and brings up the info notification.
            centre.ConfirmNotificationCommand.Execute(error);
            Assert.Same(info, centre.ShownNotification);

            // Deleting by its first constructor argument removes the last notification and leaves
            // nothing shown.
            centre.DeleteNotification("info");
            Assert.Null(centre.ShownNotification);
        }

        [Fact]
        public async Task OnlyAnInfoNotificationEndsAfterItsTime()
        {
            var ended = new TaskCompletionSource<bool>();
            var errorEnded = false;
            // Both notifications get the same lifetime of 1000, yet only the info one is expected
            // to raise LifetimeEnded.
            new Notification("info", Category.Info, "i", 1000).LifetimeEnded += (sender, e) => ended.TrySetResult(true);
            new Notification("error", Category.Error, "e", 1000).LifetimeEnded += (sender, e) => errorEnded = true;

            Assert.True(await ended.Task.WaitAsync(TimeSpan.FromSeconds(10)));
            // Waits a little longer after the info notification ends, so an error notification
            // that ended too would have set the flag by then.
            await Task.Delay(200);
            Assert.False(errorEnded);
        }

        [Fact]
        public void MovingPagesRenumbersThemWithinTheEnds()
        {
            var pages = new ObservableCollection<LifeBookPage>(Enumerable.Range(1, 3).Select(i => new LifeBookPage { Id = i.ToString(), PageTitle = "p" + i }));
            var model = new PagePositionWindowViewModel(pages, pages[1]);
            ICommand up = model.MovePageUp;
            ICommand down = model.MovePageDown;

            // pages[1] is p2, so moving it up gives p2, p1, p3, and the Ids are numbered again 1,
            // 2, 3 by position.
            up.Execute(null);

            Assert.Equal(new[] { "p2", "p1", "p3" }, pages.Select(page => page.PageTitle));
            Assert.Equal(new[] { "1", "2", "3" }, pages.Select(page => page.Id));
            Assert.False(up.CanExecute(null));
            // From the top, two moves down give p1, p3, p2 and leave p2 last, where moving down
            // can no longer run.
            down.Execute(null);
            down.Execute(null);
            Assert.Equal(new[] { "p1", "p3", "p2" }, pages.Select(page => page.PageTitle));
            Assert.False(down.CanExecute(null));
        }

        [Fact]
        public void TheFactoryMakesEachTypesClassAndRefusesRadio()
        {
            var factory = new MediaObjectFactory();

            Assert.IsType<Music>(factory.CreateMediaObject(MediaType.Music, "a.mp3"));
            Assert.IsType<Picture>(factory.CreateMediaObject(MediaType.Picture, "a.jpg"));
            Assert.IsType<Video>(factory.CreateMediaObject(MediaType.Video, "a.mp4"));
            // Radio has no media class, so the factory throws for it.
            Assert.Throws<NotImplementedException>(() => factory.CreateMediaObject(MediaType.Radio, "stream"));
        }

        [Fact]
        public void AReopenedLogFileGetsNoSecondHeader()
        {
            using var home = new TempHome();
            var file = Path.Combine(home.Path, "log.txt");
            // Two appenders in turn append to the same file, each with a layout header, as two
            // runs of the program would.
            for (var run = 0; run < 2; run++)
            {
                var appender = new HeaderOnceAppender
                {
                    File = file,
                    AppendToFile = true,
                    Layout = new PatternLayout("%message%newline") { Header = "HEADER" + Environment.NewLine },
                };
                appender.ActivateOptions();
                appender.DoAppend(new LoggingEvent(new LoggingEventData { Message = "run" + run, Level = Level.Info, TimeStampUtc = DateTime.UtcNow }));
                appender.Close();
            }

            var lines = File.ReadAllLines(file);
            // The second run finds the file already written and adds no header, so the file holds
            // one header and then both messages.
            Assert.Equal(new[] { "HEADER", "run0", "run1" }, lines);
        }
    }
}
