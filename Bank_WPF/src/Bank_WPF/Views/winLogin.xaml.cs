/*
 * Handles the single login button. It builds a clsSecurityM from the entered fields, validates it,
 * optionally changes the password, and on success closes the dialog with DialogResult true. Every
 * failure shows a warning and leaves the window open.
 */
using System.Windows;
using Bank_Common;
using Bank_Models;

namespace Bank_WPF.Views
{
    /// <summary>
    /// Het aanmeldvenster. Met het login-veld verborgen meldt het de administrator aan op zijn
    /// wachtwoord alleen. Anders gelden de regels van clsInlogM (login) en clsSecurityM
    /// (wachtwoorden), en wordt met "Wachtwoord aanpassen" eerst het wachtwoord gewijzigd.
    /// </summary>
    public partial class winLogin : Window
    {
        private readonly clsSecurityDataService MijnService = new clsSecurityDataService();

        public winLogin()
        {
            InitializeComponent();
        }

        private void btnInloggen_Click(object sender, RoutedEventArgs e)
        {
            var gebruiker = new clsSecurityM { Login = txtLogin.Text, Wachtwoord = pwbWachtwoord.Password };
            // A hidden login field means admin mode: only GetAdminUser is asked, and neither
            // validation nor a password change happens.
            if (txtLogin.Visibility != Visibility.Visible)
            {
                if (MijnService.GetAdminUser(gebruiker))
                    DialogResult = true;
                else
                    MessageBox.Show("Wachtwoord is niet correct", "Aanmelden", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            Common.BoolchkNieuwPaswoord = chkWachtwoordAanpassen.IsChecked == true;
            gebruiker.NieuwWachtwoord1 = pwbNieuwWachtwoord1.Password;
            gebruiker.NieuwWachtwoord2 = pwbNieuwWachtwoord2.Password;
            var inlog = new clsInlogM { Login = txtLogin.Text };
            // The checks run in this order and only the first non-empty message is shown, so a
            // missing login is reported before any password problem.
            string fout = new[] { inlog["Login"], gebruiker["Wachtwoord"], gebruiker["NieuwWachtwoord1"], gebruiker["NieuwWachtwoord2"] }
                .FirstOrDefault(f => !string.IsNullOrEmpty(f));
            if (fout != null)
            {
                MessageBox.Show(fout, "Aanmelden", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            if (Common.BoolchkNieuwPaswoord)
            {
                if (!MijnService.Aanpassen(gebruiker))
                {
                    MessageBox.Show(gebruiker.ErrorMessage, "Wachtwoord aanpassen", MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }
                // After a successful change the new password replaces the old one, so the login
                // below is checked against the password now stored.
                gebruiker.Wachtwoord = gebruiker.NieuwWachtwoord2;
            }

            if (MijnService.GetCurrentUser(gebruiker))
                DialogResult = true;
            else
                MessageBox.Show("Login of wachtwoord is niet correct", "Aanmelden", MessageBoxButton.OK, MessageBoxImage.Warning);
        }
    }
}
