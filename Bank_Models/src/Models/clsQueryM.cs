/*
 * Bindable model for a stored query: a required short description, an optional longer one, the
 * query text and a flag that says whether it takes parameters. Setters notify by property name and
 * set IsDirty when they change values. Validation runs through the IDataErrorInfo indexer, which
 * returns a message and keeps the base ErrorList in step by adding or removing the column name.
 * ToString shows the short description.
 */
using Bank_Common;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Bank_Models.Models
{
    public class clsQueryM: clsCommonModelPropertiesBase, IDataErrorInfo
    {
        private Int32 _queryId;
        #region "Properties"
        private String _beschrijving;
        private String _omschrijving;
        private String _query;
        private Boolean _isParam;
        private Int32 _NieuwRecordID;


        public Int32 QueryId
        {
            get { return this._queryId; }
            set
            {
                this._queryId = value;
                OnPropertyChanged("QueryId");
            }
        }
        public String Beschrijving
        {
            get { return this._beschrijving; }
            set
            {
                if (_beschrijving != value && _beschrijving != null) { IsDirty = true; }
                _beschrijving = value;
                OnPropertyChanged("Beschrijving");
            }
        }
        public String Omschrijving
        {
            get { return this._omschrijving; }
            set
            {
                if (_omschrijving != value && _omschrijving != null) { IsDirty = true; }
                _omschrijving = value;
                OnPropertyChanged("Omschrijving");
            }
        }
        public String Query
        {
            get { return this._query; }
            set
            {
                if (_query != value && _query != null) { IsDirty = true; }
                _query = value;
                OnPropertyChanged("Query");
            }
        }
        public Boolean IsParam
        {
            get { return this._isParam; }
            set
            {
                // Unlike the string setters there is no already-set guard, so any change marks the
                // model dirty, including the first switch from the default false to true.
                if (_isParam != value) { IsDirty = true; }
                _isParam = value;
                OnPropertyChanged("IsParam");
            }
        }
        public Int32 NieuwRecordID
        {
            get { return _NieuwRecordID; }
            set
            {
                // NieuwRecordID never sets IsDirty; changing it only notifies.
                _NieuwRecordID = value;
                OnPropertyChanged("NieuwRecordID");
            }
        }


        /// <summary>
        /// Returns String.Empty for a checked column that is valid and null for columns with no
        /// rule. ErrorList is updated only for the column being asked about, so a field's entry
        /// reflects its state at the last time its error was read.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                String result = String.Empty;
                switch (columnName)
                {

                    case "Beschrijving":
                        // Null, empty or whitespace fails first; otherwise more than 50 characters
                        // fails, so a 51-character description returns "Beschrijving is te lang!"
                        // and 50 characters pass.
                        if ((String.IsNullOrWhiteSpace(_beschrijving)))
                        {
                            result = "Dit is een verplicht veld!";
                            if (!ErrorList.Contains("Beschrijving")) { ErrorList.Add("Beschrijving"); }
                        }
                        else if ((this.Beschrijving.Length) > 50)
                        {
                            result = "Beschrijving is te lang!";
                            if (!ErrorList.Contains("Beschrijving")) { ErrorList.Add("Beschrijving"); }
                        }
                        else
                        {
                            if (ErrorList.Contains("Beschrijving")) { ErrorList.Remove("Beschrijving"); }
                        }
                        break;
                    case "Omschrijving":
                        // Omschrijving is optional: null or up to 250 characters passes, and 251
                        // or more fails.
                        if (this.Omschrijving != null && (this.Omschrijving.Length) > 250)
                        {
                            result = "Omschrijving is te lang!";
                            if (!ErrorList.Contains("Omschrijving")) { ErrorList.Add("Omschrijving"); }
                        }
                        else
                        {
                            if (ErrorList.Contains("Omschrijving")) { ErrorList.Remove("Omschrijving"); }
                        }
                        break;
                    default:
                        result = null;
                        break;
                }
                return result;
            }
        }

        public override string ToString()
        {
            return this.Beschrijving;
        }
        #endregion

        #region "IDataError"
        string IDataErrorInfo.Error
        {
            get { return base.Error; }
        }
        #endregion
    }
}
