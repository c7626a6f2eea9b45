using System.Windows;
using System.Windows.Controls;

namespace Bank_WPF.Views
{
    /// <summary>
    /// Een query bewaren of aanpassen.
    /// </summary>
    public partial class WinNewQuery : Window
    {
        public WinNewQuery()
        {
            InitializeComponent();
            // Its commands are those of the query window's view model.
            DataContext = Application.Current.Windows.OfType<winQuery>().SingleOrDefault()?.DataContext;
        }
    }
}
