using System.Windows;

namespace LifeBookCreator.Start
{
    /// <summary>
    /// The program: it configures the log from the application's configuration and runs the bootstrapper, which
    /// makes the container, the shell window and the modules.
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            log4net.Config.XmlConfigurator.Configure();
            new Bootstrapper().Run();
        }
    }
}
