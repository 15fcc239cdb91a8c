using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using Common.App.Global.Elster.VdbVvw;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Dorrinex.Framework.Base;
using Dorrinex.ModelSystem.Contracts.Core;
using Dorrinex.ModelSystem.Runtime.Core;
using RConnect.Definitions;
using Servers;
using VdbSettings = Common.Business.Global.Elster.VdbVvw.Properties.Settings;

namespace Examples
{
    /// <summary>
    /// vvw: the power-of-attorney control (003) in a host window, as the shell opens it: the host
    /// creates the control, calls Initialize for client 1001 of a copy of
    /// stubs/RConnect/data/vvw.json (RCONNECT_DATA), BuildUp, shows it, and on closing asks
    /// CanClose and calls TearDown; it serves the shell's side (title, client change, the
    /// "MandantKanzlei" picker). The VDB stand-in runs on 127.0.0.1, the ELSTER stand-in answers
    /// from a mailbox folder. First the power-of-attorney mode, then "Steuerkontoabfrage".
    /// Without arguments the example clicks through the jobs and prints what they did (dialogs
    /// are answered and printed); "--offen SEKUNDEN" only shows the window (for a screenshot),
    /// "--modus Steuerkontoabfrage" starts in that mode. Run it under xvfb-run.
    /// </summary>
    public static class VvwExample
    {
        private const int Organisation = 4711;

