/*
 * Holds login settings for data binding: each setter raises a property-change notification, and
 * the computer name and connection string setters set the inherited IsDirty flag once an existing
 * non-null value is replaced. The indexer validates the three text fields in one shared pattern,
 * required first and then length-limited. It returns a message or an empty string and adds or
 * removes the field's name in the inherited ErrorList. NieuwRecordID sits outside both the dirty
 * tracking and the validation.
 */
using Bank_Common;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Bank_Models
{
    /// <summary>
    /// Login settings model: login name, computer name and connection string, each required and
    /// length-limited.
    /// </summary>
    public class clsInlogM : clsCommonModelPropertiesBase, IDataErrorInfo
    {
        private string _Login;
        public string Login
        {
            get { return _Login; }
            set 
            {
                // Login never sets IsDirty.
                _Login = value;
                this.OnPropertyChanged("Login");
            }
        }

        private string _ComputerNaam;
        public string ComputerNaam
        {
            get { return _ComputerNaam; }
            set 
            {
                // Dirty only when the prior value was non-null and differs, so the first
                // assignment from null stays clean. Example: null to "PC1" stays clean, then "PC1"
                // to "PC2" sets IsDirty.
                if (_ComputerNaam != value && _ComputerNaam != null)
                {
                    IsDirty = true;
                }


                _ComputerNaam = value;
                this.OnPropertyChanged("ComputerNaam");
            }
        }

        private string _ConectionString;
        public string ConectionString
        {
            get { return _ConectionString; }
            set 
            {
                // Same null-guarded rule as ComputerNaam: replacing an existing string with any
                // different one, even an empty one, marks the record dirty.
                if ( _ConectionString != value && _ConectionString != null ) 
                {
                    IsDirty = true;
                }
                _ConectionString = value;
                this.OnPropertyChanged("ConectionString");
            }
        }

        #region "Overig"

        private int _NieuwRecordID;
        public int NieuwRecordID
        {
            get { return _NieuwRecordID; }
            set
            {
                // No dirty flag and no indexer case; a query for this name reaches the default and
                // returns null.
                _NieuwRecordID = value;
                this.OnPropertyChanged("NieuwRecordID");
            }
        }

        #endregion "Overig"

        #region IDataErrorInfo Members

        string IDataErrorInfo.Error
        {
            // Forwards the interface's Error member to the base class property.
            get { return base.Error; }
        }

        #region Validatie

        public string this[string columnName]
        {
            get
            {
                // Starts empty so each passing check returns an empty string.
                string result = string.Empty;

                switch (columnName)
                {
                    case "Login":
                        // Login is validated even though its setter never marks the record dirty;
                        // null, empty and whitespace-only values fail.
                        if (string.IsNullOrWhiteSpace(_Login))
                        {
                            result = "Dit is een verplicht veld!";
                            // The guarded Add keeps each name in ErrorList at most once across
                            // repeated queries.
                            if (!ErrorList.Contains(nameof(Login)))
                            {
                                ErrorList.Add(nameof(Login));
                            }
                        }
                        else
                        {
                            // Example: a 51-character login fails and a 50-character one passes.
                            if (Login.Length > 50)
                            {
                                result = "Login is te lang!";
                                if (!ErrorList.Contains(nameof(Login)))
                                {
                                    ErrorList.Add(nameof(Login));
                                }
                            }
                            else
                            {
                                // Removing the name on success lets a corrected field leave
                                // ErrorList the next time it is queried.
                                if (ErrorList.Contains(nameof(Login)))
                                {
                                    ErrorList.Remove(nameof(Login));
                                }
                            }
                        }
                        return result;

                    case "ComputerNaam":
                        // Same required and 50-character rule as Login.
                        if (string.IsNullOrWhiteSpace(_ComputerNaam))
                        {
                            result = "Dit is een verplicht veld!";
                            if (!ErrorList.Contains(nameof(ComputerNaam)))
                            {
                                ErrorList.Add(nameof(ComputerNaam));
                            }
                        }
                        else
                        {
                            if (ComputerNaam.Length > 50)
                            {
                                result = "ComputerNaam is te lang!";
                                if (!ErrorList.Contains(nameof(ComputerNaam)))
                                {
                                    ErrorList.Add(nameof(ComputerNaam));
                                }
                            }
                            else
                            {
                                if (ErrorList.Contains(nameof(ComputerNaam)))
                                {
                                    ErrorList.Remove(nameof(ComputerNaam));
                                }
                            }
                        }
                        return result;

                    case "ConectionString":
                        // Same required check as the other fields; whitespace-only strings fail.
                        if (string.IsNullOrWhiteSpace(_ConectionString))
                        {
                            result = "Dit is een verplicht veld!";
                            if (!ErrorList.Contains(nameof(ConectionString)))
                            {
                                ErrorList.Add(nameof(ConectionString));
                            }
                        }
                        else
                        {
                            // The connection string may be up to 250 characters; the other two
                            // fields allow 50.
                            if (ConectionString.Length > 250)
                            {
                                result = "ConectionString is te lang!";
                                if (!ErrorList.Contains(nameof(ConectionString)))
                                {
                                    ErrorList.Add(nameof(ConectionString));
                                }
                            }
                            else
                            {
                                if (ErrorList.Contains(nameof(ConectionString)))
                                {
                                    ErrorList.Remove(nameof(ConectionString));
                                }
                            }
                        }
                        return result;

                    // Returning null for properties that are not checked tells the binding there
                    // is no error.
                    default:
                        result = null;

                        return result;
                }
            }
        }

        #endregion Validatie

        #endregion IDataErrorInfo Members
    }
}
