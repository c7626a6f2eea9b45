/*
 * Internal bindable model for one named setting with a comment and an ID, using the same pattern
 * as the other models: setters notify by property name, and the text setters flag IsDirty only
 * when they replace a non-null value. The IDataErrorInfo indexer returns null for every column, so
 * no validation errors are reported.
 */
using Bank_Common;
using System;
using System.ComponentModel;

namespace Bank_Models.Models
{
    internal class clsInstellingenM : clsCommonModelPropertiesBase, IDataErrorInfo
    {
        private int _InstID;
        #region "Properties"
        
        private string _Instelling;
        private string _Commentaar;


        public Int32 InstID
        {
            get { return this._InstID; }
            set
            {
                // Changing InstID raises a notification but never sets IsDirty.
                this._InstID = value;
                OnPropertyChanged("InstID");
            }
        }
        public String Instelling
        {
            get { return _Instelling; }
            set
            {
                if (_Instelling != value && _Instelling != null) { IsDirty = true; }
                _Instelling = value;
                OnPropertyChanged("Instelling");
            }
        }
        public String Commentaar
        {
            get { return _Commentaar; }
            set
            {
                if (_Commentaar != value && _Commentaar != null) { IsDirty = true; }
                _Commentaar = value;
                OnPropertyChanged("Commentaar");
            }
        }


        public override String ToString()
        {
            // Returns null rather than any text from the setting.
            return null;
        }
        #endregion

        #region "IDataError"
        string IDataErrorInfo.Error
        {
            get { return base.Error; }
        }
        public string this[string columnName]
        {
            get { return null; }
        }
        #endregion
    }
}