        public static int Run(string[] args)
        {
            // Wert gives null when the option is absent or is the last argument.
            var offen = Wert(args, "--offen");
            var modus = Wert(args, "--modus");
            // Each run gets its own folder, named from the first eight hex digits of a new GUID.
            var work = Path.Combine(Path.GetTempPath(), "vvw-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Vorbereiten(work);

            // One server serves both runs, so its request log covers both.
            using (var server = new VdbServer("berater", "geheim"))
            {
                server.OrganisationAnlegen(Organisation, "Steuerkanzlei Beispiel");
                server.BekanntgabeadresseAnlegen(Organisation, 1, "Hauptstr. 1", "90402", "Nürnberg", "post@kanzlei.example");
                server.BekanntgabeadresseAnlegen(Organisation, 2, "Postfach 12 34", "90001", "Nürnberg", "fristen@kanzlei.example");
                server.Start();
                var settings = VdbSettings.Default;
                settings.VdbBaseAddress = server.BaseAddress;
                settings.VdbBenutzer = "berater";
                settings.VdbPasswort = "geheim";
                settings.VdbTimeoutSekunden = 10;
                Console.WriteLine("Arbeitsordner: " + work);
                Console.WriteLine("VDB-Stand-in: " + server.BaseAddress);

                // This must come before any VvwHost, because its constructor casts
                // ApplicationFactory.Application to ShellApplication.
                ShellEinrichten();
                if (offen != null)
                {
                    using (var host = new VvwHost(modus ?? "Vollmacht", "1001", "Mandant"))
                    {
                        // A WinForms timer. "0" or a negative value still gives one second, and
                        // "5" gives 5000 ms. A non-number makes int.Parse throw.
                        var timer = new Timer { Interval = Math.Max(1, int.Parse(offen)) * 1000 };
                        timer.Tick += (s, e) => host.Close();
                        // The timer starts only once the window is shown, so the window stays
                        // visible for the full time.
                        host.Shown += (s, e) => { Zeige(host); timer.Start(); };
                        Application.Run(host);
                    }
                    return 0;
                }

                int fehler = 0;
                // Without --modus both runs happen. Any value other than "Steuerkontoabfrage" runs
                // only the power-of-attorney mode.
                if (modus == null || modus != "Steuerkontoabfrage")
                    fehler += Ausfuehren(new VvwHost("Vollmacht", "1001", "Mandant"), h => VollmachtAblauf(h, server, work));
                if (modus == null || modus == "Steuerkontoabfrage")
                    fehler += Ausfuehren(new VvwHost("Steuerkontoabfrage", "", "Kanzlei"), h => SteuerkontoAblauf(h, server, work));
                Console.WriteLine();
                // Distinct, so repeated requests are listed once.
                Console.WriteLine("Anfragen an die VDB: " + string.Join(", ", server.Anfragen.Distinct()));
                // The exit code is 1 when any run threw.
                return fehler == 0 ? 0 : 1;
            }
        }

        private static string Wert(string[] args, string name)
        {
            var i = Array.IndexOf(args, name);
            // "--offen 5" gives "5".
            return i >= 0 && i + 1 < args.Length ? args[i + 1] : null;
        }

        /// <summary>Working folder with the RConnect data, the INI files, the profile root and the ELSTER mailbox.</summary>
        private static void Vorbereiten(string work)
        {
            var root = RepoRoot();
            var postfach = Path.Combine(work, "postfach");
            // Creating postfach also creates work, so this must come before the copies into work.
            Directory.CreateDirectory(postfach);
            File.Copy(Path.Combine(root, "stubs", "RConnect", "data", "vvw.json"), Path.Combine(work, "vvw.json"));
            File.Copy(Path.Combine(root, "examples", "Examples", "data", "elster", "keystore.pfx"), Path.Combine(work, "keystore.pfx"));
            File.WriteAllText(Path.Combine(work, "todebug.ini"), "[VDB]\r\nVDBLogging=1\r\n");
            Environment.SetEnvironmentVariable("RCONNECT_DATA", Path.Combine(work, "vvw.json"));
            Environment.SetEnvironmentVariable("DORRINEX_INI_DIR", work);
            Environment.SetEnvironmentVariable("DORRINEX_PROFILE_ROOT", Path.Combine(work, "profil"));
            Environment.SetEnvironmentVariable("ELSTER_POSTFACH", postfach);
            // From here on, relative file names resolve inside work.
            Directory.SetCurrentDirectory(work);
            // three DIVA notices for two clients (1001, 1002) and a tax account of 1001
            Bereitstellung(postfach, "DivaBescheidESt", "est2023", "9198012345678", "Anhang bezeichnung=\"ESt-Bescheid 2023\" typ=\"pdf\"", "est2023.pdf", "%PDF-1.4 ESt 2023");
            Bereitstellung(postfach, "DivaBescheidGewSt", "gewst2023", "9143022233344", "Anhang bezeichnung=\"GewSt-Messbescheid 2023\" typ=\"pdf\"", "gewst2023.pdf", "%PDF-1.4 GewSt 2023");
            Bereitstellung(postfach, "DivaBescheidKSt", "kst2023", "9143022233344", "Anhang bezeichnung=\"KSt-Bescheid 2023\" typ=\"pdf\"", "kst2023.pdf", "%PDF-1.4 KSt 2023");
            // The tax-account data file also matches *.xml; Bescheide filters it out by its root
            // name.
            Bereitstellung(postfach, "Steuerkonto", "stkto2025", "9181081508155", "Datenpaket", "stkto2025-daten.xml",
                File.ReadAllText(Path.Combine(root, "examples", "Examples", "data", "elster", "steuerkonto.xml")));
        }

        /// <summary>A provision file of the ELSTER stand-in's mailbox and the file it names.</summary>
        private static void Bereitstellung(string postfach, string datenart, string id, string steuernummer, string teil, string datei, string inhalt)
        {
            // The named file is written before the provision that names it.
            File.WriteAllText(Path.Combine(postfach, datei), inhalt);
            // teil is the element name with its attributes, inserted as is. For id "est2023" this
            // writes est2023.xml, holding ticket "t-est2023" and <Anhang bezeichnung="ESt-Bescheid
            // 2023" typ="pdf" referenzId="est2023" datei="est2023.pdf"/>.
            File.WriteAllText(Path.Combine(postfach, id + ".xml"), $"<Bereitstellung datenart=\"{datenart}\" id=\"{id}\" ticket=\"t-{id}\">\n  <Meta name=\"steuernummer\">{steuernummer}</Meta>\n  <{teil} referenzId=\"{id}\" datei=\"{datei}\"/>\n</Bereitstellung>\n");
        }

        /// <summary>The shell's side: the application object and the client picker.</summary>
        private static void ShellEinrichten()
        {
            ApplicationFactory.Application = new ShellApplication();
            // The picker lists the clients of both GetMandanten calls, false first. Each listing
            // opens and disposes its own read-only connection.
            var picker = new ObjectPicker("MandantKanzlei", () =>
            {
                using (var library = ResourceConnection.ConnectToLibrary(OpenMode.MODE_READ))
                    return library.GetMandanten(false).Concat(library.GetMandanten(true)).Cast<object>().ToList();
            }, o => ((IMandant)o).MandantNr + "  " + ((IMandant)o).GetKurzbezeichnung());
            ModelSystemServiceLocator.Instance.RegisterSessionlessProvider<IObjectPickerProvider>(new ObjectPickerProvider(picker));
        }

        private static int Ausfuehren(VvwHost host, Func<VvwHost, Task> ablauf)
        {
            int fehler = 0;
            // bediener is disposed before host, so its timer stops while the window still exists.
            using (host)
            using (var bediener = new Bediener(host))
            {
                // This is an async void handler: an exception escaping it would end the message
                // loop. So every exception is caught and counted.
                host.Shown += async (s, e) =>
                {
                    try
                    {
                        Zeige(host);
                        await ablauf(host);
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("FEHLER: " + ex);
                        fehler++;
                    }
                    // Waits for quiet before closing, so open dialogs are answered first.
                    await bediener.Ruhe();
                    // Close ends Application.Run; fehler is read only after that.
                    host.Close();
                };
                Application.Run(host);
            }
            return fehler;
        }

        private static async Task VollmachtAblauf(VvwHost h, VdbServer server, string work)
        {
            var b = Bediener.Von(h);
            Schritt("Status im Raster auf 'Offen' setzen (Zeile 1)");
            // Row indexes follow the grid's order. Gespeichert reads the library by item id, not
            // the grid.
            h.Auswahl(0);
            h.View.SetRowCellValue(0, h.Spalte("Status"), AntragsStatus.Offen);
            await b.Ruhe();
            Gespeichert("r1001a");

            Schritt("StKto-Status per Hand: Genehmigt (Zeile 2)");
            h.Auswahl(1);
            h.Klick("barButtonItemStatusGenehmigt");
            await b.Ruhe();
            Gespeichert("r1001b");

            Schritt("Freischalten (Zeile 1, Code FS-1001)");
            h.Auswahl(0);
            h.Klick("barButtonItemRechtFreischalten");
            await b.Ruhe();
            Gespeichert("r1001a");

            Schritt("Hinzufügen StKto: dritte Vollmacht des Mandanten (nicht beantragt)");
            h.Klick("barButtonItemAddStkto");
            await b.Ruhe();

            Schritt("ELSTER: Beantragen (Zeile 1 und 2)");
            h.Auswahl(0, 1);
            h.Klick("barButtonItemRechtBeantragen");
            await b.Ruhe();
            foreach (var datei in Directory.GetFiles(Path.Combine(work, "postfach", "Eingang")))
                Console.WriteLine("  ELSTER-Stand-in erhielt: " + Path.GetFileName(datei));

            Schritt("ELSTER: Abruf Status (alle Zeilen)");
            h.Klick("barButtonItemAbrufRechteListe");
            await b.Ruhe();
            Zeige(h);
            Rechte(1001);

            Schritt("ELSTER: Stornieren (Zeile 1)");
            h.Auswahl(0);
            h.Klick("barButtonItemStorno");
            await b.Ruhe();
            foreach (var datei in Directory.GetFiles(Path.Combine(work, "postfach", "Eingang"), "*VMWiderruf.xml"))
                Console.WriteLine("  {0}: VollmachtID {1}", Path.GetFileName(datei), System.Xml.Linq.XDocument.Load(datei).Descendants().First(e => e.Name.LocalName == "VollmachtID").Value);
            Rechte(1001);

            Schritt("DIVA Belegabruf (verborgener Knopf, Zeile 1)");
            // The control hides this button, so it is made visible before it is clicked.
            h.Feld<BarItem>("barButtonItemBelegabruf").Visibility = BarItemVisibility.Always;
            h.Auswahl(0);
            h.Klick("barButtonItemBelegabruf");
            await b.Ruhe();
            Bescheide(work);

            Schritt("Beleganzeige (Zeile 1)");
            h.Auswahl(0);
            h.Klick("barButtonItemBeleganzeige");
            await b.Ruhe();

            Schritt("Vollmacht bearbeiten (Kontextmenü, Bekanntgabeadresse 2)");
            h.Auswahl(0);
            h.Menue("vollmachtBearbeitenToolStripMenuItem");
            // Also waits for the address request, because quiet alone can be reached before the
            // edit dialog has asked the VDB.
            await b.Ruhe(() => server.Anfragen.Any(a => a.Contains("announcement-addresses")));
            Gespeichert("r1001a");

            Schritt("Beleganzeige ohne Auswahl");
            h.View.ClearSelection();
            h.Klick("barButtonItemBeleganzeige");
            await b.Ruhe();

            Schritt("VDB-Log kopieren (Kontextmenü)");
            // Set before the click, because the save dialog is filled from Dateiname.
            b.Dateiname = Path.Combine(work, "vdblog-kopie.txt");
            // Appending nothing creates the log file if it is missing, without changing an
            // existing one, so there is always a file to copy.
            File.AppendAllText(Path.Combine(Path.GetTempPath(), "logVDBDatev.txt"), "");
            h.Menue("vdbLoggingToolStripMenuItem");
            await b.Ruhe();
            Console.WriteLine("  Kopie vorhanden: " + File.Exists(b.Dateiname));
        }

        private static async Task SteuerkontoAblauf(VvwHost h, VdbServer server, string work)
        {
            var b = Bediener.Von(h);
            Schritt("Hinzufügen StKto über die Mandantenauswahl (alle gewählt)");
            h.Klick("barButtonItemAddStkto");
            await b.Ruhe();
            Zeige(h);

            Schritt("Hinzufügen über die Mandantenauswahl (alle gewählt): bestehende Vollmachten bleiben einfach");
            h.Klick("barButtonItemAdd");
            await b.Ruhe();
            foreach (uint nr in new uint[] { 1, 1001, 1002 })
                Rechte(nr);

            Schritt("Steuerkontoabruf (Zeile 1, StKto genehmigt)");
            h.Auswahl(0);
            h.Klick("barButtonItemBelegabruf");
            await b.Ruhe();
            Zeige(h);
            Bescheide(work);

            Schritt("Beleganzeige (Zeile 1, dann die Beispiel GmbH)");
            h.Auswahl(0);
            h.Klick("barButtonItemBeleganzeige");
            await b.Ruhe();
            // Selects the row of client 1002; First throws if the grid has none.
            h.Auswahl(Enumerable.Range(0, h.View.RowCount).First(i => ((IVdbVvwRecht)h.View.GetRow(i)).MandantNr == 1002));
            h.Klick("barButtonItemBeleganzeige");
            await b.Ruhe();

            Schritt("VDB-Export ohne Auswahl (alle 'Nicht beantragt')");
            h.View.ClearSelection();
            b.Dateiname = Path.Combine(work, "vdb-export.csv");
            h.Klick("barButtonItemVdbExport");
            await b.Ruhe();
            if (File.Exists(b.Dateiname))
                Console.WriteLine("  " + b.Dateiname + ":\n    " + string.Join("\n    ", File.ReadAllLines(b.Dateiname)));
            Console.WriteLine("  trojamdi.ini: " + Ini(work));
            Zeige(h);

            Schritt("An VDB übertragen (alle Zeilen)");
            h.View.SelectAll();
            h.Klick("barButtonItemUebertragungStammdatenVDB");
            // Waits until the VDB has received the POST of the powers of attorney, not only for
            // quiet.
            await b.Ruhe(() => server.Anfragen.Any(a => a.StartsWith("POST") && a.EndsWith("tax-powers-of-attorney")));
            Zeige(h);

            Schritt("Vollmacht als PDF (Zeile 1)");
            h.Auswahl(0);
            h.Klick("barButtonItemAnzeigeAuthorisationPDF");
            await b.Ruhe(() => server.Anfragen.Any(a => a.EndsWith("/pdf")));
            // GetRow returns object, so the property is read by reflection.
            Console.WriteLine("  PDF: " + h.View.GetRow(0).GetType().GetProperty("AuthorisationGeneratedDocumentLocation").GetValue(h.View.GetRow(0)));

            Schritt("In VDB und lokal löschen (Zeile 1)");
            h.Auswahl(0);
            h.Klick("barButtonItemVDBBerechtigungLoeschen");
            await b.Ruhe(() => server.Anfragen.Any(a => a.StartsWith("DELETE")));
            Zeige(h);

            Schritt("Smartcard für VDB einschalten");
            h.Klick("barCheckItemAbweichendesZertifikat");
            await b.Ruhe();
            Console.WriteLine("  trojamdi.ini: " + Ini(work));
        }

        private static string Ini(string work)
        {
            var ini = Path.Combine(work, "trojamdi.ini");
            // Line breaks are flattened; "(keine)" is shown when the file was never written.
            return File.Exists(ini) ? File.ReadAllText(ini).Replace("\r", "").Replace("\n", " ") : "(keine)";
        }

        private static void Schritt(string text)
        {
            Console.WriteLine();
            Console.WriteLine("== " + text);
        }

        private static void Gespeichert(string itemId)
        {
            using (var library = ResourceConnection.ConnectToLibrary(OpenMode.MODE_READ))
            {
                var r = library.GetVdbVvwRechte().FirstOrDefault(x => x.ItemId == itemId);
                if (r != null)
                    Console.WriteLine("  gespeichert {0}: Status {1}, Antragsdatum {2:yyyy-MM-dd}, StKto-Status {3}, Freischaltcode '{4}', Bekanntgabeadresse {5}",
                        r.ItemId, (int)r.Status, r.Antragsdatum, (int)r.AuthorisationOverviewPrefilled_tax_return_status, r.Freischaltcode, r.AuthorisationAnnouncementId);
            }
        }

        private static void Rechte(uint mandantNr)
        {
            using (var library = ResourceConnection.ConnectToLibrary(OpenMode.MODE_READ))
                foreach (var r in library.GetVdbVvwRechte().Where(x => x.MandantNr == mandantNr))
                    Console.WriteLine("  Recht {0} ({1}{2}, {3}): Status {4}, VollmachtID {5}", r.ItemId, r.IsKanzlei ? "Kanzlei " : "", r.MandantNr, r.ArtdesRechts, r.Status, r.AntragsId ?? "-");
        }

        private static void Bescheide(string work)
        {
            using (var library = ResourceConnection.ConnectToLibrary(OpenMode.MODE_READ))
                foreach (var d in library.GetDivaBescheide())
                    Console.WriteLine("  in der Bibliothek: {0} ({1}) {2}, Steuernummer {3}", d.Steuerart, d.IdAbholung, d.ReturnCode, d.MetaInformationen["bescheidsteuernummer"]);
            // Only files whose root is Bereitstellung are listed. A missing bestaetigt attribute
            // prints "nein".
            foreach (var datei in Directory.GetFiles(Path.Combine(work, "postfach"), "*.xml").Select(System.Xml.Linq.XElement.Load).Where(x => x.Name == "Bereitstellung"))
                Console.WriteLine("  Postfach {0}: bestaetigt={1}", (string)datei.Attribute("id"), (string)datei.Attribute("bestaetigt") ?? "nein");
        }

        private static void Zeige(VvwHost h)
        {
            Console.WriteLine();
            Console.WriteLine("Fenster '{0}', Knöpfe: {1}", h.Text, string.Join(", ", h.SichtbareKnoepfe()));
            // Visible columns are shown in on-screen order, with cells as displayed rather than as
            // raw values.
            var spalten = h.View.Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex).ToList();
            Console.WriteLine("  " + string.Join(" | ", spalten.Select(c => c.Caption)));
            for (int i = 0; i < h.View.RowCount; i++)
                Console.WriteLine("  " + string.Join(" | ", spalten.Select(c => h.View.GetRowCellDisplayText(i, c))));
        }

