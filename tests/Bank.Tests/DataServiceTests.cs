/*
 * Integration tests that run the data services against the real database through
 * DAC.MyConnectionString. Helper methods insert a fresh category, subcategory, account or standing
 * order and assert that the insert succeeded, passing ErrorMessage as the failure text. The tests
 * build on these helpers and check what GetAll, GetById and the other service calls read back.
 * Descriptions come from Database.Uniek, and the insert assertions require them not to collide
 * with stored rows.
 */
using Bank_Common;
using Bank_DAL;
using Bank_DAL.Repository;
using Bank_Models;
using Bank_Models.Models;
using Bank_WPF;
using Xunit;

namespace Bank.Tests
{
    /// <summary>
    /// xUnit runs the tests of one collection one after another, so tests that share database rows
    /// and the CurrentUser state don't interleave.
    /// </summary>
    [Collection("Database")]
    public class DataServiceTests
    {
        /// <summary>
        /// Returns the category with CatID filled in by Insert; a failing insert stops the test
        /// with the service's message.
        /// </summary>
        private static clsCatM NieuweCat(ICatDataService repo)
        {
            var cat = new clsCatM { CatOmschr = Database.Uniek("Cat") };
            Assert.True(repo.Insert(cat), cat.ErrorMessage);
            return cat;
        }

        private static clsSubCatM NieuweSubCat(ISubCatDataService repo)
        {
            var sub = new clsSubCatM { SubCatOmschr = Database.Uniek("Sub"), Actief = true };
            Assert.True(repo.Insert(sub), sub.ErrorMessage);
            return sub;
        }

        [Fact]
        public void Categorie_InsertGeeftSleutel_UpdateEnLijst()
        {
            var repo = new clsCatDataService();
            var cat = NieuweCat(repo);
            // Insert sets both CatID and NieuwRecordID to the new key.
            Assert.True(cat.CatID > 0);
            Assert.Equal(cat.CatID, cat.NieuwRecordID);

            cat.CatOmschr = Database.Uniek("Ander");
            Assert.True(repo.Update(cat));
            // The rename is checked twice: once in the full list and once through GetById.
            Assert.Contains(repo.GetAll(), c => c.CatID == cat.CatID && c.CatOmschr == cat.CatOmschr);
            Assert.Equal(cat.CatOmschr, repo.GetById(cat.CatID).CatOmschr);
        }

        [Fact]
        public void Categorie_DubbelOfInGebruik_FaaltMetBoodschap()
        {
            var repo = new clsCatDataService();
            var cat = NieuweCat(repo);
            // A second category with the same description is refused, and the reason is placed in
            // that object's own ErrorMessage.
            var dubbel = new clsCatM { CatOmschr = cat.CatOmschr };
            Assert.False(repo.Insert(dubbel));
            Assert.Equal("Deze categorie bestaat al", dubbel.ErrorMessage);

            var sub = NieuweSubCat(new clsSubCatDataService());
            // Linking a subcategory makes the category undeletable; a category without links is
            // deleted and disappears from GetAll.
            Assert.True(new clsLinkCatSubCatDataService().Insert(new clsLinkCatSubCatM { CatID = cat.CatID, SubCatID = sub.SubCatID }));
            Assert.False(repo.Delete(cat));
            Assert.Equal("Deze categorie is nog in gebruik", cat.ErrorMessage);

            var vrij = NieuweCat(repo);
            Assert.True(repo.Delete(vrij));
            Assert.DoesNotContain(repo.GetAll(), c => c.CatID == vrij.CatID);
        }

        [Fact]
        public void SubCategorie_InsertUpdateDelete()
        {
            var repo = new clsSubCatDataService();
            var sub = NieuweSubCat(repo);
            // A subcategory saved without a comment reads back with an empty string, not null.
            Assert.Equal(string.Empty, repo.GetAll().Single(s => s.SubCatID == sub.SubCatID).SubCatCommentaar);

            sub.SubCatCommentaar = "uitleg";
            sub.Actief = false;
            // Update stores both the comment and the Actief flag.
            Assert.True(repo.Update(sub));
            var terug = repo.GetAll().Single(s => s.SubCatID == sub.SubCatID);
            Assert.Equal("uitleg", terug.SubCatCommentaar);
            Assert.False(terug.Actief);

            Assert.True(repo.Delete(sub));
            Assert.DoesNotContain(repo.GetAll(), s => s.SubCatID == sub.SubCatID);
        }

