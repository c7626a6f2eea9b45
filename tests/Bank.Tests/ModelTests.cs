/*
 * Checks the validation rules of the bank model classes directly, without a database. Each test
 * sets properties, reads the string indexer with a property name and compares the message it
 * returns. Reading the indexer also keeps ErrorList in step: the name is added on a failure and
 * dropped on success, and Error is derived from that list. The IsDirty test shows that the first
 * assignment of a property only loads it, so a model built with an object initializer starts
 * clean. One test flips the shared static Common.BoolchkNieuwPaswoord and always sets it back to
 * false.
 */
using Bank_Common;
using Bank_Models;
using Bank_Models.Models;
using Xunit;

namespace Bank.Tests
{
    /// <summary>
    /// The models' own rules: the validation indexers, the IsDirty rules where they branch, and
    /// Error following ErrorList.
    /// </summary>
    public class ModelTests
    {
        [Fact]
        public void Omschrijving_IsVerplicht_EnNietTeLang_EnErrorVolgtErrorList()
        {
            // A fresh category has no description, so the required-field message comes first and
            // Error then names the failing property.
            var cat = new clsCatM();
            Assert.Equal("Dit is een verplicht veld!", cat["CatOmschr"]);
            Assert.Equal("CatOmschr", cat.Error);

            // 51 characters is one over the limit; 50 passes further down, so the limit is
            // inclusive at 50.
            cat.CatOmschr = new string('a', 51);
            Assert.Equal("Omschrijving is te lang!", cat["CatOmschr"]);
            // The name appears once even after two failed reads, so repeated checks don't add
            // duplicates to ErrorList.
            Assert.Single(cat.ErrorList);

            cat.CatOmschr = new string('a', 50);
            Assert.Equal(string.Empty, cat["CatOmschr"]);
            // With the list empty again, Error is null rather than an empty string, and an unknown
            // property name yields null instead of a message.
            Assert.Null(cat.Error);
            Assert.Null(cat["Onbekend"]);
        }

        [Fact]
        public void Rekening_Regels()
        {
            // Six characters is too long for the short description, while a zero opening balance
            // is accepted.
            var rek = new clsRekM { RekOmschrKort = "ABCDEF", Bank = "Bank", BeginSaldo = 0 };
            Assert.Equal("Omschrijving is te lang!", rek[nameof(clsRekM.RekOmschrKort)]);
            Assert.Equal(string.Empty, rek[nameof(clsRekM.Bank)]);
            Assert.Equal(string.Empty, rek[nameof(clsRekM.BeginSaldo)]);
            rek.BeginSaldo = -1;
            Assert.Equal("Mag niet kleiner zijn dan nul", rek[nameof(clsRekM.BeginSaldo)]);
            // TypeRekID was never set, so it fails as an unmade choice.
            Assert.Equal("Maak een keuze!", rek[nameof(clsRekM.TypeRekID)]);
            // RekOmschrKort, BeginSaldo and TypeRekID are the three names listed. Bank passed, and
            // BeginSaldo's earlier passing read is undone by its later failure.
            Assert.Equal(3, rek.ErrorList.Count);
        }

        /// <summary>
        /// The rejected rows show that a single letter, a lower-case first letter and a digit all
        /// fail the pattern. 21 letters hits the length check instead, and a lone space counts as
        /// empty.
        /// </summary>
        [Theory]
        [InlineData("Van Damme", "")]
        [InlineData("A", "De naam mag enkel letters, hoofdletters, spaties en koppeltekens bevatten")]
        [InlineData("van Damme", "De naam mag enkel letters, hoofdletters, spaties en koppeltekens bevatten")]
        [InlineData("Jan2", "De naam mag enkel letters, hoofdletters, spaties en koppeltekens bevatten")]
        [InlineData("Abcdefghijklmnopqrstu", "De naam is te lang!")]
        [InlineData(" ", "Dit is een verplicht veld!")]
        public void Persoon_NaamPatroon(string naam, string verwacht)
        {
            var p = new clsPersonenM { PersoonNaam = naam };
            Assert.Equal(verwacht, p["PersoonNaam"]);
            // An empty expectation means the name passes, and only a failing name may leave
            // PersoonNaam in ErrorList.
            Assert.Equal(verwacht != "", p.ErrorList.Contains("PersoonNaam"));
        }

