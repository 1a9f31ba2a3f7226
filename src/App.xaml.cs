using System.Windows;

namespace Visu1
{
    public partial class App : Application
    {
        /*
         * Programmstart: Fenster mit der MainPage öffnen.
         * Der Anlagentimer startet, sobald die Seite geladen ist (siehe MainPage.LayoutRoot_Loaded).
         */
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            Window fenster = new Window();
            fenster.Title = "Visu1";
            fenster.Content = new MainPage();
            fenster.SizeToContent = SizeToContent.WidthAndHeight;
            MainWindow = fenster;
            fenster.Show();
        }
    }
}
