/*
 * Drives LifeBooksViewModel through navigation to check the messages it shows. An empty projects
 * folder gives the no-books message; a folder holding an unreadable book is still listed, and
 * opening it gives the open-failed message.
 */
using System.IO;
using System.Windows.Input;
using LifeBookCreator.Common.Media.Services;
using LifeBookCreator.Common.Model;
using LifeBookCreator.Common.Properties;
using LifeBookCreator.Modules.LifeBooksOverView.ViewModels;
using Prism.Regions;
using Xunit;

namespace LifeBookCreator.Tests
{
    public class LifeBooksOverviewTests
    {
        [Fact]
        public void AnEmptyProjectsFolderAndABrokenBookEachGiveTheirMessage()
        {
            using var home = new TempHome();
            var dataService = new LifeBookCreatorDataService(new MediaService(new MediaObjectFactory()));
            // Built with null as its first argument, so the test uses only the data service.
            var model = new LifeBooksViewModel(null, dataService);

            model.OnNavigatedTo(new NavigationContext(null));
            Assert.Equal(Strings.NoLifeBooks, model.ErrorMessage);

            // Writes plain text where a book file is expected, so the folder counts as a project
            // although the book cannot be read.
            home.File(Path.Combine(dataService.GetLifeBooksProjectsPath(), "Broken", "Broken.book"), "not a book");
            model.OnNavigatedTo(new NavigationContext(null));
            // Once a project is listed, the earlier no-books message is cleared.
            Assert.Null(model.ErrorMessage);

            ((ICommand)model.OpenLifeBookCommand).Execute(Assert.Single(model.LifeBookFolders));
            // Opening the single listed folder fails to read its book and sets the open-failed
            // message.
            Assert.Equal(Strings.OpenFailed, model.ErrorMessage);
        }
    }
}
