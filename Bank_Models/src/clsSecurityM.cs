/*
 * Validates login and password-change input for data binding through IDataErrorInfo. The indexer
 * returns a message for a property name and, as a side effect, keeps the inherited ErrorList in
 * step: it adds the name while a rule fails and removes it once all rules pass. The setters raise
 * change notifications, and only the two new-password setters touch the inherited IsDirty. The
 * confirm password is checked against the first one, so a passing NieuwWachtwoord1 re-raises
 * NieuwWachtwoord2's notification to get the match rechecked. The shared flag
 * Common.BoolchkNieuwPaswoord decides whether the new-password fields are validated at all.
 */
using Bank_Common;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;

namespace Bank_Models
{
    /// <summary>
    /// Login and password-change model. The new-password rules apply only while
    /// Common.BoolchkNieuwPaswoord is true, so a plain login validates only Wachtwoord.
    /// </summary>
    public class clsSecurityM : clsCommonModelPropertiesBase, IDataErrorInfo
    {
        #region fields
        private string _Login;
        private string _Wachtwoord;
        private string _NieuwWachtwoord1;
        private string _NieuwWachtwoord2;
        private bool _Vereist;
        #endregion
        #region properties

        /// <summary>
        /// Login and Wachtwoord never set IsDirty. Only the two new-password fields count as edits.
        /// </summary>
        public string Login { get => _Login; set { _Login = value; OnPropertyChanged(nameof(Login)); } }
        public string Wachtwoord
        {
            get => _Wachtwoord;
            set
            {
                _Wachtwoord = value;
                OnPropertyChanged(nameof(Wachtwoord));
            }
        }
        public string NieuwWachtwoord1
        {
            get => _NieuwWachtwoord1;
            set
            {
                // A change marks the record dirty only when it replaces a non-null value. The
                // first assignment from null stays clean, while clearing a set value to null does
                // count.
                if (_NieuwWachtwoord1 != value && _NieuwWachtwoord1 != null) { IsDirty = true; }
                _NieuwWachtwoord1 = value;
                OnPropertyChanged(nameof(NieuwWachtwoord1));
            }
        }
        public string NieuwWachtwoord2
        {
            get => _NieuwWachtwoord2;
            set
            {
                // Same rule as NieuwWachtwoord1. For example, null to 'Abcde1' stays clean, while
                // 'Abcde1' to 'Abcde2' marks dirty.
                if (_NieuwWachtwoord2 != value && _NieuwWachtwoord2 != null) { IsDirty = true; }
                _NieuwWachtwoord2 = value;
                OnPropertyChanged(nameof(NieuwWachtwoord2));
            }
        }
        /// <summary>
        /// Does not raise PropertyChanged, so bindings do not see later changes to this flag.
        /// </summary>
        public bool Vereist { get => _Vereist; set => _Vereist = value; }

        #endregion
        #region methods
        /// <summary>
        /// ErrorList changes only when a property is queried here, so it lists only properties the
        /// binding has already asked about. A property that is never validated is never listed,
        /// even if its value breaks a rule.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                // Starts empty, so a property whose rules pass, or a new-password field while the
                // flag is off, returns an empty string.
                string result = string.Empty;

