using System.Windows.Controls;
using System.Windows.Media;

namespace Bank_WPF.Views
{
    /// <summary>
    /// View voor weergave saldoblad op gebruikscherm
    /// </summary>
    public partial class SaldosAlgemeenV : UserControl
    {
        //**************
        // Constructor
        //**************
        public SaldosAlgemeenV() => InitializeComponent();

        /// <summary>
        /// Int columns get no rule here, so they keep the grid's default format and font.
        /// </summary>
        private void dtgQuery_AutoGeneratingColumn(object sender, DataGridAutoGeneratingColumnEventArgs e)
        {
            // Abbreviated weekday and month, with two spaces of padding each side.
            if (e.PropertyType == typeof(System.DateTime))
            {
                ((e.Column as DataGridTextColumn).Binding as System.Windows.Data.Binding).StringFormat
                    = "  ddd dd MMM yyyy  ";
                (e.Column as DataGridTextColumn).FontFamily = new FontFamily("Consolas");
            }

            // Right-aligned in 14 characters with two decimals, so 1234.5 shows as "1234.50 €".
            if (e.PropertyType == typeof(decimal))
            {
                ((e.Column as DataGridTextColumn).Binding as System.Windows.Data.Binding).StringFormat
                    = "{0,14:#0.00 €}";
                (e.Column as DataGridTextColumn).FontFamily = new FontFamily("Consolas");
            }
        }
    }
}
