/*
 * Shows a percentage in a progress bar and a text label; UpdateProgress goes through
 * Dispatcher.Invoke, so any thread can call it.
 */
using System.Windows;

namespace BankVerrichtingen
{
    /// <summary>
    /// Interaction logic for DownloadProgressWindow.xaml
    /// </summary>
    public partial class DownloadProgressWindow : Window
    {
        public DownloadProgressWindow()
        {
            InitializeComponent();
        }

        public void UpdateProgress(int value)
        {
            Dispatcher.Invoke(() =>
            {
                ProgressBar.Value = value;
                PercentageText.Text = $"{value}%";
            });
        }
    }
}
