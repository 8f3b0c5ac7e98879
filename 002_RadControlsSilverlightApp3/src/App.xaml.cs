/*
 * Startup is hooked before InitializeComponent loads the XAML, and on startup a new MainPage
 * becomes the root visual.
 */
namespace RadControlsSilverlightApp3
{
    using System.Windows;

    public partial class App : Application
    {
        public App()
        {
            this.Startup += this.Application_Startup;

            this.InitializeComponent();
        }

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            this.RootVisual = new MainPage();
        }
    }
}