        [Fact]
        public void Koppeling_InsertEnLijst_DubbelFaalt()
        {
            var cat = NieuweCat(new clsCatDataService());
            var sub = NieuweSubCat(new clsSubCatDataService());
            var repo = new clsLinkCatSubCatDataService();
            var link = new clsLinkCatSubCatM { CatID = cat.CatID, SubCatID = sub.SubCatID };
            Assert.True(repo.Insert(link));
            Assert.Contains(repo.GetAll(), l => l.CatID == cat.CatID && l.SubCatID == sub.SubCatID);
            // Inserting the same CatID and SubCatID pair a second time is refused.
            Assert.False(repo.Insert(link));
            Assert.Equal("Deze koppeling bestaat al", link.ErrorMessage);
        }

        /// <summary>
        /// Makes an account with a new account type unless typeRekID is given. The type's key is
        /// looked up by its description because the type insert does not hand a key back to the
        /// object.
        /// </summary>
        internal static clsRekM NieuweRekening(string rekeningNR = null, decimal beginSaldo = 100m, DateTime? beginDatum = null,
            string kort = "ZR", int typeRekID = 0)
        {
            var type = new clsTypeRekM { TypeRekOmschr = Database.Uniek("Type") };
            var typeRepo = new clsTypeRekDataService();
            if (typeRekID == 0)
                Assert.True(typeRepo.Insert(type), type.ErrorMessage);
            var rek = new clsRekM
            {
                RekeningOmschr = Database.Uniek("Rek"),
                TypeRekID = typeRekID != 0 ? typeRekID : typeRepo.GetAll().Single(t => t.TypeRekOmschr == type.TypeRekOmschr).TypeRekID,
                RekeningNR = rekeningNR,
                BeginDatum = beginDatum ?? new DateTime(2024, 1, 1),
                BeginSaldo = beginSaldo,
                Bank = "KBC",
                RekOmschrKort = kort
            };
            Assert.True(new clsRekDataService().Insert(rek), rek.ErrorMessage);
            // Callers use RekeningID, so it is copied from NieuwRecordID, which Insert fills in.
            rek.RekeningID = rek.NieuwRecordID;
            return rek;
        }

        [Fact]
        public void Rekening_InsertEnLijstMetLeegRekeningNummer()
        {
            var rek = NieuweRekening();
            Assert.True(rek.NieuwRecordID > 0);
            var terug = new clsRekDataService().GetAll().Single(r => r.RekeningID == rek.NieuwRecordID);
            // The null RekeningNR from NieuweRekening comes back as an empty string; the default
            // begin balance and begin date come back unchanged.
            Assert.Equal(string.Empty, terug.RekeningNR);
            Assert.Equal(100m, terug.BeginSaldo);
            Assert.Equal(new DateTime(2024, 1, 1), terug.BeginDatum);

            // Only the description matches the first account, and that alone is enough for the
            // insert to be refused.
            var dubbel = new clsRekM { RekeningOmschr = rek.RekeningOmschr, TypeRekID = rek.TypeRekID, Bank = "B", RekOmschrKort = "X", BeginDatum = DateTime.Today };
            Assert.False(new clsRekDataService().Insert(dubbel));
            Assert.Equal("Deze rekening bestaat al", dubbel.ErrorMessage);
        }

