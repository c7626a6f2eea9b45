/*
 * Internal year-month total whose MaandNaam renders the first of that month as the current
 * culture's full month name.
 */
using System;

namespace Bank_Models.Models
{
    class MonthTotal
    {
        public int Jaar { get; set; }
        public int Maand { get; set; }
        public decimal Totaal { get; set; }
        public string MaandNaam => new DateTime(Jaar, Maand, 1).ToString("MMMM");
    }
}
