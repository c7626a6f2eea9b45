using System.Windows;
using System.Windows.Controls;

namespace Bank_WPF.Views
{
    /// <summary>
    /// Saldo van de effectenrekeningen op een gekozen datum.
    /// </summary>
    public partial class winGescheidenEffecten : Window
    {
        public winGescheidenEffecten()
        {
            InitializeComponent();
        }
    }
}
