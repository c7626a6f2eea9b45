using System.Windows.Controls;

namespace Bank_WPF.Views
{
    /// <summary>
    /// View voor weergave saldoblad op gebruikscherm
    /// </summary>
    public partial class SaldosMaV : UserControl
    {
        //**************
        // Constructor
        //**************
        public SaldosMaV() => InitializeComponent();
    }
}
