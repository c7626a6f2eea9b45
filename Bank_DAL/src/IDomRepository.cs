using System.Collections.Generic;
using Bank_Common;
using Bank_Models;

namespace Bank_DAL
{
    public interface IDomRepository : IRepository<clsDomM>
    {
        /// <summary>
        /// Returns the existing pairs of category and subcategory.
        /// </summary>
        List<(int CatID, int SubCatID)> GetBestaandeCombinaties();
    }
}
