using System.Windows;
using Bank_Common;

namespace Bank_WPF.Views
{
    /// <summary>
    /// Vraagt één tekst; het antwoord komt terug in Common.InputInputBox, leeg bij annuleren.
    /// Type 0 vraagt een gewone tekst, een ander type een wachtwoord.
    /// </summary>
    public partial class winInputBox : Window
    {
        public winInputBox(string prompt, string title, int type)
        {
            InitializeComponent();
            lblPrompt.Content = prompt;
            Title = title;
            txtInput.Visibility = type == 0 ? Visibility.Visible : Visibility.Collapsed;
            pwbInput.Visibility = type == 0 ? Visibility.Collapsed : Visibility.Visible;
            Common.InputInputBox = "";
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            Common.InputInputBox = txtInput.Visibility == Visibility.Visible ? txtInput.Text : pwbInput.Password;
            Close();
        }

        private void btnAnnuleren_Click(object sender, RoutedEventArgs e)
        {
            Common.InputInputBox = "";
            Close();
        }
    }
}
