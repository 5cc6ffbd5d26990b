/*
 * Decides whether the main window may close. When the active content view is the creator view or
 * the life book detail view, closing is held back until that view's model has been asked to save.
 * The application then exits through its exit command only if leaving is allowed. Any other view,
 * or no active view, lets the window close normally.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows;
using LifeBookCreator.Common.Commands;
using LifeBookCreator.Common.Properties;
using LifeBookCreator.Infrastructure;
using LifeBookCreator.Modules.CreatorView.Views;
using LifeBookCreator.Modules.CreatorView.ViewModels;
using LifeBookCreator.Modules.LifeBookPreView.Views;
using LifeBookCreator.Modules.LifeBookPreView.ViewModels;
using LifeBookCreator.Start.Properties;
using Prism.Regions;

namespace LifeBookCreator.Start.Shell.ViewModels
{
    public class ShellViewModel
    {
        private readonly IRegionManager regionManager;

        public ShellViewModel(IRegionManager regionManager)
        {
            this.regionManager = regionManager;
        }

        public Bitmap Icon
        {
            get { return Images.LifeBookCreatorIcon; }
        }

        public string Title
        {
            get { return Strings.LifebookCreator; }
        }

        internal async void OnWindowClosingAsync(object sender, CancelEventArgs e)
        {
            var view = regionManager.Regions[LifeBookCreatorRegionName.ContentRegion.ToString()].ActiveViews.FirstOrDefault();

            if (view is CreatorOverView)
            {
                // Cancel must be set before the first await, because the window reads it as soon
                // as this async void handler returns there; exit is therefore requested separately
                // afterwards.
                e.Cancel = true;

                var leavingAllowed =
                    await ((view as CreatorOverView).DataContext as CreatorOverViewModel).SaveBeforeLeaveRequestAsync();

                if (leavingAllowed)
                    await Application.Current.Dispatcher.BeginInvoke(new Action(() => { ApplicationCommands.ApplicationExitCommand.Execute(); }));
            }
            else if (view is LifeBookDetailView)
            {
                e.Cancel = true;

                var leavingAllowed =
                    await ((view as LifeBookDetailView).DataContext as LifeBookDetailViewModel).SaveBeforeLeaveRequestAsync();

                if (leavingAllowed)
                    await Application.Current.Dispatcher.BeginInvoke(new Action(() => { ApplicationCommands.ApplicationExitCommand.Execute(); }));
            }
        }
    }
}
