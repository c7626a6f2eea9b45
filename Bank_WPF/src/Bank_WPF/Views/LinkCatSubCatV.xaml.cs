using System.Windows;
using System.Windows.Controls;

using Bank_Common;

namespace Bank_WPF.Views
{
    /// <summary>
    /// UserControl voor inlezen en bewaren van de Categorieën
    /// of SubCategorieën van derden
    /// </summary>
    public partial class LinkCatSubCatV : UserControl
    {
        //**************
        // Constructor
        //**************
        public LinkCatSubCatV() => InitializeComponent();

        ////*********************************
        //// Execute handler van CheckBox
        ////*********************************
        private void chkAlle_Checked(object sender, RoutedEventArgs e) { }

    }
}
