/*
 * Holds one category record, an ID and a description, as a bindable model that raises change
 * notifications through its base class. The description setter marks the record dirty on edits.
 * The IDataErrorInfo indexer validates the description and keeps the inherited ErrorList in step
 * with the result, so the list names CatOmschr only while its latest check failed.
 */
using Bank_Common;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Bank_Models
{
    public class clsCatM : clsCommonModelPropertiesBase, IDataErrorInfo
    {
        private int _CatID;
        public int CatID
        {
            get { return _CatID; }
            set
            {
                _CatID = value;
                this.OnPropertyChanged("CatID");
            }
        }

        private string _CatOmschr;
        public string CatOmschr
        {
            get { return _CatOmschr; }
            set
            {
                // The null check keeps the first assignment, such as filling a fresh object, from
                // counting as an edit. Only replacing an existing value with a different one sets
                // IsDirty, and nothing here sets it back to false.
                if (_CatOmschr != value && _CatOmschr != null)
                {
                    IsDirty = true;
                }
                _CatOmschr = value;
                this.OnPropertyChanged("CatOmschr");
            }
        }

        #region "Overig"

        private int _NieuwRecordID;
        public int NieuwRecordID
        {
            get { return _NieuwRecordID; }
            set
            {
                _NieuwRecordID = value;
                this.OnPropertyChanged("NieuwRecordID");
            }
        }

        #endregion "Overig"

        #region "Overrides"

        public override string ToString()
        {
            return CatOmschr;
        }

        #endregion "Overrides"

        #region "Hulp Methods"



        #endregion "Hulp Methods"

        #region IDataErrorInfo Members

        /// <summary>
        /// Explicit interface member that hands the record-level error text to the base class.
        /// </summary>
        string IDataErrorInfo.Error
        {
            get { return base.Error; }
        }

        #region Validatie

        /// <summary>
        /// Returns an empty string when the field is valid, a message when it is not, and null for
        /// any other column name. Example: a 51-character description yields the too-long message
        /// and adds CatOmschr to ErrorList once, since the Contains check prevents duplicates.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                string result = string.Empty;

                if (columnName == "CatOmschr")
                {
                    if (string.IsNullOrWhiteSpace(_CatOmschr))
                    {
                        result = "Dit is een verplicht veld!";
                        if (!ErrorList.Contains(nameof(CatOmschr)))
                        {
                            ErrorList.Add(nameof(CatOmschr));
                        }
                    }
                    else
                    {
                        if (CatOmschr.Length > 50)
                        {
                            result = "Omschrijving is te lang!";
                            if (!ErrorList.Contains(nameof(CatOmschr)))
                            {
                                ErrorList.Add(nameof(CatOmschr));
                            }
                        }
                        else
                        {
                            // A valid value removes the entry left by an earlier failed check.
                            if (ErrorList.Contains(nameof(CatOmschr)))
                            {
                                ErrorList.Remove(nameof(CatOmschr));
                            }
                        }
                    }

                    return result;
                }

                result = null;
                return result;
            }
        }

        #endregion Validatie

        #endregion IDataErrorInfo Members
    }
}