        /// <summary>
        /// Each failing row breaks exactly one rule, so its message names that rule; Abcde1 meets
        /// all of them.
        /// </summary>
        [Theory]
        [InlineData("Ab1", "Wachtwoord moet minstens 5 karakters bevatten")]
        [InlineData("abcde1", "Wachtwoord moet minstens 1 hoofdletter bevatten")]
        [InlineData("ABCDE1", "Wachtwoord moet minstens 1 kleinecletter bevatten")]
        [InlineData("Abcdef", "Wachtwoord moet minstens 1 getal bevatten")]
        [InlineData("Abcde1", "")]
        public void Security_WachtwoordRegels(string wachtwoord, string verwacht)
        {
            var s = new clsSecurityM { Wachtwoord = wachtwoord };
            Assert.Equal(verwacht, s["Wachtwoord"]);
        }

        [Fact]
        public void Security_TooLongPassword_AndNewPasswordRulesOnlyWhenAsked()
        {
            // "Ab1" plus 62 characters makes 65, one over the maximum of 64.
            var s = new clsSecurityM { Wachtwoord = "Ab1" + new string('c', 62) };
            Assert.Equal("Wachtwoord mag maximum 64 tekens bevatten", s["Wachtwoord"]);

            s.NieuwWachtwoord1 = "x";
            // The new-password rules only run while the shared flag is set; with it off, even a
            // one-character value passes.
            Common.BoolchkNieuwPaswoord = false;
            Assert.Equal(string.Empty, s["NieuwWachtwoord1"]);
            // The finally resets the static flag, so tests run later in the same process see it
            // off again.
            try
            {
                Common.BoolchkNieuwPaswoord = true;
                Assert.Equal("Nieuw wachtwoord moet minstens 5 karakters bevatten", s["NieuwWachtwoord1"]);
                s.NieuwWachtwoord1 = "Nieuw1";
                // A valid first entry passes on its own, and the mismatch is reported on the
                // second field only.
                s.NieuwWachtwoord2 = "Nieuw2";
                Assert.Equal(string.Empty, s["NieuwWachtwoord1"]);
                Assert.Equal("Wachtwoorden komen niet overeen", s["NieuwWachtwoord2"]);
                s.NieuwWachtwoord2 = "Nieuw1";
                Assert.Equal(string.Empty, s["NieuwWachtwoord2"]);
                // Changing the new-password fields after construction marks the model dirty.
                Assert.True(s.IsDirty);
            }
            finally { Common.BoolchkNieuwPaswoord = false; }
        }

        [Fact]
        public void Verrichting_BedragHangtAfVanSubCatEnType()
        {
            // With SubCatID 1 an amount of zero is allowed but a negative one is not.
            var v = new clsVerrichtingM { SubCatID = 1, VerrichtingBedrag = 0 };
            Assert.Equal(string.Empty, v["VerrichtingBedrag"]);
            v.VerrichtingBedrag = -1;
            Assert.Equal("Bedrag moet groter of gelijk aan nul zijn", v["VerrichtingBedrag"]);

            // With SubCatID 7 and type 1 the sign rule changes: a negative amount passes and only
            // zero is refused.
            v = new clsVerrichtingM { SubCatID = 7, VerrichtingTypeID = 1, VerrichtingBedrag = -5 };
            Assert.Equal(string.Empty, v["VerrichtingBedrag"]);
            v.VerrichtingBedrag = 0;
            Assert.Equal("Bedrag mag niet 0 zijn", v["VerrichtingBedrag"]);

            // Changing only the type to 2 makes the same zero fail with the strictly-positive
            // message, so the type is read on every indexer call.
            v.VerrichtingTypeID = 2;
            Assert.Equal("Bedrag moet groter zijn dan nul", v["VerrichtingBedrag"]);
        }

        [Fact]
        public void Verrichting_BegunstigdeEnKeuzes()
        {
            // Type 3 demands a payee choice and type 2 does not; passing the check also clears
            // BegunstigdeID from ErrorList.
            var v = new clsVerrichtingM { VerrichtingTypeID = 3 };
            Assert.Equal("Maak een keuze", v["BegunstigdeID"]);
            v.VerrichtingTypeID = 2;
            Assert.Equal(string.Empty, v["BegunstigdeID"]);
            Assert.DoesNotContain("BegunstigdeID", v.ErrorList);

            Assert.Equal("Dit is een verplicht veld!", v["Begunstigde"]);
            // 251 characters is over the comment limit, and a SubCatID left at its default counts
            // as no choice.
            v.Commentaar = new string('c', 251);
            Assert.Equal("Commentaar is te lang", v["Commentaar"]);
            Assert.Equal("Maak een keuze", v["SubCatID"]);
        }

