/*
 * Holds one transaction for editing and validates it for data binding through IDataErrorInfo. Each
 * setter raises a change notification and decides whether the change counts as an edit. The ids
 * and strings set the inherited IsDirty only when they replace a value already set, the dates on
 * any change, and the amounts and balances unless the old value was negative. The indexer checks
 * the payee, the amount and the four selection ids, adding a property's name to ErrorList while
 * its rule fails and removing it once it passes.
 */
using Bank_Common;
using System;
using System.ComponentModel;
using System.Linq;

namespace Bank_Models
{
    /// <summary>
    /// Transaction model. ErrorList tracks the invalid properties, each added once and removed when
    /// its rule passes.
    /// </summary>
    public class clsVerrichtingenM : clsCommonModelPropertiesBase, IDataErrorInfo
    {
        #region fields
        /// <summary>
        /// The fields hold raw values. Only the setters apply the dirty-tracking rules, so
        /// assigning a field directly bypasses them.
        /// </summary>
        private int _VerrichtingID;
        private int _RekeningID;
        private int _CatID;
        private int _SubCatID;
        private int _VerrichtingTypeID;
        private DateTime _VerrichtingDatum;
        private DateTime _MemoDatum;
        /// <summary>
        /// The amounts start at 0, which counts as a set value under the &gt;= 0 dirty test their
        /// setters use.
        /// </summary>
        private decimal _VerrichtingBedrag;
        private decimal _OudSaldo;
        private decimal _NieuwSaldo;
        private string _Commentaar;
        private string _Begunstigde;
        private bool _Verrekend;
        private bool _Debet;

        #endregion
        #region properties

        /// <summary>
        /// The key never affects IsDirty.
        /// </summary>
        public int VerrichtingID { get => _VerrichtingID; set { _VerrichtingID = value; OnPropertyChanged(nameof(VerrichtingID)); } }
        /// <summary>
        /// This id and the other three feed the selection checks in the indexer, where only values
        /// above 0 pass.
        /// </summary>
        public int RekeningID
        {
            get => _RekeningID;
            set
            {
                // For the ids, 0 means not yet set. The first assignment from 0 keeps the record
                // clean, and only replacing a set id marks it dirty.
                if (_RekeningID != value && _RekeningID != 0) { IsDirty = true; }
                _RekeningID = value;
                OnPropertyChanged(nameof(RekeningID));
            }
        }
        public int CatID
        {
            get => _CatID;
            set
            {
                // Same 0-means-unset rule as RekeningID: 0 to 4 stays clean, while 4 to 7 marks
                // dirty.
                if (_CatID != value && _CatID != 0) { IsDirty = true; }
                _CatID = value;
                OnPropertyChanged(nameof(CatID));
            }
        }
        public int SubCatID
        {
            get => _SubCatID;
            set
            {
                if (_SubCatID != value && _SubCatID != 0) { IsDirty = true; }
                _SubCatID = value;
                OnPropertyChanged(nameof(SubCatID));
            }
        }
        public int VerrichtingTypeID
        {
            get => _VerrichtingTypeID;
            set
            {
                // VerrichtingTypeID uses the same rule, so loading all four ids into a fresh
                // instance leaves it clean.
                if (_VerrichtingTypeID != value && _VerrichtingTypeID != 0) { IsDirty = true; }
                _VerrichtingTypeID = value;
                OnPropertyChanged(nameof(VerrichtingTypeID));
            }
        }
        public DateTime VerrichtingDatum
        {
            get => _VerrichtingDatum; 
            set
            {
                // Any date change marks dirty, including the first assignment over DateTime's
                // default.
                if (_VerrichtingDatum != value)
                {
                    IsDirty = true;
                }

                _VerrichtingDatum = value;
                OnPropertyChanged(nameof(VerrichtingDatum));
            }
        }
        public DateTime MemoDatum 
        { 
            get => _MemoDatum;
            set
            {
                // MemoDatum follows VerrichtingDatum, so both dates mark a freshly filled record
                // dirty unless they are set to DateTime.MinValue.
                if (_MemoDatum != value)
                {
                    IsDirty = true;
                }

                _MemoDatum = value;
                OnPropertyChanged(nameof(MemoDatum));
            }
        }
        public decimal VerrichtingBedrag 
        { 
            get => _VerrichtingBedrag;
            set
            {
                // The check is on the old amount. A change away from a negative value does not
                // mark dirty.
                if (_VerrichtingBedrag != value && _VerrichtingBedrag >= 0) { IsDirty = true; }
                // Starting from the default 0, a first assignment of 25.00 already sets IsDirty,
                // since 0 passes the >= 0 test.
                _VerrichtingBedrag = value;
                OnPropertyChanged(nameof(VerrichtingBedrag));
            }
        }
        public decimal OudSaldo
        {
            get => _OudSaldo;
            set
            {
                // Same rule as the amount: 5 to -10 marks dirty, but -10 to 5 does not, because
                // only the old value is tested.
                if (_OudSaldo != value && _OudSaldo >= 0) { IsDirty = true; }
                _OudSaldo = value;
                OnPropertyChanged(nameof(OudSaldo));
            }
        }
        public decimal NieuwSaldo
        {
            get => _NieuwSaldo;
            set
            {
                // NieuwSaldo follows the same rule, so a negative balance can be replaced without
                // flagging the record.
                if (_NieuwSaldo != value && _NieuwSaldo >= 0) { IsDirty = true; }
                _NieuwSaldo = value;
                OnPropertyChanged(nameof(NieuwSaldo));
            }
        }

