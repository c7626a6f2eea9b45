namespace Bank_WPF.ViewModels
{
    /// <summary>
    /// Holds one category's aggregated amount. The ID is kept alongside the description so a query
    /// can be filtered later.
    /// </summary>
    public class CategoryTotal
    {
        // Keep the reference so you can open a filtered query later
        public int CatID { get; set; }
        public string? CatOmschr { get; set; }
        public decimal TotaalBedrag { get; set; }
    }
}