        [Fact]
        public void Verrichtingen_ElkeKeuzeTestZijnEigenVeld()
        {
            // Only RekeningID is set. The three unset choices fail independently and enter
            // ErrorList in the order they were read.
            var v = new clsVerrichtingenM { RekeningID = 4 };
            Assert.Equal(string.Empty, v["RekeningID"]);
            Assert.Equal("Maak een keuze!", v["VerrichtingTypeID"]);
            Assert.Equal("Maak een keuze!", v["CatID"]);
            Assert.Equal("Maak een keuze!", v["SubCatID"]);
            Assert.Equal(new[] { "VerrichtingTypeID", "CatID", "SubCatID" }, v.ErrorList);

            // Fixing one choice removes only its own name. The amount was never set, is not
            // positive and fails.
            v.SubCatID = 2;
            Assert.Equal(string.Empty, v["SubCatID"]);
            Assert.DoesNotContain("SubCatID", v.ErrorList);
            Assert.Equal("Verrichtingbedrag moet positief zijn", v["VerrichtingBedrag"]);
        }

        [Fact]
        public void Dom_Regels()
        {
            // Type 5 requires a payee, day 32 is outside 1 to 31, the placeholder text counts as
            // no start month, and an unset amount is not above zero.
            var d = new clsDomM { VerrichtingTypeID = 5, DomDagVerrichting = 32, StartMaand = "Maak keuze" };
            Assert.Equal("Maak een keuze", d["BegunstigdeID"]);
            Assert.Equal("Dag 1 -> 31 !", d["DomDagVerrichting"]);
            Assert.Equal("Maak een keuze!", d["StartMaand"]);
            Assert.Equal("Bedrag moet groter zijn dan 0 !", d["DomBedrag"]);
            d.DomDagVerrichting = 31;
            Assert.Equal(string.Empty, d["DomDagVerrichting"]);
        }

        [Fact]
        public void KorteOmschrijvingen_EnOptioneleVelden()
        {
            // Four characters is too long for PeriodeKort, yet a missing PeriodeKort passes, as
            // does an unset SubCatCommentaar.
            Assert.Equal("Omschrijving is te lang!", new clsPeriodeM { PeriodeKort = "abcd" }["PeriodeKort"]);
            Assert.Equal(string.Empty, new clsPeriodeM()["PeriodeKort"]);
            Assert.Equal(string.Empty, new clsSubCatM { SubCatOmschr = "x" }[nameof(clsSubCatM.SubCatCommentaar)]);
            Assert.Equal("Dit is een verplicht veld!", new clsTypeRekM()["TypeRekOmschr"]);
            Assert.Equal("Dit is een verplicht veld!", new clsVerrichtingTypeM()["TypeOmschr"]);
            Assert.Equal("Beschrijving is te lang!", new clsQueryM { Beschrijving = new string('b', 51) }["Beschrijving"]);
            Assert.Equal("Login is te lang!", new clsInlogM { Login = new string('l', 51) }["Login"]);
        }

        [Fact]
        public void IsDirty_EersteToewijzingLaadtDeWaarde()
        {
            // The initializer's assignment only loads the value, and writing the same value back
            // changes nothing; only a different value marks the model dirty.
            var cat = new clsCatM { CatOmschr = "Eten" };
            Assert.False(cat.IsDirty);
            cat.CatOmschr = "Eten";
            Assert.False(cat.IsDirty);
            cat.CatOmschr = "Drinken";
            Assert.True(cat.IsDirty);

            // After the flag is cleared, changing VerrichtingBedrag still leaves the model clean.
            // RekeningID's first assignment only loads, and its second, different value makes it
            // dirty.
            var v = new clsVerrichtingenM { VerrichtingBedrag = -3 };
            v.IsDirty = false;
            v.VerrichtingBedrag = 4;
            Assert.False(v.IsDirty);
            v.RekeningID = 1;
            Assert.False(v.IsDirty);
            v.RekeningID = 2;
            Assert.True(v.IsDirty);

            // None of the five initial assignments marks the model dirty. Rewriting the same
            // amount keeps it clean, and changing CatID marks it.
            var dom = new clsDomM { DomBedrag = 5, CatID = 2, SubCatID = 3, VerrichtingTypeID = 1, PeriodeID = 1 };
            Assert.False(dom.IsDirty);
            dom.DomBedrag = 5;
            Assert.False(dom.IsDirty);
            dom.CatID = 4;
            Assert.True(dom.IsDirty);
        }
    }
}
