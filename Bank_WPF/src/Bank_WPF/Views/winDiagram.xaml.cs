using System.Windows;
using System.Windows.Controls;

namespace Bank_WPF.Views
{
    /// <summary>
    /// Diagram van het resultaat van de query.
    /// </summary>
    public partial class winDiagram : Window
    {
        public winDiagram()
        {
            InitializeComponent();
            // Its commands are those of the query window's view model.
            DataContext = Application.Current.Windows.OfType<winQuery>().SingleOrDefault()?.DataContext;
        }
    }
}
