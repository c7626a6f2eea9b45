/*
 * Carries a category ID, its description and a decimal total.
 */
namespace Bank_Models.Models
{
    public class CategoryTotal
    {
        public int CatID { get; set; }
        public string CatOmschr { get; set; }
        public decimal Totaal { get; set; }
    }
}
