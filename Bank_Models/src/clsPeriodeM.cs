/*
 * Models a period record with an ID, a required description and an optional short code, exposed
 * for data binding through the base class's OnPropertyChanged. Edits to either text field set
 * IsDirty once a prior value existed. The IDataErrorInfo indexer checks each text field on request
 * and adds or removes that field's name in ErrorList, so the list reflects the most recent check
 * of every field. The base Error text is passed through unchanged by the explicit interface
 * member.
 */
using Bank_Common;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Bank_Models
{
    public class clsPeriodeM : clsCommonModelPropertiesBase, IDataErrorInfo
    {
        private int _PeriodeID;
        public int PeriodeID
        {
            get { return _PeriodeID; }
            set 
            {
                _PeriodeID = value;
                this.OnPropertyChanged("PeriodeID");
            }
        }

        private string _PeriodeOmschr;
        public string PeriodeOmschr
        {
            get { return _PeriodeOmschr; }
            set
            {
                // An assignment over null is treated as loading, not editing, so it leaves IsDirty
                // untouched. The notification fires on every set, even when the value is the same.
                if (_PeriodeOmschr != value && _PeriodeOmschr != null)
                {
                    IsDirty = true;
                }
                _PeriodeOmschr = value;
                this.OnPropertyChanged("PeriodeOmschr");
            }
        }

        private string _PeriodeKort;
        public string PeriodeKort
        {
            get 
            { 
                return _PeriodeKort;
            }
            set 
            {
                // Same dirty rule as PeriodeOmschr: only a change to an existing non-null value
                // counts.
                if (_PeriodeKort != value && _PeriodeKort != null)
                {
                    IsDirty = true;
                }
                _PeriodeKort = value;
                this.OnPropertyChanged("PeriodeKort");
            }
        }

        #region "Overrides"

        public override string ToString()
        {
            return PeriodeOmschr;
        }

        #endregion "Overrides"

        #region "Hulp Methods"



        #endregion "Hulp Methods"

        #region IDataErrorInfo Members

        string IDataErrorInfo.Error
        {
            get { return base.Error; }
        }

        #region Validatie

        /// <summary>
        /// Dispatches on the property name. An empty string means valid, a message means invalid,
        /// and null is returned for names it does not check, such as PeriodeID.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                string result = string.Empty;

                switch (columnName)
                {
                    case "PeriodeOmschr":
                        if (string.IsNullOrWhiteSpace(_PeriodeOmschr))
                        {
                            result = "Dit is een verplicht veld!";
                            if (!ErrorList.Contains(nameof(PeriodeOmschr)))
                            {
                                ErrorList.Add(nameof(PeriodeOmschr));
                            }
                        }
                        else
                        {
                            // Blank text is caught first, so this length test only sees real text;
                            // 250 characters pass and 251 fail.
                            if (PeriodeOmschr.Length > 250)
                            {
                                result = "Omschrijving is te lang!";
                                if (!ErrorList.Contains(nameof(PeriodeOmschr)))
                                {
                                    ErrorList.Add(nameof(PeriodeOmschr));
                                }
                            }
                            else
                            {
                                if (ErrorList.Contains(nameof(PeriodeOmschr)))
                                {
                                    ErrorList.Remove(nameof(PeriodeOmschr));
                                }
                            }
                        }
                        return result;

                    case "PeriodeKort":
                        // The short code is optional, so null and empty pass. Only text longer
                        // than 3 characters fails: "JAN" is valid, while "JANU" gets the too-long
                        // message shared with the description.
                        if (PeriodeKort != null && PeriodeKort.Length > 3)
                        {
                            result = "Omschrijving is te lang!";
                            if (!ErrorList.Contains(nameof(PeriodeKort)))
                            {
                                ErrorList.Add(nameof(PeriodeKort));
                            }
                        }
                        else
                        {
                            // Removing the name on success lets a corrected value clear the
                            // earlier error from ErrorList.
                            if (ErrorList.Contains(nameof(PeriodeKort)))
                            {
                                ErrorList.Remove(nameof(PeriodeKort));
                            }
                        }
                        return result;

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
