/*
 * Plain data holder for one legend entry: a name, an amount, an income flag, and colour values
 * both as a hex string and as brushes.
 */
using System.Windows.Media;

namespace Bank_Models.Models
{
    public class LegendItem
    {
        public string Name { get; set; }
        public decimal Amount { get; set; }
        public string ColorHex { get; set; }

        public bool IsIncome { get; set; }
        public Brush Color { get; set; }
        public Brush Color2 { get; set; }

        /// <summary>
        /// Lists that show the item without a template display only its Name.
        /// </summary>
        public override string ToString() => Name;
    }
}