        [Fact]
        public void Rekening_Aanpassen_DubbeleOmschrijvingGeweigerd()
        {
            var rek = NieuweRekening();
            var ander = NieuweRekening();
            var service = new clsRekDataService();
            rek.RekeningOmschr = Database.Uniek("Hernoemd");
            rek.RekeningNR = "BE12 3456";
            rek.BeginSaldo = 250.75m;
            rek.RekOmschrKort = "SING";
            // After a reread, all four changed fields are compared at once as a tuple.
            Assert.True(service.Update(rek), rek.ErrorMessage);
            var terug = service.GetAll().Single(r => r.RekeningID == rek.RekeningID);
            Assert.Equal((rek.RekeningOmschr, "BE12 3456", 250.75m, "SING"),
                (terug.RekeningOmschr, terug.RekeningNR, terug.BeginSaldo, terug.RekOmschrKort));

            ander.RekeningOmschr = rek.RekeningOmschr;
            // Renaming the second account to the first account's new name is refused on update as
            // well.
            Assert.False(service.Update(ander));
            Assert.Equal("Deze rekening bestaat al", ander.ErrorMessage);
        }

        [Fact]
        public void TypeRekening_InsertEnUpdate()
        {
            var repo = new clsTypeRekDataService();
            var type = new clsTypeRekM { TypeRekOmschr = Database.Uniek("Type") };
            Assert.True(repo.Insert(type));
            // The insert leaves TypeRekID unset, so the stored row is fetched by its description
            // before the update.
            type = repo.GetAll().Single(t => t.TypeRekOmschr == type.TypeRekOmschr);
            type.TypeRekOmschr = Database.Uniek("Hernoemd");
            Assert.True(repo.Update(type));
            Assert.Contains(repo.GetAll(), t => t.TypeRekID == type.TypeRekID && t.TypeRekOmschr == type.TypeRekOmschr);
        }

        [Fact]
        public void Periode_InsertEnUpdateGevenBeideDeKorteNaamDoor()
        {
            var repo = new clsPeriodeDataService();
            // The first seven periods are expected, in ID order, with exactly these descriptions.
            Assert.Equal(new[] { "maandelijks", "tweemaandelijks", "kwartaal", "termijn", "halfjaarlijks", "jaarlijks", "tweejaarlijks" },
                repo.GetAll().Where(p => p.PeriodeID <= 7).Select(p => p.PeriodeOmschr));

            var periode = new clsPeriodeM { PeriodeOmschr = Database.Uniek("Per"), PeriodeKort = "W" };
            Assert.True(repo.Insert(periode));
            periode = repo.GetAll().Single(p => p.PeriodeOmschr == periode.PeriodeOmschr);
            Assert.Equal("W", periode.PeriodeKort);

            // PeriodeKort survives both the insert and the update.
            periode.PeriodeKort = "2W";
            Assert.True(repo.Update(periode));
            Assert.Equal("2W", repo.GetAll().Single(p => p.PeriodeID == periode.PeriodeID).PeriodeKort);
        }

        [Fact]
        public void Query_InsertUpdateDelete()
        {
            var repo = new clsQueryDataService();
            var query = new clsQueryM { Beschrijving = Database.Uniek("Q"), Omschrijving = "alles", Query = "SELECT * FROM Verrichtingen" };
            Assert.True(repo.Insert(query));
            // Insert fills QueryId. A second query with the same Beschrijving is refused even when
            // its other fields differ.
            Assert.True(query.QueryId > 0);

            query.Omschrijving = "anders";
            Assert.True(repo.Update(query));
            Assert.Equal("anders", repo.GetAll().Single(q => q.QueryId == query.QueryId).Omschrijving);

            var dubbel = new clsQueryM { Beschrijving = query.Beschrijving, Omschrijving = "", Query = "x" };
            Assert.False(repo.Insert(dubbel));
            Assert.Equal("Een query met deze beschrijving bestaat al", dubbel.ErrorMessage);

            Assert.True(repo.Delete(query));
            Assert.DoesNotContain(repo.GetAll(), q => q.QueryId == query.QueryId);
        }

