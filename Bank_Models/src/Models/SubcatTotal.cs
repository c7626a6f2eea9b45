/*
 * Carries a subcategory ID, its description, a decimal total and the parent category ID.
 */
namespace Bank_Models.Models
{
    public class SubcatTotal
    {
        public int SubCatID { get; set; }
        public string SubCatOmschr { get; set; }
        public decimal Totaal { get; set; }
        public int CatID { get; set; }
    }
}
