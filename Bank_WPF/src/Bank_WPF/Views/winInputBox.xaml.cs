using System.Windows;
using Bank_Common;

namespace Bank_WPF.Views
{
    /// <summary>
    /// Vraagt één tekst; het antwoord komt terug in Common.InputInputBox, leeg bij annuleren.
    /// Type 0 vraagt een gewone tekst, type 1 een bedrag (enkel cijfers en het decimaalteken),
    /// een ander type een wachtwoord.
    /// </summary>
    public partial class winInputBox : Window
    {
        private readonly int Type;

        public winInputBox(string prompt, string title, int type)
        {
            InitializeComponent();
            Type = type;
            lblPrompt.Content = prompt;
            Title = title;
            txtInput.Visibility = type <= 1 ? Visibility.Visible : Visibility.Collapsed;
            pwbInput.Visibility = type <= 1 ? Visibility.Collapsed : Visibility.Visible;
            Common.InputInputBox = "";
        }

        private void txtInput_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            if (Type == 1)
                ((ViewModels.clsInputboxVM)DataContext).txtPreviewTextInput.Execute(e);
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
