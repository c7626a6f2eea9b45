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
            DAC.MyConnectionString = (string)Settings.Default[instelling];
            CurrentUser.IsAuthenticated = false;

            new winLogin { Owner = this }.ShowDialog();
            if (!CurrentUser.IsAuthenticated)
                return;

            var hoofdvenster = Application.Current.Windows.OfType<MainWindow>().SingleOrDefault() ?? new MainWindow();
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
