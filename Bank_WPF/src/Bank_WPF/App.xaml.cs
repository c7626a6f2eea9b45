using System.Globalization;
using System.Windows;
using System.Windows.Markup;
using Bank_WPF.Services;
using BankVerrichtingen;

namespace Bank_WPF
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        static App()
        {
            // Overriding the metadata in the static constructor runs before any element is
            // created. Bindings then format dates and numbers with the user's culture, not the
            // en-US default.
            FrameworkElement.LanguageProperty.OverrideMetadata(
                typeof(FrameworkElement),
                new FrameworkPropertyMetadata(
                    XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.IetfLanguageTag)));
            // A TextBox bound with UpdateSourceTrigger=PropertyChanged keeps what was typed ("12,"),
            // so an amount with cents can be typed.
            FrameworkCompatibilityPreferences.KeepTextBoxDisplaySynchronizedWithTextProperty = false;
        }

        /// <summary>
        /// At start-up the install info is kept up to date and the update server is asked for a newer
        /// version; the database choice (StartupUri) opens meanwhile.
        /// </summary>
        protected override async void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            UpdateInfoService.EnsureInstallInfo();
            var info = await UpdateService.GetUpdateInfoAsync();
            if (info == null || !info.IsUpdateAvailable)
                return;
            var beschikbaar = new UpdateAvailableWindow(info);
            if (beschikbaar.ShowDialog() == true)
                new UpdateReadyWindow(beschikbaar.InstallerPath).ShowDialog();
        }
    }
}
