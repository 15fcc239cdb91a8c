/*
 * Grid, context-menu and toolbar handlers of the VdbVvwControl partial class, all working on the
 * authorization records (IVdbVvwRecht) in gridView1. When a grid profile loads, the column set and
 * filter are switched by _modus and the connection type. Selection-driven actions open the
 * Beleganzeige, the authorization dialog or a PDF export, each behind a VDB login through
 * VdbVvwAPIHelper. The status helpers save every record through _viewModel, refresh bindingSource1
 * and then show any messages from _viewModel.GetMessages in a FehlerDialog. FreezeGrid and
 * UnfreezeGrid paint a bitmap snapshot over the grid while data changes behind a modal dialog.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Dorrinex.Common;
using Dorrinex.Common.Data;
using Dorrinex.Configuration;
using Dorrinex.Framework.Base;
using Dorrinex.ModelSystem.Contracts.Core;
using Dorrinex.Resources.ImageCollections;
using Dorrinex.Windows.DX.General.Dialogs;
using Common.App.Global.Elster.Common.Cards.VdbCard;
using Common.App.Global.Elster.Common.Cards.ComCard;
using Common.Business.Global.Elster.ComBusiness.Database;
using Common.Business.Global.Elster.ComBusiness.RConnect;
using Common.Business.Global.Elster.ComBusiness.ViewModel.VDB;
using Common.BusinessLogic.Global.Elster.VdbLogic.VdbUserForm;
using Common.Businesslogic.Global.Elster.VdbLogic.VdbBusinessCase;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraWaitForm;
using Interfaces;
using RConnect.Definitions;
using Common.App.Global.Elster.VdbVvw.VdbVvwGlobal;
using Common.App.Global.Elster.VdbVvw.VVW.Features;
using Common.App.Global.Elster.VdbVvw.Features.Context;
using Common.Business.Global.Elster.VdbZertifikatsbasierteVollmacht.External.VdbNewAPI;
using Common.Business.Global.Elster.Common.VdbMessages;
using Common.Business.Global.Elster.VdbVvw;
using Common.Business.Global.Elster.VdbVvw.Models;
using Dorrinex.Diagnostics;
using Common.UI.Global.Elster;
using System.Drawing.Printing;
using System.Drawing.Text;

namespace Common.App.Global.Elster.VdbVvw;

public partial class VdbVvwControl : XtraUserControl, ISupportControlNotification
{
    /// <summary>
    /// Runs after a grid profile has been applied, so the field name, filter and column visibility
    /// set here override whatever the loaded profile contained.
    /// </summary>
    private void gridProfileController1_GridProfileLoaded(object sender, Dorrinex.Windows.DX.GridProfileController.GridProfileLoadedEventArgs e)
	{
		gridColumn19.FieldName = "TransferStatusToVdb";

		// The two branches switch the same seven columns in opposite directions, so switching
		// modes always leaves one consistent column set: this mode shows gridColumn17 and
		// gridColumn12 and hides gridColumn4, 1, 2, 15 and 23.
		if (_modus == "Steuerkontoabfrage")
		{
			if (ResourceConnection.DetectConnectionType() == ResourceConnection.ConnectionType.DATEV)
			{
				// On DATEV connections only rows whose prefilled tax-return status is yes are
				// listed; every other connection type clears the column filters and lists all
				// rows.
				gridView1.ActiveFilterString = "[AuthorisationOverviewPrefilled_tax_return_status] = ##ToString#yes#";
			}
			else
			{
				gridView1.ClearColumnsFilter();
			}
			gridColumn4.Visible = false;
			gridColumn1.Visible = false;
			gridColumn2.Visible = false;
			gridColumn15.Visible = false;
            gridColumn23.Visible = false;
            gridColumn17.Visible = true;
            gridColumn12.Visible = true;
        }
		else
		{
			gridView1.ClearColumnsFilter();
			gridColumn4.Visible = true;
			gridColumn1.Visible = true;
			gridColumn2.Visible = true;
			gridColumn15.Visible = true;
            gridColumn23.Visible = true;
            gridColumn17.Visible = false;
            gridColumn12.Visible = false;
        }
    }

    private void gridView1_RowCellStyle(object sender, RowCellStyleEventArgs e)
    {
    }

    private void gridView1_RowStyle(object sender, RowStyleEventArgs e)
    {
    }

    /// <summary>
    /// Attached only by FreezeGrid. It draws the snapshot at the top-left corner after the grid
    /// paints itself, so the user sees the frozen image instead of rows that are being updated.
    /// </summary>
    private void gridControl1_Paint(object sender, PaintEventArgs e)
	{
		if (_gridControlBuffer != null)
		{
			e.Graphics.DrawImage(_gridControlBuffer, Point.Empty);
		}
	}

	private void barButtonItemBeleganzeige_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
	{
		try
		{
			Static.Trace.TraceInformation("Steuerkonto anzeigen - Start");
			// The control stays disabled during the work; the finally block re-enables it even
			// when an exception escapes.
			Enabled = false;
			IEnumerable<SteuernummerFinanzamtDaten> stNrFa = new List<SteuernummerFinanzamtDaten>();
			var selection = GetSelectedAntraegeMitStNrFAs(out stNrFa).ToList();

			// Exactly one selected client is required: zero and several selections each end with a
			// message and nothing is opened.
			if (selection.Count() == 0)
			{
				MessageBox.Show("Bitte wählen Sie einen Mandanten aus.", "Beleganzeige", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			else
			{
				if (selection.Count() == 1)
				{
					using (var vdbVvwHelper = new VdbVvwHelper())
					{
						// On DATEV connections a valid single selection does nothing here; only
						// other connection types call Beleganzeige.
						if (ResourceConnection.DetectConnectionType() != ResourceConnection.ConnectionType.DATEV)
						{
							vdbVvwHelper.Beleganzeige(selection, variablen);
						}
					}
				}
				else
				{
					MessageBox.Show("Mehrfachselektion nicht möglich.\nBitte wählen Sie nur einen Mandanten aus.", "Beleganzeige", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
			}

			Static.Trace.TraceInformation("Steuerkonto anzeigen - Ende");
		}
		finally
		{
			Enabled = true;
		}
	}

	private void gridView1_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
	{
		GridView grid = sender as GridView;
		// Hit-testing the click point moves focus to the clicked row before the menu opens, so
		// handlers that read the focused row, such as reorg, act on that row. Negative handles
		// (group rows) and clicks outside rows open no menu.
		GridHitInfo info = grid.CalcHitInfo(e.Point);

		if (info.InRow && info.RowHandle >= 0)
		{
			grid.FocusedRowHandle = info.RowHandle;
			contextMenuStrip1.Show(grid.GridControl, e.Point);
		}
	}

	private void gridView1_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
	{
		// Negative handles, for example group rows, leave the detail list unchanged.
		if (e.FocusedRowHandle < 0)
		{
			return;
		}
		if (gridView1.GetRow(e.FocusedRowHandle) is IVdbVvwRecht focusedAntrag)
		{
			// The splitter is set to three quarters of the control height. The detail binding
			// source then shows the focused record's tax-number and tax-office list.
			splitContainerControl1.SplitterPosition = splitContainerControl1.Size.Height * 3 / 4;
			steuernummerFinanzamtDatenBindingSource.DataSource = focusedAntrag.SteuernummerFinanzamtListe;
        }
    }

	private async void vollmachtBearbeitenToolStripMenuItem_Click(object sender, System.EventArgs e)
	{
		var berechtigung = GetSelectedAntraege().ToList();
		// Exactly one record is required; any other count shows a message and returns before the
		// login.
		if (berechtigung.Count != 1)
		{
			MessageBox.Show("Bitte wählen Sie eine Berechtigung aus die angezeigt werden soll.", "Anzeigen von Berechtigungen", MessageBoxButtons.OK);
			return;
		}
		VdbVvwAPIHelper apiHelper = new VdbVvwAPIHelper();
		try
		{
			// Only TimeoutException and InvalidOperationException are caught, and both abort the
			// action with a message; any other exception from the login propagates out of this
			// async void handler.
			await apiHelper.VDBLogInAsync(null, string.Empty);
		}
		catch (TimeoutException)
		{
			MessageBox.Show("Zeitüberschreitung beim Login! Die Aufgabe wird beendet.", "VDB Login", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			return;
		}
		catch (InvalidOperationException ex)
		{
			MessageBox.Show(string.Format("Beim Login ist ein Problem aufgetreten!  Die Aufgabe wird beendet.\n\n[{0}]", ex.Message), "VDB Login", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			return;
		}
		// The announcement addresses are read from a static field of VdbVvwAPIHelper, and only
		// after the awaited login has finished.
		var announcementAddresses = VdbVvwAPIHelper.result_getListeBekanntgabeadressen;

        Static.Trace.TraceInformation("Vollmacht anzeigen - Liste Bekanntgabeadressen geholt für Anzeige im Dialog");


        using (var dialog = new VdbAnzeigeBerechtigungDialog(berechtigung, announcementAddresses))
		{
			var result = DialogResult.None;
			try
			{
				// While the modal dialog is open, the control is disabled and the grid is frozen
				// to a snapshot with data updates suspended. This keeps the visible grid stable
				// while records may change.
				Enabled = false;
				FreezeGrid();
				gridView1.BeginDataUpdate();

				result = dialog.ShowDialog(this);
            }
			finally
			{
				Enabled = true;
				gridView1.EndDataUpdate();
				UnfreezeGrid();
                // Only on OK is the dialog's edited list stored in _changedItems and each entry
                // saved; bindings are reset once, after the loop.
                if (result == DialogResult.OK)
                {
                    _changedItems = dialog.AntragsListe.ToList();

					foreach (var item in _changedItems)
					{
						_viewModel.SaveRecht(item);
					}
                    bindingSource1.ResetBindings(metadataChanged: false);
                }

				// Messages are shown whatever the dialog result, so errors raised during the login
				// or the dialog still appear after a cancel.
				var messages = _viewModel.GetMessages();
                if (messages != null && messages.Count > 0)
                {
                    using (var fehlerDialog = new FehlerDialog("VVW Anzeigen von Berechtigungen", messages))
                    {
                        fehlerDialog.ShowDialog(this);
                    }
                }
            }
		}
    }

	private void reorgToolStripMenuItem_Click(object sender, System.EventArgs e)
	{
		// The focused row comes from the row chosen by right-click; item is null if that row is
		// not an IVdbVvwRecht. The reorganisation runs only on STEUERTERMINAL connections.
		var item = gridView1.GetFocusedRow() as IVdbVvwRecht;
		if (ResourceConnection.DetectConnectionType() == ResourceConnection.ConnectionType.STEUERTERMINAL)
		{
			_viewModel.ReorganisiereRecht(item);
		}
	}

	private async void vollmachtPDFToolStripMenuItem1_Click(object sender, System.EventArgs e)
	{
		Enabled = false;
		progressPanel1.Caption = "Vollmacht in PDF wandeln";
		progressPanel1.Visible = true;
		try
		{
			IEnumerable<SteuernummerFinanzamtDaten> stNrFa = new List<SteuernummerFinanzamtDaten>();
			// The selection is passed to the login together with the operation name
			// PostBerechtigungPDF. Login timeouts and InvalidOperationException end in a warning,
			// and the finally block always hides the progress panel and re-enables the control.
			var selection = GetSelectedAntraegeMitStNrFAs(out stNrFa).ToList();

			VdbVvwAPIHelper apiHelper = new VdbVvwAPIHelper();
			await apiHelper.VDBLogInAsync(selection, "PostBerechtigungPDF");
		}
		catch (TimeoutException)
		{
			MessageBox.Show("Zeitüberschreitung beim Login! Die Aufgabe wird beendet.", "VDB Login", MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}
		catch (InvalidOperationException ex)
		{
			MessageBox.Show(string.Format("Beim Login ist ein Problem aufgetreten!  Die Aufgabe wird beendet.\n\n[{0}]", ex.Message), "VDB Login", MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}
		finally
		{
			Enabled = true;
			progressPanel1.Visible = false;
		}
	}

    /// <summary>
    /// Shares HandleLogFileCopy with the Ctrl+Alt+Shift+L shortcut in ProcessCmdKey, so both are
    /// subject to the same logging setting.
    /// </summary>
    private void vdbLoggingToolStripMenuItem_Click(object sender, System.EventArgs e)
    {
        HandleLogFileCopy();
    }

    private int BelegAbruf(IEnumerable<IVdbVvwRecht> antragsListe)
    {
        return 0;
    }

    private int RechtBeantragen(int options, IEnumerable<IVdbVvwRecht> antragsListe)
    {
        return -99;
    }

	private int RechtStornieren(int options, IEnumerable<IVdbVvwRecht> antragsListe)
	{
        return -99;
    }

    private void barCheckItemAbweichendesZertifikat_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
        // The local setting is read as a string; only the value "1" counts as smartcard in use,
        // and any other value gets the question about switching to a smartcard.
        var smartcardUsed = IniAccess.GetLokaleEinstellung("Elster", "VDBSmartcardUsed", "0", "trojamdi.ini", false);
        var question = string.Empty;
        if (smartcardUsed == "1")
        {
            question = "Aktuell wird als Authentifizierungsmedium für die VDB eine Smartcard genutzt.\r\nSoll diese Einstellung beigehalten werden?";
        }
        else
        {
            question = "Soll eine Smartcard als Authentifizierungsmedium für die VDB genutzt werden?";
        }

        var answer = MessageBox.Show(question, "Hinweis", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

        // Yes stores "1" and No stores "0"; Cancel leaves the stored setting unchanged.
        if (answer == DialogResult.Yes)
        {
            IniAccess.SetLokaleEinstellung("Elster", "VDBSmartcardUsed", "1", "trojamdi.ini", false);
        }
        else if (answer == DialogResult.No)
        {
            IniAccess.SetLokaleEinstellung("Elster", "VDBSmartcardUsed", "0", "trojamdi.ini", false);
        }
    }

    /// <summary>
    /// Renders the grid at its current size into a bitmap and hooks the Paint overlay. The null
    /// check makes repeated calls no-ops, so the handler is subscribed only once and no second
    /// bitmap is created before UnfreezeGrid.
    /// </summary>
    protected internal void FreezeGrid()
	{
		if (_gridControlBuffer == null)
		{
			_gridControlBuffer = new Bitmap(gridControl1.Width, gridControl1.Height);
			gridControl1.DrawToBitmap(_gridControlBuffer, new Rectangle(Point.Empty, gridControl1.Size));
			gridControl1.Paint += gridControl1_Paint;
		}
	}

	/// <summary>
	/// Detaches the overlay and disposes the snapshot. Call this after EndDataUpdate so the next
	/// repaint shows the refreshed rows.
	/// </summary>
	protected internal void UnfreezeGrid()
	{
		if (_gridControlBuffer != null)
		{
			gridControl1.Paint -= gridControl1_Paint;
			_gridControlBuffer.Dispose();
			_gridControlBuffer = null;
		}
	}

	/// <summary>
	/// Sets the status on each record and saves it, then resets bindings once and shows any
	/// collected messages. A record whose person type is not mt_Zertifikat never gets asVerfuegbar:
	/// that request is stored as asManuell instead.
	/// </summary>
	protected internal void ChangeStatus(IEnumerable<IVdbVvwRecht> antraege, AntragsStatus status)
	{
		foreach (var item in antraege)
		{
			item.Status = status;

			if (item.AuthorisationPersonType != RConnect.Definitions.Enums.MandantenType.mt_Zertifikat && status == AntragsStatus.asVerfuegbar)
			{
				item.Status = AntragsStatus.asManuell;
			}

			// Only asBeantragt stamps Antragsdatum with the current local time; other statuses
			// keep the existing date.
			if (status == AntragsStatus.asBeantragt)
			{
				item.Antragsdatum = System.DateTime.Now;
			}

			_viewModel.SaveRecht(item);
		}

        bindingSource1.ResetBindings(metadataChanged: false);

        var messages = _viewModel.GetMessages();
        if (messages != null && messages.Count > 0)
        {
            using (var fehlerDialog = new FehlerDialog("VVW Vollmachtsstatus speichern", messages))
            {
                fehlerDialog.ShowDialog(this);
            }
        }
    }

    /// <summary>
    /// Same save, refresh and message flow as ChangeStatus, but for the prefilled tax-return
    /// status. Only TaxReturnStatus_yes stamps Antragsdatum with the current time.
    /// </summary>
    protected internal void ChangeStktoStatus(IEnumerable<IVdbVvwRecht> antraege, TaxReturnStatus status)
    {
        foreach (var item in antraege)
        {
			item.AuthorisationOverviewPrefilled_tax_return_status = status;

            if (status == TaxReturnStatus.TaxReturnStatus_yes)
            {
                item.Antragsdatum = System.DateTime.Now;
            }

            _viewModel.SaveRecht(item);
        }

        bindingSource1.ResetBindings(metadataChanged: false);

        var messages = _viewModel.GetMessages();
        if (messages != null && messages.Count > 0)
        {
            using (var fehlerDialog = new FehlerDialog("VVW Vollmachtsstauts StKto speichern", messages))
            {
                fehlerDialog.ShowDialog(this);
            }
        }
    }

	protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
    {
        // Strg+Alt+Umschalt+L kopiert die Log-Datei logVDBDatev.txt
        if (keyData == (Keys.L | Keys.Control | Keys.Alt | Keys.Shift))
        {
            // Returning true marks the shortcut as handled, so it is not passed on to the base
            // class or child controls; all other keys go to the base implementation.
            HandleLogFileCopy();
            return true;
        }

        return base.ProcessCmdKey(ref msg, keyData);
    }

    private void HandleLogFileCopy()
    {
        // Nothing happens at all unless VDBLogging in todebug.ini is non-zero. In that case the
        // log is looked up in the user's temp directory.
        if (IniAccess.GetLokalenWert("VDB", "VDBLogging", 0, "todebug.ini", false) != 0)
        {

            string sourceFileName = "logVDBDatev.txt";
            string sourcePath = Path.Combine(Path.GetTempPath(), sourceFileName);

            // 1. Prüfen, ob die Datei im Temp-Ordner existiert
            if (File.Exists(sourcePath))
            {
                // 2. Speicherort-Dialog
                using (var saveDialog = new SaveFileDialog())
                {
                    // Benötigtes Namensformat
                    saveDialog.FileName = "logVDBDatev_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".txt";
                    saveDialog.DefaultExt = "txt";
                    saveDialog.Filter = "Textdateien (*.txt)|*.txt|Alle Dateien (*.*)|*.*";
                    saveDialog.Title = "VDB-Log speichern unter";

                    // 3. Benutzerentscheidung abwarten
                    if (saveDialog.ShowDialog(this) == DialogResult.OK)
                    {
                        // 4. + 5. Datei speichern unter Namen + Ziel (neue Datei)
                        File.Copy(sourcePath, saveDialog.FileName, true);

                        // 6. Erfolgsmeldung
                        MessageBox.Show("Die Log-Datei aus dem Verzeichnis\n" + sourcePath + "\n\nwurde gespeichert unter:\n"
                           + saveDialog.FileName, "VDB-Log kopiert", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
            else
            {
                // 7. Datei nicht gefunden
                MessageBox.Show("Log-Datei nicht gefunden:\n" + sourcePath, "VDB-Log",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
    }

    protected override void Dispose(bool disposing)
	{
		// Disposes the designer's components container before the base class disposes the control.
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}
}
