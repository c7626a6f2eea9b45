/*
 * Offers to run a downloaded installer. Install starts it through the shell and shuts the
 * application down; Close only dismisses the window.
 */
using System.Diagnostics;
using System.Windows;

namespace BankVerrichtingen
{
    /// <summary>
    /// Interaction logic for UpdateReadyWindow.xaml
    /// </summary>
    public partial class UpdateReadyWindow : Window
    {
        private readonly string _installerPath;

        public UpdateReadyWindow(string installerPath)
        {
            InitializeComponent();
            _installerPath = installerPath;
        }

        private void Install_Click(object sender, RoutedEventArgs e)
        {
            // UseShellExecute lets the operating system launch the file from its path, and the
            // application then exits at once.
            Process.Start(new ProcessStartInfo
            {
                FileName = _installerPath,
                UseShellExecute = true
            });

            Application.Current.Shutdown();
        }
        private void Close_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
