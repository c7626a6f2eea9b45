using System.Windows;

namespace Bank_WPF.Views
{
    /// <summary>
    /// Het queryvenster: de keuzes van clsQueryVM en het resultaat in grdQuery.
    /// </summary>
    public partial class winQuery : Window
    {
        public winQuery()
        {
            InitializeComponent();
        }
    }
}
