/*
 * Drives the auto-installation plug-in through its real WinForms UI inside the test process and
 * checks what it writes and what it reports. PluginHost prepares environment variables, a
 * configuration file and the Mono registry, loads the plug-in through a MEF directory catalog and
 * shows its control in a form. It also records message boxes and progress events in lists. Tests
 * act through reflection on private fields and bar items, pump the message loop after each action,
 * and poll with Warten for results of background work. Environment, registry and the progress
 * event provider are shared by the whole process, so Dispose restores them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using Dorrinex.EnterpriseManager.Foundation.Plugin;
using Dorrinex.EnterpriseManager.Plugins.AutoInstallation;
using Microsoft.Win32;
using Xunit;

namespace BackEnd.Tests
{
    /// <summary>
    /// Host für das AutoInstallation-Plug-in wie im Beispiel: MEF-Katalog über die Plug-in-Assemblies,
    /// CreateUserControl, Initialize, ein Fenster mit dem Control. Umgebung: Test-Hauptinstallation,
    /// EMT-Config mit dieser Hauptinstallation, eigene Anwendungsdaten, die Stand-ins aus stubs/Shell
    /// im PATH, Mono-Registry mit HKLM\Software.
    /// </summary>
    public sealed class PluginHost : IDisposable
    {
        /// <summary>
        /// Fallback Mono registry folder in the temp directory, used only when MONO_REGISTRY_PATH
        /// is not already set; every host in the process shares it.
        /// </summary>
        private static readonly string RegistryOrdner = Path.Combine(Path.GetTempPath(), "emt-registry-test");
        /// <summary>
        /// Original value of each environment variable the host changed, recorded once per name, so
        /// Dispose restores the value from before the host even if a name is set twice.
        /// </summary>
        private readonly Dictionary<string, string> _alteUmgebung = new Dictionary<string, string>();
        /// <summary>
        /// Synchronization context that was current before the host installed its WinForms one;
        /// Dispose puts it back.
        /// </summary>
        private readonly SynchronizationContext _alterKontext;
        private readonly CompositionContainer _container;

        public VariantenUmgebung U { get; } = new VariantenUmgebung();
        public Form Fenster { get; }
        public IEnterpriseManagerPlugin Plugin { get; }
        public UserControl Control { get; }
        /// <summary>
        /// Every message box the plug-in tried to show, in order; tests search it by Caption or
        /// Text.
        /// </summary>
        public List<StandardMessageBoxEventArgs> Meldungen { get; } = new List<StandardMessageBoxEventArgs>();
        public List<string> Fortschritt { get; } = new List<string>();
        /// <summary>
        /// Answer given to message boxes that are not OK-only; tests set No to decline a question,
        /// and Dispose resets it to Yes.
        /// </summary>
        public DialogResult Antwort { get; set; } = DialogResult.Yes;
        /// <summary>
        /// Path handed to child processes as EMT_SHELL_LOG; the log test reads the command line
        /// recorded there.
        /// </summary>
        public string ShellLog => Path.Combine(U.Basis, "shell.log");
        public string EmtConfig => Path.Combine(U.Basis, "emt");

        /// <summary>
        /// The optional vorbereiten action runs after the environment, the configuration and the
        /// cleared registry are in place but before the plug-in is loaded, so it can give the
        /// plug-in an installed state to find, as Installiert does.
        /// </summary>
        public PluginHost(Action<VariantenUmgebung> vorbereiten = null)
        {
            // Mono liest MONO_REGISTRY_PATH beim ersten Zugriff; er bleibt für den Prozess.
            Setzen("MONO_REGISTRY_PATH", Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH") ?? RegistryOrdner);
            Setzen("EMT_CONFIG_PATH", EmtConfig);
            Setzen("XDG_CONFIG_HOME", U.AppData);
            Setzen("EMT_SHELL_LOG", ShellLog);
            // Prepends the shell directory under the repository root to PATH, so commands the
            // plug-in starts by name resolve there before any system program.
            Setzen("PATH", Path.Combine(VariantenUmgebung.RepoRoot, "stubs", "Shell") + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
            Setzen("MONO_IOMAP", "all");
            Directory.CreateDirectory(EmtConfig);
            // The configuration names the test main installation in UNC form; for Main =
            // /tmp/Variante-1a2b3c4d/main the value is //tmp/Variante-1a2b3c4d/main.
            File.WriteAllText(Path.Combine(EmtConfig, "EnterpriseManager.ini"), "[Konfiguration]\nInstallationPfad=" + VariantenUmgebung.Unc(U.Main) + "\n");
            // Mono's Registry fehlt HKLM\Software; ohne DORRINEX-Schlüssel ist dieser PC ohne Installation.
            Registry.LocalMachine.CreateSubKey("Software").Close();
            // Clears keys an earlier test may have left before vorbereiten copies fresh ones in;
            // Kopieren throws on target files that already exist.
            RegistryLeeren();
            vorbereiten?.Invoke(U);

            // With the WinForms context, callbacks posted through the synchronization context run
            // on this thread whenever Pumpen or Warten process messages.
            _alterKontext = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            // Both subscriptions are on static or shared event sources; Dispose removes them,
            // otherwise later hosts would still fill this host's lists.
            StandardMessageBox.Showing += Meldung;
            PluginEventProvider.Instance.RaiseProgressEvent += Fortschreiben;

            // Loads all plug-in assemblies matching the name pattern from the test output
            // directory into one MEF container, which Dispose releases.
            _container = new CompositionContainer(new DirectoryCatalog(AppDomain.CurrentDomain.BaseDirectory, "Dorrinex.EnterpriseManager.Plugins.*.dll"));
            // Single throws unless exactly one export has Type metadata equal to AutoInstallation,
            // and the indexer throws if any export lacks a Type entry.
            Plugin = _container.GetExports<IEnterpriseManagerPlugin, IDictionary<string, object>>()
                .Single(e => "AutoInstallation".Equals(e.Metadata["Type"])).Value;
            Control = Plugin.CreateUserControl(new PluginStartData());
            Plugin.Initialize(new PluginInitData());
            Fenster = new Form { Width = 900, Height = 720 };
            Control.Dock = DockStyle.Fill;
            Fenster.Controls.Add(Control);
            // The form is shown and messages are pumped once, so the controls are created and laid
            // out before tests touch them.
            Fenster.Show();
            Pumpen();
        }

        private void Setzen(string name, string wert)
        {
            // Only the first change of a name is remembered; a null original is restored as null,
            // which removes the variable again.
            if (!_alteUmgebung.ContainsKey(name)) _alteUmgebung[name] = Environment.GetEnvironmentVariable(name);
            Environment.SetEnvironmentVariable(name, wert);
        }

        private void Meldung(object sender, StandardMessageBoxEventArgs e)
        {
            Meldungen.Add(e);
            // OK-only boxes get OK and every other button set gets Antwort; for example, a Yes/No
            // question with Antwort = No yields No.
            e.Result = e.Buttons == MessageBoxButtons.OK ? DialogResult.OK : Antwort;
            e.Handled = true;
        }

        private void Fortschreiben(object sender, ProgressValueEventArgs e)
        {
            // Null event args are skipped; otherwise the message text is recorded as it comes.
            if (e != null) Fortschritt.Add(e.Message);
        }

        public static void RegistryLeeren()
        {
            // Both the plain key and its Wow6432Node view are removed; passing false means a
            // missing key is not an error.
            foreach (var name in new[] { @"Software\DORRINEX", @"Software\Wow6432Node\DORRINEX" })
            {
                Registry.LocalMachine.DeleteSubKeyTree(name, false);
            }
        }

        public static void Pumpen(int ms = 100)
        {
            // Runs the message loop at least once, then until ms have passed; the default 100 ms
            // gives roughly ten DoEvents rounds with 10 ms sleeps.
            var ende = DateTime.Now.AddMilliseconds(ms);
            do { Application.DoEvents(); Thread.Sleep(10); } while (DateTime.Now < ende);
        }

        public static bool Warten(Func<bool> bedingung, int sekunden = 60)
        {
            // Pumps messages every 20 ms until the condition holds or the timeout passes, then
            // checks it once more so a result reached in the last round counts; with the default
            // 60 s, false means the condition never held in that time.
            var ende = DateTime.Now.AddSeconds(sekunden);
            while (!bedingung() && DateTime.Now < ende) { Application.DoEvents(); Thread.Sleep(20); }
            return bedingung();
        }

        /// <summary>Der aktuelle Inhalt des Plug-ins (Variantenwahl, Übersicht, Bearbeitung).</summary>
        public Control Inhalt => Feld<Control>(Control, "_content");

        /// <summary>
        /// Reads an instance field by name through reflection, public or not; GetField returns null
        /// for an unknown name, which ends in a NullReferenceException, and private fields declared
        /// on a base class are not found. The cast throws if the value is not a T.
        /// </summary>
        public static T Feld<T>(object o, string name) =>
            (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);

        /// <summary>
        /// Bar items are fields of the plug-in control, so the designer name, such as
        /// barButtonItemStart, is used as the field name.
        /// </summary>
        public BarItem Leiste(string name) => Feld<BarItem>(Control, name);

        public void Klicken(string leistenElement)
        {
            // PerformClick raises the item's click handler directly; the pump afterwards lets
            // queued UI work run.
            Leiste(leistenElement).PerformClick();
            Pumpen();
        }

        /// <summary>
        /// Searches the whole control tree below wurzel; First throws when no control of type T has
        /// that name.
        /// </summary>
        public static T Finden<T>(Control wurzel, string name) where T : Control =>
            wurzel.Controls.Find(name, true).OfType<T>().First();

        /// <summary>Text eingeben und das Feld verlassen (Validated).</summary>
        public void Eingeben(string feld, string text)
        {
            // The field is looked up in the current content, so this only works while the view
            // holding that field is shown.
            var edit = Finden<TextEdit>(Inhalt, feld);
            edit.Text = text;
            // OnValidated is protected, so it is called through reflection; this raises Validated
            // as leaving the field would, without moving focus in the test window.
            typeof(Control).GetMethod("OnValidated", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(edit, new object[] { EventArgs.Empty });
            Pumpen();
        }

        /// <summary>Wählen → Bearbeitung mit Bereitstellung und lokalem Verzeichnis.</summary>
        public void StationaerEinrichten()
        {
            // Switches from the variant choice to the edit view; the start button stays disabled
            // until both a deploy path and a local directory are entered.
            Klicken("barLargeButtonItemEdit");
            Eingeben("textEditDeployPath", VariantenUmgebung.Unc(U.Deploy));
            // The local directory is created first, so it already exists when its path is
            // validated.
            Directory.CreateDirectory(U.Lokal);
            Eingeben("textEditInstallation", U.Lokal);
        }

        /// <summary>Vorbereitung: das Programm (005) installiert den Client; seine Registry-Einträge kommen in die dieses Prozesses.</summary>
        public static Action<VariantenUmgebung> Installiert(params string[] args) => u =>
        {
            // Runs the program with its own registry folder, then copies the keys it wrote into
            // the folder this process's Mono registry uses. MONO_REGISTRY_PATH must already be
            // set, and the host constructor sets it before calling vorbereiten. The lowercase path
            // matches the layout RegistryWert also reads.
            u.EinstellungenSchreiben();
            u.Starten(args);
            VariantenUmgebung.Kopieren(Path.Combine(u.Registry, "LocalMachine", "software", "dorrinex"),
                Path.Combine(Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH"), "LocalMachine", "software", "dorrinex"));
        };

        /// <summary>Beantwortet den nächsten modalen Dialog vom Typ T, sobald er offen ist.</summary>
        public static void DialogBeantworten<T>(Action<T> handeln) where T : Form
        {
            // A WinForms timer ticks on the UI thread, also inside the message loop a modal dialog
            // runs, so this must be set up before the click that opens the dialog.
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // Only a visible form counts, so an instance that exists but is not shown yet is
                // skipped until a later tick.
                var dialog = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (dialog == null) return;
                // Stopping and disposing the timer before handeln runs makes it answer exactly one
                // dialog.
                timer.Stop();
                timer.Dispose();
                handeln(dialog);
            };
            timer.Start();
        }

        public void Dispose()
        {
            // Yes lets any question raised while closing be accepted; if the plug-in still refuses
            // the first close, one more attempt is made.
            Antwort = DialogResult.Yes;
            if (Plugin.TryDestroyUserControl() == false) Plugin.TryDestroyUserControl();
            Fenster.Dispose();
            _container.Dispose();
            StandardMessageBox.Showing -= Meldung;
            PluginEventProvider.Instance.RaiseProgressEvent -= Fortschreiben;
            SynchronizationContext.SetSynchronizationContext(_alterKontext);
            // Shared process state is reset before the temp tree is deleted: cleared registry
            // keys, the saved environment values, then the environment's folders.
            RegistryLeeren();
            foreach (var paar in _alteUmgebung) Environment.SetEnvironmentVariable(paar.Key, paar.Value);
            U.Dispose();
        }
    }

    /// <summary>Das AutoInstallation-Plug-in (001) im Host, wie ihn das Beispiel "autoinstallation" baut.</summary>
    public class AutoInstallationPluginTests
    {
        [Fact]
        public void VarianteWaehlen_Bearbeiten_Exportieren()
        {
            using (var h = new PluginHost())
            {
                // The first content is the variant choice; checking one check edit clears the
                // other, and Mode follows at once.
                var wahl = Assert.IsType<ChooseTypeUserControl>(h.Inhalt);
                PluginHost.Finden<CheckEdit>(wahl, "checkEditMobile").Checked = true;
                Assert.Equal(InstallationManager.InstallationMode.Mobile, wahl.Mode);
                Assert.False(PluginHost.Finden<CheckEdit>(wahl, "checkEditStation").Checked);
                PluginHost.Finden<CheckEdit>(wahl, "checkEditStation").Checked = true;
                Assert.Equal(InstallationManager.InstallationMode.Stationary, wahl.Mode);

                // The edit view is prefilled from the configuration the host wrote and from the
                // test main installation's data.
                h.Klicken("barLargeButtonItemEdit");
                var main = Assert.IsType<MainUserControl>(h.Inhalt);
                Assert.Equal(VariantenUmgebung.Unc(h.U.Main), PluginHost.Finden<TextEdit>(main, "textEditMainInstallation").Text);
                Assert.Equal("Steuerkanzlei Muster", PluginHost.Finden<TextEdit>(main, "textEditLicenseName").Text);
                Assert.Equal("kanzlei-server", PluginHost.Finden<TextEdit>(main, "textEditSchedulerName").Text);
                // ohne Bereitstellung und lokales Verzeichnis kein Start
                Assert.False(h.Leiste("barButtonItemStart").Enabled);

                h.Eingeben("textEditDeployPath", VariantenUmgebung.Unc(h.U.Deploy));
                Directory.CreateDirectory(h.U.Lokal);
                h.Eingeben("textEditInstallation", h.U.Lokal);
                Assert.True(h.Leiste("barButtonItemStart").Enabled);
                Assert.True(h.Leiste("barLargeButtonItemExportSettings").Enabled);

                // Export writes into the main installation's config folder; the Ini reads show
                // which field lands in which section and key.
                h.Klicken("barLargeButtonItemExportSettings");
                var ini = Path.Combine(h.U.Main, "config", "installationSettings.ini");
                Assert.Equal(h.U.Lokal, VariantenUmgebung.Ini(ini, "InstallPaths", "InstallDir"));
                Assert.Equal(VariantenUmgebung.Unc(h.U.Main), VariantenUmgebung.Ini(ini, "InstallPaths", "MainInstallDir"));
                Assert.Equal(VariantenUmgebung.Unc(h.U.Deploy), VariantenUmgebung.Ini(ini, "Deployment", "DeployDir"));
                Assert.Equal("kanzlei-server", VariantenUmgebung.Ini(ini, "Scheduler", "SchedulerHost"));
                Assert.Equal("8100", VariantenUmgebung.Ini(ini, "Scheduler", "SchedulerPort"));
                Assert.Contains(h.Meldungen, m => m.Caption == "Export der Einstellungen");
            }
        }

        [Fact]
        public void Dialoge_LizenzNurAnsicht_UpdateServerWirdUebernommen()
        {
            using (var h = new PluginHost())
            {
                h.StationaerEinrichten();
                var manager = InstallationManager.Instance;
                var lizenz = manager.LicenseItem;
                string[] angezeigt = null;
                // Registered before the click, because the click blocks in the modal dialog until
                // the handler sets DialogResult.
                PluginHost.DialogBeantworten<LicenseInfoForm>(f => { angezeigt = f.Values; f.DialogResult = DialogResult.OK; });
                PluginHost.Finden<SimpleButton>(h.Inhalt, "simpleButtonLicenseInfo").PerformClick();
                // The seven values shown by the dialog; the last two are empty for this test data.
                Assert.Equal(new[] { "Steuerkanzlei Muster", "15.01.2024", "80331", "Muenchen", "104711", "", "" }, angezeigt);
                // The manager still holds the same license object, so the info dialog only
                // displays it.
                Assert.Same(lizenz, manager.LicenseItem);
                Assert.Equal("Steuerkanzlei Muster", manager.LicenseItem.Name);

                var download = Path.Combine(h.U.Basis, "download");
                PluginHost.DialogBeantworten<UpdateServerChangeForm>(f =>
                {
                    f.DownloadPath = download;
                    f.InstallAuto = false;
                    f.DialogResult = DialogResult.OK;
                });
                // Once the change dialog returns OK, its values reach both the edit view's text
                // field and the manager's update server, and start stays enabled.
                PluginHost.Finden<SimpleButton>(h.Inhalt, "simpleButtonEditUpdate").PerformClick();
                Assert.Equal(download, PluginHost.Finden<TextEdit>(h.Inhalt, "textEditDownloadPath").Text);
                Assert.Equal(download, manager.UpdateServer.DownloadPath);
                Assert.False(manager.UpdateServer.InstallAuto);
                Assert.True(h.Leiste("barButtonItemStart").Enabled);
            }
        }

        [Fact]
        public void LeereHauptinstallation_ZeigtFehlerstatusUndSperrtStart()
        {
            using (var h = new PluginHost())
            {
                h.StationaerEinrichten();
                Assert.True(h.Leiste("barButtonItemStart").Enabled);

                // Clearing the field and validating it puts the view into its error state.
                h.Eingeben("textEditMainInstallation", "");

                var main = h.Inhalt;
                Assert.Equal("Es wurde kein Verzeichnis angegeben.", PluginHost.Finden<TextEdit>(main, "textEditMainInstallation").ErrorText);
                // The expected picture is the exact image instance that the control's status
                // collection holds under that key, compared by reference.
                var rot = PluginHost.Feld<ImageCollection>(main, "imageCollectionStatus").Images["Abgerechnet.png"];
                Assert.Same(rot, PluginHost.Finden<PictureEdit>(main, "pictureEditMainInstallation").Image);
                Assert.False(h.Leiste("barButtonItemStart").Enabled);
                Assert.False(h.Leiste("barLargeButtonItemExportSettings").Enabled);
            }
        }

        [Fact]
        public void Start_InstalliertUeberSetupUndMeldetErfolg()
        {
            using (var h = new PluginHost())
            {
                h.StationaerEinrichten();
                // Start runs the installation in the background; Warten keeps the message loop
                // turning until the completion message appears or 60 s pass.
                h.Klicken("barButtonItemStart");

                Assert.True(PluginHost.Warten(() => h.Meldungen.Any(m => m.Caption == "Setup beendet")), "keine Erfolgsmeldung");
                // This exact text must be among the progress messages raised through the event
                // provider.
                Assert.Contains("Die Installationsroutine ist jetzt aufgerufen worden...", h.Fortschritt);
                Assert.Equal("Steuerkanzlei Muster", VariantenUmgebung.Ini(Path.Combine(h.U.Lokal, "lizenz.ini"), "License", "Name"));
                Assert.True(File.Exists(Path.Combine(h.U.Lokal, "dorrinex.exe")));
                // The key is read through this process's Mono registry, which the plug-in writes
                // to directly.
                using (var key = Registry.LocalMachine.OpenSubKey(@"Software\DORRINEX\Setup\Destinations"))
                {
                    Assert.Equal(h.U.Lokal, key.GetValue("ZMIS"));
                }
            }
        }

        [Fact]
        public void Start_MitSetupFehler_BietetFehlerprotokollAnUndLoeschtDestination()
        {
            using (var h = new PluginHost())
            {
                h.StationaerEinrichten();
                // vorhandene lokale lizenz.ini ohne Namen: der Setup weist die Installation zurück
                File.WriteAllText(Path.Combine(h.U.Lokal, "lizenz.ini"), "[License]\n");
                // No answers the question the plug-in asks after the failure, so the offered
                // follow-up is declined.
                h.Antwort = DialogResult.No;
                h.Klicken("barButtonItemStart");

                Assert.True(PluginHost.Warten(() => h.Meldungen.Any(m => m.Caption == "Fehler bei DORRINEX Installation")), "keine Fehlermeldung");
                // The setup's error file lies under the redirected application data folder.
                Assert.True(File.Exists(Path.Combine(h.U.AppData, "dorrinex", "master.err")));
                Assert.DoesNotContain(h.Meldungen, m => m.Caption == "Setup beendet");
                using (var key = Registry.LocalMachine.OpenSubKey(@"Software\DORRINEX\Setup\Destinations"))
                {
                    // The null-conditional read lets the key be absent entirely, which also counts
                    // as the destination being removed.
                    Assert.Null(key?.GetValue("ZMIS"));
                }
            }
        }

        [Fact]
        public void Start_VorbereitungWirftFehler_MeldetIhnUndDasPluginLaesstSichSchliessen()
        {
            using (var h = new PluginHost())
            {
                h.StationaerEinrichten();
                // Throws from a progress subscriber when one specific step is reported; the test
                // then expects a message box carrying the exception message.
                EventHandler<ProgressValueEventArgs> wirft = (s, e) => { if (e?.Message == "Lizenzdatei wird gespeichert.") throw new IOException("Datenträger voll"); };
                PluginEventProvider.Instance.RaiseProgressEvent += wirft;
                try
                {
                    h.Klicken("barButtonItemStart");
                    Assert.True(PluginHost.Warten(() => h.Meldungen.Any(m => m.Text == "Datenträger voll"), 20), "keine Fehlermeldung");
                }
                finally
                {
                    // The provider instance is shared, so the throwing handler is removed even if
                    // the wait fails; otherwise it would break later tests.
                    PluginEventProvider.Instance.RaiseProgressEvent -= wirft;
                }
                // After the failure the plug-in must still close on the first attempt.
                Assert.True(h.Plugin.TryDestroyUserControl());
            }
        }

        [Fact]
        public void Deaktivierung_AusAnderemThread_ZeigtDenHinweis()
        {
            using (var h = new PluginHost())
            {
                h.StationaerEinrichten();
                var main = h.Inhalt;
                // A field-like event is backed by a private delegate field of the same name, which
                // Feld reads so the test can raise the event directly.
                var melden = PluginHost.Feld<EventHandler<MainUserControl.StartStatusChangedArgs>>(main, "StartStatusChanged");
                // Raised on a thread-pool thread; Warten pumps the UI thread meanwhile instead of
                // blocking on the task, so work the handler sends to the UI thread can run.
                var t = Task.Run(() => melden(main, new MainUserControl.StartStatusChangedArgs(false, false, false, false, true)));
                Assert.True(PluginHost.Warten(() => t.IsCompleted, 10));
                // Afterwards the title shows the deactivation text and no content control remains.
                Assert.Equal("Plugin deaktiviert", h.Leiste("barStaticItemModeTitle").Caption);
                Assert.Null(h.Inhalt);
            }
        }

        [Fact]
        public void Aenderungsoption_FolgtDerAuswahlOhneMausbewegung()
        {
            // Created without a host; the operation choice starts as a new setup, and Type follows
            // a check change at once, without mouse events.
            using (var wahl = new ChooseOperationUserControl())
            {
                Assert.Equal(InstallationManager.Operation.NewSetup, wahl.Type);
                PluginHost.Finden<CheckEdit>(wahl, "checkEditRepair").Checked = true;
                Assert.Equal(InstallationManager.Operation.Repair, wahl.Type);
            }
        }

        [Fact]
        public void Schliessen_FragtBeiAenderungen_NeinHaeltDasPluginOffen()
        {
            using (var h = new PluginHost())
            {
                // ohne Änderungen lässt sich die Variantenwahl schließen; danach ein neues Control
                h.StationaerEinrichten();

                // With No to the unsaved-changes question, closing is refused and the settings are
                // still written to the configuration folder.
                h.Antwort = DialogResult.No;
                Assert.False(h.Plugin.TryDestroyUserControl());
                Assert.Contains(h.Meldungen, m => m.Caption == "EMT: Ungespeicherte Änderungen");
                // noch nicht installiert: die Änderungen werden für das nächste Öffnen gespeichert
                Assert.True(File.Exists(Path.Combine(h.EmtConfig, "AutoInstallationSettings.xml")));

                h.Antwort = DialogResult.Yes;
                Assert.True(h.Plugin.TryDestroyUserControl());
            }
        }

        [Fact]
        public void Protokoll_OhneLogMeldung_MitLogImEditor()
        {
            using (var h = new PluginHost())
            {
                h.StationaerEinrichten();
                // Without a log file only a message appears; once the log exists under the
                // redirected application data, the click starts the editor by name through the
                // prepended PATH, and the shell log records its command line.
                h.Klicken("barButtonItemLog");
                Assert.Contains(h.Meldungen, m => m.Text == "Kein Protokoll vorhanden.");

                var log = Path.Combine(h.U.AppData, "DORRINEX", "dorrinex quiet.log");
                Directory.CreateDirectory(Path.GetDirectoryName(log));
                File.WriteAllText(log, "Setup gestartet\n");
                h.Klicken("barButtonItemLog");
                // The editor runs as a separate process, so the shell log is polled for up to 10
                // s.
                Assert.True(PluginHost.Warten(() => File.Exists(h.ShellLog), 10));
                Assert.Contains("notepad.exe " + log, File.ReadAllText(h.ShellLog));
            }
        }

        [Fact]
        public void Uebersicht_NachStationaererInstallation_ZeigtHauptinstallationOhneFehler()
        {
            // Installiert runs the real program before the plug-in loads, so the plug-in starts on
            // an installed machine and shows the overview.
            using (var h = new PluginHost(PluginHost.Installiert("-q")))
            {
                var uebersicht = Assert.IsType<QuickOverviewUserControl>(h.Inhalt);
                // The three labels are joined with | and compared in one assertion; Single throws
                // if a name is missing or appears twice.
                var texte = uebersicht.Controls.Find("labelInstallationsvariante", true).Single().Text
                            + "|" + uebersicht.Controls.Find("labelHauptinstallation", true).Single().Text
                            + "|" + uebersicht.Controls.Find("labelLokaleInstallation", true).Single().Text;
                Assert.Equal("Stationärer Client|" + VariantenUmgebung.Unc(h.U.Main) + "|" + h.U.Lokal, texte);
                // Once an installation exists, the edit button's caption is the change wording.
                Assert.Equal("Ändern", h.Leiste("barLargeButtonItemEdit").Caption);

                h.Klicken("barLargeButtonItemEdit");
                Assert.IsType<MainUserControl>(h.Inhalt);
            }
        }

        [Fact]
        public void MobilerClient_BereitstellungAusRegistry_UebersichtZeigtSie_BearbeitungErlaubtStart()
        {
            // After a program run with -6, the overview shows the deploy directory read back from
            // the copied registry keys.
            using (var h = new PluginHost(PluginHost.Installiert("-q", "-6")))
            {
                Assert.Equal(VariantenUmgebung.Unc(h.U.Deploy), h.Inhalt.Controls.Find("labelBereitstellungsverzeichnis", true).Single().Text);
                h.Klicken("barLargeButtonItemEdit");
                Assert.True(h.Leiste("barButtonItemStart").Enabled);
            }
        }
    }
}
