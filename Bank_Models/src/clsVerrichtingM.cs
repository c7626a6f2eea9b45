/*
 * Bindable model for one transaction: account, payee, type, category and subcategory IDs, a
 * free-text comment and payee name, status flags, transaction and memo dates, the amount and the
 * balances before and after. The backed setters raise OnPropertyChanged with their own name. Each
 * setter decides on its own whether a change sets the base IsDirty flag, and for strings, the memo
 * date and the amounts it treats null or 0 as not yet set. The IDataErrorInfo indexer checks one
 * column per call, returns its message and keeps the shared ErrorList in step with the last check
 * of each column. ToString gives the transaction ID.
 */
using Bank_Common;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Bank_Models
{
    public class clsVerrichtingM : clsCommonModelPropertiesBase,IDataErrorInfo
    {
        private int _VerrichtingID;

        #region "Properties"
        private Int32 _RekeningID;
        private Int32 _BegunstigdeID;
        private Int32 _VerrichtingTypeID;
        private Int32 _CatID;
        private Int32 _SubCatID;
        private String _Commentaar;
        private String _Begunstigde;
        private Boolean _Verrekend;
        private Boolean _Debet;
        private Boolean _Geannuleerd;
        /// <summary>
        /// Null means no date is set; for MemoDatum, null also counts as not yet set when deciding
        /// IsDirty.
        /// </summary>
        private DateTime? _VerrichtingDatum;
        private DateTime? _MemoDatum;

        /// <summary>
        /// For these three amounts, 0 serves as not yet set when a setter decides whether a change
        /// marks the model dirty.
        /// </summary>
        private Decimal _VerrichtingBedrag;
        private Decimal _OudSaldo;
        private Decimal _NieuwSaldo;


       
        public Int32 RekeningID
        {
            get { return _RekeningID; }
            // The ID setters flag any change as dirty, including the first move away from 0,
            // unlike the string and amount setters, which ignore a first assignment.
            set { if ( _RekeningID != value) { IsDirty = true; } 
                _RekeningID = value;
            OnPropertyChanged("RekeningID");
            }
        }
        public Int32 BegunstigdeID
        {
            get { return _BegunstigdeID; }
            set
            {
                if (_BegunstigdeID != value) { IsDirty = true; }
                _BegunstigdeID = value;
                OnPropertyChanged("BegunstigdeID");
            }
        }
        public Int32 VerrichtingTypeID
        {
            get { return _VerrichtingTypeID; }
            set
            {
                if (_VerrichtingTypeID != value) { IsDirty = true; }
                _VerrichtingTypeID = value;
                OnPropertyChanged("VerrichtingTypeID");
            }
        }
        public Int32 CatID
        {
            get { return _CatID; }
            set
            {
                if (_CatID != value) { IsDirty = true; }
                _CatID = value;
                OnPropertyChanged("CatID");
            }
        }
        public Int32 SubCatID
        {
            get { return _SubCatID; }
            set
            {
                if (_SubCatID != value) { IsDirty = true; }
                _SubCatID = value;
                OnPropertyChanged("SubCatID");
            }
        }
        public String Commentaar
        {
            get { return _Commentaar; }
            set
            {
                // Strings mark the model dirty only when they replace a non-null value: going from
                // null to "abc" leaves IsDirty as it was, while going from "abc" to "abd" sets it.
                if (_Commentaar != value && _Commentaar != null) { IsDirty = true; }
                _Commentaar = value;
                OnPropertyChanged("Commentaar");
            }
        }
        public String Begunstigde
        {
            get { return _Begunstigde; }
            set
            {
                if (_Begunstigde != value && _Begunstigde != null) { IsDirty = true; }
                _Begunstigde = value;
                OnPropertyChanged("Begunstigde");
            }
        }
        public Boolean Verrekend
        {
            get { return _Verrekend; }
            set
            {
                // Verrekend, Debet, Geannuleerd and VerrichtingDatum change without touching
                // IsDirty; they only notify.
                _Verrekend = value;
                OnPropertyChanged("Verrekend");
            }
        }
        public Boolean Debet
        {
            get { return _Debet; }
            set
            {
                _Debet = value;
                OnPropertyChanged("Debet");
            }
        }
        public Boolean Geannuleerd
        {
            get { return _Geannuleerd; }
            set
            {
                _Geannuleerd = value;
                OnPropertyChanged("Geannuleerd");
            }
        }
        public DateTime? VerrichtingDatum
        {
            get { return _VerrichtingDatum; }
            set
            {
                _VerrichtingDatum = value;
                OnPropertyChanged("VerrichtingDatum");
            }
        }
        public DateTime? MemoDatum
        {
            get { return _MemoDatum; }
            set
            {
                // Setting a first memo date from null does not mark the model dirty; changing or
                // clearing an existing date does.
                if (_MemoDatum != value && _MemoDatum != null) { IsDirty = true; }
                _MemoDatum = value;
                OnPropertyChanged("MemoDatum");
            }
        }


        public Decimal VerrichtingBedrag
        {
            get { return _VerrichtingBedrag; }
            set
            {
                // An amount going from 0 to 25.00 does not mark the model dirty, but going from
                // 25.00 to 30.00 does; OudSaldo and NieuwSaldo follow the same rule.
                if (_VerrichtingBedrag != value && _VerrichtingBedrag != 0) { IsDirty = true; }
                _VerrichtingBedrag = value;
                OnPropertyChanged("VerrichtingBedrag");
            }
        }
        public Decimal OudSaldo
        {
            get { return _OudSaldo; }
            set
            {
                if (_OudSaldo != value && _OudSaldo != 0) { IsDirty = true; }
                _OudSaldo = value;
                OnPropertyChanged("OudSaldo");
            }
        }
        public Decimal NieuwSaldo
        {
            get { return _NieuwSaldo; }
            set
            {
                if (_NieuwSaldo != value && _NieuwSaldo != 0) { IsDirty = true; }
                _NieuwSaldo = value;
                OnPropertyChanged("NieuwSaldo");
            }
        }

        /// <summary>
        /// This auto-property raises no change notification and never sets IsDirty.
        /// </summary>
        public bool IsVirtueel { get; set; }
        #endregion




        public Int32 VerrichtingID
        {
            get { return this._VerrichtingID; }
            set
            {
                // Setting the ID only notifies; it never marks the model dirty.
                this._VerrichtingID = value;
                OnPropertyChanged("VerrichtingID");
            }
        }

        public override string ToString()
        {
            // Shows the numeric ID as text, for example "42".
            return this.VerrichtingID.ToString();
        }

        #region "IDataError"
        string IDataErrorInfo.Error
        {
            get { return base.Error; }
        }
        /// <summary>
        /// Validates one column per call and returns its message, String.Empty when valid, or null
        /// for columns without a rule. A failing column name is added once to the base ErrorList
        /// and removed again when it passes. Some rules read other properties: BegunstigdeID
        /// depends on VerrichtingTypeID, and VerrichtingBedrag on SubCatID and VerrichtingTypeID.
        /// Setters raise only their own name, so a dependent column's result and its ErrorList
        /// entry change only when that column is queried again.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                string result = String.Empty;
                switch (columnName)
                {

                    case "RekeningID":
                        // An ID of 0 counts as no choice and fails with "Maak een keuze"; any
                        // other value passes, negatives included.
                        if (this.RekeningID == 0)
                        {
                            result = "Maak een keuze";
                            if (!ErrorList.Contains("RekeningID")) { ErrorList.Add("RekeningID"); }
                        }
                        else
                        {
                            if (ErrorList.Contains("RekeningID")) { ErrorList.Remove("RekeningID"); }
                        }
                        break;
                    case "BegunstigdeID":
                        // A payee is required only for transaction types 3 and 5. For other types
                        // an error left from an earlier type is cleared.
                        if (this.VerrichtingTypeID == 3 || this.VerrichtingTypeID == 5)
                        {
                            if (this.BegunstigdeID == 0)
                            {
                                result = "Maak een keuze";
                                if (!ErrorList.Contains("BegunstigdeID")) { ErrorList.Add("BegunstigdeID"); }
                            }
                            else
                            {
                                if (ErrorList.Contains("BegunstigdeID")) { ErrorList.Remove("BegunstigdeID"); }
                            }
                        }
                        else if (ErrorList.Contains("BegunstigdeID")) { ErrorList.Remove("BegunstigdeID"); }
                        break;
                    case "VerrichtingTypeID":
                        // Same zero-means-no-choice rule as RekeningID.
                        if (this.VerrichtingTypeID == 0)
                        {
                            result = "Maak een keuze";
                            if (!ErrorList.Contains("VerrichtingTypeID")) { ErrorList.Add("VerrichtingTypeID"); }
                        }
                        else
                        {
                            if (ErrorList.Contains("VerrichtingTypeID")) { ErrorList.Remove("VerrichtingTypeID"); }
                        }
                        break;
                    case "CatID":
                        // Same zero-means-no-choice rule as RekeningID.
                        if (this.CatID == 0)
                        {
                            result = "Maak een keuze";
                            if (!ErrorList.Contains("CatID")) { ErrorList.Add("CatID"); }
                        }
                        else
                        {
                            if (ErrorList.Contains("CatID")) { ErrorList.Remove("CatID"); }
                        }
                        break;
                    case "SubCatID":
                        // Same zero-means-no-choice rule; a non-zero SubCatID also picks which
                        // amount rule applies below.
                        if (this.SubCatID == 0)
                        {
                            result = "Maak een keuze";
                            if (!ErrorList.Contains("SubCatID")) { ErrorList.Add("SubCatID"); }
                        }
                        else
                        {
                            if (ErrorList.Contains("SubCatID")) { ErrorList.Remove("SubCatID"); }
                        }
                        break;
                    case "Commentaar":
                        // Optional: null passes, as does any text up to 250 characters; 251
                        // characters fail.
                        if (this.Commentaar != null && (this.Commentaar.Length) > 250)
                        {
                            result = "Commentaar is te lang";
                            if (!ErrorList.Contains("Commentaar")) { ErrorList.Add("Commentaar"); }
                        }
                        else
                        {
                            if (ErrorList.Contains("Commentaar")) { ErrorList.Remove("Commentaar"); }
                        }
                        break;
                    case "Begunstigde":
                        // Required: null or whitespace fails first, then length is checked, so a
                        // 60-character name returns "Begunstigde is te lang".
                        if ((String.IsNullOrWhiteSpace(this.Begunstigde)))
                        {
                            result = "Dit is een verplicht veld!";
                            if (!ErrorList.Contains("Begunstigde")) { ErrorList.Add("Begunstigde"); }
                        }
                        else if ((this.Begunstigde.Length) > 50)
                        {
                            result = "Begunstigde is te lang";
                            if (!ErrorList.Contains("Begunstigde")) { ErrorList.Add("Begunstigde"); }
                        }
                        else
                        {
                            if (ErrorList.Contains("Begunstigde")) { ErrorList.Remove("Begunstigde"); }
                        }
                        break;
                    // Which amounts are allowed depends on the subcategory first and then on the
                    // transaction type, checked in this order.
                    case "VerrichtingBedrag":
                        // Subcategories 1 and 51 accept zero but no negative amount: 0 passes and
                        // -5 fails.
                        if ((this.SubCatID == 1 || this.SubCatID == 51))
                        {
                            if (this.VerrichtingBedrag < 0)
                            {
                                result = "Bedrag moet groter of gelijk aan nul zijn";
                                if (!ErrorList.Contains("VerrichtingBedrag")) { ErrorList.Add("VerrichtingBedrag"); }
                            }
                            else
                            {
                                if (ErrorList.Contains("VerrichtingBedrag")) { ErrorList.Remove("VerrichtingBedrag"); }
                            }
                        }
                        else if (this.SubCatID != 1 && this.SubCatID != 51 && this.VerrichtingTypeID != 1)
                        {
                            // Other subcategories with a type other than 1 need a strictly
                            // positive amount: with SubCatID 7 and type 2, both -20 and 0 fail,
                            // and 0.01 passes.
                            if (this.VerrichtingBedrag <= 0)
                            {
                                result = "Bedrag moet groter zijn dan nul";
                                if (!ErrorList.Contains("VerrichtingBedrag")) { ErrorList.Add("VerrichtingBedrag"); }
                            }
                            else
                            {
                                if (ErrorList.Contains("VerrichtingBedrag")) { ErrorList.Remove("VerrichtingBedrag"); }
                            }
                        }
                        else if (this.SubCatID != 1 && this.SubCatID != 51 && this.VerrichtingTypeID == 1)
                        {
                            // With type 1, any non-zero amount passes, negatives included:
                            // SubCatID 7, type 1 and amount -20 is valid, and only 0 fails.
                            if (this.VerrichtingBedrag == 0)
                            {
                                result = "Bedrag mag niet 0 zijn";
                                if (!ErrorList.Contains("VerrichtingBedrag")) { ErrorList.Add("VerrichtingBedrag"); }
                            }
                            else
                            {
                                if (ErrorList.Contains("VerrichtingBedrag")) { ErrorList.Remove("VerrichtingBedrag"); }
                            }
                        }
                        else if (this.VerrichtingBedrag <= 0)
                        {
                            result = "Bedrag moet groter zijn dan nul";
                            if (!ErrorList.Contains("VerrichtingBedrag")) { ErrorList.Add("VerrichtingBedrag"); }
                        }
                        else
                        {
                            if (ErrorList.Contains("VerrichtingBedrag")) { ErrorList.Remove("VerrichtingBedrag"); }
                        }
                        break;
                    default:
                        // Columns without a rule return null instead of String.Empty.
                        result = null;
                        break;
                }
                return result;
            }
        }
        #endregion
    }
}
