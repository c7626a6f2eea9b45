/*
 * Forwards create, read, update and delete calls for clsLinkCatSubCatM to its own
 * clsLinkCatSubCatRepository, and adds a static helper that joins link records with subcategories
 * in memory.
 */
using System.Collections.Generic;
using Bank_Common;
using Bank_Models;

namespace Bank_DAL
{
    public class clsLinkCatSubCatDataService : ILinkCatSubCatDataService
    {
        private Bank_DAL.Repository.ILinkCatSubCatRepository Repo = new clsLinkCatSubCatRepository();

        public bool Delete(clsLinkCatSubCatM entity)
        {
            return Repo.Delete(entity);
        }

        public IEnumerable<clsLinkCatSubCatM> GetAll()
        {
            return Repo.GetAll();
        }

        public clsLinkCatSubCatM GetById(int id)
        {
            return Repo.GetById(id);
        }

        public bool Insert(clsLinkCatSubCatM entity)
        {
            return Repo.Insert(entity);
        }

        public bool Update(clsLinkCatSubCatM entity)
        {
            return Repo.Update(entity);
        }

        /// <summary>
        /// The subcategories linked to the category, in the order of their description.
        /// </summary>
        public static IEnumerable<clsSubCatM> SubCatsVanCat(IEnumerable<clsLinkCatSubCatM> links, IEnumerable<clsSubCatM> subcats, int CatID)
        {
            // The linked IDs are collected into a list right away, so the links sequence is read
            // only here. The returned subcategory query is deferred and runs again over subcats
            // each time it is enumerated. Duplicate links do not produce duplicate output, and a
            // CatID with no links gives an empty result.
            var gekoppeld = links.Where(l => l.CatID == CatID).Select(l => l.SubCatID).ToList();
            return subcats.Where(s => gekoppeld.Contains(s.SubCatID)).OrderBy(s => s.SubCatOmschr);
        }
    }
}
