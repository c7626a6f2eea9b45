using System.Windows.Controls;

namespace Bank_WPF.Views
{
    /// <summary>
    /// UserControl voor inlezen en bewaren van de categorieën
    /// </summary>
    public partial class CatV : UserControl
    {
        //**************
        // Constructor
        //**************
        public CatV() => InitializeComponent();
    }
}
