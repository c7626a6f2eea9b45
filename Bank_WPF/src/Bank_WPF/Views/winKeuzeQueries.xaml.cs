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
            // Its commands are those of the query window's view model.
            DataContext = Application.Current.Windows.OfType<winQuery>().SingleOrDefault()?.DataContext;
        }
    }
}
