/*
 * Configures the Unity container and Prism module catalog for the application, then builds, shows
 * and fills the main window. The base bootstrapper calls these overrides in its run sequence.
 * Container registrations come first so the shell and modules can resolve shared services. The
 * shell window is then created and shown, and once modules are loaded the notification centre is
 * navigated into its region.
 */
using System;
using System.Windows;
using LifeBookCreator.Common.Media;
using LifeBookCreator.Common.Media.Audio;
using LifeBookCreator.Common.Media.Services;
using LifeBookCreator.Common.Model;
using LifeBookCreator.Common.Notifications;
using LifeBookCreator.Infrastructure;
using LifeBookCreator.Modules.CreatorView;
using LifeBookCreator.Modules.LifeBookPreView;
using LifeBookCreator.Modules.LifeBooksOverView;
using LifeBookCreator.Modules.SelectionOverView;
using LifeBookCreator.Start.Shell.Views;
using Prism.Modularity;
using Prism.Regions;
using Prism.Unity;
using Unity;
using Unity.Lifetime;

namespace LifeBookCreator.Start
{
    public class Bootstrapper : UnityBootstrapper
    {
        protected override void ConfigureContainer()
        {
            base.ConfigureContainer();

            // ContainerControlledLifetimeManager keeps one instance per container, so every
            // consumer of INotificationCenter shares the same NotificationCenterViewModel; the
            // same holds for the data, folder, volume and media services below.
            Container.RegisterType(typeof(INotificationCenter), typeof(NotificationCenterViewModel),
                new ContainerControlledLifetimeManager());

            // This navigation name must match the relative Uri requested in InitializeModules, or
            // that navigation finds no view.
            Container.RegisterTypeForNavigation<NotificationCenterView>("NotificationCenterView");

            Container.RegisterType(typeof(ILifeBookCreatorDataService), typeof(LifeBookCreatorDataService),
                new ContainerControlledLifetimeManager());

            Container.RegisterType(typeof(IFolderMigrator), typeof(FolderMigrator), new ContainerControlledLifetimeManager());

            Container.RegisterType(typeof (ISystemVolume), typeof (SystemVolume), new ContainerControlledLifetimeManager());

            Container.RegisterType(typeof (IMediaObjectFactory), typeof (MediaObjectFactory),
                new ContainerControlledLifetimeManager());

            Container.RegisterType(typeof(IMediaService), typeof(MediaService),
                new ContainerControlledLifetimeManager());

            Container.RegisterType(typeof (IMediaPlayer), typeof (LifeBookCreator.Common.Media.MediaPlayer),
                new ContainerControlledLifetimeManager());
        }

        protected override void ConfigureModuleCatalog()
        {
            base.ConfigureModuleCatalog();

            ModuleCatalog.AddModule(CreateModuleInfo(typeof(SelectionViewModule)));
            ModuleCatalog.AddModule(CreateModuleInfo(typeof(CreatorViewModule)));
            ModuleCatalog.AddModule(CreateModuleInfo(typeof(LifeBookPreViewModule)));
            ModuleCatalog.AddModule(CreateModuleInfo(typeof(LifeBooksOverViewModule)));
        }


        /// <summary>
        /// Resolving through the container builds ShellViewModel, and the IRegionManager it needs,
        /// for the window's constructor.
        /// </summary>
        protected override DependencyObject CreateShell()
        {
            return Container.Resolve<ShellView>();
        }

        /// <summary>
        /// After the modules, the notification centre is navigated into its own region of the shell.
        /// </summary>
        protected override void InitializeModules()
        {
            base.InitializeModules();

            Container.Resolve<IRegionManager>().RequestNavigate(LifeBookCreatorRegionName.NotificationRegion.ToString(), new Uri("NotificationCenterView", UriKind.Relative));
        }

        protected override void InitializeShell()
        {
            // The shell is cast to Window, so CreateShell must keep returning a Window; a
            // SecurityException while setting or showing it shuts the application down.
            try
            {
                Application.Current.MainWindow = (Window) Shell;
                Application.Current.MainWindow.Show();
            }
            catch (System.Security.SecurityException)
            {
                Application.Current.Shutdown();
            }
        }

        private static ModuleInfo CreateModuleInfo(Type type)
        {
            // For example, SelectionViewModule gives ModuleName "SelectionViewModule", while the
            // assembly-qualified ModuleType lets the catalog locate the class in its assembly.
            return new ModuleInfo
                   {
                       ModuleName = type.Name,
                       ModuleType = type.AssemblyQualifiedName
                   };
        }
    }
}
