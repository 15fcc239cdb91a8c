using Common.Business.Global.Elster.VdbVvw.Models;
using Newtonsoft.Json;
using RConnect.Definitions;
using Serilog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using static Common.Business.Global.Elster.VdbVvw.Static;

namespace Common.Business.Global.Elster.VdbVvw.API
{
  /// <summary>
  /// Static class for Berechtigungen - Delete.
  /// </summary>
  public static class BerechtigungenDelete
  {
    /// <summary>
    /// Loeschen einzelner Berechtigungen.
    /// Hilfsklasse für Context_Menu (Bulk) und Frm_bec_Select (Bulk)
    /// </summary>
    /// <param name="aktion"></param>
    /// <param name="apiClient"></param>
    /// <param name="vrliste"></param>
    /// <returns></returns>
    public static async Task<IList<IVdbVvwRecht>> DeleteBerechtigungEinzelnAsync(string aktion, HttpClient apiClient, IList<IVdbVvwRecht> vrliste)
    {
      Trace.TraceInformation("Start {0}", MethodBase.GetCurrentMethod().ToString());
      Log.Information("DeleteBerechtigungEinzelnAsync - Start");

      //--- Bereinigung der weitergegebenen vrliste
      //wg "A4 - abgelehnt mit Hinweis" u.ä. kann authorisationId = 0 sein (ist normal in order to respect the data protection)
      // Works on a copy so entries can be removed while the loop below walks the original list.
      IList<IVdbVvwRecht> bereinigteVrListe = vrliste.ToList();

      foreach (IVdbVvwRecht vr in vrliste)
      {
        // Entries whose authorisation id is 0 cannot be addressed on the server and are never
        // sent.
        if (vr.AuthorisationId == 0)
        {
          bereinigteVrListe.Remove(vr);
          Log.Information("DeleteBerechtigungEinzelnAsync - Bereinigung um >> AuthorisationId " + vr.AuthorisationId.ToString() + "/ Mandant " + vr.Name);
        }
      }

      //------------------------------------------------
      foreach (IVdbVvwRecht vollmacht in bereinigteVrListe)
      {
        string authorisationId = vollmacht.AuthorisationId.ToString();
        string organisationsId = vollmacht.OrganisationId.ToString();

        // The URI is built from the organisation id and the authorisation id, read before the
        // record is reset below.
        string vrUri = VdbVvwAPIHelper.VDBGetUriForAction(aktion, organisationsId, authorisationId);
        // Requests run one after another; a failure on one entry does not stop the rest.
        HttpResponseMessage vrApiResult = await apiClient.DeleteAsync(vrUri);

        if (vrApiResult.IsSuccessStatusCode)
        {
          Log.Information("DeleteBerechtigungEinzelnAsync - Löschen der >> AuthorisationId " + authorisationId + "/ Mandant " + vollmacht.Name);

          //---------- DB-Update      
          #region -- Temporäre Bereinigung des TableAdapters für den DELETE: Neutralisierung
              vollmacht.AuthorisationId = 0;
          // Ids and status are set to zero before storing, so after a successful delete the object
          // no longer holds its server keys.
          vollmacht.OrganisationId = 0;
          vollmacht.Status = AntragsStatus.NichtBeantragt;
          vollmacht.AuthorisationOverviewPrefilled_tax_return_status = TaxReturnStatus.NichtBeantragt;
          vollmacht.AuthorisationOverviewTransfer_status_message = "";
          #endregion -- Temporäre Bereinigung des TableAdapters für den DELETE: Neutralisierung

          // The change type marks the stored row as deleted; it must be set before Store.
          vollmacht.Aenderungstyp = 1;  // Aenderungstyp: 1=gelöscht

          vollmacht.Store();


        }
        else if (vrApiResult.StatusCode == HttpStatusCode.Conflict)
        {
          //------------ Behandlung StatusCode Conflict
          Log.Information("DeleteBerechtigungEinzelnAsync - Fehler 409 - StatusCode Conflict >> AuthorisationId " + authorisationId + "/ Mandant " + vollmacht.Name);

          // A conflict blocks on a modal dialog for each affected entry and leaves the local
          // record unchanged.
          // Mono's MessageBox leaves a WinForms SynchronizationContext on a thread without message loop: restore the caller's.
          SynchronizationContext kontext = SynchronizationContext.Current;
          MessageBox.Show("Fehler 409 - StatusCode Conflict\n\n" +
                                        "Die Vollmacht konnte nicht gelöscht werden,\n" +
                                          "da sie zwischenzeitlich geändert wurde,\n" +
                                          "nicht mehr vorhanden ist oder wg. ihres\n" +
                                          "Übermittlungsstatus nicht gelöscht werden darf (Konflikt).",
                                         "Meldung durch VDB - Vollmacht löschen",
                                         MessageBoxButtons.OK,
                                         MessageBoxIcon.Exclamation);
          SynchronizationContext.SetSynchronizationContext(kontext);
        }
        else
        {
          Log.Information("DeleteBerechtigungEinzelnAsync - apiResult.IsSuccessStatusCode false >> ErrorHandling_VDB");
          // Other failures go to the shared error handling, and the loop continues with the next
          // entry.
          VdbVvwAPIHelper.ErrorHandling_VDB(vrApiResult);
        }
      }

      Log.Information("DeleteBerechtigungEinzelnAsync - Ende");
      // Returns the filtered list containing both deleted and failed entries; callers cannot tell
      // them apart except by the reset ids.
      return (bereinigteVrListe);
    }
  }
}
