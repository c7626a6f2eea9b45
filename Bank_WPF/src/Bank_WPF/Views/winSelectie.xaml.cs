using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Bank_Common;
using Bank_DAL;

namespace Bank_WPF.Views
{
    /// <summary>
    /// De keuze van de database (een van de verbindingen in de instellingen van Bank_DAL), gevolgd
    /// door het aanmelden; pas na een geslaagde aanmelding opent het hoofdvenster.
    /// </summary>
    public partial class winSelectie : Window
    {
        public winSelectie()
        {
            InitializeComponent();
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            string instelling = (string)((ComboBoxItem)cboDatabase.SelectedItem).Content;
            string vorigeVerbinding = DAC.MyConnectionString;
            bool vorigeAanmelding = CurrentUser.IsAuthenticated;
            DAC.MyConnectionString = (string)Settings.Default[instelling];
            CurrentUser.IsAuthenticated = false;

            new winLogin { Owner = this }.ShowDialog();
            if (!CurrentUser.IsAuthenticated)
            {
                // A cancelled or failed log-in leaves the previous connection in place.
                DAC.MyConnectionString = vorigeVerbinding;
                CurrentUser.IsAuthenticated = vorigeAanmelding;
                return;
            }

            // A new main window shows the chosen database's data. The old one closes first: the view
            // models look the main window up as the only one.
            Application.Current.Windows.OfType<MainWindow>().SingleOrDefault()?.Close();
            var hoofdvenster = new MainWindow();
            Application.Current.MainWindow = hoofdvenster;
            hoofdvenster.Show();
            Close();
        }

        private void btnAnnuleren_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
