using System.Windows;

namespace Bank_WPF.Views
{
    /// <summary>
    /// Het aanmeldvenster.
    /// </summary>
    public partial class winLogin : Window
    {
        public winLogin()
        {
            InitializeComponent();
        }
    }
}
