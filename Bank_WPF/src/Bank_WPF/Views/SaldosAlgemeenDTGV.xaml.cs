/*
 * Styles the columns a DataGrid generates on its own, giving DateTime, decimal and int columns a
 * fixed format and the monospaced Consolas font so figures line up.
 */
using System.Windows.Controls;
using System.Windows.Media;

namespace Bank_WPF.Views
{
    ////**********************************************
    //// View voor weergave saldoblad op gebruikscherm
    ////**********************************************
    public partial class SaldosAlgemeenDTGV : UserControl
    {
        //**************
        // Constructor
        //**************
        public SaldosAlgemeenDTGV() => InitializeComponent();

        /// <summary>
        /// Runs once per generated column; the casts expect these columns to be DataGridTextColumns
        /// bound through a Binding.
        /// </summary>
        private void dtgQuery_AutoGeneratingColumn(object sender,
                                                DataGridAutoGeneratingColumnEventArgs e)
        {
            // Weekday and month names come out abbreviated, padded with two spaces on each side.
            if (e.PropertyType == typeof(System.DateTime))
            {
                ((e.Column as DataGridTextColumn).Binding as System.Windows.Data.Binding).StringFormat =
                    "  ddd dd MMM yyyy  ";
                (e.Column as DataGridTextColumn).FontFamily = new FontFamily("Consolas");
            }

            // Pads to 14 characters, right-aligned, with two decimals: 1234.5 becomes "1234.50 €"
            // after five spaces.
            if (e.PropertyType == typeof(decimal))
            {
                ((e.Column as DataGridTextColumn).Binding as System.Windows.Data.Binding).StringFormat =
                    "{0,14:#0.00 €}";
                (e.Column as DataGridTextColumn).FontFamily = new FontFamily("Consolas");
            }

            // Right-aligns in 8 characters; "#0" keeps one digit, so 0 shows as "0" and 42 gets
            // six leading spaces.
            if (e.PropertyType == typeof(int))
            {
                ((e.Column as DataGridTextColumn).Binding as System.Windows.Data.Binding).StringFormat = "{0,8:#0}";
                (e.Column as DataGridTextColumn).FontFamily = new FontFamily("Consolas");
            }
        }
    }
}
