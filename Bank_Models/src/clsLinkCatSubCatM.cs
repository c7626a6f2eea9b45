/*
 * Pairs a category ID with a subcategory ID for data binding, raising a change notification each
 * time either is set.
 */
using Bank_Common;
using System.ComponentModel;

namespace Bank_Models
{
    /// <summary>
    /// Category to subcategory link. It raises change notifications, but its indexer always returns
    /// null, so it never reports errors.
    /// </summary>
    public class clsLinkCatSubCatM : clsCommonModelPropertiesBase, IDataErrorInfo
    {
        private int _CatID;
        public int CatID
        {
            get { return _CatID; }
            set 
            {
                // Neither setter touches IsDirty, so this class itself never marks a link as
                // changed.
                _CatID = value;
                this.OnPropertyChanged("CatID");
            }
        }

        private int _SubCatID;
        public int SubCatID
        {
            get { return _SubCatID; }
            set 
            { 
                _SubCatID = value;
                this.OnPropertyChanged("SubCatID");
            }
        }

        #region IDataErrorInfo Members

        string IDataErrorInfo.Error
        {
            // Forwards to the base class Error; this class adds nothing to ErrorList.
            get { return base.Error; }
        }

        #region Validatie

        public string this[string columnName]
        {
            get
            {
                return null;

            }
        }

        #endregion Validatie



        #endregion IDataErrorInfo Members
    }
}