        /// <summary>
        /// Builds a standing order on a fresh account (unless one is passed in), with a fresh
        /// category and subcategory. DomDagVerrichting 3 places its transactions on the third day
        /// of the month.
        /// </summary>
        internal static clsDomM NieuweDom(string startMaand = "Januari", bool actief = true, int periodeID = 1, clsRekM rek = null)
        {
            rek ??= NieuweRekening();
            var cat = NieuweCat(new clsCatDataService());
            var sub = NieuweSubCat(new clsSubCatDataService());
            var dom = new clsDomM
            {
                DomOmschr = Database.Uniek("Huur"), DomBedrag = 750.5m, RekID = rek.RekeningID, VerrichtingTypeID = 5,
                CatID = cat.CatID, SubCatID = sub.SubCatID, DomDagVerrichting = 3, PeriodeID = periodeID, StartMaand = startMaand,
                Actief = actief, Automatisch = false, Begunstigde = "Verhuurder", WeekendVerwerking = 1
            };
            Assert.True(new clsDomDataService().Insert(dom), dom.ErrorMessage);
            return dom;
        }

        [Fact]
        public void Domiciliering_InsertUpdateLijstEnCombinaties()
        {
            var dom = NieuweDom();
            Assert.True(dom.DomID > 0);
            var repo = new clsDomDataService();
            dom.DomBedrag = 800m;
            // A null comment is stored and read back as an empty string.
            dom.DomCommentaar = null;
            Assert.True(repo.Update(dom), dom.ErrorMessage);

            var terug = repo.GetAll().Single(d => d.DomID == dom.DomID);
            Assert.Equal(800m, terug.DomBedrag);
            Assert.Equal(string.Empty, terug.DomCommentaar);
            // GetBestaandeCombinaties returns (CatID, SubCatID) tuples, and the order's pair must
            // be among them.
            Assert.Contains((dom.CatID, dom.SubCatID), new clsDomRepository().GetBestaandeCombinaties());
        }

        [Fact]
        public void Domiciliering_LaatsteStartDatumVanDeActieve()
        {
            NieuweDom("December", actief: false);
            var dom = NieuweDom("September", periodeID: 6);
            var service = new clsDomDataService();
            // The inactive December order is ignored, so the expected latest start date among the
            // active orders is the first of September of the current year.
            Assert.Equal(new DateTime(DateTime.Now.Year, 9, 1), service.GetLaatsteDomStartDatum());

            // The stored order is a yearly one in September for the calculator too.
            var opgeslagen = service.GetAll().Where(d => d.DomID == dom.DomID).ToArray();
            var verrichting = DomCalculatorHelper.BerekenToekomstigeVerrichtingen(opgeslagen, [], new DateTime(2025, 9, 1));
            // From a September start the calculator gives one transaction on day 3, which comes
            // from DomDagVerrichting. From a January start it gives none for this order.
            Assert.Equal(new DateTime(2025, 9, 3), Assert.Single(verrichting).MemoDatum);
            Assert.Empty(DomCalculatorHelper.BerekenToekomstigeVerrichtingen(opgeslagen, [], new DateTime(2025, 1, 1)));
        }

        [Fact]
        public void Logins_AanmakenAanmeldenWijzigenLockenVerwijderen()
        {
            var repo = new clsSecurityDataService();
            var gebruiker = new clsSecurityM { Login = Database.Uniek("gebr") };
            Assert.True(repo.CreateLogin(gebruiker, "Geheim12"));
            // Creating the same login a second time fails with a message.
            Assert.False(repo.CreateLogin(gebruiker, "Geheim12"));
            Assert.Equal("Deze login bestaat al", gebruiker.ErrorMessage);

            // Reset first, so the failed attempt below is shown to leave IsAuthenticated false
            // rather than inheriting a true value.
            CurrentUser.IsAuthenticated = false;
            gebruiker.Wachtwoord = "Fout1234";
            Assert.False(repo.GetCurrentUser(gebruiker));
            Assert.False(CurrentUser.IsAuthenticated);
            gebruiker.Wachtwoord = "Geheim12";
            Assert.True(repo.GetCurrentUser(gebruiker));
            Assert.True(CurrentUser.IsAuthenticated);
            Assert.True(repo.Uitloggen(gebruiker));
            Assert.False(CurrentUser.IsAuthenticated);

            gebruiker.NieuwWachtwoord2 = "Nieuw123";
            // Aanpassen checks Wachtwoord and stores NieuwWachtwoord2 as the new password. The
            // repeat fails because Wachtwoord still holds the old password.
            Assert.True(repo.Aanpassen(gebruiker));
            Assert.False(repo.Aanpassen(gebruiker));
            Assert.Equal("Login of wachtwoord is niet correct", gebruiker.ErrorMessage);
            gebruiker.Wachtwoord = "Nieuw123";
            Assert.True(repo.GetCurrentUser(gebruiker));

            // A locked user can't log in until UpdateLogin sets a new password; after that, login
            // succeeds again.
            Assert.True(repo.GebruikerLocken(gebruiker));
            Assert.False(repo.GetCurrentUser(gebruiker));
            Assert.True(repo.UpdateLogin(gebruiker, "Terug123"));
            gebruiker.Wachtwoord = "Terug123";
            Assert.True(repo.GetCurrentUser(gebruiker));

            Assert.True(repo.DeleteLogin(gebruiker));
            Assert.False(repo.GetCurrentUser(gebruiker));
            // Deleting a login that no longer exists fails with its own message.
            Assert.False(repo.DeleteLogin(gebruiker));
            Assert.Equal("Deze login bestaat niet", gebruiker.ErrorMessage);
            // CurrentUser is shared state, so it is reset for the tests that follow.
            CurrentUser.IsAuthenticated = false;
        }

