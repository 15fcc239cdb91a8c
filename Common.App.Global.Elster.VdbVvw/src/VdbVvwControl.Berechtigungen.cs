using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Common.Business.Global.Elster.VdbVvw;
using RConnect.Definitions;
using Common.Business.Global.Elster.ElsterVdb;

using Dorrinex.Framework.Base;    // COEB-819: ISupportControlNotification

using Dorrinex.ModelSystem.Contracts.Core;
using System.Data.SqlClient;
using Dorrinex.Windows.DX;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;
using Common.App.Global.Elster.Common;
using Common.UI.Global.Elster;

namespace Common.App.Global.Elster.VdbVvw
{
	/// <summary>
	/// user control for adding/deleting/modifying items in VDB/VVW
	/// </summary>
	/// <remarks>
	/// COEB-819:	ISupportControlNotification
	/// </remarks>
	public partial class VdbVvwControl : XtraUserControl, ISupportControlNotification
	{
		/// <summary>
		/// Handles the ItemClick event of the barButtonItemAbrufRechteListe control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="DevExpress.XtraBars.ItemClickEventArgs"/> instance containing the event data.</param>
		private void barButtonItemAbrufRechteListe_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			try
			{
				Static.Trace.TraceInformation("Abruf Status - Start");
				this.Enabled = false;

				IEnumerable<SteuernummerFinanzamtDaten> stNrFA = new List<SteuernummerFinanzamtDaten>();

				List<IVdbVvwRecht> antraege = GetAllAntraegeMitStNrFAs(out stNrFA).ToList();

				using (VdbVvwHelper helper = new VdbVvwHelper())
				{
					// The status list is only fetched when the connection type is not
					// OnlineCached. Otherwise the button only toggles Enabled.
					if (ResourceConnection.DetectConnectionType() != ResourceConnection.ConnectionType.OnlineCached)
					{
						helper.AbrufRechteListe(antraege);
						// false means values are refreshed without rebuilding the column schema.
						this.bindingSource1.ResetBindings(false);
					}
				}

				Static.Trace.TraceInformation("Abruf Status - Ende");
			}
			finally
			{
				this.Enabled = true;
			}
		}

