namespace Bank_Models.Models
{
    /// <summary>
    /// Has no members.
    /// </summary>
    public class LegendItem
    {
    }
}