        internal static string RepoRoot()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (dir != null && !File.Exists(Path.Combine(dir.FullName, "BackEnd.sln")))
                dir = dir.Parent;
            return dir?.FullName ?? Directory.GetCurrentDirectory();
        }

        /// <summary>The host window: creates the control, initialises it, and asks it before closing.</summary>
        internal sealed class VvwHost : Form
        {
            public VvwHost(string modus, string mandantNr, string aktenType)
            {
                Text = "vvw";
                ClientSize = new System.Drawing.Size(1200, 640);
                StartPosition = FormStartPosition.Manual;
                Location = new System.Drawing.Point(0, 0);
                var shell = (ShellApplication)ApplicationFactory.Application;
                shell.TextChanged += (s, e) => Text = e.Value;
                shell.LinkClosing += (s, e) => Close();
                Control = new VdbVvwControl { Dock = DockStyle.Fill };
                // Initialize runs before the control is added to the window, and BuildUp runs
                // after.
                Control.Initialize(modus, "", mandantNr, aktenType, "0", "0");
                Controls.Add(Control);
                Control.BuildUp();
                // A false CanClose cancels the close and keeps the window open.
                FormClosing += (s, e) => e.Cancel = !Control.CanClose(SaveMode.Ask);
                // TearDown runs only after the window has really closed.
                FormClosed += (s, e) => Control.TearDown();
            }

