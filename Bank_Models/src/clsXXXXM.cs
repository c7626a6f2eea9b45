/*
 * Bindable model with an ID, a required description of at most 50 characters and an optional
 * comment of at most 250, using the same setter and validation pattern as the other models.
 * Setters notify by property name, and the text setters set IsDirty only when they replace a
 * non-null value. The IDataErrorInfo indexer validates one column at a time and keeps the base
 * ErrorList in step with each result. ToString returns the description.
 */
using Bank_Common;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Bank_Models
{
    public class clsXXXXM  : clsCommonModelPropertiesBase,IDataErrorInfo
    {
        private int _XXXXID;
        #region "Properties"

        private string _XXXXOmschr;
        private string _XXXXCommentaar;


        public Int32 XXXXID
        {
            get { return this._XXXXID; }
            set
            {
                // The ID setter only notifies and never sets IsDirty.
                this._XXXXID = value;
                OnPropertyChanged("XXXXID");
            }
        }
        public String XXXXOmschr
        {
            get { return _XXXXOmschr; }
            set
            {
                if (_XXXXOmschr != value && _XXXXOmschr != null) { IsDirty = true; }
                _XXXXOmschr = value;
                OnPropertyChanged("XXXXOmschr");
            }
        }
        public String XXXXCommentaar
        {
            get { return _XXXXCommentaar; }
            set
            {
                if (_XXXXCommentaar != value && _XXXXCommentaar != null) { IsDirty = true; }
                _XXXXCommentaar = value;
                OnPropertyChanged("XXXXCommentaar");
            }
        }


        public override String ToString()
        {
            return this.XXXXOmschr;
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
                switch (columnName)
                {

                    case "XXXXOmschr":
                        // Whitespace-only text counts as empty. After that, 51 characters or more
                        // gives "Omschrijving is te lang!", and exactly 50 passes.
                        if ((String.IsNullOrWhiteSpace(_XXXXOmschr)))
                        {
                            result = "Dit is een verplicht veld!";
                            if (!ErrorList.Contains("XXXXOmschr")) { ErrorList.Add("XXXXOmschr"); }
                        }
                        else if ((this.XXXXOmschr.Length) > 50)
                        {
                            result = "Omschrijving is te lang!";
                            if (!ErrorList.Contains("XXXXOmschr")) { ErrorList.Add("XXXXOmschr"); }
                        }
                        else
                        {
                            if (ErrorList.Contains("XXXXOmschr")) { ErrorList.Remove("XXXXOmschr"); }
                        }
                        break;
                    case "XXXXCommentaar":
                        // The comment is optional, so null passes; more than 250 characters fails
                        // with the same message text as the description rule.
                        if (this.XXXXCommentaar != null && (this.XXXXCommentaar.Length) > 250)
                        {
                            result = "Omschrijving is te lang!";
                            if (!ErrorList.Contains("XXXXCommentaar")) { ErrorList.Add("XXXXCommentaar"); }
                        }
                        else
                        {
                            if (ErrorList.Contains("XXXXCommentaar")) { ErrorList.Remove("XXXXCommentaar"); }
                        }
                        break;
                    default:
                        // Columns other than the two text fields have no rule and return null.
                        result = null;
                        break;
                }
                return result;
            }
        }
        #endregion
    }
}
