/*
 * Holds one account type as a bindable model with an ID and a description. Replacing an existing
 * description sets the inherited IsDirty flag. The IDataErrorInfo indexer checks that the
 * description is present and short enough, and it adds or removes the name in the inherited
 * ErrorList to match.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
namespace Bank_Models
{
    public class clsTypeRekM : Bank_Common.clsCommonModelPropertiesBase, IDataErrorInfo
    {
        #region fields
        private int _TypeRekID;
        private string _TypeRekOmschr;
        #endregion
        #region properties

        /// <summary>
        /// The ID is stored and announced without setting IsDirty.
        /// </summary>
        public int TypeRekID { get => _TypeRekID; set { _TypeRekID = value; OnPropertyChanged(nameof(TypeRekID)); } }
        public string TypeRekOmschr
        {
            get => _TypeRekOmschr;
            set
            {
                // The first assignment over null is not an edit, and only replacing an existing
                // description sets IsDirty.
                if (_TypeRekOmschr != value && _TypeRekOmschr != null) { IsDirty = true; }
                _TypeRekOmschr = value; 
                OnPropertyChanged(nameof(TypeRekOmschr));
            }
            
        }
        #endregion

        #region methods
        public override string ToString()
        {
            // Returns the description, which is null until it has been assigned.
            return TypeRekOmschr;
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
                    case nameof(TypeRekOmschr):
                        // Null, empty or whitespace-only text is an error.
                        if(string.IsNullOrWhiteSpace(_TypeRekOmschr))
                        {
                            result = "Dit is een verplicht veld!";
                            if(!ErrorList.Contains(nameof(TypeRekOmschr)))
                            {
                                ErrorList.Add(nameof(TypeRekOmschr));
                            }
                        }
                        else
                        {
                            // Up to 250 characters pass, and 251 give the too-long message.
                            if(TypeRekOmschr.Length > 250)
                            {
                                result = "Omschrijving is te lang!";
                                if(!ErrorList.Contains(nameof(TypeRekOmschr)))
                                {
                                    ErrorList.Add(nameof(TypeRekOmschr));
                                }
                            }
                            else
                            {
                                if(ErrorList.Contains(nameof(TypeRekOmschr)))
                                {
                                    ErrorList.Remove(nameof(TypeRekOmschr));
                                }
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
