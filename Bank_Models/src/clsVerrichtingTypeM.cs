/*
 * Bindable model for a transaction type: an ID and a required description of at most 250
 * characters. The description setter sets IsDirty only when it replaces a non-null value, and
 * ToString returns that description. Validation covers only TypeOmschr. The indexer returns a
 * message, String.Empty when valid or null for any other column, and adds or removes TypeOmschr in
 * the base ErrorList to match.
 */
using Bank_Common;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Bank_Models
{
    public class clsVerrichtingTypeM :  clsCommonModelPropertiesBase,IDataErrorInfo
    {
        private int _VerrichtingTypeID;

        #region "Properties"
        private string _TypeOmschr;

        public Int32 VerrichtingTypeID
        {
            get { return this._VerrichtingTypeID; }
            set
            {
                // Changing the ID only notifies and never sets IsDirty.
                this._VerrichtingTypeID = value;
                OnPropertyChanged("VerrichtingTypeID");
            }
        }
        public String TypeOmschr
        {
            get { return _TypeOmschr; }
            set
            {
                if (_TypeOmschr != value && _TypeOmschr != null) { IsDirty = true; }
                _TypeOmschr = value;
                OnPropertyChanged("TypeOmschr");
            }
        }


        public override String ToString()
        {
            return this.TypeOmschr;
        }
        #endregion

        #region "IDataError"
        string IDataErrorInfo.Error
        {
            get { return base.Error; }
        }
        public string this[string columnName]
        {
            get
            {
                String result = String.Empty;
                 if (columnName == "TypeOmschr")
                {
                    // Null or whitespace fails before the length is checked, so "   " gives the
                    // required-field message, while a 300-character text gives "Omschrijving is te
                    // lang!".
                    if ((String.IsNullOrWhiteSpace(_TypeOmschr)))
                    {
                        result = "Dit is een verplicht veld!";
                        if (!ErrorList.Contains("TypeOmschr")) { ErrorList.Add("TypeOmschr"); }
                    }
                    else if ((this.TypeOmschr.Length) > 250)
                    {
                        result = "Omschrijving is te lang!";
                        if (!ErrorList.Contains("TypeOmschr")) { ErrorList.Add("TypeOmschr"); }
                    }
                    else
                    {
                        if (ErrorList.Contains("TypeOmschr")) { ErrorList.Remove("TypeOmschr"); }
                    }
                }
                else
                {
                    result = null;
                }

                return result;
            }
        }
        #endregion
    }
}