        /// <summary>
        /// Commentaar has no validation case, so any text, including null, is accepted.
        /// </summary>
        public string Commentaar
        {
            get => _Commentaar;
            set
            {
                // The first assignment from null keeps the record clean.
                if (_Commentaar != value && _Commentaar != null) { IsDirty = true; }
                _Commentaar = value;
                OnPropertyChanged(nameof(Commentaar));
            }
        }
        public string Begunstigde
        {
            get => _Begunstigde;
            set
            {
                // Same rule as Commentaar: null to 'X' stays clean, while 'X' to an empty string
                // marks dirty.
                if (_Begunstigde != value && _Begunstigde != null) { IsDirty = true; }
                _Begunstigde = value;
                OnPropertyChanged(nameof(Begunstigde));
            }
        }
        /// <summary>
        /// Verrekend and Debet never set IsDirty.
        /// </summary>
        public bool Verrekend { get => _Verrekend; set {  _Verrekend = value; OnPropertyChanged(nameof(Verrekend)); } }
        /// <summary>
        /// The amount rule does not read Debet, so the amount must be positive whether or not Debet
        /// is set.
        /// </summary>
        public bool Debet { get => _Debet; set { _Debet = value; OnPropertyChanged(nameof(Debet)); } }
        #endregion

        #region Methods
        /// <summary>
        /// Each query updates ErrorList as a side effect. The list therefore holds only properties
        /// that binding has asked about and whose rule failed at the last check.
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
                    case nameof(Begunstigde):
                        // The payee is required, with at most 50 characters. The blank test runs
                        // first, so Length is never read on null.
                        if (string.IsNullOrWhiteSpace(_Begunstigde))
                        {
                            result = "Dit is een verplicht veld!";
                            if (!ErrorList.Contains(nameof(Begunstigde))) { ErrorList.Add(nameof(Begunstigde)); }
                        }
                        else
                        {

                            // Only the blank test ignores whitespace. Length counts the untrimmed
                            // string, so 49 letters plus two trailing spaces (51) fail.
                            if (Begunstigde.Length > 50)
                            {
                                result = "Omschrijving is te lang!";
                                if (!ErrorList.Contains(nameof(Begunstigde)))
                                {
                                    ErrorList.Add(nameof(Begunstigde));
                                }
                            }
                            else
                            {
                                // Removed only when the payee is non-blank and at most 50
                                // characters long.
                                if (ErrorList.Contains(nameof(Begunstigde))) { ErrorList.Remove(nameof(Begunstigde)); }
                            }
                        }
                        break;
                    case nameof(VerrichtingBedrag):
                        // Unlike BeginSaldo, zero is rejected here. The amount must be strictly
                        // greater than 0.
                        if (VerrichtingBedrag <= 0)
                        {
                            // Zero and any negative amount get this message, for example 0.00 or
                            // -12.50, while 0.01 passes.
                            result = "Verrichtingbedrag moet positief zijn";
                            if (!ErrorList.Contains(nameof(VerrichtingBedrag)))
                            {
                                ErrorList.Add(nameof(VerrichtingBedrag));
                            }
                        }
                        else
                        {
                            if (ErrorList.Contains(nameof(VerrichtingBedrag))) { ErrorList.Remove(nameof(VerrichtingBedrag)); }
                        }
                        break;
                    case nameof(RekeningID):
                        // A positive id means an account was chosen. 0 is the unselected default.
                        if (RekeningID > 0)
                        {
                            if (ErrorList.Contains(nameof(RekeningID))) { ErrorList.Remove(nameof(RekeningID)); }
                        }
                        else
                        {
                            result = "Maak een keuze!";
                            if (!ErrorList.Contains(nameof(RekeningID))) { ErrorList.Add(nameof(RekeningID)); }
                        }
                        break;
                    case nameof(VerrichtingTypeID):
                        // Same selection rule as RekeningID. A negative id fails as well, since
                        // only values above 0 pass.
                        if (VerrichtingTypeID > 0)
                        {
                            if (ErrorList.Contains(nameof(VerrichtingTypeID))) { ErrorList.Remove(nameof(VerrichtingTypeID)); }
                        }
                        else
                        {
                            result = "Maak een keuze!";
                            if (!ErrorList.Contains(nameof(VerrichtingTypeID))) { ErrorList.Add(nameof(VerrichtingTypeID)); }
                        }
                        break;
                    case nameof(CatID):
                        // Categories follow the same rule: 0 or below fails with the choice
                        // message.
                        if (CatID > 0)
                        {
                            if (ErrorList.Contains(nameof(CatID))) { ErrorList.Remove(nameof(CatID)); }
                        }
                        else
                        {
                            result = "Maak een keuze!";
                            if (!ErrorList.Contains(nameof(CatID))) { ErrorList.Add(nameof(CatID)); }
                        }
                        break;
                    case nameof(SubCatID):
                        // The sub-category is checked on its own and is not compared with CatID
                        // here, so any pair of positive ids passes.
                        if (SubCatID > 0)
                        {
                            if (ErrorList.Contains(nameof(SubCatID))) { ErrorList.Remove(nameof(SubCatID)); }
                        }
                        else
                        {
                            result = "Maak een keuze!";
                            if (!ErrorList.Contains(nameof(SubCatID))) { ErrorList.Add(nameof(SubCatID)); }
                        }
                        break;
                    default:
                        // Commentaar, the dates, the balances, Verrekend, Debet and the key have
                        // no rule and return null.
                        result = null;
                        break;
                }

                return result;
            }
        }
        #endregion

    }
}
