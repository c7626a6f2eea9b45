/*
 * Holds one subcategory record as a bindable model. Its setters raise OnPropertyChanged and set
 * the inherited IsDirty flag on edits. Its IDataErrorInfo indexer validates the description and
 * the comment, returning a message for each invalid value. It keeps the inherited ErrorList in
 * step by adding the property name while the value is invalid and removing it once it passes.
 */
using Bank_Common;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Bank_Models
{
    public class clsSubCatM : clsCommonModelPropertiesBase, IDataErrorInfo
    {
        #region fields
        private int _SubCatID;
        private string _SubCatOmschr;
        private string _SubCatCommentaar;
        private bool _Actief;
        private bool _IsIncome;
        private int _NieuwRecordID;
        #endregion

        #region properties
        /// <summary>
        /// The ID is stored and announced without setting IsDirty, so assigning a key is not an
        /// edit.
        /// </summary>
        public int SubCatID { get => _SubCatID; set { _SubCatID = value; OnPropertyChanged(nameof(SubCatID)); } }
        public string SubCatOmschr
        {
            get => _SubCatOmschr;
            set
            {
                // Only a change away from an existing non-null value marks the record dirty, so
                // the first assignment over null is not an edit.
                if (_SubCatOmschr != value && _SubCatOmschr != null) { IsDirty = true; }
                _SubCatOmschr = value;
                OnPropertyChanged(nameof(SubCatOmschr));
            }
        }
        public string SubCatCommentaar
        {
            get => _SubCatCommentaar;
            set
            {
                // The comment follows the same rule: filling a null comment does not set IsDirty,
                // but replacing existing text does.
                if (_SubCatCommentaar != value && _SubCatCommentaar != null) { IsDirty = true; }
                _SubCatCommentaar = value;
                OnPropertyChanged(nameof(SubCatCommentaar));
            }
        }
        public bool Actief
        {
            get => _Actief;
            set
            {
                // A bool has no null state, so any change sets IsDirty, including the first one
                // from false to true.
                if (_Actief != value) { IsDirty = true; }
                _Actief = value;
                OnPropertyChanged(nameof(Actief));
            }
        }
        public bool IsIncome
        {
            get => _IsIncome;
            set
            {
                // IsIncome never sets IsDirty, so toggling only this flag does not make the record
                // count as edited.
                _IsIncome = value;
                OnPropertyChanged(nameof(IsIncome));
            }
        }
        public int NieuwRecordID { get => _NieuwRecordID; set { _NieuwRecordID = value; OnPropertyChanged(nameof(NieuwRecordID)); } }
        #endregion
        #region methods
        public override string ToString()
        {
            // Returns the description, which is null until it has been assigned.
            return SubCatOmschr;
        }
        public string this[string columnName]
        {
            get
            {
                string result = string.Empty;
                //IDataErrorInfo.Item returns a String representing the validation error message . To specify that 
                //there is no error for the specified column name, return either null or Empty * .
                switch (columnName)
                {
                    case nameof(SubCatOmschr):
                        // Blank or whitespace-only text fails before the length check, which only
                        // runs on non-blank text.
                        if (string.IsNullOrWhiteSpace(_SubCatOmschr))
                        {
                            result = "Dit is een verplicht veld!";
                            if(!ErrorList.Contains(nameof(SubCatOmschr))){ ErrorList.Add(nameof(SubCatOmschr)); }
                        }
                        else
                        {
                            // Up to 250 characters pass, and 251 give the too-long message.
                            if (SubCatOmschr.Length > 250)
                            {
                                result = "Omschrijving is te lang!";
                                if(!ErrorList.Contains(nameof(SubCatOmschr)))
                                {
                                    ErrorList.Add(nameof(SubCatOmschr));
                                }
                            }
                            else
                            {
                                if(ErrorList.Contains(nameof(SubCatOmschr))) { ErrorList.Remove(nameof(SubCatOmschr));}
                            }
                        }
                        break;
                    case nameof(SubCatCommentaar):
                        // The comment is optional: null, empty or blank text passes, and only text
                        // longer than 250 characters fails.
                        if (SubCatCommentaar != null && SubCatCommentaar.Length > 250)
                        {
                            result = "Omschrijving is te lang!";
                            if(!ErrorList.Contains(nameof(SubCatCommentaar)))
                            {
                                ErrorList.Add(nameof(SubCatCommentaar));
                            }
                        }
                        else
                        {
                            if(ErrorList.Contains(nameof(SubCatCommentaar)))
                            {
                                ErrorList.Remove(nameof(SubCatCommentaar));
                            }
                        }
                        break;

                    default:
                        // Any other name returns null, meaning no error, and leaves ErrorList
                        // unchanged.
                        result = null;
                        break;
                }

                return result;
            }
        }
        #endregion
    }
}
