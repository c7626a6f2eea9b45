/*
 * Holds one account record as a bindable model. Each property setter stores the value, may set the
 * inherited IsDirty flag, and raises OnPropertyChanged so bound views refresh. Validation runs
 * through the IDataErrorInfo indexer, which binding calls with a property name. For an invalid
 * value it returns a message, and it keeps the inherited ErrorList in step: the name is added once
 * while the value is invalid and removed once it is valid. This class sets IsDirty and never
 * clears it.
 */
using Bank_Common;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;

namespace Bank_Models
{
    public class clsRekM : clsCommonModelPropertiesBase, IDataErrorInfo
    {
        #region fields
        private int _RekeningID;
        private string _RekeningOmschr;
        private string _RekOmschrKort;
        private string _RekeningNR;
        private string _Bank;
        private decimal _BeginSaldo;
        private DateTime _BeginDatum;
        /// <summary>
        /// Zero, the int default, means no account type is set, and the indexer rejects any value
        /// that is not above zero.
        /// </summary>
        private int _TypeRekID;
        private int _NieuwRecordID;
        #endregion
        #region properties

        /// <summary>
        /// Setting the ID raises change notification but never touches IsDirty, so assigning a key
        /// does not count as an edit.
        /// </summary>
        public int RekeningID { get => _RekeningID; set { _RekeningID = value; OnPropertyChanged(nameof(RekeningID)); } }
        public string RekeningOmschr
        {
            get => _RekeningOmschr;
            set
            {
                // A change counts as an edit only when a previous value exists. The first
                // assignment over null leaves IsDirty alone, while changing "A" to "B" sets it.
                if (_RekeningOmschr != value && _RekeningOmschr != null) { IsDirty = true;}
                _RekeningOmschr = value; 
                OnPropertyChanged(nameof(RekeningOmschr));
            }
        }
        public string RekOmschrKort 
        { 
            get => _RekOmschrKort;
            set
            {
                // The same null guard applies here, so only replacing an existing short
                // description marks the record dirty.
                if (_RekOmschrKort != value && _RekOmschrKort != null) { IsDirty = true; }
                _RekOmschrKort = value;
                OnPropertyChanged(nameof(RekOmschrKort));
            }
        }
        public string RekeningNR 
        { 
            get => _RekeningNR;
            set
            {
                if (_RekeningNR != value && _RekeningNR != null) { IsDirty = true; }
                _RekeningNR = value;
                OnPropertyChanged(nameof(RekeningNR));

            }
        }
        public string Bank 
        { 
            get => _Bank;
            set
            {
                if (_Bank != value && _Bank != null) { IsDirty = true; }
                _Bank = value;
                OnPropertyChanged(nameof(Bank));
            }
        }
        public decimal BeginSaldo 
        { 
            get => _BeginSaldo; 
            set
            {
                // IsDirty is set only when the value differs and the old balance is zero or more.
                // Going from 0 to 100 sets it, while going from -5 to 100 stores the value without
                // setting IsDirty.
                if (_BeginSaldo != value && _BeginSaldo >= 0) { IsDirty = true;}
                _BeginSaldo = value;
                OnPropertyChanged(nameof(BeginSaldo));
            }
        }
        public DateTime BeginDatum 
        { 
            get => _BeginDatum; 
            set
            {
                // There is no null guard here, so even the first assignment over the default
                // DateTime sets IsDirty.
                if (_BeginDatum != value)
                {
                    IsDirty = true;
                }

                _BeginDatum = value;
                OnPropertyChanged(nameof(BeginDatum));
            }
        }
        public int TypeRekID 
        { 
            get => _TypeRekID; 
            set {
                // Any change, including the first one from the default 0, sets IsDirty.
                if(_TypeRekID != value) { IsDirty = true; }
                _TypeRekID = value;               
                OnPropertyChanged(nameof(TypeRekID));
            } 
        }
        /// <summary>
        /// Like RekeningID, this is stored and announced without touching IsDirty.
        /// </summary>
        public int NieuwRecordID { get => _NieuwRecordID; set { _NieuwRecordID = value; OnPropertyChanged(nameof(NieuwRecordID)); } }


