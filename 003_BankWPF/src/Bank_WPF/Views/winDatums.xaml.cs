using System.Windows;
using System.Windows.Controls;

namespace Bank_WPF.Views
{
    /// <summary>
    /// Keuze van de periode van de query.
    /// </summary>
    public partial class winDatums : Window
    {
        public winDatums()
        {
            InitializeComponent();
        }
    }
}