            public VdbVvwControl Control { get; }

            public T Feld<T>(string name)
            {
                // Private fields are looked up by name. Renaming one in VdbVvwControl breaks this
                // at run time, not at compile time, and a missing name throws
                // NullReferenceException.
                return (T)typeof(VdbVvwControl).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Control);
            }

            /// <summary>
            /// The grid is looked up again on each access.
            /// </summary>
            public GridView View { get { return Feld<GridView>("gridView1"); } }

            public GridColumn Spalte(string feld) { return View.Columns[feld]; }

            public void Auswahl(params int[] zeilen)
            {
                // With no rows given, only the selection is cleared. Otherwise the first row gets
                // the focus before all given rows are selected.
                View.ClearSelection();
                if (zeilen.Length > 0)
                    View.FocusedRowHandle = zeilen[0];
                foreach (var z in zeilen)
                    View.SelectRow(z);
            }

            public void Klick(string item) { Feld<BarItem>(item).PerformClick(); }

            public void Menue(string item) { Feld<ToolStripMenuItem>(item).PerformClick(); }

            public IEnumerable<string> SichtbareKnoepfe()
            {
                // Items set to Never and submenu items are left out.
                return typeof(VdbVvwControl).GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
                    .Where(f => typeof(BarItem).IsAssignableFrom(f.FieldType))
                    .Select(f => (BarItem)f.GetValue(Control))
                    .Where(i => i.Visibility != BarItemVisibility.Never && !(i is BarSubItem))
                    .Select(i => i.Caption);
            }
        }

        /// <summary>
        /// Answers the dialogs the control opens, as a user would, and prints them: message boxes
        /// with Yes (or OK), save dialogs with <see cref="Dateiname"/>, the picker with all
        /// entries, the activation dialog with a code per right, the address dialog with the last
        /// address; other dialogs with their accept button.
        /// </summary>
        internal sealed class Bediener : IDisposable
        {
            /// <summary>
            /// Static so that the flows, which receive only the host, can find its Bediener through
            /// Von. Dispose removes the entry.
            /// </summary>
            private static readonly Dictionary<Form, Bediener> Register = new Dictionary<Form, Bediener>();
            private readonly Form _haupt;
            /// <summary>
            /// A WinForms timer ticks on the UI thread, also inside a modal dialog's loop, so
            /// dialogs can be handled directly without BeginInvoke.
            /// </summary>
            private readonly Timer _timer = new Timer { Interval = 150 };
            private readonly HashSet<Form> _gesehen = new HashSet<Form>();

            public Bediener(Form haupt)
            {
                _haupt = haupt;
                Register[haupt] = this;
                _timer.Tick += (s, e) => Pruefen();
                _timer.Start();
            }

            public static Bediener Von(Form haupt) { return Register[haupt]; }

            public string Dateiname { get; set; }

            /// <summary>Waits until the control is enabled again, no dialog is open and the condition holds (at most 20 s).</summary>
            public async Task Ruhe(Func<bool> bedingung = null)
            {
                // Gives up after 20 s without throwing.
                var ende = DateTime.Now.AddSeconds(20);
                int ruhig = 0;
                while (DateTime.Now < ende && ruhig < 4)
                {
                    await Task.Delay(100);
                    var host = _haupt as VvwHost;
                    bool frei = (host == null || host.Control.Enabled) && Offene().Count == 0 && (bedingung == null || bedingung());
                    // Four quiet polls in a row, about 400 ms, are needed; any busy poll starts
                    // the count again.
                    ruhig = frei ? ruhig + 1 : 0;
                }
            }

            private List<Form> Offene()
            {
                // Every visible form other than the host counts as an open dialog.
                return Application.OpenForms.Cast<Form>().Where(f => f != _haupt && f.Visible).ToList();
            }

            private void Pruefen()
            {
                // Each dialog is answered once; later ticks skip it while it closes.
                foreach (var form in Offene().Where(f => _gesehen.Add(f)))
                    Beantworten(form);
            }

            private void Beantworten(Form form)
            {
                var text = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(form) as string;
                if (text != null)
                {
                    Console.WriteLine("  [Meldung '{0}'] {1}", form.Text, text.Replace("\r", "").Replace("\n", " "));
                    // Yes is preferred over OK. Captions are compared in English.
                    var knopf = Alle(form).OfType<Button>().FirstOrDefault(k => k.Text == "Yes") ?? Alle(form).OfType<Button>().FirstOrDefault(k => k.Text == "OK");
                    knopf?.PerformClick();
                    return;
                }
                var speichern = Alle(form).OfType<Button>().FirstOrDefault(k => k.Text == "Save");
                if (speichern != null)
                {
                    Console.WriteLine("  [Dateiauswahl '{0}'] {1}", form.Text, Dateiname);
                    // The file-name box is a plain ComboBox. The type-filter box shows a pattern
                    // containing "(*.", which excludes it.
                    var name = Alle(form).OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && !c.Text.Contains("(*."));
                    name.Text = Dateiname;
                    speichern.PerformClick();
                    return;
                }
                // The wait form and the result list are left alone.
                if (form.GetType().Name == "WaitForm1" || form.GetType().Name == "ErgebnisListe")
                    return;
                foreach (var liste in Alle(form).OfType<ListBox>())
                {
                    Console.WriteLine("  [Dialog '{0}'] {1}", form.Text, string.Join(" | ", liste.Items.Cast<object>()));
                    // Only multi-select lists get all their entries selected.
                    if (liste.SelectionMode == SelectionMode.MultiExtended)
                        for (int i = 0; i < liste.Items.Count; i++)
                            liste.SetSelected(i, true);
                }
                foreach (var grid in Alle(form).OfType<DataGridView>().Where(g => g.Columns.Contains("Freischaltcode")))
                    foreach (DataGridViewRow zeile in grid.Rows)
                        zeile.Cells["Freischaltcode"].Value = "FS-" + zeile.Cells["MandantNr"].Value;
                foreach (var auswahl in Alle(form).OfType<ComboBox>().Where(c => c.Items.Count > 0))
                    auswahl.SelectedIndex = auswahl.Items.Count - 1;
                if (!Alle(form).OfType<ListBox>().Any())
                    Console.WriteLine("  [Dialog '{0}']", form.Text);
                (form.AcceptButton as Button)?.PerformClick();
            }

            private static IEnumerable<Control> Alle(Control c)
            {
                // Walks depth-first, yielding each control before its children.
                foreach (Control x in c.Controls)
                {
                    yield return x;
                    foreach (var y in Alle(x))
                        yield return y;
                }
            }

            public void Dispose()
            {
                _timer.Stop();
                _timer.Dispose();
                Register.Remove(_haupt);
            }
        }
    }
}
