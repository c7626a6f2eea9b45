using System.Windows;

namespace Bank_WPF.Views
{
    /// <summary>
    /// Toont een tekst (de totalen van een query) met een titel; OK sluit het venster.
    /// </summary>
    public partial class winMessage : Window
    {
        public winMessage(string text, string title)
        {
            InitializeComponent();
            txbMessage.Text = text;
            Title = title;
        }
    }
}