		/// <summary>
		/// Handles the ItemClick event of the barButtonItemNichtBeantragt control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		/// Sets status of saved items to NichtBeantragt
		private void barButtonItemNichtBeantragt_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			ChangeStktoStatus(GetSelectedAntraege(), TaxReturnStatus.NichtBeantragt);
		}

		/// <summary>
		/// Handles the ItemClick event of the barButtonItemStatusOffen control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		/// Sets status of saved items to Offen
		private void barButtonItemStatusOffen_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			ChangeStktoStatus(GetSelectedAntraege(), TaxReturnStatus.Offen);
		}

		/// <summary>
		/// Handles the ItemClick event of the barButtonItemStatusGenehmigt control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		/// Sets status of saved items to Genehmigt
		private void barButtonItemStatusGenehmigt_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			ChangeStktoStatus(GetSelectedAntraege(), TaxReturnStatus.Genehmigt);
		}

		/// <summary>
		/// Handles the ItemClick event of the barButtonItemStatusAbgelehnt control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		/// Sets status of saved items to Abgelehnt
		private void barButtonItemStatusAbgelehnt_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			ChangeStktoStatus(GetSelectedAntraege(), TaxReturnStatus.Abgelehnt);
		}

		/// <summary>
		/// Handles the ItemClick event of the barButtonItemStatusBegrenzt control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		/// Sets status of saved items to Begrenzt
		private void barButtonItemStatusBegrenzt_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			ChangeStktoStatus(GetSelectedAntraege(), TaxReturnStatus.Begrenzt);
		}

		/// <summary>
		/// Handles the ItemClick event of the barButtonItemStatusInPruefung control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		/// Sets status of saved items to InPruefung
		private void barButtonItemStatusInPruefung_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			ChangeStktoStatus(GetSelectedAntraege(), TaxReturnStatus.InPruefung);
		}

		/// <summary>
		/// Handles the ItemClick event of the barButtonItemAdd control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		/// calls VdbVvwHelper and VVW ViewModel to add an item for each of the selected MandantNr
		private void barButtonItemAdd_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			IList<MandantOrKanzlei> listeNrs = new List<MandantOrKanzlei>();

			// Enabled is restored in finally even if the picker throws. The add itself runs after
			// re-enabling.
			try
			{
				// disables the screen to prevent clicking the button more than once
				this.Enabled = false;

				// COEB-819: read Mandant or Kanzlei nr
				if ((_mandantNr > 0) && (_aktenType == AktenType.Mandant))
				{
					listeNrs.Add(new MandantOrKanzlei(_mandantNr, _aktenType == AktenType.Kanzlei));
				}
				else if (_Picker.ShowDialog(this.Handle) && (_Picker.GetSelectionCount() > 0))
				{
					var mandantNrs = _Picker.GetMultiSelectionMember("mandantNr");
					var isKanzleiWerte = _Picker.GetMultiSelectionMember("IsKanzlei");
					var mandantNrEnumerator = mandantNrs.GetEnumerator();
					var isKanzleiEnumerator = isKanzleiWerte.GetEnumerator();

					// The two member lists are walked in step, and the loop stops at the end of
					// the shorter one, so any unmatched entries in the longer list are dropped.
					while (mandantNrEnumerator.MoveNext() && isKanzleiEnumerator.MoveNext())
					{
						listeNrs.Add(new MandantOrKanzlei(Convert.ToUInt32(mandantNrEnumerator.Current), Convert.ToBoolean(isKanzleiEnumerator.Current)));
					}
				}
			}
			finally
			{
				this.Enabled = true;
			}

			// An empty list, for example after the picker is cancelled or nothing is picked, adds
			// nothing and leaves the selection as it was.
			if (listeNrs != null && listeNrs.Any())
			{
				// The count is taken before adding, so rows from index anzahlVorher up to the new Count are
				// the added ones. For example, with 10 rows and 3 added, indexes 10, 11 and 12 get
				// selected. This relies on the view model appending new rights at the end of its
				// list.
				var anzahlVorher = _viewModel.VdbVvwRechteListe.Count;
				_viewModel.AddNewVdbVvwRechte(listeNrs);
				this.bindingSource1.ResetBindings(false);
				this.gridView1.ClearSelection();
				for (int i = anzahlVorher; i < _viewModel.VdbVvwRechteListe.Count; i++)
				{
					// GetRowHandle maps the list index to the grid's row handle, which can differ
					// from the index once the view is sorted or grouped.
					this.gridView1.SelectRow(gridView1.GetRowHandle(i));
				}
			}
		}

		/// <summary>
		/// Handles the ItemClick event of the barButtonItemAddStKto control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		/// calls VdbVvwHelper and VVW ViewModel to add an item for each pair of Mandant-Nr and Steuer-Nr
		private void barButtonItemAddStKto_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			IList<MandantOrKanzlei> listeNrs = new List<MandantOrKanzlei>();

			try
			{
				// disables the screen to prevent clicking the button more than once
				this.Enabled = false;

				// COEB-819: read Mandant or Kanzlei nr
				if ((_mandantNr > 0) && (_aktenType == AktenType.Mandant))
				{
					listeNrs.Add(new MandantOrKanzlei(_mandantNr, _aktenType == AktenType.Kanzlei));
				}
				else if (_Picker.ShowDialog(this.Handle) && (_Picker.GetSelectionCount() > 0))
				{
					var mandantNrs = _Picker.GetMultiSelectionMember("mandantNr");
                    var isKanzleiWerte = _Picker.GetMultiSelectionMember("IsKanzlei");
                    var mandantNrEnumerator = mandantNrs.GetEnumerator();
                    var isKanzleiEnumerator = isKanzleiWerte.GetEnumerator();

                    while (mandantNrEnumerator.MoveNext() && isKanzleiEnumerator.MoveNext())
                    {
                        listeNrs.Add(new MandantOrKanzlei(Convert.ToUInt32(mandantNrEnumerator.Current), Convert.ToBoolean(isKanzleiEnumerator.Current)));
                    }
				}
			}
			finally
			{
				this.Enabled = true;
			}

			if (listeNrs != null && listeNrs.Any())
			{
				var anzahlVorher = _viewModel.VdbVvwRechteListe.Count;
				_viewModel.AddNewVdbVvwRechteStKto(listeNrs);
				this.bindingSource1.ResetBindings(false);
				this.gridView1.ClearSelection();
				for (int i = anzahlVorher; i < _viewModel.VdbVvwRechteListe.Count; i++)
				{
					this.gridView1.SelectRow(gridView1.GetRowHandle(i));
				}
			}
		}

		/// <summary>
		/// Handles the ItemClick event of the barButtonItemUebertragungStammdatenVDB control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		/// requests PostBerechtigungEinzeln for bundled items 
		private async void barButtonItemUebertragungStammdatenVDB_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// In an async void handler the UI thread keeps running while the call is awaited.
			// Disabling the control first stops a second click from starting a parallel call, and
			// the finally block re-enables it on every path.
			this.Enabled = false;
			this.progressPanel1.Caption = "Vollmacht/en übertragen";
			this.progressPanel1.Visible = true;

			try
			{
				Static.Trace.TraceInformation("Vollmachten an VDB übertragen - Start");

				IEnumerable<SteuernummerFinanzamtDaten> stNrFA = new List<SteuernummerFinanzamtDaten>();

				List<IVdbVvwRecht> antraege = GetSelectedAntraegeMitStNrFAs(out stNrFA).ToList();

				var vdbHelper = new VdbVvwAPIHelper();

				await vdbHelper.VDBLogInAsync(antraege, "PostBerechtigungEinzeln");

				// After the server call the view model is reloaded and the binding source is
				// pointed at the new list, so the grid shows what the helper stored.
				_viewModel.Refresh();
				bindingSource1.DataSource = _viewModel.VdbVvwRechteListe;
				Static.Trace.TraceInformation("Vollmachten an VDB übertragen - Ende");
			}
			catch (TimeoutException)
			{
				MessageBox.Show("Zeitüberschreitung beim Login! Die Aufgabe wird beendet.", "VDB Login", MessageBoxButtons.OK, MessageBoxIcon.Warning);

				// Returning from the catch still runs the finally block, so the control is
				// re-enabled and the progress panel hidden.
				return;
			}   // catch
			catch (InvalidOperationException ex)
			{
				// The split depends on the exact exception message text. Host-resolution and
				// connection failures get the internet-connection hint, and any other
				// InvalidOperationException is shown with its message.
				if (ex.Message.Contains("Der Remotename konnte nicht aufgelöst werden") ||
					ex.Message.Contains("Error connecting to"))
				{
					MessageBox.Show("Beim Login ist ein Problem aufgetreten! Bitte prüfen Sie Ihre Internetverbindung. Die Aufgabe wird beendet.", "VDB Login", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				else
				{
					MessageBox.Show(string.Format("Beim Login ist ein Problem aufgetreten!  Die Aufgabe wird beendet.\n\n[{0}]", ex.Message), "VDB Login", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}

				return;
			}   // catch
			finally
			{
				this.Enabled = true;
				this.progressPanel1.Visible = false;
			}   // finally
		}

		/// <summary>
		/// Handles the ItemClick event of the barButtonItemVDBAbrufBerechtigungen control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="DevExpress.XtraBars.ItemClickEventArgs"/> instance containing the event data.</param>
		/// requests GetBerechtigungListe 
		private async void barButtonItemVDBAbrufBerechtigungen_ItemClickAsync(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			this.Enabled = false;
            this.Cursor = Cursors.WaitCursor;
            this.progressPanel1.Caption = "Alle Vollmachten werden synchronisiert";
			this.progressPanel1.Visible = true;
			// The user's filter is saved and the column filters are cleared for the sync. The
			// filter is restored in finally, after the data source has been replaced, so it is
			// applied to the reloaded list, and also when the sync fails.
			string currentFilter = gridView1.ActiveFilterString;
			try
			{
				Static.Trace.TraceInformation("Alle Vollmachten aus VDB abrufen - Start");

				IEnumerable<SteuernummerFinanzamtDaten> stNrFA = new List<SteuernummerFinanzamtDaten>();

				var vdbHelper = new VdbVvwAPIHelper();

				gridView1.ClearColumnsFilter();
				await vdbHelper.VDBLogInAsync(GetAllAntraegeMitStNrFAs(out stNrFA).ToList(), "GetBerechtigungListe");

				_viewModel.Refresh();
				bindingSource1.DataSource = _viewModel.VdbVvwRechteListe;

				Static.Trace.TraceInformation("Alle Vollmachten aus VDB abrufen - Ende");
			}
			catch (TimeoutException)
			{
				MessageBox.Show("Zeitüberschreitung beim Login! Die Aufgabe wird beendet.", "VDB Login", MessageBoxButtons.OK, MessageBoxIcon.Warning);

				return;
			}   // catch
			catch (InvalidOperationException ex)
			{
				if (ex.Message.Contains("Der Remotename konnte nicht aufgelöst werden") ||
					ex.Message.Contains("Error connecting to"))
				{
					MessageBox.Show("Beim Login ist ein Problem aufgetreten! Bitte prüfen Sie Ihre Internetverbindung. Die Aufgabe wird beendet.", "VDB Login", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				else
				{
					MessageBox.Show(string.Format("Beim Login ist ein Problem aufgetreten!  Die Aufgabe wird beendet.\n\n[{0}]", ex.Message), "VDB Login", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}

				return;
			}   // catch
			finally
			{
				gridView1.ActiveFilterString = currentFilter;
                this.Cursor = Cursors.Default;
				this.Enabled = true;
				this.progressPanel1.Visible = false;
			}   // finally
		}

		/// <summary>
		/// Handles the ItemClick event of the barButtonItemVDBAbrufBerechtigungenEinzeln control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="DevExpress.XtraBars.ItemClickEventArgs"/> instance containing the event data.</param>
		/// requests GetBerechtigungListeEinzeln to synchronize VDB and VVW 
		private async void barButtonItemVDBAbrufBerechtigungenEinzeln_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			List<IVdbVvwRecht> toBeSynchronizedList = GetSelectedAntraege().ToList();
			// An empty selection is rejected before the control is disabled, so there is nothing
			// to restore.
			if (toBeSynchronizedList.Count == 0)
			{
				MessageBox.Show("Bitte wählen Sie einen oder mehrere Mandanten aus,\nfür den oder die Vollmachten synchronisiert werden sollen.", "Einzelne Vollmachten synchronisieren", MessageBoxButtons.OK);

				return;
			}   // if

			this.Enabled = false;
            this.Cursor = Cursors.WaitCursor;
            this.progressPanel1.Caption = "Einzelne Vollmachten werden synchronisiert";
			this.progressPanel1.Visible = true;
			try
			{
				Static.Trace.TraceInformation("Einzelne Vollmachten aus VDB abrufen - Start");

				IEnumerable<SteuernummerFinanzamtDaten> stNrFA = new List<SteuernummerFinanzamtDaten>();

				var vdbHelper = new VdbVvwAPIHelper();

				await vdbHelper.VDBLogInAsync(GetSelectedAntraegeMitStNrFAs(out stNrFA).ToList(), "GetBerechtigungListeEinzeln");

				_viewModel.Refresh();
				bindingSource1.DataSource = _viewModel.VdbVvwRechteListe;

				Static.Trace.TraceInformation("Einzelne Vollmachten aus VDB abrufen - Ende");
			}
			catch (TimeoutException)
			{
				MessageBox.Show("Zeitüberschreitung beim Login! Die Aufgabe wird beendet.", "VDB Login", MessageBoxButtons.OK, MessageBoxIcon.Warning);

				return;
			}   // catch
			catch (InvalidOperationException ex)
			{
				if (ex.Message.Contains("Der Remotename konnte nicht aufgelöst werden") ||
					ex.Message.Contains("Error connecting to"))
				{
					MessageBox.Show("Beim Login ist ein Problem aufgetreten! Bitte prüfen Sie Ihre Internetverbindung. Die Aufgabe wird beendet.", "VDB Login", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				else
				{
					MessageBox.Show(string.Format("Beim Login ist ein Problem aufgetreten!  Die Aufgabe wird beendet.\n\n[{0}]", ex.Message), "VDB Login", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}

				return;
			}   // catch
			finally
			{
                this.Cursor = Cursors.Default;
				this.Enabled = true;
				this.progressPanel1.Visible = false;
			}   // finally
		}

		/// <summary>
		/// Handles the ItemClick event of the barButtonItemVDBBerechtigungLoeschen control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="DevExpress.XtraBars.ItemClickEventArgs"/> instance containing the event data.</param>
		/// calls DeleteBerechtigungEinzeln, VDB and VVW 
		private async void barButtonItemVDBBerechtigungLoeschen_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			IEnumerable<SteuernummerFinanzamtDaten> stNrFA = new List<SteuernummerFinanzamtDaten>();

			IEnumerable<IVdbVvwRecht> listeToDelete = GetSelectedAntraegeMitStNrFAs(out stNrFA).ToList();

			if (listeToDelete.ToList().Count == 0)
			{
				MessageBox.Show("Bitte wählen Sie Mandanten aus, deren Vollmachten gelöscht werden sollen.", "Vollmachten löschen", MessageBoxButtons.OK);

				return;
			}   // if

			// The dialog is shown while the control is still enabled. It is modal, so the control
			// is disabled only for the time of the actual deletion.
			using (VDBDeleteDialog dlg = new VDBDeleteDialog(listeToDelete))
			{
				DialogResult result = dlg.ShowDialog(this);

				try
				{
					Static.Trace.TraceInformation("Vollmacht {0} löschen - Start");

					this.Enabled = false;

					// Only OK proceeds. Cancel still falls through to the refresh below.
					if (result == DialogResult.OK)
					{
						// The VDB call is made before any local delete, so if the login or the VDB
						// request throws, control jumps to a catch and the local records are left
						// alone. The two static flags set by the dialog choose which stores are
						// touched, and either, both or neither may be set.
						if (VDBDeleteDialog.deleteflagVDB)
						{
							Static.Trace.TraceInformation("Vollmacht {0} löschen - VDB");

							var vdbHelper = new VdbVvwAPIHelper();

							await vdbHelper.VDBLogInAsync(listeToDelete, "DeleteBerechtigungEinzeln");
						}   // if

						if (VDBDeleteDialog.deleteflagVVW)
						{
							foreach (IVdbVvwRecht recht in listeToDelete)
							{
								recht.Delete();
								Static.Trace.TraceInformation("Vollmacht {0} löschen - VVW");
							}
						}   // if
					}   // if

					Static.Trace.TraceInformation("Vollmacht {0} löschen - Ende");
				}
				catch (TimeoutException)
				{
					MessageBox.Show("Zeitüberschreitung beim Login! Die Aufgabe wird beendet.", "VDB Login", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}   // catch
				catch (InvalidOperationException ex)
				{
					if (ex.Message.Contains("Der Remotename konnte nicht aufgelöst werden") ||
						ex.Message.Contains("Error connecting to"))
					{
						MessageBox.Show("Beim Login ist ein Problem aufgetreten! Bitte prüfen Sie Ihre Internetverbindung. Die Aufgabe wird beendet.", "VDB Login", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
					else
					{
						MessageBox.Show(string.Format("Beim Login ist ein Problem aufgetreten!  Die Aufgabe wird beendet.\n\n[{0}]", ex.Message), "VDB Login", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
				}   // catch
				finally
				{
					this.Enabled = true;
				}   // finally
			}   // using
            // This runs after the using block whatever the outcome, including Cancel and handled
            // login errors, so the grid always reloads from the view model.
            _viewModel.Refresh();
            bindingSource1.DataSource = _viewModel.VdbVvwRechteListe;
        }

		/// <summary>
		/// Handles the ItemClick event of the barButtonItemAnzeigeAuthorisationPDF control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="DevExpress.XtraBars.ItemClickEventArgs"/> instance containing the event data.</param>
		/// requests PostBerechtigungPDF
		private async void barButtonItemAnzeigeAuthorisationPDF_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			this.Enabled = false;
			this.progressPanel1.Caption = "Vollmacht in PDF wandeln";
			this.progressPanel1.Visible = true;

			try
			{
				Static.Trace.TraceInformation("Vollmacht in PDF wandeln - Start");

				IEnumerable<SteuernummerFinanzamtDaten> stNrFA = new List<SteuernummerFinanzamtDaten>();

				List<IVdbVvwRecht> berechtigung = GetSelectedAntraegeMitStNrFAs(out stNrFA).ToList();

				var vdbHelper = new VdbVvwAPIHelper();

				await vdbHelper.VDBLogInAsync(berechtigung, "PostBerechtigungPDF");

				Static.Trace.TraceInformation("Vollmacht in PDF wandeln - Ende");
			}
			catch (TimeoutException)
			{
				MessageBox.Show("Zeitüberschreitung beim Login! Die Aufgabe wird beendet.", "VDB Login", MessageBoxButtons.OK, MessageBoxIcon.Warning);

				return;
			}   // catch
			catch (InvalidOperationException ex)
			{
				if (ex.Message.Contains("Der Remotename konnte nicht aufgelöst werden") ||
					ex.Message.Contains("Error connecting to"))
				{
					MessageBox.Show("Beim Login ist ein Problem aufgetreten! Bitte prüfen Sie Ihre Internetverbindung. Die Aufgabe wird beendet.", "VDB Login", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				else
				{
					MessageBox.Show(string.Format("Beim Login ist ein Problem aufgetreten!  Die Aufgabe wird beendet.\n\n[{0}]", ex.Message), "VDB Login", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}

				return;
			}   // catch
			finally
			{
				this.Enabled = true;
				this.progressPanel1.Visible = false;
			}   // finally
		}

		/// <summary>
		/// Handles the ItemClick event of the barButtonItemAnzeigeAuthorisation control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="DevExpress.XtraBars.ItemClickEventArgs"/> instance containing the event data.</param>
		/// requests GetListeBekanntgabeadressen
		private async void barButtonItemAnzeigeAuthorisation_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			List<IVdbVvwRecht> berechtigung = GetSelectedAntraege().ToList();

			// Exactly one row must be selected. Both zero and several selected rows are rejected
			// before any login is made.
			if (berechtigung.Count != 1)
			{
				MessageBox.Show("Bitte wählen Sie einen Mandanten aus, für den die Vollmacht angezeigt werden soll.", "Anzeigen der Vollmacht", MessageBoxButtons.OK);

				return;
			}   // if

			Static.Trace.TraceInformation("Vollmacht anzeigen - Start");

			// VDB login
			var vdbHelper = new VdbVvwAPIHelper();

			// execute GetListeBekanntgabeadressen
			try
			{
				await vdbHelper.VDBLogInAsync(null, string.Empty);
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

			var bekanntgabeadressen = VdbVvwAPIHelper.result_getListeBekanntgabeadressen;

			Static.Trace.TraceInformation("Vollmacht anzeigen - Liste Bekanntgabeadressen geholt für Anzeige im Dialog");

			Static.Trace.TraceInformation("Vollmacht anzeigen im Dialog");

			using (VdbAnzeigeBerechtigungDialog dlg = new VdbAnzeigeBerechtigungDialog(berechtigung, bekanntgabeadressen))
			{
				DialogResult result = DialogResult.None;
				try
				{
					this.Enabled = false;
					// The grid is frozen and its data updates are suspended while the modal dialog
					// works on the same records. Both are undone in the finally block in reverse
					// order, so the grid is not left frozen if the dialog throws.
					this.FreezeGrid();
					this.gridView1.BeginDataUpdate();
					result = dlg.ShowDialog(this);
				}
				finally
				{
					
					this.Enabled = true;
					this.gridView1.EndDataUpdate();
					this.UnfreezeGrid();

					// On OK every right the dialog reports is saved. On any other result the view
					// model is reloaded, so the grid shows the stored state again instead of
					// whatever the dialog left on the shared objects.
					if (result == DialogResult.OK)
					{
						_changedItems = dlg.AntragsListe.ToList();
						foreach (var antrag in _changedItems)
						{
							_viewModel.SaveRecht(antrag);
							Static.Trace.TraceInformation("Vollmacht {0} speichern", antrag.MandantNr.ToString());
						}//ende foreach			
					}
					else
					{
						_viewModel.Refresh();
						bindingSource1.DataSource = _viewModel.VdbVvwRechteListe;
					}
					
					// Messages gathered by the view model during the saves or the refresh are
					// shown together in one dialog, and only if there are any.
					var messages = _viewModel.GetMessages();
					if (messages != null && messages.Count() > 0)
					{
						using (var fehlerListe = new FehlerDialog("VVW Vollmacht anzeigen", messages))
						{
							fehlerListe.ShowDialog(this);
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Handles the ItemClick event of the BarButtonItemBelegabruf control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="DevExpress.XtraBars.ItemClickEventArgs"/> instance containing the event data.</param>
		/// requests PostBelege,GetBelege and DELETE/GetBelegAckitems on a certain date - 
		private void BarButtonItemBelegabruf_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			try
			{
				Static.Trace.TraceInformation("Divaabruf - Start");
				this.Enabled = false;

				DivaAbrufHelper divaAbrufHelper = new DivaAbrufHelper();
				using (VdbVvwHelper helper = new VdbVvwHelper())
				{
					// das Zertifikat des fokussierten Rechts, sonst das erste (wie bei den übrigen ELSTER-Aufträgen);
					// abgeholt werden die Bescheide, die die Postfachanfrage findet
					helper.SelectCert((gridView1.GetFocusedRow() as IVdbVvwRecht)?.CertGuid);
					var bescheide = new List<DivaBescheid>();
					var fehlerliste = new List<string>();
					if (helper.DivaPostfachAnfrage(bescheide, fehlerliste))
						divaAbrufHelper.GetDivaDaten(helper.Certificate, bescheide, fehlerliste);
				}

				Static.Trace.TraceInformation("Divaabruf - Ende");
			}
			finally
			{
				this.Enabled = true;
			}
		}

		/// <summary>
		/// Handles the CustomColumnDisplayText event of the gridView1 control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="CustomColumnDisplayTextEventArgs"/> instance containing the event data.</param>
		/// determines certificate owner and hides empty dates
		private void gridView1_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
		{
			// Rows without a list index, such as group rows, and null or empty values keep their
			// default text.
			if ((e.ListSourceRowIndex >= 0) && (e.Value != null) && (!string.IsNullOrEmpty(e.Value.ToString())))
			{
				if (e.Column.FieldName == "CertGuid")
				{
					// Each distinct CertGuid is looked up once and cached for the control's
					// lifetime. A missing certificate is cached as an empty string, so it is not
					// queried again on every repaint.
					if (!_certLookup.ContainsKey(e.Value.ToString()))
					{
						using (VdbVvwHelper helper = new VdbVvwHelper())
						{
							// vdb: check certificate by VVW FVCertGuid
							helper.SelectCert(e.Value.ToString());

							string inhaber = string.Empty;
							if (helper.Certificate != null)
							{
								inhaber = helper.Certificate.Owner;
							}   // if

							_certLookup.Add(e.Value.ToString(), inhaber);
						}   // using
					}   // if

					if (_certLookup.Count > 0)
					{
						// The key was added just above if it was missing, so this lookup cannot
						// miss.
						e.DisplayText = _certLookup[e.Value.ToString()];
					}   // if
				}   // if
				else if (e.Column.FieldName == "LetzterBelegabruf" || e.Column.FieldName == "Antragsdatum")
				{
					// DateTime.MinValue stands for "no date" and is shown blank. The cast assumes
					// these columns hold DateTime values.
					if ((e.Value == null) || ((DateTime)e.Value == DateTime.MinValue))
					{
						e.DisplayText = string.Empty;
					}   // if
				}   // else if
			}  // if
		}

		/// <summary>
		/// Handles the CustomUnboundColumnData event of the gridView1 control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="CustomColumnDataEventArgs"/> instance containing the event data.</param>
		/// determines name or company name
		private void gridView1_CustomUnboundColumnData(object sender, CustomColumnDataEventArgs e)
		{
			if ((e.ListSourceRowIndex >= 0) && (e.Column.FieldName == "DisplayName"))
			{
				IVdbVvwRecht antrag = e.Row as IVdbVvwRecht;
				if (antrag != null)
				{
					// Persons, and companies without a company name, are shown as "Name, Vorname".
					// For example, Name "A" and Vorname "B" give "A, B". Everyone else is shown by
					// company name.
					if (antrag.AuthorisationPersonType == RConnect.Definitions.Enums.MandantenType.Person ||
						antrag.AuthorisationCompanyName == null || antrag.AuthorisationCompanyName == "")
					{
						e.Value = antrag.Name + ", " + antrag.Vorname;
					}
					else
					{
						e.Value = antrag.AuthorisationCompanyName;
					}
				}
			}
		}

		/// <summary>
		/// Handles the ShowingEditor event of the barEditItem1 control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="DevExpress.XtraBars.ItemCancelEventArgs"/> instance containing the event data.</param>
		/// sets parameters for GJ setter
		private void barEditItem1_ShowingEditor(object sender, DevExpress.XtraBars.ItemCancelEventArgs e)
		{
			// The mask limits input to four digits, and the range runs from 2012 to the year
			// before the current one. If the current year is Y, the highest allowed value is Y -
			// 1. These are set each time the editor opens, so the upper bound follows the clock.
			repositoryItemSpinEdit1.Mask.EditMask = @"\d\d\d\d"; // four digits
			repositoryItemSpinEdit1.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;

			repositoryItemSpinEdit1.MinValue = new decimal(2012);
			repositoryItemSpinEdit1.MaxValue = new decimal(DateTime.Now.Year - 1);  // allowed: current GJ - 1
		}

		// COEB-857-3
		/// <summary>
		/// Handles the CellValueChanged event of the gridView1 control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="CellValueChangedEventArgs"/> instance containing the event data.</param>
		/// saves the changed item and shows resulting messages
		private void gridView1_CellValueChanged(object sender, CellValueChangedEventArgs e)
		{
			var view = sender as GridView;

			// Only edits to these three fields are saved here. Edits to other columns are not
			// saved by this handler.
			if (e.Column.FieldName == "Status" || e.Column.FieldName == "Aenderungstyp" || e.Column.FieldName == "AuthorisationOverviewPrefilled_tax_return_status")
			{
				// The changed cell belongs to the focused row, so that row is the one saved.
				var recht = view.GetFocusedRow() as IVdbVvwRecht;

				if (recht != null)
				{
					if (e.Column.FieldName == "Status")
					{
						// Switching to Offen stamps Antragsdatum with the current time. Other
						// statuses leave the date unchanged.
						if (recht.Status == AntragsStatus.Offen)
						{
							recht.Antragsdatum = DateTime.Now;
						}
					}

					// Messages are read after the save so that any problems it reported are shown
					// right away.
					_viewModel.SaveRecht(recht);

					var messages = _viewModel.GetMessages();
					if (messages != null && messages.Count() > 0)
					{
						using (var fehlerListe = new FehlerDialog("VVW Änderungen speichern", messages))
						{
							fehlerListe.ShowDialog(this);
						}
					}
				}
			}
		}
	}
}
