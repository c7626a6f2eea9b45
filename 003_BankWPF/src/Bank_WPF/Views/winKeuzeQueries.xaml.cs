using System.Windows;
using System.Windows.Controls;

namespace Bank_WPF.Views
{
    /// <summary>
    /// Keuze uit de bewaarde queries.
    /// </summary>
    public partial class winKeuzeQueries : Window
    {
        public winKeuzeQueries()
        {
            InitializeComponent();
        }
    }
}
