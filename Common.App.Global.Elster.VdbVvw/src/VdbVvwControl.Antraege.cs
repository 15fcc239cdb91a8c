/*
 * Handles the request (Antrag) side of the VDB/VVW grid control. BuildUp subscribes to application
 * events and fills the lookup editors that turn stored status and type codes into display labels.
 * TearDown removes those subscriptions, commits any open cell edit and disposes the view model, so
 * it must follow BuildUp. The toolbar handlers read the rows selected in gridView1, and for some
 * actions gridView2, disable the control while they work, and pass the records to VdbVvwHelper for
 * server calls or to _viewModel for saving and deleting. After an action, any messages the view
 * model collected are shown in a FehlerDialog. The release and export handlers both assign
 * _changedItems, which holds the records the last of them worked on.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;

using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

using Dorrinex.Framework.Base;
using Dorrinex.Resources.Images;
using Dorrinex.Windows.DX;
using Common.Business.Global.Elster.VdbVvw;
using Common.UI.Global.Elster;
using RConnect.Definitions;

using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraBars;
using Dorrinex.Configuration;
using DevExpress.XtraEditors;
using Common.App.Global.Elster.VdbVvw.Properties;

namespace Common.App.Global.Elster.VdbVvw
{
    public partial class VdbVvwControl : DevExpress.XtraEditors.XtraUserControl, ISupportControlNotification
    {
        #region ISupportControlNotificiation implementation

        /// <summary>
        /// Sets the control title, subscribes to application events and configures every lookup
        /// editor and column option. Each subscription made here is removed in TearDown, so the two
        /// methods must stay paired.
        /// </summary>
        public void BuildUp()
        {
// Tracing at entry and exit marks the control lifetime in the trace log.
Static.Trace.TraceInformation("BuildUp");
// BEGIN CUSTOMIZATION

            ApplicationFactory.Application.OnRaiseTextChanged(this, new ChangeEventArgs<string>(RootUri, "name://Dorrinex.Framework.Base/controltitle", ViewTitle));

            // The application keeps a reference to this control through these handlers until
            // TearDown removes them. Without that removal, the handlers would keep firing after
            // the view model is disposed.
            ApplicationFactory.Application.ExternalDataChanged += Application_ExternalDataChanged;
            ApplicationFactory.Application.NumberChanged += Application_NumberChanged;


            // BEGIN Drop Down for AntragsStatus

            var AntragsStatusItems = new List<Tuple<AntragsStatus, string>>()
            {
                    new Tuple<AntragsStatus, string>(AntragsStatus.NichtBeantragt, "Nicht beantragt"),
                    new Tuple<AntragsStatus, string>(AntragsStatus.InArbeit, "Offen"),
                    new Tuple<AntragsStatus, string>(AntragsStatus.Genehmigt, "Genehmigt"),
                    new Tuple<AntragsStatus, string>(AntragsStatus.Abgelehnt, "Abgelehnt"),
                    new Tuple<AntragsStatus, string>(AntragsStatus.Begrenzt, "Begrenzt"),
                    new Tuple<AntragsStatus, string>(AntragsStatus.InPrufung, "In Prüfung"),
                    new Tuple<AntragsStatus, string>(AntragsStatus.NichtMoeglich, "Nicht möglich")
            };
            // Each lookup is bound to a list of tuples. Item1 is the value stored in the grid cell
            // and Item2 is the text shown. The key type must match the type of the bound record
            // property, or no label is found for a cell.
            repositoryItemLookUpEdit1.DataSource = AntragsStatusItems;
            // Setting the drop-down row count to the list size shows every entry without a
            // scrollbar, here seven rows.
            repositoryItemLookUpEdit1.DropDownRows = AntragsStatusItems.Count;
            repositoryItemLookUpEdit1.ValueMember = "Item1";
            repositoryItemLookUpEdit1.DisplayMember = "Item2";
            // Adds the single visible drop-down column, which shows the label. The second argument
            // is its header caption.
            repositoryItemLookUpEdit1.Columns.Add(new LookUpColumnInfo("Item2", "VaSt-Abruf"));

            // END

            // BEGIN Drop Down for ANderungstyp

            var AenderungstypItems = new List<Tuple<int, string>>()
            {
                    new Tuple<int, string>((int)enumAenderungTyp.KEINE, ""),
                    new Tuple<int, string>((int)enumAenderungTyp.NEU, "Neuanlage"),
                    new Tuple<int, string>((int)enumAenderungTyp.AENDERUNG, "Änderung"),
                    new Tuple<int, string>((int)enumAenderungTyp.LOESCHUNG, "Löschen")
            };
            // Keys are plain ints rather than the enum because the record stores Aenderungstyp as
            // an int; the export loop below compares and increments it as a number.
            repositoryItemLookUpEdit2.DataSource = AenderungstypItems;
            repositoryItemLookUpEdit2.DropDownRows = AenderungstypItems.Count;
            repositoryItemLookUpEdit2.ValueMember = "Item1";
            repositoryItemLookUpEdit2.DisplayMember = "Item2";
            repositoryItemLookUpEdit2.Columns.Add(new LookUpColumnInfo("Item2", "Typ"));
            // END

            // BEGIN Drop Down for TaxReturnStatus

            var TaxReturnStatusItems = new List<Tuple<TaxReturnStatus, string>>()
            {
                    new Tuple<TaxReturnStatus, string>(TaxReturnStatus.Undefined, ""),
                    new Tuple<TaxReturnStatus, string>(TaxReturnStatus.Begrenzt, "Begrenzt"),
                    new Tuple<TaxReturnStatus, string>(TaxReturnStatus.Abgelehnt, "Abgelehnt"),
                    new Tuple<TaxReturnStatus, string>(TaxReturnStatus.Offen, "Offen"),
                    new Tuple<TaxReturnStatus, string>(TaxReturnStatus.InPruefung, "In Prüfung"),
                    new Tuple<TaxReturnStatus, string>(TaxReturnStatus.Genehmigt, "Genehmigt")
            };

            // Unlike the request status above, this lookup is keyed by TaxReturnStatus values,
            // which are the values the tax-account retrieval handler checks for.
            repositoryItemLookUpEdit3.DataSource = TaxReturnStatusItems;
            repositoryItemLookUpEdit3.DropDownRows = TaxReturnStatusItems.Count;
            repositoryItemLookUpEdit3.ValueMember = "Item1";
            repositoryItemLookUpEdit3.DisplayMember = "Item2";
            repositoryItemLookUpEdit3.Columns.Add(new LookUpColumnInfo("Item2", "Stkto-Abruf"));
            // END

            // BEGIN Drop Down for RechteOnlineUebertragungStatus

            var RechteOnlineUebertragungStatusItems = new List<Tuple<string, string>>()
            {
                    new Tuple<string, string>("keinAbruf", ""),
                    new Tuple<string, string>("AbrufEBelege", "VaSt"),
                    new Tuple<string, string>("AbrufStKto", "StKto"),
                    new Tuple<string, string>("AbrufEBelegeStKto", "VaSt u. StKto")
            };

            // String keys here hold the stored right codes. The "keinAbruf" entry shows an empty
            // label, so records with no retrieval right display a blank cell.
            repositoryItemLookUpEdit4.DataSource = RechteOnlineUebertragungStatusItems;
            repositoryItemLookUpEdit4.DropDownRows = RechteOnlineUebertragungStatusItems.Count;
            repositoryItemLookUpEdit4.ValueMember = "Item1";
            repositoryItemLookUpEdit4.DisplayMember = "Item2";
            repositoryItemLookUpEdit4.Columns.Add(new LookUpColumnInfo("Item2", "Art des Rechts"));
            // END

            // BEGIN Drop Down for Quelle

            var QuelleItems = new List<Tuple<string, string>>()
            {
                    new Tuple<string, string>("import", "Import"),
                    new Tuple<string, string>("financial_administration", "Finanzverwaltung"),
                    new Tuple<string, string>("manually", "Manuell")
            };

            // Maps the stored source codes to their labels. A stored value with no entry in this
            // list finds no label.
            repositoryItemLookUpEdit5.DataSource = QuelleItems;
            repositoryItemLookUpEdit5.DropDownRows = QuelleItems.Count;
            repositoryItemLookUpEdit5.ValueMember = "Item1";
            repositoryItemLookUpEdit5.DisplayMember = "Item2";
            repositoryItemLookUpEdit5.Columns.Add(new LookUpColumnInfo("Item2", "Quelle"));
            // END

            // BEGIN Drop Down for Bekanntgabetyp (BetArt = Bekanntgabeart)

            var BetArtItems = new List<Tuple<int, string>>()
            {
                    new Tuple<int, string>((int)EnumBekanntgabetyp.NA, ""),
                    new Tuple<int, string>((int)EnumBekanntgabetyp.FEHLT, "fehlt"),
                    new Tuple<int, string>((int)EnumBekanntgabetyp.ELSTER, "elektronisch"),
                    new Tuple<int, string>((int)EnumBekanntgabetyp.POSTALISCH, "postalisch"),
            };

            // The NA entry maps to an empty label, so unset records show a blank cell rather than
            // a code.
            repositoryItemLookUpEdit6.DataSource = BetArtItems;
            repositoryItemLookUpEdit6.DropDownRows = BetArtItems.Count;
            repositoryItemLookUpEdit6.ValueMember = "Item1";
            repositoryItemLookUpEdit6.DisplayMember = "Item2";
            repositoryItemLookUpEdit6.Columns.Add(new LookUpColumnInfo("Item2", "Bekanntgabeart"));
            // END

            // BEGIN VDB/VVW kann beim Mandanten verwaltet werden

            if (ResourceConnection.DetectConnectionType() == ResourceConnection.ConnectionType.Client)
            {
                // When the connection type is Client, these two columns are hidden; other
                // connection types keep them visible.
                gridColumn9.Visible = false;
                gridColumn16.Visible = false;
            }

            // END

            if (IniAccess.GetLokalenWert("Early Access", "VdbVvwEdit",DefaultWert: 1) == 0) // VdbVvwEdit=0|1 Das Ändern der Planungswert Spalten im Testbetrieb erlauben
            {
                // Default 1 means editing stays allowed. Only an explicit local setting of 0 makes
                // these two planning columns read-only.
                this.gridColumn2.OptionsColumn.AllowEdit = false;
                this.gridColumn15.OptionsColumn.AllowEdit = false;
            }

// END
        }

        /// <summary>
        /// Always returns true, so this part of the control never blocks closing, whatever the
        /// parent save mode.
        /// </summary>
        public bool CanClose(SaveMode parentSaveMode)
        {
            return true;
        }

        /// <summary>
        /// Mirrors BuildUp and releases everything it set up. The steps run in this order:
        /// unsubscribe, commit the edit, serialize, then dispose.
        /// </summary>
        public void TearDown()
        {
Static.Trace.TraceInformation("TearDown");
// BEGIN CUSTOMIZATION

            ApplicationFactory.Application.ExternalDataChanged -= Application_ExternalDataChanged;
            // Removed before the view model is disposed, so no notification can reach a disposed
            // view model.
            ApplicationFactory.Application.NumberChanged -= Application_NumberChanged;

            // Commits a value still open in a cell editor to the bound record, so the
            // serialization and disposal below see it.
            gridView1.PostEditor();
            // Serialization runs only when the view model reports design time. Otherwise the view
            // model is just disposed.
            if (_viewModel.IsDesignTime)
            {
                _viewModel.Serialize();
            }
            // After this call, no handler in this file may use _viewModel. TearDown must therefore
            // be the last call on this control.
            _viewModel.Dispose(); 
// END
        }

        #region Notifications implementation

        /// <summary>
        /// Only traces the notification; external data changes do not reload the grid.
        /// </summary>
        void Application_ExternalDataChanged(object sender, ChangeEventArgs<string> e)
        {
            Static.Trace.TraceInformation("Application_ExternalDataChanged()");
        }
        void Application_NumberChanged(object sender, ChangeEventArgs<int> e)
        {
            // A change of the client number closes this control's link, because the rows shown
            // belong to the previous client.
            if (e.Topic == "name://Dorrinex.Framework.Base/client")
            {
                ApplicationFactory.Application.CloseLink(RootUri);
            }
        }

        #endregion
        #endregion

        /// <summary>
        /// Returns a deferred query over gridView1's selected row handles. It is evaluated when
        /// enumerated, so callers use ToList right away to fix the selection. A row that is not an
        /// IVdbVvwRecht yields null through the as cast.
        /// </summary>
        IEnumerable<IVdbVvwRecht> GetSelectedAntraege()
        {
            IEnumerable<IVdbVvwRecht> selectedList = from i in gridView1.GetSelectedRows()
                                               select gridView1.GetRow(i) as IVdbVvwRecht;
            return selectedList;
        }

        /// <summary>
        /// Same selection as GetSelectedAntraege, plus the selected tax number and tax office rows
        /// of gridView2 through the out parameter.
        /// </summary>
        IEnumerable<IVdbVvwRecht> GetSelectedAntraegeMitStNrFAs(out IEnumerable<SteuernummerFinanzamtDaten> stnrFasAntrag)
        {
            IEnumerable<IVdbVvwRecht> selectedList = from i in gridView1.GetSelectedRows()
                                                     select gridView1.GetRow(i) as IVdbVvwRecht;

            IEnumerable<SteuernummerFinanzamtDaten> steuerNummern = from i in gridView2.GetSelectedRows()
                                                                     select gridView2.GetRow(i) as SteuernummerFinanzamtDaten;
            // The tax number list is materialized here, but the returned request list stays a
            // deferred query until the caller enumerates it.
            stnrFasAntrag = steuerNummern.ToList();
            return selectedList;
        }

        IEnumerable<IVdbVvwRecht> GetAllAntraegeMitStNrFAs(out IEnumerable<SteuernummerFinanzamtDaten> stnrFasAntrag)
        {
            // Selecting all rows changes the user's visible selection in gridView1. gridView2
            // keeps its current selection.
            gridView1.SelectAll();

            IEnumerable<IVdbVvwRecht> selectedList = from i in gridView1.GetSelectedRows()
                                                     select gridView1.GetRow(i) as IVdbVvwRecht;

            IEnumerable<SteuernummerFinanzamtDaten> steuerNummern = from i in gridView2.GetSelectedRows()
                                                                     select gridView2.GetRow(i) as SteuernummerFinanzamtDaten;
            stnrFasAntrag = steuerNummern.ToList();
            return selectedList;
        }

        /// <summary>
        /// Sends the selected requests to the server through VdbVvwHelper. The control stays
        /// disabled for the whole call.
        /// </summary>
        private void barButtonItemRechtBeantragen_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                Static.Trace.TraceInformation("Steuerkonto beantragen - Start");
                // Disabling the control blocks further clicks and edits during the server call.
                // The finally block re-enables it even when the call throws.
                this.Enabled = false;

                IEnumerable<SteuernummerFinanzamtDaten> stnrFasAntrag = new List<SteuernummerFinanzamtDaten>(); // Steuernummern
                // ToList fixes the selection before the helper runs, so later grid changes cannot
                // alter the list being sent.
                var selectedAntraege = GetSelectedAntraegeMitStNrFAs(out stnrFasAntrag).ToList(); // auf Überinstanz lassen

                using (var vdbVvwHelper = new VdbVvwHelper()) // Client Instanz halten!
                {
                    // With connection type None the helper is created and disposed but nothing is
                    // sent, and the user sees no message.
                    if (ResourceConnection.DetectConnectionType() != ResourceConnection.ConnectionType.None) // auf PC-Server ausführen
                    {
                        vdbVvwHelper.UebertragungVdbVvwBRM(selectedAntraege);
                    }
                }

                Static.Trace.TraceInformation("Steuerkonto beantragen - Ende");
            }
            finally
            {
                this.Enabled = true;
            }
        }

        /// <summary>
        /// Opens the release dialog for the selected requests. Only when it returns OK are the
        /// edited requests saved and the grid refreshed.
        /// </summary>
        private void barButtonItemRechtFreischalten_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Cleared first, so that a cancelled dialog or an exception leaves no stale list from
            // an earlier action.
            _changedItems = null;
            using (FreischaltDialog diag = new FreischaltDialog(GetSelectedAntraege().ToList()))
            {
                DialogResult result = DialogResult.None;

                try
                {
                    this.Enabled = false;
                    FreezeGrid();

                    // Grid updates stay suspended while the dialog may change the bound records.
                    // EndDataUpdate in the finally block resumes them even if the dialog throws.
                    gridView1.BeginDataUpdate();
                    result = diag.ShowDialog(this);
                }
                finally
                {
                    this.Enabled = true;
                    gridView1.EndDataUpdate();
                    UnfreezeGrid();

                    if (result == DialogResult.OK)
                    {
                        // The dialog's AntragsListe is taken as the changed set, and each entry is
                        // saved one by one through the view model.
                        _changedItems = diag.AntragsListe.ToList();
                        foreach (var recht in _changedItems)
                        {
                            _viewModel.SaveRecht(recht);
                        }
                        // ResetBindings(false) tells the grid that values changed while the schema
                        // did not, so edited cells repaint.
                        bindingSource1.ResetBindings(false);
                    }
                    // Messages are read even after Cancel, so problems the view model collected
                    // earlier are shown too.
                    IList<string> messages = _viewModel.GetMessages();
                    if (messages != null && messages.Count > 0)
                    {
                        using (FehlerDialog fehlerDialog = new FehlerDialog("VVW Anträge freischalten", messages))
                        {
                            fehlerDialog.ShowDialog(this);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Cancels the tax account authorisation for exactly one selected request. With no
        /// selection or with more than one, the user only gets a hint and nothing is sent.
        /// </summary>
        private void barButtonItemStorno_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                Static.Trace.TraceInformation("Steuerkonto stornieren - Start");
                this.Enabled = false;

                IEnumerable<SteuernummerFinanzamtDaten> stnrFasAntrag = new List<SteuernummerFinanzamtDaten>(); // Steuernummern
                var selectedAntraege = GetSelectedAntraegeMitStNrFAs(out stnrFasAntrag).ToList(); // auf Überinstanz lassen

                // Zero selected rows gives the first hint. For example, with three rows selected
                // the second hint appears, and only a single row reaches the helper.
                if (selectedAntraege.Count() == 0)
                {
                    MessageBox.Show("Bitte wählen Sie einen Mandanten aus.", "Steuerkonto stornieren",
                                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    if (selectedAntraege.Count() > 1)
                    {
                        MessageBox.Show("Mehrfachselektion nicht möglich.\nBitte wählen Sie nur einen Mandanten aus.", "Steuerkonto stornieren",
                                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        using (var vdbVvwHelper = new VdbVvwHelper()) // Client Instanz halten!
                        {
                            if (ResourceConnection.DetectConnectionType() != ResourceConnection.ConnectionType.None) // auf PC-Server ausführen
                            {
                                // The list passed here always holds exactly one request, because
                                // of the two checks above.
                                vdbVvwHelper.StornierungStKtoBRM(selectedAntraege);
                            }
                        }
                    }
                }

                Static.Trace.TraceInformation("Steuerkonto stornieren - Ende");
            }
            finally
            {
                this.Enabled = true;
            }
        }

        /// <summary>
        /// Starts tax account retrieval for the selected requests. It needs at least one of them to
        /// have tax return status Genehmigt or Begrenzt.
        /// </summary>
        private void barButtonItemStKtoabruf_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                Static.Trace.TraceInformation("Steuerkontoabruf für Vollmacht - Start");
                this.Enabled = false;

                IEnumerable<SteuernummerFinanzamtDaten> stnrFasAntrag = new List<SteuernummerFinanzamtDaten>(); // Steuernummern
                List<IVdbVvwRecht> selectedAntraege = GetSelectedAntraegeMitStNrFAs(out stnrFasAntrag).ToList(); // auf Überinstanz lassen

                // The check needs only one matching item, and the whole selection is passed on.
                // For example, selecting one Genehmigt row and one Abgelehnt row sends both rows
                // to AbholungPOZ.
                if (!selectedAntraege.Any(x => x.AuthorisationOverviewPrefilled_tax_return_status == TaxReturnStatus.Genehmigt
                                            || x.AuthorisationOverviewPrefilled_tax_return_status == TaxReturnStatus.Begrenzt))
                {
                    MessageBox.Show("Steuerkonto kann nicht abgerufen werden! Es wurde keine Berechtigung mit dem Status 'genehmigt' oder 'begrenzt' ausgewählt.", "Steuerkonto abrufen");
                    // Returning inside try still runs the finally block, so the control is
                    // re-enabled.
                    return;
                }

                using (var vdbVvwHelper = new VdbVvwHelper()) // Client Instanz halten!
                {
                    if (ResourceConnection.DetectConnectionType() != ResourceConnection.ConnectionType.None) // auf PC-Server ausführen
                    {
                        vdbVvwHelper.AbholungPOZ(selectedAntraege);
                    }
                }

                Static.Trace.TraceInformation("Steuerkontoabruf für Vollmacht - Ende");
            }
            finally
            {
                this.Enabled = true;
            }
        }

        /// <summary>
        /// Deletes the selected powers of attorney after confirmation. Each one is deleted in the
        /// view model first, then the rows are removed from the grid.
        /// </summary>
        private void barButtonItemDelete_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                this.Enabled = false;

                // Only Yes proceeds; both No and Cancel leave everything unchanged.
                if (MessageBox.Show("Möchten Sie die selektierten Vollmachten löschen ?\n\n" +
                                        "Bitte beachten Sie, dass das Löschen der Vollmachten im Vollmachtsverwalter sich auf die Anzeige der Vollmachten im StKtoBRM bzw. VaStBRM auswirkt.\n" +
                                        "Die Vollmachten werden dort dann nicht mehr angezeigt.",
                                    "Löschen bestätigen",
                                    MessageBoxButtons.YesNoCancel) == DialogResult.Yes)
                {
                    // Records are read by row handle before DeleteSelectedRows runs, because
                    // handles change once rows are removed.
                    foreach (int rowHandle in gridView1.GetSelectedRows())
                    {
                        IVdbVvwRecht recht = gridView1.GetRow(rowHandle) as IVdbVvwRecht;

                        _viewModel.DeleteRecht(recht);
                    }

                    gridView1.DeleteSelectedRows();
                    // Moves the focus one row up from the current focused handle after the
                    // deletion.
                    gridView1.FocusedRowHandle = gridView1.FocusedRowHandle-1;

                    // When no request rows remain, gridView2 is emptied too, so no tax numbers of
                    // a deleted request stay on screen.
                    if (gridView1.RowCount == 0)
                    {
                        // The row count is taken once before the loop because it shrinks with each
                        // deletion. Each pass deletes whichever row is focused, so three rows take
                        // three passes.
                        for (int i = 0, n = gridView2.RowCount; i < n; i++)
                        {
                            gridView2.DeleteRow(gridView2.FocusedRowHandle);
                        }
                    }

                    //Das Aktualisieren des VdbVvw in der Datei erfolgt über die ViewModel-Instanz, damit der Thread dort bleibt
                    //[!] Nicht in der Datei die Daten ändern

                    IList<string> messages = _viewModel.GetMessages();
                    // Messages are shown only after a confirmed deletion.
                    if (messages != null && messages.Count > 0)
                    {
                        using (FehlerDialog fehlerDialog = new FehlerDialog("VaSt Anträge löschen", messages))
                        {
                            fehlerDialog.ShowDialog(this);
                        }
                    }
                }
            }
            finally
            {
                this.Enabled = true;
            }
        }

        /// <summary>
        /// Deletes nothing. It only tells the user that these entries are deleted through the
        /// Vollmachtsverwalter.
        /// </summary>
        private void barButtonItemDeleteStkto_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                this.Enabled = false;

                MessageBox.Show("Das Löschen von Mandanten mit Vollmachten für das StKtoBRM ist nur über den Vollmachtsverwalter möglich.",
                                "Löschen von Vollmachten für StKtoBRM",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Information);
            }
            finally
            {
                this.Enabled = true;
            }
        }

        /// <summary>
        /// Exports requests to a CSV file. It then advances each exported item's change type and
        /// status and saves the item.
        /// </summary>
        private void barButtonItemVdbExport_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // Commits an open cell edit first, so values just typed into the grid are
                // exported.
                gridView1.PostEditor();
                this.Enabled = false;

                // Feststellen welche Anträge für den Export infrage kommen. Sind vorher welche selektiert, so gelten diese.
                // Alternativ sind es die mit Status "Nicht beantragt"
                _changedItems = GetSelectedAntraege().ToList();

                // With no selection, the user may choose to export all requests with status
                // NichtBeantragt. Answering No leaves the list empty, which leads to the "nothing
                // to export" message below.
                if (_changedItems.Count == 0)
                {
                    if (MessageBox.Show(Resources.VdbVvwControl_barButtonItemVdbExport_ItemClick_Es_wurde_keine_Auswahl_getroffen__Sollen_alle_Anträge_mit_dem_Status__Nicht_beantragt__exportiert_werden_,
                                        Resources.VdbVvwControl_barButtonItemVdbExport_ItemClick_VDB_Export, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                    {
                        // Filters the view model's full list, not the grid, so rows hidden by grid
                        // filtering can be included.
                        _changedItems = _viewModel.VdbVvwRechteListe.Where(recht => recht.Status == AntragsStatus.NichtBeantragt).ToList();
                    }
                }

                // The export runs only when the list has at least one request, from either the
                // selection or the NichtBeantragt fallback.
                if (_changedItems.Count > 0)
                {
                    // Zum letzten mal verwendetes Exportverzeichnis ermitteln, sofern es noch existiert
                    // ansonsten das globale Datenverzeichnis verwenden. Dies ist notwendig, weil auf dem
                    // Client kein Zugriff auf die ProfDaten[X] vorhanden ist.
                    string exportPfad = IniAccess.GetLokaleEinstellung("Elster", "VDBExportverzeichnis", "");
                    // A stored directory that is empty or no longer exists falls back to the
                    // global profile location.
                    if (string.IsNullOrEmpty(exportPfad) || !System.IO.Directory.Exists(exportPfad))
                    {
                        exportPfad = ProfileHelper.GetProfileLocation(new ProfileContext(
                                            ProfileType.Global,
                                            ModuleNumber.Undefined,
                                            0,
                                            Resources.VdbVvwControl_barButtonItemVdbExport_ItemClick_VDB_Export));
                    }

                    // The using statement has no braces, so it covers only the if statement that
                    // follows. The default file name appends the current date in the current
                    // culture's short format.
                    using (var saveFileDialog = new SaveFileDialog()
                    {
                        FileName = Resources.VdbVvwControl_barButtonItemVdbExport_ItemClick_VDB_Export + " " + DateTime.Now.ToShortDateString(),
                        DefaultExt = "csv",
                        Filter = Resources.VdbVvwControl_barButtonItemVdbExport_ItemClick_csv_files_csv_csv_All_files,
                        FilterIndex = 1,
                        InitialDirectory = exportPfad,
                        RestoreDirectory = true
                    })

                    if (saveFileDialog.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                    {
                        using (var vdbVvwHelper = new VdbVvwHelper())
                        {
                            // The list is passed by ref, so ExportVdb may replace it. The status
                            // loop below then runs only over the list that comes back. An empty
                            // list returned means no success message and no status changes.
                            var errorMessage = vdbVvwHelper.ExportVdb(ref _changedItems, saveFileDialog.FileName);
                            if (_changedItems.Count > 0)
                            {
                                MessageBox.Show(Resources.VdbVvwControl_barButtonItemVdbExport_ItemClick_Die_Exportdatei_wurde_erstellt_, Resources.VdbVvwControl_barButtonItemVdbExport_ItemClick_VDB_Export);
                                foreach (var item in _changedItems)
                                {
                                    // A value below KEINE is first raised to KEINE, so the next
                                    // check gives it status InArbeit and the increment then moves
                                    // it one step past KEINE.
                                    if (item.Aenderungstyp < (int)enumAenderungTyp.KEINE)
                                        item.Aenderungstyp = (int)enumAenderungTyp.KEINE;

                                    if (item.Aenderungstyp == (int)enumAenderungTyp.KEINE)
                                        item.Status = AntragsStatus.InArbeit;

                                    // The type advances one step per successful export. For
                                    // example, an item at KEINE becomes KEINE+1 and gets status
                                    // InArbeit. An item already at LOESCHUNG is not advanced.
                                    if (item.Aenderungstyp < (int)enumAenderungTyp.LOESCHUNG)
                                    {
                                        item.Aenderungstyp++;
                                    }

                                    // This also catches an item that has just reached LOESCHUNG
                                    // through the increment above. The item is saved after both
                                    // steps, so this status is stored too.
                                    if (item.Aenderungstyp == (int)enumAenderungTyp.LOESCHUNG)
                                        item.Status = AntragsStatus.AbgelehntAufgehoben;
                                    // Each item is saved after both its type and status steps, so
                                    // the stored record holds the final values.
                                    _viewModel.SaveRecht(item);
                                }
                                // Refreshes the grid once after all items are saved, not once per
                                // item.
                                bindingSource1.ResetBindings(false);

                            }
                            // A non-empty error message is shown as a warning even when some items
                            // were exported, because the message and the list come back
                            // separately.
                            if (!String.IsNullOrEmpty(errorMessage))
                            {
                                MessageBox.Show(errorMessage, Resources.VdbVvwControl_barButtonItemVdbExport_ItemClick_VDB_Export, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                        }
                       // The chosen directory is stored for the next export. It is stored whenever
                       // the user confirmed the file dialog, even if the export reported an error.
                       IniAccess.SetLokaleEinstellung("Elster", "VDBExportverzeichnis", System.IO.Path.GetDirectoryName(saveFileDialog.FileName));
                    }
                }
                else
                {
                    MessageBox.Show(Resources.VdbVvwControl_barButtonItemVdbExport_ItemClick_Es_sind_keine_Anträge_zu_exportieren_, Resources.VdbVvwControl_barButtonItemVdbExport_ItemClick_VDB_Export, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            finally
            {
                // Runs on every path, including the early "nothing to export" branch, so collected
                // view model messages are always shown after an export attempt.
                this.Enabled = true;
                IList<string> messages = _viewModel.GetMessages();
                if (messages != null && messages.Count > 0)
                {
                    using (FehlerDialog fehlerDialog = new FehlerDialog("VVW VDBExport", messages))
                    {
                        fehlerDialog.ShowDialog(this);
                    }
                }
            }
        }
    }
}
