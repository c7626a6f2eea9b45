/*
 * Static helpers for WPF windows: an input filter that limits a TextBox to digits and one culture
 * decimal separator, two dialogs that can clear the CurrentUser login flags, amount, date and
 * padding formatters, and a builder that turns category totals into coloured legend view models.
 * The helpers keep no state; the dialogs read and write the static CurrentUser and Common
 * settings.
 */
using Bank_Common;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Text.RegularExpressions;

namespace Bank_WPF.CommonUI
{
    public static class CommonUIHelpers
    {
        /// <summary>
        /// Returns without handling when the argument is not text-input args, the source is not a
        /// TextBox, or the input text is empty.
        /// </summary>
        public static void Execute_txtPreviewTextInput(object parameter)
        {
            var previewArgs = parameter as TextCompositionEventArgs;
            if (previewArgs == null)
                return;

            var txt = previewArgs.Source as TextBox;
            if (txt == null)
                return;

            char inputChar = previewArgs.Text.Length > 0 ? previewArgs.Text[0] : '\0';
            if (inputChar == '\0')
                return;

            // Gewenste decimale separator uit cultureinfo
            string decimalSep = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator; // bijv. "," of "."

            // Matches one digit, '.' or ','. Digits are not marked handled, so the TextBox inserts
            // them itself.
            var numericRegex = new Regex(pattern: @"[0-9\.,]");
            bool authenticated = CurrentUser.IsAuthenticated;

            // Check of het karakter überhaupt toegestaan is
            if (!numericRegex.IsMatch(inputChar.ToString()))
            {
                previewArgs.Handled = true;
                return;
            }

            // Als het karakter een decimaalteken is (komma of punt)
            if (inputChar == '.' || inputChar == ',')
            {
                // Voorkom dubbele decimaalteken
                if (txt.Text.Contains(decimalSep))
                {
                    // Only the culture separator is checked, because every typed '.' or ',' is
                    // turned into it.
                    previewArgs.Handled = true;
                    return;
                }

                // Vervang het ingevoerde teken direct door de juiste decimaalseparator
                int caret = txt.CaretIndex;
                // Inserts the culture separator at the caret instead of the typed key. For
                // example, with separator ',' and the caret at the end of '12', typing '.' gives
                // '12,' and moves the caret to 3.
                txt.Text = txt.Text.Insert(caret, decimalSep);
                txt.CaretIndex = caret + decimalSep.Length;

                previewArgs.Handled = true; // originele teken niet toevoegen
                return;
            }
        }

        public static void UitloggenAdmin()
        {
            MessageBoxResult result = MessageBox.Show(
                    "Je bent ingelogd als \"Administrator\"\n" +
                    "Wil je ingelogd blijven?\"",
                    "Ingelogd als administrator",
                    MessageBoxButton.YesNo,
                    MessageBoxImage.Information,
                    MessageBoxResult.No);

            // No is the default button, and choosing it clears both login flags.
            if (result == MessageBoxResult.No)
            {
                CurrentUser.IsAuthenticatedSpec = false;
                CurrentUser.IsAuthenticated = false;

            }

        }
        public static void Uitloggen(string DBNaam)
        {
            // When Common.StatusBeveiliging is set, the user is marked authenticated without a
            // dialog; otherwise an authenticated user is asked whether to log out.
            if (!Common.StatusBeveiliging)
            {
                if (CurrentUser.IsAuthenticated)
                {
                    // The name shown is the text after 'Rek_', so 'Bank_Rek_Sparen' shows
                    // 'Sparen'. Without 'Rek_', IndexOf gives -1 and the text from index 3 is
                    // shown.
                    MessageBoxResult result = MessageBox.Show(
                    "Je bent nog ingelogd als" + "\"" + DBNaam.Substring(DBNaam.IndexOf("Rek_") + 4) + "\"" + "\n" +
                    "Wil je uitloggen?",
                    "Uitloggen",
                    MessageBoxButton.YesNo,
                    MessageBoxImage.Information,
                    MessageBoxResult.Yes);

                    if (result == MessageBoxResult.Yes)
                    {
                        CurrentUser.IsAuthenticatedSpec = false;
                        CurrentUser.IsAuthenticated = false;

                    }

                }
            }
            else
            {
                CurrentUser.IsAuthenticated = true;
            }


        }
        public static string BedragOmvormen(decimal result)
        {
            // Always gives two decimals and at least one integer digit, with no grouping: 5 gives
            // '5.00' in the current culture.
            return result.ToString("#0.00");
        }

        public static string VasteLengteString(string str, int lengte)  //vaste lengte van een veld in DataGrid
        {
            // Pads on the left with spaces so values right-align: ('42', 5) gives '   42'. Longer
            // strings come back unchanged.
            while (str.Length < lengte)
            {
                str = " " + str;
            }
            return str;
        }

        /// <summary>
        /// The colours of the legend rows, one per category in turn.
        /// </summary>
        private static readonly string[] LegendeKleuren =
        {
            "#4E79A7", "#F28E2B", "#E15759", "#76B7B2", "#59A14F", "#EDC948", "#B07AA1", "#FF9DA7", "#9C755F", "#BAB0AC"
        };

        /// <summary>
        /// Category totals as legend rows (name, amount, colour) of the budget window and the
        /// diagram; clicking a row runs klik.
        /// </summary>
        public static List<ViewModels.LegendItemVM> Legende(IEnumerable<Bank_Models.Models.CategoryTotal> totalen, ICommand klik)
        {
            return totalen.Select((t, i) =>
            {
                // Colours cycle by position, so the eleventh total (i = 10) reuses the first
                // colour. Rows keep the order of totalen.
                string kleur = LegendeKleuren[i % LegendeKleuren.Length];
                var brush = (System.Windows.Media.Brush)new System.Windows.Media.BrushConverter().ConvertFromString(kleur);
                var item = new Bank_Models.Models.LegendItem { Name = t.CatOmschr, Amount = t.Totaal, ColorHex = kleur, Color = brush, Color2 = brush };
                return new ViewModels.LegendItemVM(item, klik);
            }).ToList();
        }

        public static string DatumOmvormen(DateTime MyDate)
        {
            // Drops the time of day and zero-pads month and day.
            return MyDate.ToString("yyyy-MM-dd");
        }

    }
}
