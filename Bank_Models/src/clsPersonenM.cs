/*
 * Models a person record with a last name, a first name and a login, plus several extra values
 * (btnOpslaanVisible, GekozenIndex, WachtwoordReset, DB), all raising change notifications via the
 * base class. Only the two name fields and Login mark the record dirty when an existing value is
 * changed; the extra values never touch IsDirty. The IDataErrorInfo indexer validates both name
 * fields through the same chain of required, maximum length and character pattern, and records
 * failing field names in the inherited ErrorList. Login has no validation here.
 */
using Bank_Common;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;

namespace Bank_Models
{
    public class clsPersonenM : clsCommonModelPropertiesBase, IDataErrorInfo
    {
        private int _PersoonID;
        public int PersoonID
        {
            get { return _PersoonID; }
            set 
            {
                _PersoonID = value;
                this.OnPropertyChanged("PersoonID");
            }
        }

        private string _PersoonNaam;
        public string PersoonNaam
        {
            get { return _PersoonNaam; }
            set 
            {
                if (_PersoonNaam != value && _PersoonNaam != null)
                {
                    IsDirty = true;
                }
                _PersoonNaam = value;
                this.OnPropertyChanged("PersoonNaam");
            }
        }

        private string _PersoonVoornaam;
        public string PersoonVoornaam
        {
            get { return _PersoonVoornaam; }
            set 
            {
                if (_PersoonVoornaam != value && _PersoonVoornaam != null)
                {
                    IsDirty = true;
                }
                _PersoonVoornaam = value;
                this.OnPropertyChanged("PersoonVoornaam");
            }
        }

        private string _Login;
        public string Login
        {
            get { return _Login; }
            set 
            {
                // As with the name fields, the first assignment over null does not count as an
                // edit.
                if (_Login != value && _Login != null )
                {
                    IsDirty = true;
                }
                _Login = value;
                this.OnPropertyChanged("Login");
            }
        }

        /// <summary>
        /// Held as an int, and changing it does not set IsDirty.
        /// </summary>
        private int _btnOpslaanVisible;
        public int btnOpslaanVisible
        {
            get { return _btnOpslaanVisible; }
            set
            {
                _btnOpslaanVisible = value;
                this.OnPropertyChanged(nameof(btnOpslaanVisible));
            }
        }

        private int _GekozenIndex;
        public int GekozenIndex
        {
            get { return _GekozenIndex; }
            set 
            { 
                _GekozenIndex = value;
                this.OnPropertyChanged("GekozenIndex");
            }
        }

        private bool _WachtwoordReset;
        public bool WachtwoordReset
        {
            get { return _WachtwoordReset; }
            set 
            {
                _WachtwoordReset = value;
                this.OnPropertyChanged("WachtwoordReset");
            }
        }

        #region "Overig"

        private string _DB;
        public string DB
        {
            get { return _DB; }
            set
            {
                _DB = value;
                this.OnPropertyChanged("DB");
            }
        }

        #endregion "Overig"

        #region "Overrides"

        public override string ToString()
        {
            // Puts the last name first, then a space and the first name; a null part leaves that
            // side of the space empty.
            return $"{PersoonNaam} {PersoonVoornaam}";
        }

        #endregion "Overrides"



        #region "Hulp Methods"

        /// <summary>
        /// Accepts text that starts with one uppercase A–Z letter followed by at least one hyphen,
        /// space, ASCII letter or é. So "Ab" and "Ab cd-Ef" pass, while "ab", the single letter "A"
        /// and "Éa" fail, the last because É is outside [A-Z].
        /// </summary>
        private bool ControleNaam(string persoonVoornaam)
        {
            Regex r = new Regex(@"^([A-Z]{1})([- a-zA-Zé]+)$");
            var results = r.Matches(persoonVoornaam);
            // The pattern is anchored at both ends, so it can match at most once; a count of 1
            // means the whole string fit.
            if (results.Count == 1)
            {
                return true;
            }
            return false;
        }

        #endregion "Hulp Methods"

        #region IDataErrorInfo Members

        string IDataErrorInfo.Error
        {
            get { return base.Error; }
        }

        #region Validatie

        /// <summary>
        /// Returns an empty string for a valid name, a message for an invalid one, and null for any
        /// other column, including Login and the extra values.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                string result = string.Empty;
                switch (columnName)
                {
                    case "PersoonNaam":
                        if (string.IsNullOrWhiteSpace(_PersoonNaam))
                        {
                            result = "Dit is een verplicht veld!";
                            if (!ErrorList.Contains(nameof(PersoonNaam)))
                            {
                                ErrorList.Add(nameof(PersoonNaam));
                            }
                        }
                        else
                        {
                            // The limit of 20 is checked before the pattern, so a 21-character
                            // name reports only the too-long message even if it also contains
                            // digits.
                            if (PersoonNaam.Length > 20)
                            {
                                result = "De naam is te lang!";
                                if (!ErrorList.Contains(nameof(PersoonNaam)))
                                {
                                    ErrorList.Add(nameof(PersoonNaam));
                                }
                            }
                            else
                            {
                                // Runs only on non-blank text of at most 20 characters, so
                                // ControleNaam never receives null from here.
                                if (!ControleNaam(PersoonNaam))
                                {
                                    result = "De naam mag enkel letters, hoofdletters, spaties en koppeltekens bevatten"; 
                                    if (!ErrorList.Contains(nameof(PersoonNaam)))
                                    {
                                        ErrorList.Add(nameof(PersoonNaam));
                                    }
                                }
                                else
                                {
                                    // Passing all three checks removes any earlier entry, so a
                                    // corrected name clears its error.
                                    if (ErrorList.Contains(nameof(PersoonNaam)))
                                    {
                                        ErrorList.Remove(nameof(PersoonNaam));
                                    }
                                }
                                
                            }
                        }
                        return result;

                    case "PersoonVoornaam":
                        // Same chain as PersoonNaam, with its own ErrorList entry so the two names
                        // fail and recover independently.
                        if (string.IsNullOrWhiteSpace(_PersoonVoornaam))
                        {
                            result = "Dit is een verplicht veld!";
                            if (!ErrorList.Contains(nameof(PersoonVoornaam)))
                            {
                                ErrorList.Add(nameof(PersoonVoornaam));
                            }
                        }
                        else
                        {
                            if (PersoonVoornaam.Length > 20)
                            {
                                result = "De naam is te lang!";
                                if (!ErrorList.Contains(nameof(PersoonVoornaam)))
                                {
                                    ErrorList.Add(nameof(PersoonVoornaam));
                                }
                            }
                            else
                            {
                                if (!ControleNaam(PersoonVoornaam))
                                {
                                    result = "De voornaam mag enkel letters, hoofdletters, spaties en koppeltekens bevatten";
                                    // The Contains guard keeps repeated validation passes from
                                    // adding the same name twice.
                                    if (!ErrorList.Contains(nameof(PersoonVoornaam)))
                                    {
                                        ErrorList.Add(nameof(PersoonVoornaam));
                                    }
                                }
                                else
                                {
                                    if (ErrorList.Contains(nameof(PersoonVoornaam)))
                                    {
                                        ErrorList.Remove(nameof(PersoonVoornaam));
                                    }
                                }
                            }
                        }

                        return result;

                    default:
                        // Columns this indexer does not check get null rather than an empty
                        // string.
                        result = null;

                        return result;
                }
            }
        }

        #endregion Validatie

        #endregion IDataErrorInfo Members
    }
}