                //IDataErrorInfo.Item returns a String representing the validation error message . To specify that 
                //there is no error for the specified column name, return either null or Empty * .
                switch (columnName)
                {
                    case nameof(Wachtwoord):
                        // The checks run in a fixed order and only the first failing rule is
                        // reported: blank, under 5, no uppercase, no lowercase, no digit, over 64.
                        // For example, "abc" reports the length and not the missing capital.
                        if (string.IsNullOrWhiteSpace(Wachtwoord))
                        {
                            // Whitespace-only input, such as three spaces, gets the length message
                            // because it is treated like an empty field.
                            result = "Wachtwoord moet minstens 5 karakters bevatten";
                            if (!ErrorList.Contains(nameof(Wachtwoord))) { ErrorList.Add(nameof(Wachtwoord)); }
                        }
                        else
                        {
                            // Length counts the untrimmed string, so ' Ab1 ' with its spaces is 5
                            // long and passes this and every later check.
                            if (Wachtwoord.Length < 5)
                            {
                                result = "Wachtwoord moet minstens 5 karakters bevatten";
                                if (!ErrorList.Contains(nameof(Wachtwoord)))
                                {
                                    ErrorList.Add(nameof(Wachtwoord));
                                }
                            }
                            else if ((Wachtwoord.ToLower() == Wachtwoord))
                            {
                                // Reached when lowercasing changes nothing, as for 'abcd1'. A
                                // string with no letters at all, such as '12345', also ends here.
                                // ToLower and ToUpper use the current culture.
                                result = "Wachtwoord moet minstens 1 hoofdletter bevatten";
                                if (!ErrorList.Contains(nameof(Wachtwoord)))
                                {
                                    ErrorList.Add(nameof(Wachtwoord));
                                }
                            }
                            else if ((Wachtwoord.ToUpper() == Wachtwoord))
                            {
                                // 'ABCD1' stops here, because uppercasing it changes nothing and
                                // so it has no lowercase letter.
                                result = "Wachtwoord moet minstens 1 kleinecletter bevatten";
                                if (!ErrorList.Contains(nameof(Wachtwoord)))
                                {
                                    ErrorList.Add(nameof(Wachtwoord));
                                }

                            }
                            else if (Wachtwoord.Where(c => Char.IsDigit(c)).ToArray().Count() == 0)
                            {
                                // 'Abcde' reaches this rule with both cases present. Char.IsDigit
                                // matches none of its characters, so it fails for the missing
                                // digit.
                                result = "Wachtwoord moet minstens 1 getal bevatten";
                                if (!ErrorList.Contains(nameof(Wachtwoord)))
                                {
                                    ErrorList.Add(nameof(Wachtwoord));
                                }
                            }
                            else if (Wachtwoord.Length > 64)
                            {
                                // Being the last check, the ceiling is reported only for a
                                // password that passes all the others. A 70-character one without
                                // a digit shows the digit message instead.
                                result = "Wachtwoord mag maximum 64 tekens bevatten";
                                if (!ErrorList.Contains(nameof(Wachtwoord)))
                                {
                                    ErrorList.Add(nameof(Wachtwoord));
                                }
                            }
                            else
                            {
                                // The entry is removed only when every rule passes, so the field
                                // then counts as valid in ErrorList.
                                if (ErrorList.Contains(nameof(Wachtwoord))) { ErrorList.Remove(nameof(Wachtwoord)); }
                            }
                        }
                        break;
                    case nameof(NieuwWachtwoord1):
                        // With the flag off this returns an empty string, so the field shows as
                        // valid and its ErrorList entry stays as it was.
                        if (Common.BoolchkNieuwPaswoord == false)
                        { break; }
                        else

                        {
                            // A blank first new password gets the message without the 'Nieuw'
                            // prefix that the later checks for this field use.
                            if (string.IsNullOrWhiteSpace(NieuwWachtwoord1))
                            {
                                result = "Wachtwoord moet minstens 5 karakters bevatten";
                                if (!ErrorList.Contains(nameof(NieuwWachtwoord1))) { ErrorList.Add(nameof(NieuwWachtwoord1)); }
                            }
                            else
                            {
                                // The remaining checks repeat the Wachtwoord chain in the same
                                // order, so the same examples apply; for instance, 'Abcde' fails
                                // for the missing digit.
                                if (NieuwWachtwoord1.Length < 5)
                                {
                                    result = "Nieuw wachtwoord moet minstens 5 karakters bevatten";
                                    if (!ErrorList.Contains(nameof(NieuwWachtwoord1)))
                                    {
                                        ErrorList.Add(nameof(NieuwWachtwoord1));
                                    }
                                }
                                else if ((NieuwWachtwoord1.ToLower() == NieuwWachtwoord1))
                                {
                                    // As for Wachtwoord, 'abcde1' fails here, and so does '12345',
                                    // which has no letters.
                                    result = "Nieuw wachtwoord moet minstens 1 hoofdletter bevatten";
                                    if (!ErrorList.Contains(nameof(NieuwWachtwoord1)))
                                    {
                                        ErrorList.Add(nameof(NieuwWachtwoord1));
                                    }
                                }
                                else if ((NieuwWachtwoord1.ToUpper() == NieuwWachtwoord1))
                                {
                                    result = "Nieuw wachtwoord moet minstens 1 kleine letter bevatten";
                                    if (!ErrorList.Contains(nameof(NieuwWachtwoord1)))
                                    {
                                        ErrorList.Add(nameof(NieuwWachtwoord1));
                                    }

                                }
                                else if (NieuwWachtwoord1.Where(c => Char.IsDigit(c)).ToArray().Count() == 0)
                                {
                                    result = "Nieuw wachtwoord moet minstens 1 getal bevatten";
                                    if (!ErrorList.Contains(nameof(NieuwWachtwoord1)))
                                    {
                                        ErrorList.Add(nameof(NieuwWachtwoord1));
                                    }
                                }
                                else if (NieuwWachtwoord1.Length > 64)
                                {
                                    result = "Wachtwoord mag maximum 64 karakters bevatten";
                                    if (!ErrorList.Contains(nameof(NieuwWachtwoord1)))
                                    {
                                        ErrorList.Add(nameof(NieuwWachtwoord1));
                                    }
                                }
                                else
                                {
                                    // Assigning the confirm field to itself raises PropertyChanged
                                    // for it, so the binding revalidates the match against the new
                                    // first password. Because the value is unchanged, IsDirty is
                                    // not set.
                                    NieuwWachtwoord2 = NieuwWachtwoord2;
                                    // The entry is removed only on the path where all rules pass,
                                    // after the confirm field has been re-notified.
                                    if (ErrorList.Contains(nameof(NieuwWachtwoord1))) { ErrorList.Remove(nameof(NieuwWachtwoord1)); }
                                }
                            }

                        }
                        break;
                    case nameof(NieuwWachtwoord2):
                        // Skipped the same way as NieuwWachtwoord1 while no new password is
                        // requested.
                        if (Common.BoolchkNieuwPaswoord == false)
                        { break; }
                        else
                        {
                            // As for the first field, blank input, including whitespace-only, is
                            // reported with the length message.
                            if (string.IsNullOrWhiteSpace(NieuwWachtwoord2))
                            {
                                result = "Wachtwoord moet minstens 5 karakters bevatten";
                                if (!ErrorList.Contains(nameof(NieuwWachtwoord2))) { ErrorList.Add(nameof(NieuwWachtwoord2)); }
                            }
                            else
                            {
                                // Only length and equality are checked for the confirm field. The
                                // case and digit rules are covered by requiring it to equal
                                // NieuwWachtwoord1.
                                if (NieuwWachtwoord2.Length < 5)
                                {
                                    result = "Wachtwoord moet minstens 5 karakters bevatten";
                                    if (!ErrorList.Contains(nameof(NieuwWachtwoord2)))
                                    {
                                        ErrorList.Add(nameof(NieuwWachtwoord2));
                                    }
                                }
                                else if (NieuwWachtwoord2 != NieuwWachtwoord1 || NieuwWachtwoord1.Length < 5)
                                {
                                    // 'Abcde1' against 'Abcde2' fails here. When NieuwWachtwoord1
                                    // is null the inequality is already true, so its Length is
                                    // never read; otherwise both strings are equal and non-null
                                    // when the length test runs.
                                    result = "Wachtwoorden komen niet overeen";
                                    if (!ErrorList.Contains(nameof(NieuwWachtwoord2)))
                                    {
                                        ErrorList.Add(nameof(NieuwWachtwoord2));
                                    }
                                }
                                else if (NieuwWachtwoord2.Length > 64)
                                {
                                    // Reachable only when both fields match and are longer than 64
                                    // characters.
                                    result = "Wachtwoord mag maximum 64 tekens bevatten";
                                    if (!ErrorList.Contains(nameof(NieuwWachtwoord2)))
                                    {
                                        ErrorList.Add(nameof(NieuwWachtwoord2));
                                    }
                                }
                                else
                                {
                                    if (ErrorList.Contains(nameof(NieuwWachtwoord2))) { ErrorList.Remove(nameof(NieuwWachtwoord2)); }
                                }
                            }
                        }
                        break;

                    default:
                        // Login, Vereist and any other name fall here. Null also counts as no
                        // error, so Login is never validated.
                        result = null;
                        break;
                }

                return result;
            }
        }
        #endregion
    }
}