        #endregion
        #region methods
        /// <summary>
        /// Returns the long description, which is null until it has been assigned.
        /// </summary>
        public override string ToString()
        {
            return RekeningOmschr;
        }
        /// <summary>
        /// Each checked case either returns a message and adds the property name to ErrorList, or
        /// returns an empty string and removes the name. ErrorList therefore holds the names found
        /// invalid on their latest check.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                string result = string.Empty;
                //IDataErrorInfo.Item returns a String representing the validation error message . To specify that 
                //there is no error for the specified column name, return either null or Empty * .
                switch (columnName)
                {
                    case nameof(RekeningOmschr):
                        // Null, empty or whitespace-only text fails here, so the length check
                        // below only ever sees non-blank text.
                        if (string.IsNullOrWhiteSpace(_RekeningOmschr))
                        {
                            result = "Dit is een verplicht veld!";
                            if (!ErrorList.Contains(nameof(RekeningOmschr))) { ErrorList.Add(nameof(RekeningOmschr)); }
                        }
                        else
                        {

                            // Up to 50 characters pass, and 51 characters give the too-long
                            // message.
                            if (RekeningOmschr.Length > 50)
                            {
                                result = "Omschrijving is te lang!";
                                if (!ErrorList.Contains(nameof(RekeningOmschr)))
                                {
                                    ErrorList.Add(nameof(RekeningOmschr));
                                }
                            }
                            else
                            {
                                if(ErrorList.Contains(nameof(RekeningOmschr))) { ErrorList.Remove(nameof(RekeningOmschr)); }
                            }
                        }
                        break;
                    case nameof(RekOmschrKort):
                        if (string.IsNullOrWhiteSpace(_RekOmschrKort))
                        {
                            result = "Dit is een verplicht veld!";
                            if (!ErrorList.Contains(nameof(RekOmschrKort))) { ErrorList.Add(nameof(RekOmschrKort)); }
                        }
                        else
                        {
                            // The short description allows at most 5 characters: "ABCDE" passes
                            // and "ABCDEF" fails.
                            if (RekOmschrKort.Length > 5)
                            {
                                result = "Omschrijving is te lang!";
                                if (!ErrorList.Contains(nameof(RekOmschrKort)))
                                {
                                    ErrorList.Add(nameof(RekOmschrKort));
                                }
                            }
                            else
                            {
                                if (ErrorList.Contains(nameof(RekOmschrKort))) { ErrorList.Remove(nameof(RekOmschrKort)); }
                            }
                        }
                            break;
                    case nameof(Bank):
                        if (string.IsNullOrWhiteSpace(_Bank))
                        {
                            result = "Dit is een verplicht veld!";
                            if (!ErrorList.Contains(nameof(Bank))) { ErrorList.Add(nameof(Bank)); }
                        }
                        else
                        {
                            // The bank name allows at most 10 characters, and 11 fail.
                            if (Bank.Length > 10)
                            {
                                result = "Omschrijving is te lang!";
                                if (!ErrorList.Contains(nameof(Bank)))
                                {
                                    ErrorList.Add(nameof(Bank));
                                }
                            }
                            else
                            {
                                if (ErrorList.Contains(nameof(Bank))) { ErrorList.Remove(nameof(Bank)); }
                            }
                        }
                            break;
                    case nameof(BeginSaldo):
                        // Zero is allowed, and only a negative opening balance is an error.
                        if(BeginSaldo < 0)
                        {
                            result = "Mag niet kleiner zijn dan nul";
                            if(!ErrorList.Contains(nameof(BeginSaldo)))
                            {
                                ErrorList.Add(nameof(BeginSaldo));
                            }
                        }
                        else
                        {
                            if (ErrorList.Contains(nameof(BeginSaldo))) { ErrorList.Remove(nameof(BeginSaldo)); }
                        }
                        break;
                    case nameof(TypeRekID):
                        // Only a positive ID passes, so the unset default of 0 returns the choice
                        // message.
                        if (TypeRekID > 0)
                        {
                            if (ErrorList.Contains(nameof(TypeRekID))) { ErrorList.Remove(nameof(TypeRekID)); }
                        }
                        else
                        {
                            result = "Maak een keuze!";
                            if (!ErrorList.Contains(nameof(TypeRekID))) { ErrorList.Add(nameof(TypeRekID)); }
                        }
                        break;
                    default:
                        // Unchecked names, such as BeginDatum or the IDs, return null, which
                        // IDataErrorInfo treats as no error, and they leave ErrorList unchanged.
                        result = null;
                        break;
                }

                return result;
            }
        }
        #endregion
    }
}
