/*
 * Holds one standing order's fields for data binding: each setter stores the value and raises a
 * property-change notification, and most setters also set the inherited IsDirty flag once a field
 * that already held a value is changed, so filling a fresh object from empty defaults leaves it
 * clean. The validation indexer checks one named field per call and returns a message or an empty
 * string. It also keeps the inherited ErrorList in step by adding the name on failure and removing
 * it on success, so ErrorList reflects only the fields queried so far. The payee-ID check also
 * reads VerrichtingTypeID.
 */
using Bank_Common;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Bank_Models
{
    /// <summary>
    /// Standing order model. The dirty rules differ per property, and the indexer validates most
    /// fields, some of them against VerrichtingTypeID.
    /// </summary>
    public class clsDomM : clsCommonModelPropertiesBase, IDataErrorInfo
    {
        private int _DomID;
        public int DomID
        {
            get { return _DomID; }
            set
            {
                // The record key has no dirty rule; setting it only notifies.
                _DomID = value;
                this.OnPropertyChanged("DomID");
            }
        }

        private string _DomOmschr;
        public string DomOmschr
        {
            get { return _DomOmschr; }
            set
            {
                // A change counts as dirty only when the previous text was non-null and differs by
                // value, so the first assignment from null stays clean. Example: null to "Huur"
                // leaves IsDirty alone, then "Huur" to "Huur april" sets it; no setter here sets
                // it back to false.
                if (_DomOmschr != value && _DomOmschr != null)
                {
                    IsDirty = true;
                }
                _DomOmschr = value;
                this.OnPropertyChanged("DomOmschr");
            }
        }

        private string _DomCommentaar;
        public string DomCommentaar
        {
            get { return _DomCommentaar; }
            set
            {
                // Same null-guarded rule as the description: replacing existing text with
                // different text, including an empty string, marks the record dirty.
                if (_DomCommentaar != value && _DomCommentaar != null)
                {
                    IsDirty = true;
                }
                _DomCommentaar = value;
                this.OnPropertyChanged("DomCommentaar");
            }
        }

        private decimal _DomBedrag;
        public decimal DomBedrag
        {
            get { return _DomBedrag; }
            set
            {
                // Moving from the initial 0 never marks the record dirty; a change from a nonzero
                // amount to another amount does.
                if (_DomBedrag != 0.00M && _DomBedrag != value)
                {
                    IsDirty = true;
                }

                // Example: 0 to 12.50 stays clean, 12.50 to 15.00 sets IsDirty, and 12.50 to 12.50
                // does not; a negative prior amount also counts as nonzero.
                _DomBedrag = value;
                this.OnPropertyChanged("DomBedrag");
            }
        }

        private int _DomDagVerrichting;
        public int DomDagVerrichting
        {
            get { return _DomDagVerrichting; }
            set
            {
                // Same rule as the amount: only a change away from a nonzero day sets IsDirty.
                if (_DomDagVerrichting != 0 && _DomDagVerrichting != value)
                {
                    IsDirty = true;
                }
                // Example: 0 to 15 stays clean, 15 to 28 sets IsDirty, 15 to 15 does not.
                _DomDagVerrichting = value;
                OnPropertyChanged(nameof(DomDagVerrichting));
            }
        }

        private int _RekID;
        public int RekID
        {
            get { return _RekID; }
            set
            {
                // Only an already chosen account, meaning RekID above 0, makes a reassignment
                // dirty.
                if (_RekID > 0)
                {
                    // Unlike the day and amount setters there is no equality check, so assigning
                    // the same RekID again, for example 4 to 4, still sets IsDirty.
                    IsDirty = true;
                }
                _RekID = value;
                this.OnPropertyChanged("RekID");
            }
        }

        private int _BegunstigdeID;
        public int BegunstigdeID
        {
            get { return _BegunstigdeID; }
            set
            {
                // As with the account, only an already chosen payee makes a reassignment dirty;
                // unlike the other ID setters, setting the same ID again leaves IsDirty unchanged.
                if (_BegunstigdeID != value && _BegunstigdeID > 0)
                {
                    IsDirty = true;
                }
                _BegunstigdeID = value;
                this.OnPropertyChanged("BegunstigdeID");
            }
        }

        private string _Begunstigde;
        public string Begunstigde
        {
            get { return _Begunstigde; }
            set
            {
                // Same null-guarded text rule as the description; the payee name and BegunstigdeID
                // are stored independently, so changing one does not update the other.
                if ( _Begunstigde != value  && _Begunstigde != null ) 
                {
                    IsDirty = true;
                }
                _Begunstigde = value;
                this.OnPropertyChanged("Begunstigde");
            }
        }

        private int _CatID;
        public int CatID
        {
            get { return _CatID; }
            set
            {
                // As with the account, only an already chosen category makes a reassignment dirty.
                if (_CatID > 0 )
                {
                    IsDirty = true;
                }
                _CatID = value;
                this.OnPropertyChanged("CatID");
            }
        }

        private int _SubCatID;
        public int SubCatID
        {
            get { return _SubCatID; }
            set
            {
                // SubCatID follows the same rule and is independent of CatID here, so changing the
                // category does not clear or reset the subcategory.
                if (_SubCatID > 0)
                {
                    IsDirty = true;
                }
                _SubCatID = value;
                this.OnPropertyChanged("SubCatID");
            }
        }

        private int _VerrichtingTypeID;
        public int VerrichtingTypeID
        {
            get { return _VerrichtingTypeID; }
            set
            {
                // Same rule as the other IDs. The value stored here decides whether the indexer's
                // BegunstigdeID case demands a payee.
                if (_VerrichtingTypeID > 0)
                {
                    IsDirty = true;
                }
                _VerrichtingTypeID = value;
                this.OnPropertyChanged("VerrichtingTypeID");
            }
        }

        private int _PeriodeID;
        public int PeriodeID
        {
            get { return _PeriodeID; }
            set
            {
                // Dirty on any assignment, including the same value, once PeriodeID is above 0.
                if (_PeriodeID > 0)
                {
                    IsDirty = true;
                }
                _PeriodeID = value;
                this.OnPropertyChanged("PeriodeID");
            }
        }

        private int _WeekendVerwerking;
        public int WeekendVerwerking
        {
            get { return _WeekendVerwerking; }
            set
            {
                // This test is != 0 rather than > 0, so a negative prior value also makes any
                // assignment dirty, including one of the same value.
                if (_WeekendVerwerking != 0)
                {
                    IsDirty = true;
                }
                _WeekendVerwerking = value;
                OnPropertyChanged(nameof(WeekendVerwerking));
            }
        }

        private bool _Actief;
        public bool Actief
        {
            get { return _Actief; }
            set
            {
                // Actief and Automatisch never set IsDirty.
                _Actief = value;
                this.OnPropertyChanged("Actief");
            }
        }

        private bool _Automatisch;
        public bool Automatisch
        {
            get { return _Automatisch; }
            set
            {
                _Automatisch = value;
                this.OnPropertyChanged("Automatisch");
            }
        }

        private string _StartMaand;
        public string StartMaand
        {
            get { return _StartMaand; }
            set
            {
                // Null-guarded text rule: switching from the placeholder "Maak keuze" to a real
                // month is a change from a non-null value and sets IsDirty.
                if (_StartMaand != value && _StartMaand != null )
                {
                    IsDirty = true;
                }
                _StartMaand = value;
                this.OnPropertyChanged("StartMaand");
            }
        }

        #region "Overrides"

        public override string ToString()
        {
            // Returns the description, so a list that shows these objects without a template
            // displays DomOmschr; the result is null until a description is set.
            return DomOmschr;
        }

        #endregion "Overrides"



        #region "Hulp Methods"



        #endregion "Hulp Methods"

        #region IDataErrorInfo Members

        string IDataErrorInfo.Error
        {
            // Explicit interface member that forwards to the base class Error property; the public
            // indexer below supplies the per-field half of the interface.
            get { return base.Error; }
        }

        #region Validatie

        /// <summary>
        /// Validation indexer. Each case adds or removes its property name in ErrorList and returns
        /// an empty string on success; unknown names return null.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                // result starts empty so each passing case returns an empty string; only the
                // default case changes it to null.
                string result = string.Empty;

                switch (columnName)
                {
                    case "DomCommentaar":
                        // The required check reads the backing field; IsNullOrWhiteSpace treats
                        // null, empty and spaces-only text as missing.
                        if (string.IsNullOrWhiteSpace(_DomCommentaar))
                        {
                            result = "Dit is een verplicht veld!";
                            // The Contains guard keeps each name in ErrorList at most once, so
                            // repeated queries of a failing field add no duplicates.
                            if (!ErrorList.Contains(nameof(DomCommentaar)))
                            {
                                ErrorList.Add(nameof(DomCommentaar));
                            }
                        }
                        else
                        {
                            // The comment is required and limited to 250 characters, while the
                            // description and payee are limited to 50.
                            if (DomCommentaar.Length > 250)
                            {
                                result = "Commentaar is te lang!";
                                if (!ErrorList.Contains(nameof(DomCommentaar)))
                                {
                                    ErrorList.Add(nameof(DomCommentaar));
                                }
                            }
                            else
                            {
                                // On success the name is removed, so an error fixed by editing
                                // leaves ErrorList the next time this column is queried.
                                if (ErrorList.Contains(nameof(DomCommentaar)))
                                {
                                    ErrorList.Remove(nameof(DomCommentaar));
                                }
                            }
                        }
                        return result;

                    case "DomOmschr":
                        if (string.IsNullOrWhiteSpace(_DomOmschr))
                        {
                            result = "Dit is een verplicht veld!";
                            if (!ErrorList.Contains(nameof(DomOmschr)))
                            {
                                ErrorList.Add(nameof(DomOmschr));
                            }
                        }
                        else
                        {
                            // Example: a 51-character description fails and a 50-character one
                            // passes.
                            if (DomOmschr.Length > 50)
                            {
                                result = "Omschrijving is te lang!";
                                if (!ErrorList.Contains(nameof(DomOmschr)))
                                {
                                    ErrorList.Add(nameof(DomOmschr));
                                }
                            }
                            else
                            {
                                if (ErrorList.Contains(nameof(DomOmschr)))
                                {
                                    ErrorList.Remove(nameof(DomOmschr));
                                }
                            }
                        }
                        return result;

                    case "Begunstigde":
                        // The payee text is required for every VerrichtingTypeID, unlike
                        // BegunstigdeID below, which is required only for types 5 and 3.
                        if (string.IsNullOrWhiteSpace(_Begunstigde) )
                        {
                           result = "Dit is een verplicht veld!";
                            if (!ErrorList.Contains(nameof(Begunstigde)))
                            {
                                ErrorList.Add(nameof(Begunstigde));
                            }

                        }
                        else
                        {
                            if (Begunstigde.Length > 50)
                            {
                                result = "Begunstigde is te lang!";
                                if (!ErrorList.Contains(nameof(Begunstigde)))
                                {
                                    ErrorList.Add(nameof(Begunstigde));
                                }
                            }
                            else
                            {
                                if (ErrorList.Contains(nameof(Begunstigde)))
                                {
                                    ErrorList.Remove(nameof(Begunstigde));
                                }
                            }
                        }
                        return result;

                    case "BegunstigdeID":
                        // A payee is required only when VerrichtingTypeID is 5 or 3. For other
                        // types an unset BegunstigdeID is accepted and any earlier error is
                        // cleared. The error is recalculated only when WPF queries this column, so
                        // changing VerrichtingTypeID alone does not refresh it.
                        if (BegunstigdeID <= 0 && (VerrichtingTypeID == 5 || VerrichtingTypeID == 3))
                        {
                            // Example: type 3 with BegunstigdeID 0 returns "Maak een keuze", while
                            // type 1 with BegunstigdeID 0 returns an empty string; a negative ID
                            // counts as unset.
                            result = "Maak een keuze";
                            if (!ErrorList.Contains(nameof(BegunstigdeID)))
                            {
                                ErrorList.Add(nameof(BegunstigdeID));
                            }
                        }
                        else
                        {
                            if (ErrorList.Contains(nameof(BegunstigdeID)))
                            {
                                ErrorList.Remove(nameof(BegunstigdeID));
                            }
                        }
                        return result;

                    case "DomBedrag":
                        // Zero and negative amounts are rejected, so the amount must be at least
                        // 0.01.
                        if (_DomBedrag <= 0.00M)
                        {
                            result = "Bedrag moet groter zijn dan 0 !";
                            if (!ErrorList.Contains(nameof(DomBedrag)))
                            {
                                ErrorList.Add(nameof(DomBedrag));
                            }
                        }
                        else
                        {
                            if (ErrorList.Contains(nameof(DomBedrag)))
                            {
                                ErrorList.Remove(nameof(DomBedrag));
                            }
                        }
                        return result;

                    case nameof(DomDagVerrichting):
                        // Only the range 1 to 31 is checked. A day such as 31 passes regardless of
                        // month length.
                        if (DomDagVerrichting < 1 || DomDagVerrichting > 31 )
                        {
                            result = "Dag 1 -> 31 !";
                            if (!ErrorList.Contains(nameof(DomDagVerrichting)))
                            {
                                ErrorList.Add(nameof(DomDagVerrichting));
                            }
                        }
                        else
                        {
                            if (ErrorList.Contains(nameof(DomDagVerrichting)))
                            {
                                ErrorList.Remove(nameof(DomDagVerrichting));
                            }
                        }
                        return result;


                    case "RekID":
                        // 0 means no choice was made. Negative values pass this check, but
                        // PeriodeID and WeekendVerwerking reject them.
                        if (RekID == 0)
                        {
                            result = "Maak een keuze";
                            if (!ErrorList.Contains(nameof(RekID)))
                            {
                                ErrorList.Add(nameof(RekID));
                            }
                        }
                        else
                        {
                            if (ErrorList.Contains(nameof(RekID)))
                            {
                                ErrorList.Remove(nameof(RekID));
                            }
                        }
                        return result;


                    case "CatID":
                        // Same test as RekID: only 0 fails, so a negative CatID passes.
                        if (CatID == 0)
                        {
                            result = "Maak een keuze";
                            if (!ErrorList.Contains(nameof(CatID)))
                            {
                                ErrorList.Add(nameof(CatID));
                            }
                        }
                        else
                        {
                            if (ErrorList.Contains(nameof(CatID)))
                            {
                                ErrorList.Remove(nameof(CatID));
                            }
                        }
                        return result;


                    case "SubCatID":
                        // SubCatID is checked on its own; nothing here compares it with CatID.
                        if (SubCatID == 0)
                        {
                            result = "Maak een keuze";
                            if (!ErrorList.Contains(nameof(SubCatID)))
                            {
                                ErrorList.Add(nameof(SubCatID));
                            }
                        }
                        else
                        {
                            if (ErrorList.Contains(nameof(SubCatID)))
                            {
                                ErrorList.Remove(nameof(SubCatID));
                            }
                        }
                        return result;


                    case "VerrichtingTypeID":
                        // Only 0 fails; the type chosen here also decides the outcome of the
                        // BegunstigdeID case above.
                        if (VerrichtingTypeID == 0)
                        {
                            result = "Maak een keuze";
                            if (!ErrorList.Contains(nameof(VerrichtingTypeID)))
                            {
                                ErrorList.Add(nameof(VerrichtingTypeID));
                            }
                        }
                        else
                        {
                            if (ErrorList.Contains(nameof(VerrichtingTypeID)))
                            {
                                ErrorList.Remove(nameof(VerrichtingTypeID));
                            }
                        }
                        return result;

                    case nameof(WeekendVerwerking):
                        // Unlike the ID checks above, zero and negative values both fail. Example:
                        // -1 and 0 return "Maak een keuze", 1 passes.
                        if (WeekendVerwerking <= 0 )
                        {
                            result = "Maak een keuze";
                            if (!ErrorList.Contains(nameof(WeekendVerwerking)))
                            {
                                ErrorList.Add(nameof(WeekendVerwerking));
                            }
                        }
                        else
                        {
                            if (ErrorList.Contains(nameof(WeekendVerwerking)))
                            {
                                ErrorList.Remove(nameof(WeekendVerwerking));
                            }
                        }
                        return result;

                    case "PeriodeID":
                        // PeriodeID < 1 rejects 0 and negatives, the same range as
                        // WeekendVerwerking.
                        if (PeriodeID < 1)
                        {
                            result = "Maak een keuze";
                            if (!ErrorList.Contains(nameof(PeriodeID)))
                            {
                                ErrorList.Add(nameof(PeriodeID));
                            }
                        }
                        else
                        {
                            if (ErrorList.Contains(nameof(PeriodeID)))
                            {
                                ErrorList.Remove(nameof(PeriodeID));
                            }
                        }
                        return result;

                    case "StartMaand":
                        // Whitespace-only text fails here as well as null and empty.
                        if (string.IsNullOrWhiteSpace(_StartMaand))
                        {
                            result = "Maak een keuze!";
                            if (!ErrorList.Contains(nameof(StartMaand)))
                            {
                                ErrorList.Add(nameof(StartMaand));
                            }
                        }
                        else
                        {
                            // "Maak keuze" is the placeholder entry of the month list and is
                            // treated like an empty value.
                            if (StartMaand == "Maak keuze")
                            {
                                // The comparison is exact and case-sensitive, so only that precise
                                // text is caught; it gets the same message and ErrorList entry as
                                // an empty value.
                                result = "Maak een keuze!";
                                if (!ErrorList.Contains(nameof(StartMaand)))
                                {
                                    ErrorList.Add(nameof(StartMaand));
                                }
                            }
                            else
                            {
                                if (ErrorList.Contains(nameof(StartMaand)))
                                {
                                    ErrorList.Remove(nameof(StartMaand));
                                }
                            }
                        }
                        return result;


                            // Names without a case, such as DomID, Actief and Automatisch, land
                            // here, so those fields never produce an error message or an ErrorList
                            // entry.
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
