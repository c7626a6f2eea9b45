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
            // Its commands are those of the query window's view model.
            DataContext = Application.Current.Windows.OfType<winQuery>().SingleOrDefault()?.DataContext;
        }
    }
}
