namespace Common.App.Global.Elster.VdbVvw
{
    partial class VdbVvwControl
    {
        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.bar1 = new DevExpress.XtraBars.Bar();
            this.bar3 = new DevExpress.XtraBars.Bar();
            this.barButtonItemRechtBeantragen = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemRechtFreischalten = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemDelete = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemBelegabruf = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemVdbExport = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemAbrufRechteListe = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemAdd = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemStatusOffen = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemNichtBeantragt = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemStatusGenehmigt = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemStatusAbgelehnt = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemStatusStorniert = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemStatusIgnoriert = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemStatusAbgelaufen = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemBeleganzeige = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemStorno = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemAddStkto = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemUebertragungStammdatenVDB = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemVDBBerechtigungLoeschen = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemVDBAbrufBerechtigungen = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemVDBAbrufBerechtigungenEinzeln = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemAnzeigeAuthorisationPDF = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemAnzeigeAuthorisation = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem2 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemDeleteStKto = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem4 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem3 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemDeleteStkto1 = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItem1 = new DevExpress.XtraBars.BarSubItem();
            this.barSubItem2 = new DevExpress.XtraBars.BarSubItem();
            this.barSubItemStatus = new DevExpress.XtraBars.BarSubItem();
            this.barEditItem1 = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemSpinEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.barCheckItemAbweichendesZertifikat = new DevExpress.XtraBars.BarCheckItem();
            this.barAndDockingController1 = new DevExpress.XtraBars.BarAndDockingController(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.DorrinexImageCollection = new Dorrinex.Resources.ImageCollections.ResourceImageCollection(this.components);
            this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.bindingSource2 = new System.Windows.Forms.BindingSource(this.components);
            this.steuernummerFinanzamtDatenBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.dxErrorProvider1 = new DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider(this.components);
            this.gridProfileController1 = new Dorrinex.Windows.DX.GridProfileController(this.components);
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.vollmachtBearbeitenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.vollmachtPDFtoolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.reorgToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.vdbLoggingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridControl2 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn7 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn14 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn3 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn15 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn17 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn4 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn23 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn5 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn12 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn9 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn16 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn19 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn6 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn24 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn8 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn10 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn11 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn13 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn18 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn20 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn21 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn22 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSteuerart = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFinanzamtsNr = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFinanzamtsName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSteuernummer = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colQuelle = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTaxNumberStatusMessage = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemLookUpEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.repositoryItemLookUpEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.repositoryItemLookUpEdit3 = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.repositoryItemLookUpEdit4 = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.repositoryItemLookUpEdit5 = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.repositoryItemLookUpEdit6 = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.repositoryItemTextEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.progressPanel1 = new DevExpress.XtraWaitForm.ProgressPanel();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.steuernummerFinanzamtDatenBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpEdit2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpEdit3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpEdit4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpEdit5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpEdit6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit2)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.splitContainerControl1.Panel1.SuspendLayout();
            this.splitContainerControl1.Panel2.SuspendLayout();
            this.splitContainerControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // barManager1
            // 
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar1,
            this.bar3});
            this.barManager1.Controller = this.barAndDockingController1;
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Images = this.DorrinexImageCollection;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barButtonItemRechtBeantragen,
            this.barButtonItemRechtFreischalten,
            this.barButtonItemDelete,
            this.barButtonItemBelegabruf,
            this.barButtonItemVdbExport,
            this.barButtonItemAbrufRechteListe,
            this.barButtonItemAdd,
            this.barButtonItemStatusOffen,
            this.barButtonItemNichtBeantragt,
            this.barButtonItemStatusGenehmigt,
            this.barButtonItemStatusAbgelehnt,
            this.barButtonItemStatusStorniert,
            this.barButtonItemStatusIgnoriert,
            this.barButtonItemStatusAbgelaufen,
            this.barButtonItemBeleganzeige,
            this.barButtonItemStorno,
            this.barButtonItemAddStkto,
            this.barButtonItemUebertragungStammdatenVDB,
            this.barButtonItemVDBBerechtigungLoeschen,
            this.barButtonItemVDBAbrufBerechtigungen,
            this.barButtonItemVDBAbrufBerechtigungenEinzeln,
            this.barButtonItemAnzeigeAuthorisationPDF,
            this.barButtonItemAnzeigeAuthorisation,
            this.barButtonItem2,
            this.barButtonItemDeleteStKto,
            this.barButtonItem1,
            this.barButtonItem4,
            this.barButtonItem3,
            this.barButtonItemDeleteStkto1,
            this.barSubItem1,
            this.barSubItem2,
            this.barSubItemStatus,
            this.barEditItem1,
            this.barCheckItemAbweichendesZertifikat});
            this.barManager1.MaxItemId = 34;
            // 
            // bar1
            // 
            this.bar1.BarName = "Werkzeuge";
            this.bar1.DockCol = 0;
            this.bar1.DockRow = 0;
            this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemAdd),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemAddStkto),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemDelete),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemDeleteStKto),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItem1, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItem2),
            new DevExpress.XtraBars.LinkPersistInfo(this.barEditItem1, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItemAbweichendesZertifikat)});
            this.bar1.OptionsBar.UseWholeRow = true;
            this.bar1.Text = "Werkzeuge";
            // 
            // bar3
            // 
            this.bar3.BarName = "VDB";
            this.bar3.DockCol = 0;
            this.bar3.DockRow = 1;
            this.bar3.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar3.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemVdbExport),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemUebertragungStammdatenVDB),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemVDBAbrufBerechtigungen),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemVDBAbrufBerechtigungenEinzeln),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemVDBBerechtigungLoeschen),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemAnzeigeAuthorisationPDF),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemAnzeigeAuthorisation)});
            this.bar3.OptionsBar.UseWholeRow = true;
            this.bar3.Text = "VDB";
            // 
            // barButtonItemRechtBeantragen
            // 
            this.barButtonItemRechtBeantragen.Caption = "Beantragen";
            this.barButtonItemRechtBeantragen.Id = 0;
            this.barButtonItemRechtBeantragen.Name = "barButtonItemRechtBeantragen";
            this.barButtonItemRechtBeantragen.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemRechtBeantragen_ItemClick);
            // 
            // barButtonItemRechtFreischalten
            // 
            this.barButtonItemRechtFreischalten.Caption = "Freischalten";
            this.barButtonItemRechtFreischalten.Id = 1;
            this.barButtonItemRechtFreischalten.Name = "barButtonItemRechtFreischalten";
            this.barButtonItemRechtFreischalten.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemRechtFreischalten_ItemClick);
            // 
            // barButtonItemDelete
            // 
            this.barButtonItemDelete.Caption = "Löschen";
            this.barButtonItemDelete.Id = 2;
            this.barButtonItemDelete.Name = "barButtonItemDelete";
            this.barButtonItemDelete.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemDelete_ItemClick);
            // 
            // barButtonItemBelegabruf
            // 
            this.barButtonItemBelegabruf.Caption = "Steuerkontoabruf";
            this.barButtonItemBelegabruf.Id = 3;
            this.barButtonItemBelegabruf.Name = "barButtonItemBelegabruf";
            this.barButtonItemBelegabruf.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemStKtoabruf_ItemClick);
            // 
            // barButtonItemVdbExport
            // 
            this.barButtonItemVdbExport.Caption = "VDB-Export";
            this.barButtonItemVdbExport.Id = 4;
            this.barButtonItemVdbExport.Name = "barButtonItemVdbExport";
            this.barButtonItemVdbExport.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemVdbExport_ItemClick);
            // 
            // barButtonItemAbrufRechteListe
            // 
            this.barButtonItemAbrufRechteListe.Caption = "Abruf Status";
            this.barButtonItemAbrufRechteListe.Id = 5;
            this.barButtonItemAbrufRechteListe.Name = "barButtonItemAbrufRechteListe";
            this.barButtonItemAbrufRechteListe.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemAbrufRechteListe_ItemClick);
            // 
            // barButtonItemAdd
            // 
            this.barButtonItemAdd.Caption = "Hinzufügen";
            this.barButtonItemAdd.Id = 6;
            this.barButtonItemAdd.Name = "barButtonItemAdd";
            this.barButtonItemAdd.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemAdd_ItemClick);
            // 
            // barButtonItemStatusOffen
            // 
            this.barButtonItemStatusOffen.Caption = "Offen";
            this.barButtonItemStatusOffen.Id = 7;
            this.barButtonItemStatusOffen.Name = "barButtonItemStatusOffen";
            this.barButtonItemStatusOffen.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemStatusOffen_ItemClick);
            // 
            // barButtonItemNichtBeantragt
            // 
            this.barButtonItemNichtBeantragt.Caption = "Nicht beantragt";
            this.barButtonItemNichtBeantragt.Id = 8;
            this.barButtonItemNichtBeantragt.Name = "barButtonItemNichtBeantragt";
            this.barButtonItemNichtBeantragt.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemNichtBeantragt_ItemClick);
            // 
            // barButtonItemStatusGenehmigt
            // 
            this.barButtonItemStatusGenehmigt.Caption = "Genehmigt";
            this.barButtonItemStatusGenehmigt.Id = 9;
            this.barButtonItemStatusGenehmigt.Name = "barButtonItemStatusGenehmigt";
            this.barButtonItemStatusGenehmigt.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemStatusGenehmigt_ItemClick);
            // 
            // barButtonItemStatusAbgelehnt
            // 
            this.barButtonItemStatusAbgelehnt.Caption = "Abgelehnt";
            this.barButtonItemStatusAbgelehnt.Id = 10;
            this.barButtonItemStatusAbgelehnt.Name = "barButtonItemStatusAbgelehnt";
            this.barButtonItemStatusAbgelehnt.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemStatusAbgelehnt_ItemClick);
            // 
            // barButtonItemStatusStorniert
            // 
            this.barButtonItemStatusStorniert.Caption = "Begrenzt";
            this.barButtonItemStatusStorniert.Id = 11;
            this.barButtonItemStatusStorniert.Name = "barButtonItemStatusStorniert";
            this.barButtonItemStatusStorniert.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemStatusBegrenzt_ItemClick);
            // 
            // barButtonItemStatusIgnoriert
            // 
            this.barButtonItemStatusIgnoriert.Caption = "In Prüfung";
            this.barButtonItemStatusIgnoriert.Id = 12;
            this.barButtonItemStatusIgnoriert.Name = "barButtonItemStatusIgnoriert";
            this.barButtonItemStatusIgnoriert.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemStatusInPruefung_ItemClick);
            // 
            // barButtonItemStatusAbgelaufen
            // 
            this.barButtonItemStatusAbgelaufen.Caption = "Abgelaufen";
            this.barButtonItemStatusAbgelaufen.Id = 13;
            this.barButtonItemStatusAbgelaufen.Name = "barButtonItemStatusAbgelaufen";
            this.barButtonItemStatusAbgelaufen.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // barButtonItemBeleganzeige
            // 
            this.barButtonItemBeleganzeige.Caption = "Beleganzeige";
            this.barButtonItemBeleganzeige.Id = 14;
            this.barButtonItemBeleganzeige.Name = "barButtonItemBeleganzeige";
            this.barButtonItemBeleganzeige.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemBeleganzeige_ItemClick);
            // 
            // barButtonItemStorno
            // 
            this.barButtonItemStorno.Caption = "Stornieren";
            this.barButtonItemStorno.Id = 15;
            this.barButtonItemStorno.Name = "barButtonItemStorno";
            this.barButtonItemStorno.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemStorno_ItemClick);
            // 
            // barButtonItemAddStkto
            // 
            this.barButtonItemAddStkto.Caption = "Hinzufügen StKto";
            this.barButtonItemAddStkto.Id = 16;
            this.barButtonItemAddStkto.Name = "barButtonItemAddStkto";
            this.barButtonItemAddStkto.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemAddStKto_ItemClick);
            // 
            // barButtonItemUebertragungStammdatenVDB
            // 
            this.barButtonItemUebertragungStammdatenVDB.Caption = "An VDB übertragen";
            this.barButtonItemUebertragungStammdatenVDB.Id = 17;
            this.barButtonItemUebertragungStammdatenVDB.Name = "barButtonItemUebertragungStammdatenVDB";
            this.barButtonItemUebertragungStammdatenVDB.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemUebertragungStammdatenVDB_ItemClick);
            // 
            // barButtonItemVDBBerechtigungLoeschen
            // 
            this.barButtonItemVDBBerechtigungLoeschen.Caption = "In VDB löschen";
            this.barButtonItemVDBBerechtigungLoeschen.Id = 18;
            this.barButtonItemVDBBerechtigungLoeschen.Name = "barButtonItemVDBBerechtigungLoeschen";
            this.barButtonItemVDBBerechtigungLoeschen.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemVDBBerechtigungLoeschen_ItemClick);
            // 
            // barButtonItemVDBAbrufBerechtigungen
            // 
            this.barButtonItemVDBAbrufBerechtigungen.Caption = "Alle aus VDB abrufen";
            this.barButtonItemVDBAbrufBerechtigungen.Id = 19;
            this.barButtonItemVDBAbrufBerechtigungen.Name = "barButtonItemVDBAbrufBerechtigungen";
            this.barButtonItemVDBAbrufBerechtigungen.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemVDBAbrufBerechtigungen_ItemClickAsync);
            // 
            // barButtonItemVDBAbrufBerechtigungenEinzeln
            // 
            this.barButtonItemVDBAbrufBerechtigungenEinzeln.Caption = "Auswahl aus VDB abrufen";
            this.barButtonItemVDBAbrufBerechtigungenEinzeln.Id = 20;
            this.barButtonItemVDBAbrufBerechtigungenEinzeln.Name = "barButtonItemVDBAbrufBerechtigungenEinzeln";
            this.barButtonItemVDBAbrufBerechtigungenEinzeln.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemVDBAbrufBerechtigungenEinzeln_ItemClick);
            // 
            // barButtonItemAnzeigeAuthorisationPDF
            // 
            this.barButtonItemAnzeigeAuthorisationPDF.Caption = "Vollmacht als PDF";
            this.barButtonItemAnzeigeAuthorisationPDF.Id = 21;
            this.barButtonItemAnzeigeAuthorisationPDF.Name = "barButtonItemAnzeigeAuthorisationPDF";
            this.barButtonItemAnzeigeAuthorisationPDF.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemAnzeigeAuthorisationPDF_ItemClick);
            // 
            // barButtonItemAnzeigeAuthorisation
            // 
            this.barButtonItemAnzeigeAuthorisation.Caption = "Vollmacht anzeigen";
            this.barButtonItemAnzeigeAuthorisation.Id = 22;
            this.barButtonItemAnzeigeAuthorisation.Name = "barButtonItemAnzeigeAuthorisation";
            this.barButtonItemAnzeigeAuthorisation.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemAnzeigeAuthorisation_ItemClick);
            // 
            // barButtonItem2
            // 
            this.barButtonItem2.Caption = "barButtonItem2";
            this.barButtonItem2.Id = 23;
            this.barButtonItem2.Name = "barButtonItem2";
            this.barButtonItem2.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // barButtonItemDeleteStKto
            // 
            this.barButtonItemDeleteStKto.Caption = "Löschen StKto";
            this.barButtonItemDeleteStKto.Id = 24;
            this.barButtonItemDeleteStKto.Name = "barButtonItemDeleteStKto";
            this.barButtonItemDeleteStKto.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemDeleteStkto_ItemClick);
            // 
            // barButtonItem1
            // 
            this.barButtonItem1.Caption = "barButtonItem1";
            this.barButtonItem1.Id = 25;
            this.barButtonItem1.Name = "barButtonItem1";
            this.barButtonItem1.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // barButtonItem4
            // 
            this.barButtonItem4.Caption = "barButtonItem4";
            this.barButtonItem4.Id = 26;
            this.barButtonItem4.Name = "barButtonItem4";
            this.barButtonItem4.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // barButtonItem3
            // 
            this.barButtonItem3.Caption = "barButtonItem3";
            this.barButtonItem3.Id = 27;
            this.barButtonItem3.Name = "barButtonItem3";
            this.barButtonItem3.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // barButtonItemDeleteStkto1
            // 
            this.barButtonItemDeleteStkto1.Caption = "Löschen StKto";
            this.barButtonItemDeleteStkto1.Id = 28;
            this.barButtonItemDeleteStkto1.Name = "barButtonItemDeleteStkto1";
            this.barButtonItemDeleteStkto1.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // barSubItem1
            // 
            this.barSubItem1.Caption = "ELSTER";
            this.barSubItem1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemRechtBeantragen),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemStorno),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemRechtFreischalten),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemAbrufRechteListe),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemStatus, true)});
            this.barSubItem1.Name = "barSubItem1";
            // 
            // barSubItem2
            // 
            this.barSubItem2.Caption = "Belege";
            this.barSubItem2.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemBeleganzeige),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemBelegabruf)});
            this.barSubItem2.Name = "barSubItem2";
            // 
            // barSubItemStatus
            // 
            this.barSubItemStatus.Caption = "Status setzen";
            this.barSubItemStatus.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemNichtBeantragt),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemStatusOffen),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemStatusGenehmigt),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemStatusAbgelehnt),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemStatusStorniert),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemStatusIgnoriert)});
            this.barSubItemStatus.Name = "barSubItemStatus";
            // 
            // barEditItem1
            // 
            this.barEditItem1.Caption = "Jahr";
            this.barEditItem1.Edit = this.repositoryItemSpinEdit1;
            this.barEditItem1.EditWidth = 60;
            this.barEditItem1.Name = "barEditItem1";
            this.barEditItem1.ShowingEditor += new DevExpress.XtraBars.ItemCancelEventHandler(this.barEditItem1_ShowingEditor);
            // 
            // repositoryItemSpinEdit1
            // 
            this.repositoryItemSpinEdit1.AutoHeight = false;
            this.repositoryItemSpinEdit1.IsFloatValue = false;
            this.repositoryItemSpinEdit1.Name = "repositoryItemSpinEdit1";
            // 
            // barCheckItemAbweichendesZertifikat
            // 
            this.barCheckItemAbweichendesZertifikat.Caption = "Smartcard für VDB";
            this.barCheckItemAbweichendesZertifikat.Name = "barCheckItemAbweichendesZertifikat";
            this.barCheckItemAbweichendesZertifikat.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barCheckItemAbweichendesZertifikat_ItemClick);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Manager = this.barManager1;
            this.barDockControlTop.Name = "barDockControlTop";
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Manager = this.barManager1;
            this.barDockControlBottom.Name = "barDockControlBottom";
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Manager = this.barManager1;
            this.barDockControlLeft.Name = "barDockControlLeft";
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Manager = this.barManager1;
            this.barDockControlRight.Name = "barDockControlRight";
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.vollmachtBearbeitenToolStripMenuItem,
            this.vollmachtPDFtoolStripMenuItem1,
            this.reorgToolStripMenuItem,
            this.vdbLoggingToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            // 
            // vollmachtBearbeitenToolStripMenuItem
            // 
            this.vollmachtBearbeitenToolStripMenuItem.Name = "vollmachtBearbeitenToolStripMenuItem";
            this.vollmachtBearbeitenToolStripMenuItem.Text = "Vollmacht bearbeiten";
            this.vollmachtBearbeitenToolStripMenuItem.Click += new System.EventHandler(this.vollmachtBearbeitenToolStripMenuItem_Click);
            // 
            // vollmachtPDFtoolStripMenuItem1
            // 
            this.vollmachtPDFtoolStripMenuItem1.Name = "vollmachtPDFtoolStripMenuItem1";
            this.vollmachtPDFtoolStripMenuItem1.Text = "Vollmacht als PDF";
            this.vollmachtPDFtoolStripMenuItem1.Click += new System.EventHandler(this.vollmachtPDFToolStripMenuItem1_Click);
            // 
            // reorgToolStripMenuItem
            // 
            this.reorgToolStripMenuItem.Name = "reorgToolStripMenuItem";
            this.reorgToolStripMenuItem.Text = "Reorganisieren";
            this.reorgToolStripMenuItem.Click += new System.EventHandler(this.reorgToolStripMenuItem_Click);
            // 
            // vdbLoggingToolStripMenuItem
            // 
            this.vdbLoggingToolStripMenuItem.Name = "vdbLoggingToolStripMenuItem";
            this.vdbLoggingToolStripMenuItem.Text = "VDB-Log kopieren";
            this.vdbLoggingToolStripMenuItem.Click += new System.EventHandler(this.vdbLoggingToolStripMenuItem_Click);
            // 
            // splitContainerControl1
            // 
            this.splitContainerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl1.Horizontal = false;
            this.splitContainerControl1.Location = new System.Drawing.Point(0, 62);
            this.splitContainerControl1.Name = "splitContainerControl1";
            this.splitContainerControl1.Panel1.Controls.Add(this.gridControl1);
            this.splitContainerControl1.Panel2.Controls.Add(this.gridControl2);
            this.splitContainerControl1.Size = new System.Drawing.Size(1000, 538);
            this.splitContainerControl1.SplitterPosition = 400;
            this.splitContainerControl1.TabIndex = 0;
            // 
            // gridControl1
            // 
            this.gridControl1.DataSource = this.bindingSource1;
            this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.MenuManager = this.barManager1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemLookUpEdit1,
            this.repositoryItemLookUpEdit2,
            this.repositoryItemLookUpEdit3,
            this.repositoryItemLookUpEdit4,
            this.repositoryItemLookUpEdit6,
            this.repositoryItemTextEdit1,
            this.repositoryItemTextEdit2});
            this.gridControl1.TabIndex = 0;
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn7,
            this.gridColumn14,
            this.gridColumn3,
            this.gridColumn1,
            this.gridColumn2,
            this.gridColumn15,
            this.gridColumn17,
            this.gridColumn4,
            this.gridColumn23,
            this.gridColumn5,
            this.gridColumn12,
            this.gridColumn9,
            this.gridColumn16,
            this.gridColumn19,
            this.gridColumn6,
            this.gridColumn24,
            this.gridColumn8,
            this.gridColumn10,
            this.gridColumn11,
            this.gridColumn13,
            this.gridColumn18,
            this.gridColumn20,
            this.gridColumn21,
            this.gridColumn22});
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsSelection.MultiSelect = true;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            // 
            // gridColumn7
            // 
            this.gridColumn7.Caption = "Nr.";
            this.gridColumn7.FieldName = "MandantNr";
            this.gridColumn7.Name = "gridColumn7";
            this.gridColumn7.OptionsColumn.AllowEdit = false;
            this.gridColumn7.Visible = true;
            this.gridColumn7.VisibleIndex = 0;
            this.gridColumn7.Width = 50;
            // 
            // gridColumn14
            // 
            this.gridColumn14.Caption = "Name";
            this.gridColumn14.FieldName = "DisplayName";
            this.gridColumn14.Name = "gridColumn14";
            this.gridColumn14.OptionsColumn.AllowEdit = false;
            this.gridColumn14.UnboundType = DevExpress.Data.UnboundColumnType.String;
            this.gridColumn14.Visible = true;
            this.gridColumn14.VisibleIndex = 1;
            this.gridColumn14.Width = 160;
            // 
            // gridColumn3
            // 
            this.gridColumn3.Caption = "Steuer-ID";
            this.gridColumn3.FieldName = "SteuerId";
            this.gridColumn3.Name = "gridColumn3";
            this.gridColumn3.OptionsColumn.AllowEdit = false;
            this.gridColumn3.Visible = true;
            this.gridColumn3.VisibleIndex = 2;
            this.gridColumn3.Width = 90;
            // 
            // gridColumn1
            // 
            this.gridColumn1.Caption = "Art des Rechts";
            this.gridColumn1.ColumnEdit = this.repositoryItemLookUpEdit4;
            this.gridColumn1.FieldName = "ArtdesRechts";
            this.gridColumn1.Name = "gridColumn1";
            this.gridColumn1.Visible = true;
            this.gridColumn1.VisibleIndex = 3;
            this.gridColumn1.Width = 90;
            // 
            // gridColumn2
            // 
            this.gridColumn2.Caption = "VaSt-Abruf";
            this.gridColumn2.ColumnEdit = this.repositoryItemLookUpEdit1;
            this.gridColumn2.FieldName = "Status";
            this.gridColumn2.Name = "gridColumn2";
            this.gridColumn2.Visible = true;
            this.gridColumn2.VisibleIndex = 4;
            this.gridColumn2.Width = 90;
            // 
            // gridColumn15
            // 
            this.gridColumn15.Caption = "Typ";
            this.gridColumn15.ColumnEdit = this.repositoryItemLookUpEdit2;
            this.gridColumn15.FieldName = "Aenderungstyp";
            this.gridColumn15.Name = "gridColumn15";
            this.gridColumn15.Visible = true;
            this.gridColumn15.VisibleIndex = 5;
            this.gridColumn15.Width = 70;
            // 
            // gridColumn17
            // 
            this.gridColumn17.Caption = "Stkto-Abruf";
            this.gridColumn17.ColumnEdit = this.repositoryItemLookUpEdit3;
            this.gridColumn17.FieldName = "AuthorisationOverviewPrefilled_tax_return_status";
            this.gridColumn17.Name = "gridColumn17";
            this.gridColumn17.Visible = true;
            this.gridColumn17.VisibleIndex = 6;
            this.gridColumn17.Width = 90;
            // 
            // gridColumn4
            // 
            this.gridColumn4.Caption = "Antragsdatum";
            this.gridColumn4.FieldName = "Antragsdatum";
            this.gridColumn4.Name = "gridColumn4";
            this.gridColumn4.OptionsColumn.AllowEdit = false;
            this.gridColumn4.Visible = true;
            this.gridColumn4.VisibleIndex = 7;
            this.gridColumn4.Width = 80;
            // 
            // gridColumn23
            // 
            this.gridColumn23.Caption = "Gültig ab";
            this.gridColumn23.FieldName = "AuthorisationGültigVon";
            this.gridColumn23.Name = "gridColumn23";
            this.gridColumn23.OptionsColumn.AllowEdit = false;
            this.gridColumn23.Visible = true;
            this.gridColumn23.VisibleIndex = 8;
            this.gridColumn23.Width = 80;
            // 
            // gridColumn5
            // 
            this.gridColumn5.Caption = "Freischaltcode";
            this.gridColumn5.ColumnEdit = this.repositoryItemTextEdit1;
            this.gridColumn5.FieldName = "Freischaltcode";
            this.gridColumn5.Name = "gridColumn5";
            this.gridColumn5.Visible = true;
            this.gridColumn5.VisibleIndex = 9;
            this.gridColumn5.Width = 80;
            // 
            // gridColumn12
            // 
            this.gridColumn12.Caption = "Meldung StKto";
            this.gridColumn12.ColumnEdit = this.repositoryItemTextEdit2;
            this.gridColumn12.FieldName = "AuthorisationOverviewTransfer_status_message";
            this.gridColumn12.Name = "gridColumn12";
            this.gridColumn12.Visible = true;
            this.gridColumn12.VisibleIndex = 10;
            this.gridColumn12.Width = 120;
            // 
            // gridColumn9
            // 
            this.gridColumn9.Caption = "Zertifikat";
            this.gridColumn9.FieldName = "CertGuid";
            this.gridColumn9.Name = "gridColumn9";
            this.gridColumn9.OptionsColumn.AllowEdit = false;
            this.gridColumn9.Visible = true;
            this.gridColumn9.VisibleIndex = 11;
            this.gridColumn9.Width = 90;
            // 
            // gridColumn16
            // 
            this.gridColumn16.Caption = "Letzter Belegabruf";
            this.gridColumn16.FieldName = "LetzterBelegabruf";
            this.gridColumn16.Name = "gridColumn16";
            this.gridColumn16.OptionsColumn.AllowEdit = false;
            this.gridColumn16.Visible = true;
            this.gridColumn16.VisibleIndex = 12;
            this.gridColumn16.Width = 80;
            // 
            // gridColumn19
            // 
            this.gridColumn19.Caption = "VDB-Status";
            this.gridColumn19.FieldName = "TransferStatusToVdb";
            this.gridColumn19.Name = "gridColumn19";
            this.gridColumn19.OptionsColumn.AllowEdit = false;
            this.gridColumn19.Visible = true;
            this.gridColumn19.VisibleIndex = 13;
            this.gridColumn19.Width = 60;
            // 
            // gridColumn6
            // 
            this.gridColumn6.Caption = "Fehler";
            this.gridColumn6.FieldName = "Fehler";
            this.gridColumn6.Name = "gridColumn6";
            this.gridColumn6.OptionsColumn.AllowEdit = false;
            this.gridColumn6.Visible = true;
            this.gridColumn6.VisibleIndex = 14;
            this.gridColumn6.Width = 120;
            // 
            // gridColumn24
            // 
            this.gridColumn24.Caption = "Bekanntgabeart";
            this.gridColumn24.ColumnEdit = this.repositoryItemLookUpEdit6;
            this.gridColumn24.FieldName = "Bekanntgabetyp";
            this.gridColumn24.Name = "gridColumn24";
            this.gridColumn24.Width = 80;
            // 
            // gridColumn8
            // 
            this.gridColumn8.Caption = "Organisation";
            this.gridColumn8.FieldName = "OrganisationId";
            this.gridColumn8.Name = "gridColumn8";
            this.gridColumn8.OptionsColumn.AllowEdit = false;
            this.gridColumn8.Width = 60;
            // 
            // gridColumn10
            // 
            this.gridColumn10.Caption = "Vollmacht-Id";
            this.gridColumn10.FieldName = "AuthorisationId";
            this.gridColumn10.Name = "gridColumn10";
            this.gridColumn10.OptionsColumn.AllowEdit = false;
            this.gridColumn10.Width = 60;
            // 
            // gridColumn11
            // 
            this.gridColumn11.Caption = "Firma";
            this.gridColumn11.FieldName = "AuthorisationCompanyName";
            this.gridColumn11.Name = "gridColumn11";
            this.gridColumn11.OptionsColumn.AllowEdit = false;
            this.gridColumn11.Width = 120;
            // 
            // gridColumn13
            // 
            this.gridColumn13.Caption = "Ordnungsbegriff";
            this.gridColumn13.FieldName = "Ordnungsbegriff";
            this.gridColumn13.Name = "gridColumn13";
            this.gridColumn13.OptionsColumn.AllowEdit = false;
            this.gridColumn13.Width = 80;
            // 
            // gridColumn18
            // 
            this.gridColumn18.Caption = "Transferticket";
            this.gridColumn18.FieldName = "Transferticket";
            this.gridColumn18.Name = "gridColumn18";
            this.gridColumn18.OptionsColumn.AllowEdit = false;
            this.gridColumn18.Width = 80;
            // 
            // gridColumn20
            // 
            this.gridColumn20.Caption = "Bearbeitet von";
            this.gridColumn20.FieldName = "BearbeitetVon";
            this.gridColumn20.Name = "gridColumn20";
            this.gridColumn20.OptionsColumn.AllowEdit = false;
            this.gridColumn20.Width = 80;
            // 
            // gridColumn21
            // 
            this.gridColumn21.Caption = "Bearbeitet am";
            this.gridColumn21.FieldName = "BearbeitetAm";
            this.gridColumn21.Name = "gridColumn21";
            this.gridColumn21.OptionsColumn.AllowEdit = false;
            this.gridColumn21.Width = 80;
            // 
            // gridColumn22
            // 
            this.gridColumn22.Caption = "Synchronisiert am";
            this.gridColumn22.FieldName = "LastSynchronisationAt";
            this.gridColumn22.Name = "gridColumn22";
            this.gridColumn22.OptionsColumn.AllowEdit = false;
            this.gridColumn22.Width = 80;
            this.gridView1.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.gridView1_CellValueChanged);
            this.gridView1.CustomColumnDisplayText += new DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventHandler(this.gridView1_CustomColumnDisplayText);
            this.gridView1.CustomUnboundColumnData += new DevExpress.XtraGrid.Views.Base.CustomColumnDataEventHandler(this.gridView1_CustomUnboundColumnData);
            this.gridView1.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridView1_FocusedRowChanged);
            this.gridView1.PopupMenuShowing += new DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventHandler(this.gridView1_PopupMenuShowing);
            this.gridView1.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(this.gridView1_RowCellStyle);
            this.gridView1.RowStyle += new DevExpress.XtraGrid.Views.Grid.RowStyleEventHandler(this.gridView1_RowStyle);
            // 
            // gridControl2
            // 
            this.gridControl2.DataSource = this.steuernummerFinanzamtDatenBindingSource;
            this.gridControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl2.MainView = this.gridView2;
            this.gridControl2.MenuManager = this.barManager1;
            this.gridControl2.Name = "gridControl2";
            this.gridControl2.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemLookUpEdit5});
            this.gridControl2.TabIndex = 0;
            this.gridControl2.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView2});
            // 
            // gridView2
            // 
            this.gridView2.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colSteuerart,
            this.colFinanzamtsNr,
            this.colFinanzamtsName,
            this.colSteuernummer,
            this.colQuelle,
            this.colTaxNumberStatusMessage});
            this.gridView2.GridControl = this.gridControl2;
            this.gridView2.Name = "gridView2";
            this.gridView2.OptionsBehavior.Editable = false;
            this.gridView2.OptionsView.ShowGroupPanel = false;
            // 
            // colSteuerart
            // 
            this.colSteuerart.Caption = "Steuerart";
            this.colSteuerart.FieldName = "Steuerart";
            this.colSteuerart.Name = "colSteuerart";
            this.colSteuerart.Visible = true;
            this.colSteuerart.VisibleIndex = 0;
            this.colSteuerart.Width = 60;
            // 
            // colFinanzamtsNr
            // 
            this.colFinanzamtsNr.Caption = "Finanzamt";
            this.colFinanzamtsNr.FieldName = "FinanzamtsNr";
            this.colFinanzamtsNr.Name = "colFinanzamtsNr";
            this.colFinanzamtsNr.Visible = true;
            this.colFinanzamtsNr.VisibleIndex = 1;
            this.colFinanzamtsNr.Width = 60;
            // 
            // colFinanzamtsName
            // 
            this.colFinanzamtsName.Caption = "Name des Finanzamts";
            this.colFinanzamtsName.FieldName = "FinanzamtsName";
            this.colFinanzamtsName.Name = "colFinanzamtsName";
            this.colFinanzamtsName.Visible = true;
            this.colFinanzamtsName.VisibleIndex = 2;
            this.colFinanzamtsName.Width = 160;
            // 
            // colSteuernummer
            // 
            this.colSteuernummer.Caption = "Steuernummer";
            this.colSteuernummer.FieldName = "Steuernummer";
            this.colSteuernummer.Name = "colSteuernummer";
            this.colSteuernummer.Visible = true;
            this.colSteuernummer.VisibleIndex = 3;
            this.colSteuernummer.Width = 100;
            // 
            // colQuelle
            // 
            this.colQuelle.Caption = "Quelle";
            this.colQuelle.ColumnEdit = this.repositoryItemLookUpEdit5;
            this.colQuelle.FieldName = "Quelle";
            this.colQuelle.Name = "colQuelle";
            this.colQuelle.Visible = true;
            this.colQuelle.VisibleIndex = 4;
            this.colQuelle.Width = 80;
            // 
            // colTaxNumberStatusMessage
            // 
            this.colTaxNumberStatusMessage.Caption = "Meldung";
            this.colTaxNumberStatusMessage.FieldName = "TaxNumberStatusMessage";
            this.colTaxNumberStatusMessage.Name = "colTaxNumberStatusMessage";
            this.colTaxNumberStatusMessage.Visible = true;
            this.colTaxNumberStatusMessage.VisibleIndex = 5;
            this.colTaxNumberStatusMessage.Width = 160;
            // 
            // repositoryItemLookUpEdit1
            // 
            this.repositoryItemLookUpEdit1.AutoHeight = false;
            this.repositoryItemLookUpEdit1.Name = "repositoryItemLookUpEdit1";
            this.repositoryItemLookUpEdit1.NullText = "";
            // 
            // repositoryItemLookUpEdit2
            // 
            this.repositoryItemLookUpEdit2.AutoHeight = false;
            this.repositoryItemLookUpEdit2.Name = "repositoryItemLookUpEdit2";
            this.repositoryItemLookUpEdit2.NullText = "";
            // 
            // repositoryItemLookUpEdit3
            // 
            this.repositoryItemLookUpEdit3.AutoHeight = false;
            this.repositoryItemLookUpEdit3.Name = "repositoryItemLookUpEdit3";
            this.repositoryItemLookUpEdit3.NullText = "";
            // 
            // repositoryItemLookUpEdit4
            // 
            this.repositoryItemLookUpEdit4.AutoHeight = false;
            this.repositoryItemLookUpEdit4.Name = "repositoryItemLookUpEdit4";
            this.repositoryItemLookUpEdit4.NullText = "";
            // 
            // repositoryItemLookUpEdit5
            // 
            this.repositoryItemLookUpEdit5.AutoHeight = false;
            this.repositoryItemLookUpEdit5.Name = "repositoryItemLookUpEdit5";
            this.repositoryItemLookUpEdit5.NullText = "";
            // 
            // repositoryItemLookUpEdit6
            // 
            this.repositoryItemLookUpEdit6.AutoHeight = false;
            this.repositoryItemLookUpEdit6.Name = "repositoryItemLookUpEdit6";
            this.repositoryItemLookUpEdit6.NullText = "";
            // 
            // repositoryItemTextEdit1
            // 
            this.repositoryItemTextEdit1.AutoHeight = false;
            this.repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
            // 
            // repositoryItemTextEdit2
            // 
            this.repositoryItemTextEdit2.AutoHeight = false;
            this.repositoryItemTextEdit2.Name = "repositoryItemTextEdit2";
            // 
            // steuernummerFinanzamtDatenBindingSource
            // 
            this.steuernummerFinanzamtDatenBindingSource.DataSource = typeof(RConnect.Definitions.SteuernummerFinanzamtDaten);
            // 
            // dxErrorProvider1
            // 
            this.dxErrorProvider1.ContainerControl = this;
            // 
            // gridProfileController1
            // 
            this.gridProfileController1.GridControl = this.gridControl1;
            this.gridProfileController1.ProfileName = "VdbVvwControl";
            this.gridProfileController1.GridProfileLoaded += new System.EventHandler<Dorrinex.Windows.DX.GridProfileController.GridProfileLoadedEventArgs>(this.gridProfileController1_GridProfileLoaded);
            // 
            // progressPanel1
            // 
            this.progressPanel1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.progressPanel1.Caption = "Bitte warten";
            this.progressPanel1.Description = "Die Aufgabe wird ausgeführt ...";
            this.progressPanel1.Location = new System.Drawing.Point(377, 250);
            this.progressPanel1.Name = "progressPanel1";
            this.progressPanel1.Size = new System.Drawing.Size(246, 66);
            this.progressPanel1.TabIndex = 5;
            this.progressPanel1.Visible = false;
            // 
            // VdbVvwControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.progressPanel1);
            this.Controls.Add(this.splitContainerControl1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "VdbVvwControl";
            this.Size = new System.Drawing.Size(1000, 600);
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.steuernummerFinanzamtDatenBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpEdit2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpEdit3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpEdit4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpEdit5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpEdit6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit2)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.splitContainerControl1.Panel1.ResumeLayout(false);
            this.splitContainerControl1.Panel2.ResumeLayout(false);
            this.splitContainerControl1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
