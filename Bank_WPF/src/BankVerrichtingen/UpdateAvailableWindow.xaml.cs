/*
 * Dialog that shows an UpdateInfo and offers to download its installer; on success ShowDialog
 * returns true and InstallerPath is set. For a required update the Later button is hidden, so
 * downloading is the only way forward.
 */
using System.Windows;
using Bank_WPF.Services;

using BankVerrichtingen.Services;


namespace BankVerrichtingen
{
    public partial class UpdateAvailableWindow : Window
    {
        private readonly UpdateInfo _updateInfo;

        /// <summary>
        /// Stays null unless the download finished, so read it only after a true dialog result.
        /// </summary>
        public string InstallerPath { get; private set; }

        public UpdateAvailableWindow(UpdateInfo updateInfo)
        {
            InitializeComponent();

            _updateInfo = updateInfo;

            TitleText.Text = _updateInfo.IsRequired
                ? "Verplichte update beschikbaar"
                : "Nieuwe versie beschikbaar";

            InfoText.Text =
                $"Geïnstalleerde versie: {_updateInfo.CurrentVersion}\n" +
                $"Nieuwste versie: {_updateInfo.OnlineVersion}\n\n" +
                _updateInfo.Message;

            if (_updateInfo.IsRequired)
            {
                LaterButton.Visibility = Visibility.Collapsed;
            }
        }

        private async void Download_Click(object sender, RoutedEventArgs e)
        {
            // Both buttons are turned off first, so the download cannot start twice and the dialog
            // cannot be dismissed partway through.
            DownloadButton.IsEnabled = false;
            LaterButton.IsEnabled = false;

            ProgressPanel.Visibility = Visibility.Visible;

            InstallerPath = await DownloadService.DownloadInstallerWithProgressAsync(
                _updateInfo.DownloadUrl,
                UpdateProgress);

            // DialogResult can only be set on a window opened with ShowDialog; setting it makes
            // ShowDialog return true.
            DialogResult = true;
            Close();
        }


        /// <summary>
        /// DownloadService calls this after each chunk; Dispatcher.Invoke runs the control updates
        /// on the UI thread, whichever thread reports.
        /// </summary>
        private void UpdateProgress(int value)
        {
            Dispatcher.Invoke(() =>
            {
                DownloadProgressBar.Value = value;
                ProgressText.Text = $"{value}%";
            });
        }

        /// <summary>
        /// Closing without setting DialogResult makes ShowDialog return false and leaves
        /// InstallerPath null.
        /// </summary>
        private void Later_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