        [Fact]
        public void AdminWachtwoord()
        {
            string wachtwoord = Database.Uniek("Adm1n");
            // An admin row is written directly, with its hash computed in the database from the
            // salt and the password, so that the test knows the admin password.
            using (var cn = new System.Data.SqlClient.SqlConnection(DAC.MyConnectionString))
            using (var cmd = new System.Data.SqlClient.SqlCommand(
                "INSERT INTO AdminSecurity (Salt, WachtwoordHash) VALUES ('zout', SHA2(CONCAT('zout', @w), 256))", cn))
            {
                cmd.Parameters.AddWithValue("@w", wachtwoord);
                cn.Open();
                cmd.ExecuteNonQuery();
            }
            var repo = new clsSecurityDataService();
            try
            {
                Assert.False(repo.GetAdminUser(new clsSecurityM { Wachtwoord = "Fout" + wachtwoord }));
                Assert.False(CurrentUser.IsAuthenticatedSpec);
                Assert.True(repo.GetAdminUser(new clsSecurityM { Wachtwoord = wachtwoord }));
                // A correct admin password sets both flags, and Uitloggen clears both.
                Assert.True(CurrentUser.IsAuthenticatedSpec && CurrentUser.IsAuthenticated);
                Assert.True(repo.Uitloggen(new clsSecurityM()));
                Assert.False(CurrentUser.IsAuthenticatedSpec || CurrentUser.IsAuthenticated);
            }
            finally { CurrentUser.IsAuthenticatedSpec = CurrentUser.IsAuthenticated = false; }
        }

        [Fact]
        public void GeplandeVerrichting_VerwijderenOpId()
        {
            int id;
            using (var cn = new System.Data.SqlClient.SqlConnection(DAC.MyConnectionString))
            {
                cn.Open();
                using var cmd = new System.Data.SqlClient.SqlCommand(
                    "INSERT INTO GeplandeVerrichtingen (Datum, Categorie, Bedrag) VALUES (NOW(), 'Huur', 10); SELECT LAST_INSERT_ID() AS Id", cn);
                using var rdr = cmd.ExecuteReader();
                rdr.Read();
                id = Convert.ToInt32(rdr["Id"]);
            }
            // Delete goes through a repository built on the same connection string. The count
            // afterwards must be zero, compared as a long (0L).
            new GeplandeVerrichtingenRepository(DAC.MyConnectionString).Delete(id);
            using (var cn = new System.Data.SqlClient.SqlConnection(DAC.MyConnectionString))
            {
                cn.Open();
                using var cmd = new System.Data.SqlClient.SqlCommand("SELECT COUNT(*) AS n FROM GeplandeVerrichtingen WHERE Id = @Id", cn);
                cmd.Parameters.AddWithValue("@Id", id);
                using var rdr = cmd.ExecuteReader();
                rdr.Read();
                Assert.Equal(0L, rdr["n"]);
            }
        }
    }
}
