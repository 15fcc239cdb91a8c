/*
 * Runs the power-of-attorney control end to end inside a real Windows Forms window and checks what
 * it stores, sends and shows. For each test the constructor builds a private temp folder with a
 * rewritten copy of the JSON data and a keystore, points environment variables and the connection
 * type at it, starts a local VdbServer with one organisation and two announcement addresses, and
 * registers a shell application and a client picker. A test calls Starte, which shows a Host form
 * on the current thread, pumps messages while its async script clicks bar items and menu entries,
 * and then closes the form. Meanwhile Host's timer answers every new dialog and records its text.
 * Afterwards the test reads the stored rights back through ResourceConnection, or inspects the
 * server's request log and files in the folder, and Dispose restores the process-wide state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Common.App.Global.Elster.VdbVvw;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Views.Grid;
using Dorrinex.Framework.Base;
using Dorrinex.ModelSystem.Contracts.Core;
using Dorrinex.ModelSystem.Runtime.Core;
using RConnect.Definitions;
using Servers;
using Xunit;
using VdbSettings = Common.Business.Global.Elster.VdbVvw.Properties.Settings;

namespace BackEnd.Tests
{
    /// <summary>
    /// 003: the power-of-attorney control as a host opens it (Initialize, BuildUp, shown in a
    /// window, CanClose/TearDown), over a copy of stubs/RConnect/data/vvw.json, with the VDB
    /// stand-in on 127.0.0.1 and the ELSTER stand-in's mailbox folder. The buttons are clicked;
    /// the dialogs are answered by <see cref="Host"/> as a user would. Needs an X display.
    /// </summary>
    [Collection("VvwControl")]
    public class VvwControlTests : IDisposable
    {
        /// <summary>
        /// Organisation number registered on the server; the request paths the VDB tests wait for
        /// ("organizations/4711/...") embed the same value.
        /// </summary>
        private const int Org = 4711;
        /// <summary>
        /// Every environment variable the constructor overrides; Dispose writes back the values
        /// snapshotted from this list.
        /// </summary>
        private static readonly string[] Variablen = { "RCONNECT_DATA", "DORRINEX_INI_DIR", "DORRINEX_PROFILE_ROOT", "ELSTER_POSTFACH" };
        /// <summary>
        /// Field initializers run before the constructor body, so this captures the values from
        /// before the test. A variable that was unset is stored as null, and setting null again in
        /// Dispose removes it.
        /// </summary>
        private readonly Dictionary<string, string> _alt = Variablen.ToDictionary(v => v, Environment.GetEnvironmentVariable);
        /// <summary>
        /// xUnit creates a new instance per test, so every test gets its own folder named with the
        /// first 8 hex digits of a fresh GUID.
        /// </summary>
        private readonly string _ordner = Path.Combine(Path.GetTempPath(), "vvw-test-" + Guid.NewGuid().ToString("N").Substring(0, 8));
        /// <summary>
        /// Restored in Dispose; one test switches the connection type in the middle of its script.
        /// </summary>
        private readonly ResourceConnection.ConnectionType? _altVerbindung = ResourceConnection.CurrentConnectionType;
        /// <summary>
        /// The credentials match VdbBenutzer and VdbPasswort set below; the login test changes only
        /// the password so the server rejects it.
        /// </summary>
        private readonly VdbServer _server = new VdbServer("berater", "geheim");

        public VvwControlTests()
        {
            // Walks up from the output directory to the folder holding BackEnd.sln. If none
            // exists, Parent eventually becomes null and the loop throws.
            var root = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(root.FullName, "BackEnd.sln")))
                root = root.Parent;
            // CreateDirectory also creates _ordner itself, so the data copy and keystore below
            // have somewhere to go.
            Directory.CreateDirectory(Path.Combine(_ordner, "postfach"));
            // the certificate's keystore is found beside the data, as the shell's configuration names it
            File.WriteAllText(Path.Combine(_ordner, "vvw.json"), File.ReadAllText(Path.Combine(root.FullName, "stubs", "RConnect", "data", "vvw.json"))
                .Replace("\"keystore.pfx\"", "\"" + Path.Combine(_ordner, "keystore.pfx").Replace("\\", "\\\\") + "\""));
            // Copied to exactly the path written into the JSON copy above.
            File.Copy(Path.Combine(root.FullName, "examples", "Examples", "data", "elster", "keystore.pfx"), Path.Combine(_ordner, "keystore.pfx"));
            // The control and Rechte() read and write this copy, so changes made by one test never
            // reach the checked-in data or another test's folder.
            Environment.SetEnvironmentVariable("RCONNECT_DATA", Path.Combine(_ordner, "vvw.json"));
            // The ini files the tests read or prepare (trojamdi.ini, todebug.ini) are expected in
            // this folder.
            Environment.SetEnvironmentVariable("DORRINEX_INI_DIR", _ordner);
            Environment.SetEnvironmentVariable("DORRINEX_PROFILE_ROOT", Path.Combine(_ordner, "profil"));
            // ELSTER submissions are written into its Eingang subfolder, and Bereitstellung puts
            // provisions at its top level.
            Environment.SetEnvironmentVariable("ELSTER_POSTFACH", Path.Combine(_ordner, "postfach"));
            // Reorganisieren switches this to STEUERTERMINAL to show that the reorganise action
            // behaves differently there.
            ResourceConnection.CurrentConnectionType = ResourceConnection.ConnectionType.Dorrinex;

            // Address number 2 is the last entry. Host always picks the last combo item, so the
            // address test expects AuthorisationAnnouncementId 2.
            _server.OrganisationAnlegen(Org, "Steuerkanzlei Test");
            _server.BekanntgabeadresseAnlegen(Org, 1, "Hauptstr. 1", "90402", "Nürnberg", "post@kanzlei.example");
            _server.BekanntgabeadresseAnlegen(Org, 2, "Postfach 12 34", "90001", "Nürnberg", "fristen@kanzlei.example");
            _server.Start();
            // The settings object is process-wide, so each test writes all four values again. The
            // login test overwrites the password only after this constructor has run. BaseAddress
            // is read after Start.
            VdbSettings.Default.VdbBaseAddress = _server.BaseAddress;
            VdbSettings.Default.VdbBenutzer = "berater";
            VdbSettings.Default.VdbPasswort = "geheim";
            VdbSettings.Default.VdbTimeoutSekunden = 10;

            // Host subscribes to this application's TextChanged and LinkClosing events, and the
            // client-change test raises NumberChanged on it.
            ApplicationFactory.Application = new ShellApplication();
            // The picker named "MandantKanzlei" loads the client list on each call through its own
            // read connection. ToList materialises the list before the connection is disposed.
            ModelSystemServiceLocator.Instance.RegisterSessionlessProvider<IObjectPickerProvider>(new ObjectPickerProvider(new ObjectPicker("MandantKanzlei", () =>
            {
                using (var library = ResourceConnection.ConnectToLibrary(OpenMode.MODE_READ))
                    return library.GetMandanten(false).Cast<object>().ToList();
            })));
        }

        /// <summary>
        /// Runs after each test, with or without a failure, and undoes everything the constructor
        /// changed.
        /// </summary>
        public void Dispose()
        {
            _server.Dispose();
            foreach (var v in _alt)
                Environment.SetEnvironmentVariable(v.Key, v.Value);
            ResourceConnection.CurrentConnectionType = _altVerbindung;
            // Only IOException is swallowed, for example a file still held open, so the folder may
            // stay behind in the temp path. Other exceptions propagate.
            try { Directory.Delete(_ordner, true); } catch (IOException) { }
        }

        // ---- open in a mode ----

        [Fact]
        public void Vollmachtsmodus_ZeigtAlleRechteDesMandantenMitVaStSpalten()
        {
            // In Vollmacht mode client 1001 shows both of its rights in stored order. The status
            // columns are visible, the tax-return column is hidden and the plain add button is
            // never shown. The window title comes from the shell's TextChanged, which Host copies
            // into Text.
            Starte("Vollmacht", "1001", "Mandant", async h =>
            {
                Assert.Equal("Vollmachtsverwalter", h.Text);
                Assert.Equal(new[] { "r1001a", "r1001b" }, h.Zeilen().Select(r => r.ItemId));
                Assert.True(h.View.Columns["Status"].Visible && h.View.Columns["Aenderungstyp"].Visible);
                Assert.False(h.View.Columns["AuthorisationOverviewPrefilled_tax_return_status"].Visible);
                Assert.Equal(BarItemVisibility.Never, h.Feld<BarItem>("barButtonItemAdd").Visibility);
                Assert.Equal("Nicht beantragt", h.View.GetRowCellDisplayText(0, h.View.Columns["Status"]));
                Assert.Equal("Muster, Erika", h.View.GetRowCellDisplayText(0, h.View.Columns["DisplayName"]));
                // The script has to return a Task; Yield is only there so the lambda awaits
                // something.
                await Task.Yield();
            });
        }

        [Fact]
        public void Steuerkontoabfrage_ZeigtNurSteuerkontoRechte()
        {
            // Steuerkontoabfrage mode narrows the same client to its tax-account right r1001b and
            // swaps which status columns are visible.
            Starte("Steuerkontoabfrage", "1001", "Mandant", async h =>
            {
                Assert.Equal("StKto BRM", h.Text);
                Assert.Equal(new[] { "r1001b" }, h.Zeilen().Select(r => r.ItemId));
                Assert.True(h.View.Columns["AuthorisationOverviewPrefilled_tax_return_status"].Visible);
                Assert.False(h.View.Columns["Status"].Visible);
                Assert.Equal(BarItemVisibility.Always, h.Feld<BarItem>("barButtonItemVdbExport").Visibility);
                await Task.Yield();
            });
        }

        [Fact]
        public void Mandantenwechsel_SchliesstDieAnsicht()
        {
            // Set from FormClosed, so it also tells whether TearDown ran.
            bool geschlossen = false;
            Starte("Vollmacht", "1001", "Mandant", async h =>
            {
                h.FormClosed += (s, e) => geschlossen = true;
                ((ShellApplication)ApplicationFactory.Application).RaiseNumberChanged("shell", "name://Dorrinex.Framework.Base/client", 1002);
                // Ruhe waits out the closing. Lauf then sees the form hidden and does not close it
                // again.
                await h.Ruhe();
            });
            Assert.True(geschlossen);
            // The control must drop its NumberChanged handler on TearDown, or a closed view would
            // keep reacting to client changes.
            Assert.False(((ShellApplication)ApplicationFactory.Application).HasNumberChangedHandlers);
        }

        [Fact]
        public void ZweitesInitialize_ZeigtModusUndMandantDesAufrufs()
        {
            Starte("Vollmacht", "1001", "Mandant", async h =>
            {
                // A second Initialize on the open control switches it to tax-account mode. The
                // reduced rows and the tax-account message from Belegabruf show that the second
                // call's mode is the one in effect.
                h.Control.Initialize("Steuerkontoabfrage", "", "1001", "Mandant", "0", "0");
                await h.Ruhe();
                Assert.Equal(new[] { "r1001b" }, h.Zeilen().Select(r => r.ItemId));
                h.Auswahl(0);
                h.Klick("barButtonItemBelegabruf");
                await h.Ruhe();
            }, out var meldungen);
            Assert.Contains(meldungen, m => m.StartsWith("Steuerkonto kann nicht abgerufen werden!"));
        }

        // ---- edit in the grid ----

        [Fact]
        public void RasterBearbeitung_SpeichertStatusMitAntragsdatum_AndereSpaltenNicht()
        {
            Starte("Vollmacht", "1001", "Mandant", async h =>
            {
                h.Auswahl(0);
                // Zelle goes through the DataGridView behind the GridControl, so setting Value
                // takes the same edit path as typing into the cell.
                h.Zelle(0, "Status").Value = "Offen";
                h.Zelle(0, "Freischaltcode").Value = "nur-im-raster";
                await h.Ruhe();
                // The row object carries the edited code, but the reload after the script shows it
                // was never stored. Only the Status edit is persisted, with today's Antragsdatum.
                Assert.Equal("nur-im-raster", h.Zeilen()[0].Freischaltcode);
            });
            var r = Recht("r1001a");
            Assert.Equal(AntragsStatus.Offen, r.Status);
            Assert.Equal(DateTime.Today, r.Antragsdatum.Value.Date);
            Assert.Null(r.Freischaltcode);
        }

        [Fact]
        public void SteuerkontoStatusPerHand_WirdGespeichert()
        {
            Starte("Steuerkontoabfrage", "1001", "Mandant", async h =>
            {
                // The manual status button sets the tax-return status of the selected row; it is
                // checked both in the grid display and in storage.
                h.Auswahl(0);
                h.Klick("barButtonItemStatusAbgelehnt");
                await h.Ruhe();
                Assert.Equal("Abgelehnt", h.View.GetRowCellDisplayText(0, h.View.Columns["AuthorisationOverviewPrefilled_tax_return_status"]));
            });
            Assert.Equal(TaxReturnStatus.Abgelehnt, Recht("r1001b").AuthorisationOverviewPrefilled_tax_return_status);
        }

        // ---- add, delete ----

        [Fact]
        public void HinzufuegenStKto_FuerDenMandanten_LegtRechtJeSteuernummerAnUndWaehltEsAus()
        {
            Starte("Vollmacht", "1001", "Mandant", async h =>
            {
                // Nothing is selected, so the right is created for the client the view was opened
                // with. That client has one tax number, so exactly one right is added and
                // selected, taking the client's count from 2 to 3.
                h.Klick("barButtonItemAddStkto");
                await h.Ruhe();
                var neu = h.Ausgewaehlt().Single();
                Assert.Equal("AbrufStKto", neu.ArtdesRechts);
                Assert.Equal("198/123/45678", neu.SteuernummerFinanzamtListe.Single().Steuernummer);
            });
            Assert.Equal(3, Rechte().Count(r => r.MandantNr == 1001));
        }

        [Fact]
        public void Hinzufuegen_UeberDieMandantenauswahl_UebergehtBestehendeRechte()
        {
            // In Kanzlei mode without a client the add buttons open a client list with
            // multi-selection, which Host fills through Picker.
            Starte("Steuerkontoabfrage", "", "Kanzlei", async h =>
            {
                // First only client 1002 is chosen, so one tax-account right is created for it.
                h.Picker = alle => alle.Where(m => ((IMandant)m).MandantNr == 1002);
                h.Klick("barButtonItemAddStkto");
                await h.Ruhe();
                Assert.Equal(1002u, h.Ausgewaehlt().Single().MandantNr);
                // Now every client is chosen. The assertions after the script (1002 ends with 2
                // rights, 1001 stays at 2) require that clients which already have rights get no
                // duplicates.
                h.Picker = alle => alle;
                h.Klick("barButtonItemAdd");
                await h.Ruhe();
            });
            Assert.Equal(2, Rechte().Count(r => r.MandantNr == 1002));
            Assert.Equal(2, Rechte().Count(r => r.MandantNr == 1001));
        }

        [Fact]
        public void Loeschen_NurNachJa()
        {
            Starte("Steuerkontoabfrage", "1001", "Mandant", async h =>
            {
                h.Auswahl(0);
                // The confirmation is answered No, so the row must stay. The second click is
                // answered Yes and removes it. r1001a is not shown in this mode and must survive.
                h.Antwort = "No";
                h.Klick("barButtonItemDelete");
                await h.Ruhe();
                Assert.Equal(1, h.View.RowCount);
                h.Antwort = "Yes";
                h.Klick("barButtonItemDelete");
                await h.Ruhe();
                Assert.Equal(0, h.View.RowCount);
            });
            Assert.Null(Recht("r1001b"));
            Assert.NotNull(Recht("r1001a"));
        }

        // ---- ELSTER ----

        [Fact]
        public void Stornieren_VerlangtGenauEinenMandanten()
        {
            Starte("Vollmacht", "1001", "Mandant", async h =>
            {
                // Called with no rows, Auswahl only clears the selection.
                h.Auswahl();
                h.Klick("barButtonItemStorno");
                await h.Ruhe();
                h.Auswahl(0, 1);
                h.Klick("barButtonItemStorno");
                await h.Ruhe();
            }, out var meldungen);
            // Compared as an exact list, so the two clicks must produce exactly these two message
            // boxes in this order and no other dialog text.
            Assert.Equal(new[] { "Bitte wählen Sie einen Mandanten aus.", "Mehrfachselektion nicht möglich.\nBitte wählen Sie nur einen Mandanten aus." }, meldungen);
        }

        [Fact]
        public void SteuerkontoAbruf_OhneGenehmigtesRecht_ZeigtHinweis()
        {
            Starte("Steuerkontoabfrage", "1001", "Mandant", async h =>
            {
                h.Auswahl(0);
                h.Klick("barButtonItemBelegabruf");
                await h.Ruhe();
            }, out var meldungen);
            Assert.Contains(meldungen, m => m.StartsWith("Steuerkonto kann nicht abgerufen werden!"));
        }

        [Fact]
        public void Beantragen_SendetAnElsterUndMerktDasZertifikat()
        {
            // The request writes one file into the inbox and marks the right Eingereicht. The
            // CertGuid column displays the certificate's name, while storage keeps its id.
            Starte("Vollmacht", "1001", "Mandant", async h =>
            {
                h.Auswahl(0);
                h.Klick("barButtonItemRechtBeantragen");
                await h.Ruhe();
                Assert.Equal("Kanzlei Beispiel", h.View.GetRowCellDisplayText(0, h.View.Columns["CertGuid"]));
            });
            Assert.Single(Directory.GetFiles(Path.Combine(_ordner, "postfach", "Eingang")));
            var r = Recht("r1001a");
            Assert.Equal(AntragsStatus.Eingereicht, r.Status);
            Assert.Equal("vvw-zertifikat-1", r.CertGuid);
        }

        [Fact]
        public void AbrufStatus_GibtJedemBeantragtenRechtSeineVollmachtId_DannStorniertElster()
        {
            Starte("Vollmacht", "1001", "Mandant", async h =>
            {
                // Adds a third right for client 1001; rows 0 and 1 selected below are the two
                // original rights.
                h.Klick("barButtonItemAddStkto");
                await h.Ruhe();
                h.Auswahl(0, 1);
                h.Klick("barButtonItemRechtBeantragen");
                await h.Ruhe();
                // The status retrieval assigns VM0001 and VM0002 to the two requested rights in
                // row order. The third, never requested right keeps a null AntragsId and its
                // NichtBeantragt status.
                h.Klick("barButtonItemAbrufRechteListe");
                await h.Ruhe();
                Assert.Equal(DateTime.Today, Recht("r1001a").LastSynchronisationAt.Value.Date);
                // Row 1 is r1001b with id VM0002, so the withdrawal file must name VM0002 and the
                // right becomes Storniert.
                h.Auswahl(1);
                h.Klick("barButtonItemStorno");
                await h.Ruhe();
            });
            Assert.Equal(new[] { "VM0001", "VM0002", null }, Rechte().Where(r => r.MandantNr == 1001).Select(r => r.AntragsId));
            Assert.Equal(AntragsStatus.NichtBeantragt, Rechte().Last().Status);
            Assert.Equal(AntragsStatus.Storniert, Recht("r1001b").Status);
            Assert.Contains(">VM0002<", File.ReadAllText(Path.Combine(_ordner, "postfach", "Eingang", "0003_VMWiderruf.xml")));
        }

        [Fact]
        public void SteuerkontoAbruf_MitGenehmigtemRecht_HoltDasSteuerkontoUndVermerktDenAbruf()
        {
            // Leaves a tax-account provision for this tax number in the mailbox folder; the
            // returned XML path is checked afterwards for the confirmation mark.
            var bereitstellung = Bereitstellung("Steuerkonto", "stk1", "9181081508155");
            Starte("Steuerkontoabfrage", "1001", "Mandant", async h =>
            {
                h.Auswahl(0);
                // Without an approved right the retrieval is refused (see the test above), so the
                // status is set to approved by hand first.
                h.Klick("barButtonItemStatusGenehmigt");
                await h.Ruhe();
                // The selection is set again before each click, so every action sees row 0
                // selected whatever the previous one did to the grid.
                h.Auswahl(0);
                h.Klick("barButtonItemBelegabruf");
                await h.Ruhe();
                h.Auswahl(0);
                h.Klick("barButtonItemBeleganzeige");
                await h.Ruhe();
            }, out var meldungen);
            Assert.Equal(DateTime.Today, Recht("r1001b").LetzterBelegabruf.Date);
            // The display action lists each stored document as "datenart (id): name", which Host
            // records from the single-selection list.
            Assert.Contains("Steuerkonto (stk1): Beleg.pdf", meldungen);
            Assert.Contains("bestaetigt=\"true\"", File.ReadAllText(bereitstellung));
        }

        [Fact]
        public void Beleganzeige_FuerGenauEinenMandanten()
        {
            // With no documents retrieved, the display shows a message naming the client and its
            // number instead of a list.
            Starte("Vollmacht", "1001", "Mandant", async h =>
            {
                h.Auswahl(0);
                h.Klick("barButtonItemBeleganzeige");
                await h.Ruhe();
            }, out var meldungen);
            Assert.Contains("Für Muster (1001) liegen keine Belege vor.", meldungen);
        }

        [Fact]
        public void DivaBelegabruf_SpeichertUndQuittiertDieBescheideDesPostfachs()
        {
            var bereitstellung = Bereitstellung("DivaBescheidESt", "be1", "9198012345678");
            Starte("Vollmacht", "1001", "Mandant", async h =>
            {
                // In Vollmacht mode this button carries the DIVA caption but is hidden, so the
                // test makes it visible before clicking.
                var knopf = h.Feld<BarItem>("barButtonItemBelegabruf");
                Assert.Equal("DIVA Belegabruf", knopf.Caption);
                knopf.Visibility = BarItemVisibility.Always;
                h.Auswahl(0);
                knopf.PerformClick();
                // The condition keeps Ruhe waiting until at least one message arrives; the wait
                // and result forms are not counted as messages by Host.
                await h.Ruhe(() => h.Meldungen.Count > 0);
            }, out var meldungen);
            Assert.Contains("Die Quittierung wurde an die Finanzverwaltung geschickt.", meldungen);
            // The retrieval stores the notice under the provision's id, and the provision XML gets
            // the confirmation mark.
            using (var library = ResourceConnection.ConnectToLibrary(OpenMode.MODE_READ))
                Assert.Equal("be1", library.GetDivaBescheide().Single().IdAbholung);
            Assert.Contains("bestaetigt=\"true\"", File.ReadAllText(bereitstellung));
        }

        [Fact]
        public void Freischalten_SpeichertDieEingegebenenCodes()
        {
            Starte("Vollmacht", "1001", "Mandant", async h =>
            {
                // The activation dialog lists both rows. Host writes "FS-" plus the client number
                // into every Freischaltcode cell, so both rights get FS-1001.
                h.Auswahl(0, 1);
                h.Klick("barButtonItemRechtFreischalten");
                await h.Ruhe();
            });
            Assert.Equal("FS-1001", Recht("r1001a").Freischaltcode);
            Assert.Equal("FS-1001", Recht("r1001b").Freischaltcode);
        }

        // ---- VDB ----

        [Fact]
        public void VdbExport_OhneAuswahl_ExportiertNichtBeantragteUndSchaltetAenderungstypWeiter()
        {
            // The target folder must exist before the save dialog is answered with this path.
            var datei = Path.Combine(_ordner, "export", "vdb.csv");
            Directory.CreateDirectory(Path.GetDirectoryName(datei));
            Starte("Steuerkontoabfrage", "1001", "Mandant", async h =>
            {
                // With no selection the export takes the rights that are not yet requested.
                // Afterwards the exported right moves to change type NEU and status InArbeit, and
                // the ini records the folder of the chosen file.
                h.Auswahl();
                h.Dateiname = datei;
                h.Klick("barButtonItemVdbExport");
                await h.Ruhe();
            }, out var meldungen);
            Assert.Contains("Die Exportdatei wurde erstellt.", meldungen);
            Assert.Contains("181/815/08155", File.ReadAllText(datei));
            var r = Recht("r1001b");
            Assert.Equal((int)enumAenderungTyp.NEU, r.Aenderungstyp);
            Assert.Equal(AntragsStatus.InArbeit, r.Status);
            Assert.Contains("VDBExportverzeichnis=" + Path.GetDirectoryName(datei), File.ReadAllText(Path.Combine(_ordner, "trojamdi.ini")));
        }

        [Fact]
        public void VdbExport_BisZurLoeschung_SpeichertDenStatusAufgehoben()
        {
            var recht = Recht("r1001b");
            // Stored before the view opens so the control loads the right with change type
            // AENDERUNG. Exporting it must move it on to LOESCHUNG with status
            // AbgelehntAufgehoben.
            recht.Aenderungstyp = (int)enumAenderungTyp.AENDERUNG;
            recht.Store();
            // Mono's file dialog starts the next one (the log copy's) in this one's folder: one that outlives the test
            File.WriteAllText(Path.Combine(_ordner, "trojamdi.ini"), "[Elster]\nVDBExportverzeichnis=" + Path.GetTempPath() + "\n");
            Starte("Steuerkontoabfrage", "1001", "Mandant", async h =>
            {
                h.Auswahl(0);
                h.Dateiname = Path.Combine(_ordner, "vdb.csv");
                h.Klick("barButtonItemVdbExport");
                await h.Ruhe();
            });
            Assert.Equal((int)enumAenderungTyp.LOESCHUNG, Recht("r1001b").Aenderungstyp);
            Assert.Equal(AntragsStatus.AbgelehntAufgehoben, Recht("r1001b").Status);
        }

        [Fact]
        public void VdbUebertragen_UndEinzelnAbrufen()
        {
            Starte("Steuerkontoabfrage", "1001", "Mandant", async h =>
            {
                h.Auswahl(0);
                // The server logs each request as "METHOD path". Ruhe waits for the POST, because
                // the enabled control and the absence of dialogs alone do not show that the
                // request went out.
                h.Klick("barButtonItemUebertragungStammdatenVDB");
                await h.Ruhe(() => _server.Anfragen.Any(a => a == "POST organizations/4711/tax-powers-of-attorney"));
                h.Auswahl(0);
                // The single retrieval fetches the power of attorney by its id and stores a
                // non-zero AuthorisationId on the right.
                h.Klick("barButtonItemVDBAbrufBerechtigungenEinzeln");
                await h.Ruhe(() => _server.Anfragen.Any(a => a.StartsWith("GET organizations/4711/tax-powers-of-attorney/")));
            });
            Assert.NotEqual(0, Recht("r1001b").AuthorisationId);
            Assert.Single(_server.Vollmachten(Org));
        }

        [Fact]
        public void VdbLoeschen_InDerVdbUndLokal()
        {
            Starte("Steuerkontoabfrage", "1001", "Mandant", async h =>
            {
                h.Auswahl(0);
                h.Klick("barButtonItemUebertragungStammdatenVDB");
                await h.Ruhe(() => _server.Vollmachten(Org).Count == 1);
                h.Auswahl(0);
                // Deleting removes the entry on the server and the local right, so Recht returns
                // null.
                h.Klick("barButtonItemVDBBerechtigungLoeschen");
                await h.Ruhe(() => _server.Anfragen.Any(a => a.StartsWith("DELETE")));
            });
            Assert.Empty(_server.Vollmachten(Org));
            Assert.Null(Recht("r1001b"));
        }

        [Fact]
        public void VdbAktionenOhneAuswahl_ZeigenDenHinweis()
        {
            Starte("Steuerkontoabfrage", "1001", "Mandant", async h =>
            {
                // Each of the three actions without a selection must show one message and nothing
                // else, and no DELETE may reach the server.
                h.Auswahl();
                h.Klick("barButtonItemVDBBerechtigungLoeschen");
                await h.Ruhe();
                h.Klick("barButtonItemVDBAbrufBerechtigungenEinzeln");
                await h.Ruhe();
                h.Klick("barButtonItemAnzeigeAuthorisation");
                await h.Ruhe();
            }, out var meldungen);
            Assert.Equal(3, meldungen.Count);
            Assert.StartsWith("Bitte wählen Sie Mandanten aus", meldungen[0]);
            Assert.DoesNotContain(_server.Anfragen, a => a.StartsWith("DELETE"));
        }

        [Fact]
        public void VollmachtAnzeigen_SpeichertDieGewaehlteBekanntgabeadresse()
        {
            Starte("Vollmacht", "1001", "Mandant", async h =>
            {
                h.Auswahl(0);
                // The edit entry opens a dialog listing the organisation's announcement addresses.
                // Host selects the last one and accepts, so address 2 is stored on the right.
                h.Menue("vollmachtBearbeitenToolStripMenuItem");
                await h.Ruhe(() => _server.Anfragen.Any(a => a.EndsWith("announcement-addresses")));
            });
            Assert.Equal(2, Recht("r1001a").AuthorisationAnnouncementId);
        }

        [Fact]
        public void AlleAbrufen_UndPdf()
        {
            Starte("Steuerkontoabfrage", "1001", "Mandant", async h =>
            {
                h.Auswahl(0);
                h.Klick("barButtonItemUebertragungStammdatenVDB");
                await h.Ruhe(() => _server.Vollmachten(Org).Count == 1);
                // The bulk retrieval uses the search endpoint; the PDF is then requested for the
                // selected row.
                h.Klick("barButtonItemVDBAbrufBerechtigungen");
                await h.Ruhe(() => _server.Anfragen.Any(a => a.EndsWith("search")));
                h.Auswahl(0);
                h.Klick("barButtonItemAnzeigeAuthorisationPDF");
                await h.Ruhe(() => _server.Anfragen.Any(a => a.EndsWith("/pdf")));
            });
            Assert.Contains(_server.Anfragen, a => a.EndsWith("/pdf"));
        }

        [Fact]
        public void VdbAnmeldungAbgelehnt_PdfUndAnzeigeMeldenDenFehler()
        {
            // Set after the constructor so the server rejects the login. Each of the four actions
            // below, in two separate views, must report the login problem once.
            VdbSettings.Default.VdbPasswort = "falsch";
            Starte("Steuerkontoabfrage", "1001", "Mandant", async h =>
            {
                h.Auswahl(0);
                h.Klick("barButtonItemAnzeigeAuthorisationPDF");
                await h.Ruhe(() => h.Meldungen.Count == 1);
                h.Klick("barButtonItemAnzeigeAuthorisation");
                await h.Ruhe(() => h.Meldungen.Count == 2);
            }, out var meldungen);
            // A second Starte opens a fresh Host and control and collects its messages in its own
            // list.
            Starte("Vollmacht", "1001", "Mandant", async h =>
            {
                h.Auswahl(0);
                h.Menue("vollmachtPDFtoolStripMenuItem1");
                await h.Ruhe(() => h.Meldungen.Count == 1);
                h.Menue("vollmachtBearbeitenToolStripMenuItem");
                await h.Ruhe(() => h.Meldungen.Count == 2);
            }, out var meldungenVollmacht);
            Assert.Equal(4, meldungen.Concat(meldungenVollmacht).Count(m => m.StartsWith("Beim Login ist ein Problem aufgetreten!")));
        }

        // ---- settings, log, reorganise ----

        [Fact]
        public void Smartcard_SchaltetDenIniWert()
        {
            var ini = Path.Combine(_ordner, "trojamdi.ini");
            Starte("Steuerkontoabfrage", "1001", "Mandant", async h =>
            {
                // The check item asks for confirmation. Answering Yes stores 1 in the ini, and
                // answering No on the second click stores 0.
                h.Antwort = "Yes";
                h.Klick("barCheckItemAbweichendesZertifikat");
                await h.Ruhe();
                Assert.Contains("VDBSmartcardUsed=1", File.ReadAllText(ini));
                h.Antwort = "No";
                h.Klick("barCheckItemAbweichendesZertifikat");
                await h.Ruhe();
            });
            Assert.Contains("VDBSmartcardUsed=0", File.ReadAllText(ini));
        }

        [Fact]
        public void VdbLogKopieren_NurMitVdbLogging()
        {
            // AppendAllText with an empty string creates the log file if it is missing and leaves
            // existing content alone.
            var log = Path.Combine(Path.GetTempPath(), "logVDBDatev.txt");
            File.AppendAllText(log, "");
            var ziel = Path.Combine(_ordner, "log-kopie.txt");
            // With VDBLogging=1 the menu entry copies the log to the chosen file. With 0 it does
            // nothing, shows no message and creates no file.
            File.WriteAllText(Path.Combine(_ordner, "todebug.ini"), "[VDB]\nVDBLogging=1\n");
            Starte("Vollmacht", "1001", "Mandant", async h =>
            {
                h.Dateiname = ziel;
                h.Menue("vdbLoggingToolStripMenuItem");
                await h.Ruhe();
            });
            Assert.True(File.Exists(ziel));
            File.Delete(ziel);
            File.WriteAllText(Path.Combine(_ordner, "todebug.ini"), "[VDB]\nVDBLogging=0\n");
            Starte("Vollmacht", "1001", "Mandant", async h =>
            {
                h.Dateiname = ziel;
                h.Menue("vdbLoggingToolStripMenuItem");
                await h.Ruhe();
            }, out var meldungen);
            Assert.Empty(meldungen);
            Assert.False(File.Exists(ziel));
        }

        [Fact]
        public void Reorganisieren_UebernimmtStammdaten_NurAmSteuerterminal()
        {
            var datei = Path.Combine(_ordner, "vvw.json");
            // Renames the client in this test's JSON copy. The search text depends on the exact
            // layout and "\n" line endings of the file, and if it does not match, the final
            // assertion fails.
            File.WriteAllText(datei, File.ReadAllText(datei).Replace("\"Name\": \"Muster\",\n      \"Vorname\": \"Erika\",\n      \"Geburtstag\"", "\"Name\": \"Muster-Neu\",\n      \"Vorname\": \"Erika\",\n      \"Geburtstag\""));
            Starte("Vollmacht", "1001", "Mandant", async h =>
            {
                h.Auswahl(0);
                h.Menue("reorgToolStripMenuItem");
                await h.Ruhe();
                // Under the Dorrinex connection the reorganisation leaves the stored name alone;
                // only after switching to STEUERTERMINAL does it take over the changed master
                // data.
                Assert.Equal("Muster", Recht("r1001a").Name);
                ResourceConnection.CurrentConnectionType = ResourceConnection.ConnectionType.STEUERTERMINAL;
                h.Menue("reorgToolStripMenuItem");
                await h.Ruhe();
            });
            Assert.Equal("Muster-Neu", Recht("r1001a").Name);
        }

        // ---- helpers ----

        /// <summary>A provision with one attachment in the ELSTER stand-in's mailbox folder.</summary>
        private string Bereitstellung(string datenart, string id, string steuernummer)
        {
            // A minimal PDF file that the provision's attachment refers to by file name.
            File.WriteAllText(Path.Combine(_ordner, "postfach", id + ".pdf"), "%PDF-1.4");
            File.WriteAllText(Path.Combine(_ordner, "postfach", id + ".xml"), $"<Bereitstellung datenart=\"{datenart}\" id=\"{id}\" ticket=\"t{id}\"><Meta name=\"steuernummer\">{steuernummer}</Meta><Anhang bezeichnung=\"Beleg\" typ=\"pdf\" referenzId=\"{id}\" datei=\"{id}.pdf\"/></Bereitstellung>");
            // Returned so a test can check that the retrieval wrote bestaetigt="true" back into
            // this XML.
            return Path.Combine(_ordner, "postfach", id + ".xml");
        }

        /// <summary>
        /// Returns null when no stored right has this ItemId, which the delete tests rely on.
        /// </summary>
        private static IVdbVvwRecht Recht(string itemId) { return Rechte().FirstOrDefault(r => r.ItemId == itemId); }

        private static IList<IVdbVvwRecht> Rechte()
        {
            // Each call opens its own read connection, so it sees what the control has stored so
            // far. The returned list is used after the connection is disposed.
            using (var library = ResourceConnection.ConnectToLibrary(OpenMode.MODE_READ))
                return library.GetVdbVvwRechte();
        }

        private static void Starte(string modus, string mandantNr, string aktenType, Func<Host, Task> ablauf)
        {
            // For scripts whose messages are not checked.
            Starte(modus, mandantNr, aktenType, ablauf, out _);
        }

        /// <summary>Opens the control in a host window on this thread, runs the clicks (pumping the messages) and closes it.</summary>
        private static void Starte(string modus, string mandantNr, string aktenType, Func<Host, Task> ablauf, out List<string> meldungen)
        {
            // Filled by Host from message boxes and other dialogs, and handed out only once the
            // view has been closed.
            var texte = new List<string>();
            var kontext = SynchronizationContext.Current;
            // With this context, the awaits in the script and in Ruhe resume on this thread, the
            // one that owns the form and its controls. The previous context is restored in
            // finally.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            try
            {
                using (var host = new Host(modus, mandantNr, aktenType, texte))
                {
                    host.Show();
                    // Starts the script. It runs only while the loop below pumps messages, since
                    // every continuation is posted to this thread.
                    var lauf = Lauf(host, ablauf);
                    // Ninety seconds covers several Ruhe waits of up to 20 s each. If the script
                    // has not finished by then, the assertion fails with the message that the view
                    // was not closed.
                    var ende = DateTime.Now.AddSeconds(90);
                    while (!lauf.IsCompleted && DateTime.Now < ende)
                    {
                        Application.DoEvents();
                        Thread.Sleep(10);
                    }
                    Assert.True(lauf.IsCompleted, "Die Ansicht wurde nicht geschlossen.");
                    // GetResult rethrows a failure from the script as its original exception, so
                    // an assertion inside the script fails the test with its own message.
                    lauf.GetAwaiter().GetResult();
                }
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(kontext);
            }
            meldungen = texte;
        }

        private static async Task Lauf(Host host, Func<Host, Task> ablauf)
        {
            // The first wait lets the initial load and any start-up dialog finish before the
            // script clicks anything.
            await host.Ruhe();
            await ablauf(host);
            await host.Ruhe();
            // A script may already have closed the view, as on a client change. If CanClose
            // returns false, FormClosing cancels and the form stays open.
            if (host.Visible)
                host.Close();
        }

        /// <summary>
        /// The host window as the shell opens the control; it answers the dialogs as a user would
        /// (message boxes with <see cref="Antwort"/>, save dialogs with <see cref="Dateiname"/>,
        /// the picker with <see cref="Picker"/>, activation codes "FS-Nr", the last address) and
        /// records the message texts.
        /// </summary>
        internal sealed class Host : Form
        {
            /// <summary>
            /// The list owned by Starte; Host only appends to it.
            /// </summary>
            private readonly List<string> _meldungen;
            // forms other tests left open are not this view's dialogs
            private readonly HashSet<Form> _gesehen = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            /// <summary>
            /// Forms open before this host are excluded from Offene, so Ruhe never waits on them
            /// and Beantworten never answers them.
            /// </summary>
            private readonly HashSet<Form> _vorher = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            /// <summary>
            /// A Windows Forms timer ticks through the message loop on the UI thread, so dialogs
            /// are answered even while a modal dialog runs its own loop.
            /// </summary>
            private readonly System.Windows.Forms.Timer _timer = new System.Windows.Forms.Timer { Interval = 100 };

            public Host(string modus, string mandantNr, string aktenType, List<string> meldungen)
            {
                _meldungen = meldungen;
                ClientSize = new System.Drawing.Size(1100, 600);
                ((ShellApplication)ApplicationFactory.Application).TextChanged += (s, e) => Text = e.Value;
                ((ShellApplication)ApplicationFactory.Application).LinkClosing += (s, e) => Close();
                Control = new VdbVvwControl { Dock = DockStyle.Fill };
                // The order follows a host: Initialize, then add to the form, then BuildUp, and
                // finally CanClose and TearDown from the form's close events.
                Control.Initialize(modus, "", mandantNr, aktenType, "0", "0");
                Controls.Add(Control);
                Control.BuildUp();
                // SaveMode.Ask lets the control ask about unsaved changes, and a false result
                // keeps the window open.
                FormClosing += (s, e) => e.Cancel = !Control.CanClose(SaveMode.Ask);
                FormClosed += (s, e) => Control.TearDown();
                _timer.Tick += (s, e) => Beantworten();
                _timer.Start();
            }

            public VdbVvwControl Control { get; }
            /// <summary>
            /// Compared exactly with the button texts of a message box; if no button matches, OK is
            /// clicked.
            /// </summary>
            public string Antwort { get; set; } = "Yes";
            public List<string> Meldungen { get { return _meldungen; } }
            public string Dateiname { get; set; }
            /// <summary>
            /// Receives every client from the library and returns those to select in a
            /// multi-selection list.
            /// </summary>
            public Func<IEnumerable<object>, IEnumerable<object>> Picker { get; set; } = alle => alle;

            /// <summary>
            /// Reads a private instance field of the control by name through reflection. A wrong
            /// name makes GetField return null, so the call throws.
            /// </summary>
            public T Feld<T>(string name) { return (T)typeof(VdbVvwControl).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Control); }
            public GridView View { get { return Feld<GridView>("gridView1"); } }
            public void Klick(string item) { Feld<BarItem>(item).PerformClick(); }
            /// <summary>
            /// Finds the DataGridView column whose Tag is the GridColumn bound to this field and
            /// returns the cell in the given row; First throws if no column has that field.
            /// </summary>
            public DataGridViewCell Zelle(int zeile, string feld) { var g = Feld<DevExpress.XtraGrid.GridControl>("gridControl1").Grid; return g.Rows[zeile].Cells[g.Columns.Cast<DataGridViewColumn>().First(c => ((DevExpress.XtraGrid.Columns.GridColumn)c.Tag).FieldName == feld).Index]; }
            public void Menue(string item) { Feld<ToolStripMenuItem>(item).PerformClick(); }
            /// <summary>
            /// Rows in the view's current order, read through GetRow and cast to the right type.
            /// </summary>
            public List<IVdbVvwRecht> Zeilen() { return Enumerable.Range(0, View.RowCount).Select(i => (IVdbVvwRecht)View.GetRow(i)).ToList(); }
            public List<IVdbVvwRecht> Ausgewaehlt() { return View.GetSelectedRows().Select(i => (IVdbVvwRecht)View.GetRow(i)).ToList(); }

            /// <summary>
            /// Focusing a row can select it too, so the selection is cleared again after the focus
            /// moves. With no arguments it only clears, and the focus stays where it was.
            /// </summary>
            public void Auswahl(params int[] zeilen)
            {
                View.ClearSelection();
                if (zeilen.Length > 0) View.FocusedRowHandle = zeilen[0];
                View.ClearSelection();
                foreach (var z in zeilen) View.SelectRow(z);
            }

            /// <summary>Waits until the control is enabled, no dialog is open and the condition holds.</summary>
            public async Task Ruhe(Func<bool> bedingung = null)
            {
                var ende = DateTime.Now.AddSeconds(20);
                for (int ruhig = 0; ruhig < 4 && DateTime.Now < ende;)
                {
                    await Task.Delay(100);
                    ruhig = Control.Enabled && Offene().Count == 0 && (bedingung == null || bedingung()) ? ruhig + 1 : 0;
                }
            }

            /// <summary>
            /// New visible forms other than the host itself: the dialogs this view has opened.
            /// </summary>
            private List<Form> Offene() { return Application.OpenForms.Cast<Form>().Where(f => f != this && f.Visible && !_vorher.Contains(f)).ToList(); }

            private void Beantworten()
            {
                // HashSet.Add returns true only the first time, so each dialog is handled once
                // even if it stays open across several ticks.
                foreach (var form in Offene().Where(f => _gesehen.Add(f)))
                {
                    // A form with a private string field msgbox_text is treated as a message box,
                    // and its text is recorded.
                    var text = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(form) as string;
                    var knoepfe = Alle(form).OfType<Button>().ToList();
                    if (text != null)
                    {
                        _meldungen.Add(text);
                        (knoepfe.FirstOrDefault(k => k.Text == Antwort) ?? knoepfe.First(k => k.Text == "OK")).PerformClick();
                    }
                    else if (knoepfe.Any(k => k.Text == "Save"))
                    {
                        // Picks the plain ComboBox whose text has no "(*." filter pattern, the
                        // file name box, and puts Dateiname into it before pressing Save.
                        Alle(form).OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && !c.Text.Contains("(*.")).Text = Dateiname;
                        knoepfe.First(k => k.Text == "Save").PerformClick();
                    }
                    else if (form is WaitForm1 || form is Common.App.Global.Elster.Common.ErgebnisListe)
                    {
                    }
                    else
                    {
                        // Any other dialog is recorded by title, and the entries of its
                        // single-selection lists are recorded as separate messages.
                        _meldungen.Add(form.Text);
                        foreach (var liste in Alle(form).OfType<ListBox>().Where(l => l.SelectionMode == SelectionMode.One))
                            _meldungen.AddRange(liste.Items.Cast<object>().Select(Convert.ToString));
                        foreach (var liste in Alle(form).OfType<ListBox>().Where(l => l.SelectionMode == SelectionMode.MultiExtended))
                        {
                            List<object> alle;
                            using (var library = ResourceConnection.ConnectToLibrary(OpenMode.MODE_READ))
                                alle = library.GetMandanten(false).Cast<object>().ToList();
                            // Selection matches on MandantNr. Indexes in the list are assumed to
                            // follow the order of GetMandanten.
                            var gewaehlt = Picker(alle).Select(o => ((IMandant)o).MandantNr).ToList();
                            for (int i = 0; i < alle.Count; i++)
                                liste.SetSelected(i, gewaehlt.Contains(((IMandant)alle[i]).MandantNr));
                        }
                        // Activation dialogs get "FS-" plus each row's client number, for example
                        // FS-1001 for client 1001.
                        foreach (var grid in Alle(form).OfType<DataGridView>().Where(g => g.Columns.Contains("Freischaltcode")))
                            foreach (DataGridViewRow zeile in grid.Rows)
                                zeile.Cells["Freischaltcode"].Value = "FS-" + zeile.Cells["MandantNr"].Value;
                        // The last entry is chosen, for example the second of the two announcement
                        // addresses. The AcceptButton is then clicked if the form has one.
                        foreach (var combo in Alle(form).OfType<ComboBox>().Where(c => c.Items.Count > 0))
                            combo.SelectedIndex = combo.Items.Count - 1;
                        (form.AcceptButton as Button)?.PerformClick();
                    }
                }
            }

            /// <summary>
            /// Depth-first, each control before its children, so controls nested in panels and
            /// group boxes are found as well.
            /// </summary>
            private static IEnumerable<Control> Alle(Control c)
            {
                foreach (Control x in c.Controls)
                {
                    yield return x;
                    foreach (var y in Alle(x)) yield return y;
                }
            }

            protected override void Dispose(bool disposing)
            {
                // Stops the dialog timer along with the form, so no tick runs against a disposed
                // host.
                if (disposing) _timer.Dispose();
                base.Dispose(disposing);
            }
        }
    }
}
