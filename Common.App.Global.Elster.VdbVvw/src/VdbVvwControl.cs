/*
 * Shows a list of rights records in a DevExpress grid and switches its toolbar, context menu,
 * retrieval button and grid columns between a tax account mode and a power of attorney mode. The
 * constructor sets up the designer components and the two collections, and asks a sessionless
 * provider for a multi-select picker named "MandantKanzlei". Initialize must run before the grid
 * has data: it picks the mode, sets the year, and turns the client number and file type strings
 * into a settings dictionary. It then builds a fresh RechtViewModel from that dictionary and binds
 * its list to the grid and error provider. A later Initialize call repeats all of this, disposing
 * the model it replaces.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using Dorrinex.Configuration;
using Dorrinex.Diagnostics;
using Dorrinex.Framework.Base;
using Dorrinex.Framework.Base.Bindings;
using Dorrinex.ModelSystem.Contracts.Core;
using Dorrinex.ModelSystem.Runtime.Core;
using Dorrinex.Resources.ImageCollections;
using Dorrinex.Windows.DX;
using Common.App.Global.Elster.Common.Extensions;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraWaitForm;
using RConnect.Definitions;
using RConnect.Definitions.Ressources.Helper.Message;
using RConnect.Definitions.Ressources.Stkto;
using RConnect.Definitions.Ressources.Stkto.Commit;
using RConnect.Definitions.Ressources.Vdb;
using Common.Business.Global.Elster.VdbVvw;
using Common.App.Global.Elster.Common;

namespace Common.App.Global.Elster.VdbVvw
{
    /// <summary>
    /// A control for displaying the Vollmachts Datenbank.
    /// </summary>
    public partial class VdbVvwControl : XtraUserControl, ISupportControlNotification
    {
        /// <summary>
        /// Readonly, so only the constructor can set it; it stays null when the provider lists no
        /// picker named "MandantKanzlei".
        /// </summary>
        private readonly ObjectPicker _Picker;
        private readonly Dictionary<string, string> _certLookup;
        /// <summary>
        /// Settings handed to RechtViewModel: "mandant" and "aktentype" when those arguments are
        /// non-empty, plus a key equal to the tax account title with value "1" in that mode only.
        /// </summary>
        private Dictionary<string, string> variablen;
        /// <summary>
        /// Serves as the view title and, in tax account mode, also as a key in variablen, so
        /// changing its text there changes the key the view model receives.
        /// </summary>
        private string ViewTitle = "Vollmachtsverwalter";
        /// <summary>
        /// Replaced on every Initialize call; the old instance is disposed first.
        /// </summary>
        private RechtViewModel _viewModel;
        private IList<IVdbVvwRecht> _changedItems;
        private IList<string> _fehlerList;

        private Bitmap _gridControlBuffer;
        /// <summary>
        /// Keeps the mode string exactly as passed, not normalised, so a value other than
        /// "Steuerkontoabfrage" is stored even though it selects the power of attorney branch.
        /// </summary>
        private string _modus;
        /// <summary>
        /// Set only when Initialize gets a non-empty client number; an empty string leaves the
        /// value from an earlier call in place.
        /// </summary>
        private uint _mandantNr;
        /// <summary>
        /// Like the client number, kept from an earlier call when Initialize gets an empty file
        /// type.
        /// </summary>
        private AktenType _aktenType;

        /// <summary>
        /// Base navigation address for the constructor; Initialize is reached under the same
        /// address with "#Initialize" appended.
        /// </summary>
        private const string RootUri = "dorrinex-net://Common/App/Global/Elster/VdbVvw";

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.Bar bar1;
        private DevExpress.XtraBars.BarButtonItem barButtonItemRechtBeantragen;
        private DevExpress.XtraBars.BarButtonItem barButtonItemRechtFreischalten;
        private DevExpress.XtraBars.Bar bar3;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarSubItem barSubItem1;
        private DevExpress.XtraBars.BarButtonItem barButtonItemDelete;
        private Dorrinex.Resources.ImageCollections.ResourceImageCollection DorrinexImageCollection;
        private System.Windows.Forms.BindingSource bindingSource1;
        private DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider dxErrorProvider1;
        private DevExpress.XtraBars.BarButtonItem barButtonItemBelegabruf;
        private Dorrinex.Windows.DX.GridProfileController gridProfileController1;
        private DevExpress.XtraBars.BarButtonItem barButtonItemVdbExport;
        private DevExpress.XtraBars.BarButtonItem barButtonItemAbrufRechteListe;
        private DevExpress.XtraBars.BarButtonItem barButtonItemAdd;
        private DevExpress.XtraBars.BarEditItem barEditItem1;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEdit1;
        private DevExpress.XtraBars.BarSubItem barSubItem2;
        private DevExpress.XtraBars.BarSubItem barSubItemStatus;
        private DevExpress.XtraBars.BarButtonItem barButtonItemStatusOffen;
        private DevExpress.XtraBars.BarButtonItem barButtonItemNichtBeantragt;
        private DevExpress.XtraBars.BarButtonItem barButtonItemStatusGenehmigt;
        private DevExpress.XtraBars.BarButtonItem barButtonItemStatusAbgelehnt;
        private DevExpress.XtraBars.BarButtonItem barButtonItemStatusStorniert;
        private DevExpress.XtraBars.BarButtonItem barButtonItemStatusIgnoriert;
        private DevExpress.XtraBars.BarButtonItem barButtonItemStatusAbgelaufen;
        private DevExpress.XtraBars.BarButtonItem barButtonItemBeleganzeige;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem vollmachtBearbeitenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem reorgToolStripMenuItem;
        private DevExpress.XtraBars.BarCheckItem barCheckItemAbweichendesZertifikat;
        private DevExpress.XtraBars.BarButtonItem barButtonItemStorno;
        private DevExpress.XtraBars.BarAndDockingController barAndDockingController1;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
        /// <summary>
        /// gridView1 shows the rights list. Columns 1, 2, 4, 15 and 23 are visible only in power of
        /// attorney mode, and columns 12 and 17 only in tax account mode.
        /// </summary>
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn7;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn14;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit4;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn20;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn21;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn22;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit3;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn23;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn15;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit2;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn3;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn4;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn5;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn6;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn8;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn9;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn10;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn11;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn12;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn13;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn16;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn17;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn18;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit2;
        /// <summary>
        /// gridView2 is switched to multi-select in tax account mode; the other mode leaves that
        /// setting alone.
        /// </summary>
        private DevExpress.XtraGrid.GridControl gridControl2;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
        private System.Windows.Forms.BindingSource bindingSource2;
        private System.Windows.Forms.BindingSource steuernummerFinanzamtDatenBindingSource;
        private DevExpress.XtraGrid.Columns.GridColumn colSteuerart;
        private DevExpress.XtraGrid.Columns.GridColumn colFinanzamtsNr;
        private DevExpress.XtraGrid.Columns.GridColumn colFinanzamtsName;
        private DevExpress.XtraGrid.Columns.GridColumn colSteuernummer;
        private DevExpress.XtraGrid.Columns.GridColumn colQuelle;
        private DevExpress.XtraGrid.Columns.GridColumn colTaxNumberStatusMessage;
        private DevExpress.XtraBars.BarButtonItem barButtonItemAddStkto;
        private DevExpress.XtraBars.BarButtonItem barButtonItemUebertragungStammdatenVDB;
        private DevExpress.XtraBars.BarButtonItem barButtonItemVDBBerechtigungLoeschen;
        private DevExpress.XtraBars.BarButtonItem barButtonItemVDBAbrufBerechtigungen;
        private DevExpress.XtraBars.BarButtonItem barButtonItemAnzeigeAuthorisationPDF;
        private DevExpress.XtraBars.BarButtonItem barButtonItemAnzeigeAuthorisation;
        private System.Windows.Forms.ToolStripMenuItem vollmachtPDFtoolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem vdbLoggingToolStripMenuItem;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit5;
        private DevExpress.XtraBars.BarButtonItem barButtonItem2;
        private DevExpress.XtraBars.BarButtonItem barButtonItemDeleteStKto;
        private DevExpress.XtraBars.BarButtonItem barButtonItem1;
        private DevExpress.XtraBars.BarButtonItem barButtonItem4;
        private DevExpress.XtraBars.BarButtonItem barButtonItem3;
        private DevExpress.XtraBars.BarButtonItem barButtonItemDeleteStkto1;
        private DevExpress.XtraWaitForm.ProgressPanel progressPanel1;
        private DevExpress.XtraBars.BarButtonItem barButtonItemVDBAbrufBerechtigungenEinzeln;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn24;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit6;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn19;

        /// <summary>
        /// Initializes a new instance of the VdbVvwControl class.
        /// </summary>
        [Navigation(Uri = RootUri, PreferredView = ViewNames.View)]
        public VdbVvwControl()
        {
            // Runs before anything else so the bar items, grid views and binding sources that
            // Initialize changes are in place.
            InitializeComponent();

            // The field has no initializer, so in this constructor it is always null and always
            // gets a new, empty dictionary; the same holds for the error list below.
            if (_certLookup == null)
                _certLookup = new Dictionary<string, string>();

            if (_fehlerList == null)
                _fehlerList = new List<string>();

            // Obtain object picker service.
            // Note: At this time, there might be no session present (e.g. during WizardDialog_Initalize method), that rise an SessionOutOfScopeException.
            string sessionUid = null;
            // sessionUid stays null on purpose, since a sessionless provider is requested while no
            // session may exist yet.
            var objectPickerProvider = ModelSystemServiceLocator.Instance.GetSessionlessProviderOrDefault<IObjectPickerProvider>(sessionUid);

            // Check availablility.
            if (!objectPickerProvider.PickerNames.Contains("MandantKanzlei", StringComparer.InvariantCultureIgnoreCase))
            {
                Static.Trace.TraceInformation(string.Format("Die Auswahl von {0} wird nicht unterstützt", "MandantKanzlei"));
                return;
            }
            _Picker = objectPickerProvider.GetPicker("MandantKanzlei");
            // Multi-select lets the user choose several clients or offices in one pick.
            _Picker.MultiSelectMode = true;
        }

        /// <summary>
        /// Initializes the user control interface.
        /// </summary>
        /// <param name="modus">
        /// "Vollmacht" whether a vollmacht is opend from the menu point extras->VollmachtsDatenbank.
        /// "Steuerkontoabfrage" whether a vollmacht is opened from the menu point Datensichten->Steuerkontoabfrage
        /// </param>
        /// <param name="jahr">if jahr is null or empty the year is set to the previous year and stays editable.</param>
        /// <param name="mandantNr">the mandant number passed to the view model.</param>
        /// <param name="aktenType">the akten type passed to the view model.</param>
        /// <param name="readOnly">whether the control should be readonly.</param>
        /// <param name="adminMode">not used.</param>
        [Navigation(Uri = RootUri + "#Initialize", PreferredView = ViewNames.View)]
        public void Initialize(string modus, string jahr, string mandantNr, string aktenType, string readOnly, string adminMode)
        {
            // A new dictionary is built on every call, and the view model below is created anew
            // with it, so a repeated Initialize shows the records of its own mode and client.
            variablen = new Dictionary<string, string>();

            // Only the exact string "1" disables the control. Any other value, including null,
            // leaves Enabled as it was, so a repeated call does not enable a control disabled
            // earlier.
            if (readOnly == "1")
            {
                this.Enabled = false;
            }

            _modus = modus;

            #region Modus Steuerkontoabfrage

            // Exact, case-sensitive match. Null, an empty string or any other text all take the
            // power of attorney branch.
            if (modus == "Steuerkontoabfrage")
            {
                ViewTitle = "StKto BRM";
                // Adds the title "StKto BRM" as a key with value "1", which lets the view model
                // tell this mode apart; the power of attorney branch adds no such key.
                variablen.Add(ViewTitle, "1");

                // With a REDDOG connection, deleting tax accounts, the status submenu, document
                // display and retrieval are hidden; other connection types show them all.
                if (ResourceConnection.DetectConnectionType() == ResourceConnection.ConnectionType.REDDOG)
                {
                    // Visibility setzen
                    barButtonItemAddStkto.Visibility = BarItemVisibility.Always;
                    barButtonItemDeleteStKto.Visibility = BarItemVisibility.Never;
                    barButtonItemRechtBeantragen.Visibility = BarItemVisibility.Always;
                    barButtonItemStorno.Visibility = BarItemVisibility.Always;
                    barSubItem2.Visibility = BarItemVisibility.Never;
                    barButtonItemBeleganzeige.Visibility = BarItemVisibility.Never;
                    barButtonItemBelegabruf.Visibility = BarItemVisibility.Never;

                    reorgToolStripMenuItem.Visible = false;
                    vdbLoggingToolStripMenuItem.Visible = false;                    

                    // Both branches set the same value, so the rights list retrieval button is
                    // visible here whatever aktenType holds.
                    if (aktenType == "Mandant" || aktenType == "Kanzlei")
                    {
                        barButtonItemAbrufRechteListe.Visibility = BarItemVisibility.Always;
                    }
                    else
                    {
                        barButtonItemAbrufRechteListe.Visibility = BarItemVisibility.Always;
                    }
                }
                else
                {
                    barButtonItemAddStkto.Visibility = BarItemVisibility.Always;
                    barButtonItemDeleteStKto.Visibility = BarItemVisibility.Always;
                    barButtonItemRechtBeantragen.Visibility = BarItemVisibility.Always;
                    barButtonItemStorno.Visibility = BarItemVisibility.Always;
                    barSubItem2.Visibility = BarItemVisibility.Always;
                    barButtonItemBeleganzeige.Visibility = BarItemVisibility.Always;
                    barButtonItemBelegabruf.Visibility = BarItemVisibility.Always;
                    barButtonItemAbrufRechteListe.Visibility = BarItemVisibility.Always;

                    reorgToolStripMenuItem.Visible = false;
                    vdbLoggingToolStripMenuItem.Visible = false;
                }

                // A Vollmacht-mode Initialize before rewired the retrieval button to DIVA: it gets its
                // tax account caption and handler back (once).
                barButtonItemBelegabruf.Caption = "Steuerkontoabruf";
                // Clears the DIVA tooltip that the power of attorney branch attaches, so the tax
                // account caption is not shown with the other mode's description.
                barButtonItemBelegabruf.SuperTip = null;
                barButtonItemBelegabruf.ItemClick -= BarButtonItemBelegabruf_ItemClick;
                barButtonItemBelegabruf.ItemClick -= barButtonItemStKtoabruf_ItemClick;
                barButtonItemBelegabruf.ItemClick += barButtonItemStKtoabruf_ItemClick;

                // These items are made visible in every tax account call, with no dependence on
                // connection type, because the other mode hides several of them and a repeated
                // Initialize must show them again.
                barCheckItemAbweichendesZertifikat.Visibility = BarItemVisibility.Always;
                barButtonItemAdd.Visibility = BarItemVisibility.Always;
                barButtonItemDelete.Visibility = BarItemVisibility.Always;
                barButtonItemRechtFreischalten.Visibility = BarItemVisibility.Always;
                barButtonItemVdbExport.Visibility = BarItemVisibility.Always;
                barEditItem1.Visibility = BarItemVisibility.Always;                
                barButtonItemUebertragungStammdatenVDB.Visibility = BarItemVisibility.Always;
                barButtonItemVDBBerechtigungLoeschen.Visibility = BarItemVisibility.Always;
                barButtonItemVDBAbrufBerechtigungen.Visibility = BarItemVisibility.Always;
                barButtonItemVDBAbrufBerechtigungenEinzeln.Visibility = BarItemVisibility.Always;
                barButtonItemAnzeigeAuthorisationPDF.Visibility = BarItemVisibility.Always;
                barButtonItemAnzeigeAuthorisation.Visibility = BarItemVisibility.Always;                

                // Editing a power of attorney and its PDF belong to the other mode, so both menu
                // items are hidden here. The logging item is hidden a second time, which keeps it
                // hidden on every connection type.
                vollmachtBearbeitenToolStripMenuItem.Visible = false;
                vollmachtPDFtoolStripMenuItem1.Visible = false;
                vdbLoggingToolStripMenuItem.Visible = false;

                // On a LOCAL connection the view keeps only rows whose
                // AuthorisationOverviewPrefilled_tax_return_status column matches the filter
                // value. Other connection types clear all column filters, so a filter left from an
                // earlier call does not carry over.
                if (ResourceConnection.DetectConnectionType() == ResourceConnection.ConnectionType.LOCAL)
                {
                    gridView1.ActiveFilterString = "[AuthorisationOverviewPrefilled_tax_return_status] = ##ToString#yes#";
                }
                else
                {
                    gridView1.ClearColumnsFilter();
                }
                
                // These seven columns get the opposite values in the power of attorney branch, so
                // switching modes flips the whole set and nothing from the previous mode stays
                // visible.
                gridColumn4.Visible = false;
                gridColumn1.Visible = false;
                gridColumn2.Visible = false;
                gridColumn15.Visible = false;
                gridColumn23.Visible = false;
                gridColumn17.Visible = true;
                gridColumn12.Visible = true;
                                
                gridView2.OptionsSelection.MultiSelect = true;
            }

            #endregion

            #region Modus Vollmacht

            else
            {
                // Resets the title in case an earlier call set the tax account title; unlike that
                // mode, it is not added to variablen.
                ViewTitle = "Vollmachtsverwalter";
                barButtonItemAdd.Visibility = BarItemVisibility.Never;
                barButtonItemDelete.Visibility = BarItemVisibility.Never;
                barButtonItemRechtBeantragen.Visibility = BarItemVisibility.Always;
                barButtonItemRechtFreischalten.Visibility = BarItemVisibility.Always;
                barButtonItemStorno.Visibility = BarItemVisibility.Always;
                barButtonItemVdbExport.Visibility = BarItemVisibility.Never;
                barButtonItemBeleganzeige.Visibility = BarItemVisibility.Always;
                // The retrieval button is hidden in this mode, yet its caption, tooltip and
                // handler are still set, so the DIVA settings are ready if it is shown.
                barButtonItemBelegabruf.Visibility = BarItemVisibility.Never;
                barButtonItemBelegabruf.Caption = "DIVA Belegabruf";
                // A new tooltip is built on each call and replaces the one set before, so repeated
                // calls do not add items to an existing tooltip.
                SuperToolTip superToolTip1 = new SuperToolTip();
                superToolTip1.Items.Add(new ToolTipTitleItem() { Text = "DIVA-Belegabruf" });
                superToolTip1.Items.Add(new ToolTipItem() { Text = "Für das verwendete Zertifikat werden alle von der Finanzverwaltung bereitgestellten DIVA-Belege abgeholt." });
                barButtonItemBelegabruf.SuperTip = superToolTip1;
                // Removing the tax account handler first means a click in this mode never starts a
                // tax account retrieval. Removal does nothing if that handler was not attached; the
                // DIVA handler is removed too, so a repeated Initialize attaches it once.
                barButtonItemBelegabruf.ItemClick -= barButtonItemStKtoabruf_ItemClick;
                barButtonItemBelegabruf.ItemClick -= BarButtonItemBelegabruf_ItemClick;
                barButtonItemBelegabruf.ItemClick += BarButtonItemBelegabruf_ItemClick;
                barCheckItemAbweichendesZertifikat.Visibility = BarItemVisibility.Never;
                barButtonItemAbrufRechteListe.Visibility = BarItemVisibility.Always;
                barSubItem2.Visibility = BarItemVisibility.Always;
                barEditItem1.Visibility = BarItemVisibility.Always;
                barButtonItemAddStkto.Visibility = BarItemVisibility.Always;
                barButtonItemDeleteStKto.Visibility = BarItemVisibility.Always;
                barButtonItemUebertragungStammdatenVDB.Visibility = BarItemVisibility.Never;
                barButtonItemVDBBerechtigungLoeschen.Visibility = BarItemVisibility.Never;
                barButtonItemVDBAbrufBerechtigungenEinzeln.Visibility = BarItemVisibility.Never;
                // Exact, case-sensitive comparison. For "Mandant" or "Kanzlei" the rights
                // retrieval button is shown; for any other value, null included, it is hidden.
                if (aktenType == "Mandant" || aktenType == "Kanzlei")
                {
                    barButtonItemVDBAbrufBerechtigungen.Visibility = BarItemVisibility.Always;
                }
                else
                {
                    barButtonItemVDBAbrufBerechtigungen.Visibility = BarItemVisibility.Never;
                }
                
                barButtonItemAnzeigeAuthorisationPDF.Visibility = BarItemVisibility.Never;
                barButtonItemAnzeigeAuthorisation.Visibility = BarItemVisibility.Never;
                            
                vollmachtBearbeitenToolStripMenuItem.Visible = true;
                vollmachtPDFtoolStripMenuItem1.Visible = true;

                reorgToolStripMenuItem.Visible = false;
                // Reads key "VDBLogging" in section "VDB" of todebug.ini with a default of 0; any
                // nonzero value shows the logging menu item.
                if (IniAccess.GetLokalenWert("VDB", "VDBLogging", 0, "todebug.ini", false) != 0)
                {
                    vdbLoggingToolStripMenuItem.Visible = true;
                }
                else
                {
                    vdbLoggingToolStripMenuItem.Visible = false;
                }      

                // Drops the filter that a LOCAL tax account call may have set, so this mode always
                // shows every row.
                gridView1.ClearColumnsFilter();
                gridColumn4.Visible = true;
                gridColumn1.Visible = true;
                gridColumn2.Visible = true;
                gridColumn15.Visible = true;
                gridColumn23.Visible = true;
                gridColumn17.Visible = false;
                gridColumn12.Visible = false;
            }
            #endregion

            // A given year is fixed and cannot be edited. uint.Parse throws on text that is not a
            // number and on negative values; for example "2" gives 2u.
            if (!string.IsNullOrEmpty(jahr))
            {
                barEditItem1.EditValue = uint.Parse(jahr);
                barEditItem1.Enabled = false;
            }
            else
            {
                // Without a year the field starts at the year before the current clock year and
                // stays editable.
                barEditItem1.EditValue = DateTime.Now.Year - 1;
                barEditItem1.Enabled = true;
            }
            

            // mandantNr must not be null, since reading Length on null throws. For "42",
            // Convert.ToUInt32 gives 42 and the raw string "42" goes into variablen; text that is
            // not numeric throws a FormatException.
            if (mandantNr.Length > 0)
            {
                _mandantNr = Convert.ToUInt32(mandantNr);
                variablen.Add("mandant", mandantNr);
            }

            // aktenType must also not be null here, although the comparisons above accept null.
            // Enum.Parse is case-sensitive and throws an ArgumentException for an unknown name; it
            // also accepts a numeric string.
            if (aktenType.Length > 0)
            {
                _aktenType = (AktenType)Enum.Parse(typeof(AktenType), aktenType);
                variablen.Add("aktentype", aktenType);
            }
            
            // View model for Vollmachten
            _viewModel?.Dispose();
            _viewModel = new RechtViewModel(variablen);

            // The grid and the error provider share bindingSource1, so the errors shown belong to
            // the same records as the visible rows.
            bindingSource1.DataSource = _viewModel.VdbVvwRechteListe;

            
            dxErrorProvider1.DataSource = bindingSource1;

            // Set flag for Error when using GridView.ColRowinfo.CellBounds
            // Progress Panel throws an error DevExpress.XtraEditors.Drawing.XtraEditorsPaintHelper not registred
            CurrencyDataController.DisableThreadingProblemsDetection = true;
        }
    }
}
