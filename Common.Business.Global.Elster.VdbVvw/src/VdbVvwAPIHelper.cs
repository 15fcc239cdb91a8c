/*
 * Carries out actions against the power-of-attorney database over HTTP. Each VDBLogInAsync call
 * creates its own HttpClient, logs in to obtain a bearer token, takes the first organisation of
 * the user and then dispatches the requested action. The actions read or write the passed rights
 * and persist each changed right with Store. VDBGetUriForAction builds full URLs from the
 * configured base address and the route table. FehlermeldungAusAntwort turns error responses into
 * text, which ErrorHandling_VDB logs and shows. The Serilog logger is process-wide and is
 * configured by the first instance that is constructed.
 */
using Common.Business.Global.Elster.VdbVvw.API;
using Common.Business.Global.Elster.VdbVvw.Models;
using Settings = Common.Business.Global.Elster.VdbVvw.Properties.Settings;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RConnect.Definitions;
using Serilog;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using static Common.Business.Global.Elster.VdbVvw.Static;

namespace Common.Business.Global.Elster.VdbVvw
{
  /// <summary>
  /// Anmeldung an der Vollmachtsdatenbank (VDB) und Ausführung der VDB-Aktionen des Vollmachtsverwalters.
  /// Die Adresse der VDB und die Anmeldedaten stehen in den Einstellungen (Properties/Settings).
  /// </summary>
  public class VdbVvwAPIHelper : IVdbVvwAPIHelper
  {
    #region -- Felder

    /// <summary>
    /// Ergebnis der Aktion "" (Bekanntgabeadressen der Organisation); der Aufrufer liest es nach VDBLogInAsync.
    /// </summary>
    public static List<AnnouncementAddress> result_getListeBekanntgabeadressen;

    /// <summary>
    /// Log der VDB-Kommunikation, das der Vollmachtsverwalter auf Wunsch kopiert.
    /// </summary>
    public static readonly string LogDatei = Path.Combine(Path.GetTempPath(), "logVDBDatev.txt");

    /// <summary>
    /// Lock object for the one-time logger setup; _logEingerichtet records that the setup is done,
    /// so later instances leave Log.Logger unchanged.
    /// </summary>
    private static readonly object LogSperre = new object();
    private static bool _logEingerichtet;

    /// <summary>
    /// Routen der VDB je Aktion; {0} ist die Organisation, {1} die Vollmacht.
    /// </summary>
    private static readonly Dictionary<string, string> RoutenJeAktion = new Dictionary<string, string>
    {
      { "Login", "auth/login" },
      { "GetOrganisationen", "organizations" },
      { "GetBekanntgabeadressenListe", "organizations/{0}/announcement-addresses" },
      { "PostBerechtigungEinzeln", "organizations/{0}/tax-powers-of-attorney" },
      { "PutBerechtigungEinzeln", "organizations/{0}/tax-powers-of-attorney/{1}" },
      { "GetBerechtigungListe", "organizations/{0}/tax-powers-of-attorney/search" },
      { "GetBerechtigungListeEinzeln", "organizations/{0}/tax-powers-of-attorney/{1}" },
      { "DeleteBerechtigungEinzeln", "organizations/{0}/tax-powers-of-attorney/{1}" },
      { "PostBerechtigungPDF", "organizations/{0}/tax-powers-of-attorney/{1}/pdf" },
    };

    #endregion

    #region -- Konstruktor

    /// <summary>
    /// Richtet beim ersten Aufruf das Log (%TEMP%/logVDBDatev.txt) ein.
    /// </summary>
    public VdbVvwAPIHelper()
    {
      // The lock makes checking and setting the flag one step, so two instances constructed at the
      // same time do not both replace the global logger.
      lock (LogSperre)
      {
        if (!_logEingerichtet)
        {
          Log.Logger = new LoggerConfiguration()
            .MinimumLevel.Information()
            .WriteTo.File(LogDatei, shared: true)
            .CreateLogger();
          _logEingerichtet = true;
        }
      }
    }

    #endregion

    #region -- Öffentliche Methoden

    /// <summary>
    /// Meldet sich an der VDB an und führt die Aktion für die Liste aus.
    /// TimeoutException: die VDB antwortet nicht rechtzeitig; InvalidOperationException: keine Verbindung
    /// ("Error connecting to ...") oder die Anmeldung wurde abgelehnt.
    /// </summary>
    public async Task<IEnumerable<IVdbVvwRecht>> VDBLogInAsync(IEnumerable<IVdbVvwRecht> listVdbVvwRecht, string aktion)
    {
      Trace.TraceInformation("Start {0}", MethodBase.GetCurrentMethod().ToString());
      Log.Information("VDBLogInAsync - Start >> Aktion '" + aktion + "'");

      // Null entries are dropped and a null list becomes empty, so the actions can iterate without
      // null checks. The list returned is this copy, or the result of the delete call for that
      // action.
      List<IVdbVvwRecht> liste = listVdbVvwRecht?.Where(r => r != null).ToList() ?? new List<IVdbVvwRecht>();

      using (HttpClient apiClient = new HttpClient())
      {
        // The timeout is at least one second, so a setting of 0 or a negative value becomes 1 s
        // instead of being passed to HttpClient.Timeout.
        apiClient.Timeout = TimeSpan.FromSeconds(Math.Max(1, Settings.Default.VdbTimeoutSekunden));
        apiClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

        // Login has to come first, because it sets the Authorization header on this client, and
        // every later request, including the organisation lookup, depends on it.
        await AnmeldenAsync(apiClient);
        string organisationsId = await GetOrganisationsIdAsync(apiClient);

        // A null action is treated like "", which means the announcement-address lookup.
        switch (aktion ?? string.Empty)
        {
          case "":
            // This result goes into the static field and not into the returned list, which stays
            // the filtered copy of the input.
            result_getListeBekanntgabeadressen = await BekanntgabeadressenGet.GetBekanntgabeadressenAsync(apiClient, organisationsId);
            break;
          case "PostBerechtigungEinzeln":
            await PostBerechtigungenAsync(apiClient, organisationsId, liste);
            break;
          case "GetBerechtigungListe":
            await GetBerechtigungListeAsync(apiClient, organisationsId, liste);
            break;
          case "GetBerechtigungListeEinzeln":
            await GetBerechtigungenEinzelnAsync(apiClient, liste);
            break;
          case "DeleteBerechtigungEinzeln":
            // Delete is the only action that replaces the returned list; it uses whatever the
            // delete call yields.
            liste = (await BerechtigungenDelete.DeleteBerechtigungEinzelnAsync(aktion, apiClient, liste)).ToList();
            break;
          case "PostBerechtigungPDF":
            await PostBerechtigungPdfAsync(apiClient, liste);
            break;
          default:
            // An unknown action is detected only after login and the organisation lookup, so those
            // two requests have already been sent.
            throw new ArgumentException("Unbekannte VDB-Aktion: " + aktion, nameof(aktion));
        }
      }

      Log.Information("VDBLogInAsync - Ende >> Aktion '" + aktion + "'");
      return liste;
    }

    /// <summary>
    /// Liefert die vollständige Adresse der VDB für die Aktion; ids füllen die Platzhalter der Route
    /// (Organisation, Vollmacht).
    /// </summary>
    public static string VDBGetUriForAction(string action, params string[] ids)
    {
      string route;
      // The null check comes first because TryGetValue with a null key would throw an
      // ArgumentNullException instead of this ArgumentException.
      if (action == null || !RoutenJeAktion.TryGetValue(action, out route))
      {
        throw new ArgumentException("Unbekannte VDB-Aktion: " + action, nameof(action));
      }

      string basis = Settings.Default.VdbBaseAddress ?? string.Empty;
      // The slash is added so the route joins as a path segment. For example, a base ending in
      // "api" gives "api/auth/login" for Login.
      if (!basis.EndsWith("/"))
      {
        basis += "/";
      }

      // Ids are escaped as data strings, and a null id becomes an empty segment. For example,
      // ("PutBerechtigungEinzeln", "7", "42") gives base +
      // "organizations/7/tax-powers-of-attorney/42". Fewer ids than placeholders makes
      // string.Format throw, and extra ids are ignored.
      object[] teile = (ids ?? new string[0]).Select(id => (object)Uri.EscapeDataString(id ?? string.Empty)).ToArray();
      return basis + string.Format(route, teile);
    }

    /// <summary>
    /// Meldet einen Fehler der VDB (problem+json) im Log und dem Anwender.
    /// </summary>
    public static void ErrorHandling_VDB(HttpResponseMessage apiResult)
    {
      string meldung = FehlermeldungAusAntwort(apiResult);

      Log.Information("ErrorHandling_VDB >> " + meldung.Replace("\n", " "));
      Trace.TraceInformation("VDB-Fehler: {0}", meldung);

      // Mono's MessageBox leaves a WinForms SynchronizationContext on a thread without message loop: restore the caller's.
      SynchronizationContext kontext = SynchronizationContext.Current;
      // The dialog is modal and blocks the calling thread until the user confirms it, so the
      // action loops pause at every error.
      MessageBox.Show(meldung, "Meldung durch VDB", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
      SynchronizationContext.SetSynchronizationContext(kontext);
    }

    /// <summary>
    /// Text zu einer Fehlerantwort der VDB: Status, Titel, Beschreibung und die einzelnen Fehler.
    /// </summary>
    internal static string FehlermeldungAusAntwort(HttpResponseMessage apiResult)
    {
      // Result waits synchronously for the body; missing content gives an empty string.
      string inhalt = apiResult.Content?.ReadAsStringAsync().Result ?? string.Empty;
      ProblemDetail problem = null;
      try
      {
        // Non-JSON text such as HTML raises a JsonException and leaves problem null. Any JSON that
        // can be read still yields a ProblemDetail, even when its members are empty, and then the
        // raw body is not shown.
        problem = JsonConvert.DeserializeObject<ProblemDetail>(inhalt);
      }
      catch (JsonException)
      {
        // kein problem+json: der Text wird unverändert gezeigt
      }

      var sb = new StringBuilder();
      // A missing title falls back to the reason phrase. For example, 404 with title "Not Found"
      // starts with "Fehler 404 - Not Found".
      sb.AppendFormat("Fehler {0} - {1}", (int)apiResult.StatusCode, problem?.Title ?? apiResult.ReasonPhrase);
      if (problem == null)
      {
        if (!string.IsNullOrWhiteSpace(inhalt))
          sb.Append("\n\n").Append(inhalt.TruncateLongString(500));
        return sb.ToString();
      }

      if (!string.IsNullOrEmpty(problem.Detail))
        sb.Append("\n\n").Append(problem.Detail);
      foreach (ErrorDetail fehler in problem.Errors ?? new List<ErrorDetail>())
      {
        sb.Append("\n- ").Append(fehler.Detail);
        // The location of each error is the first of Pointer, Parameter and Header that is not
        // null. For example, Detail "must not be empty" with Pointer "/name" adds "- must not be
        // empty (/name)".
        string stelle = fehler.Pointer ?? fehler.Parameter ?? fehler.Header;
        if (!string.IsNullOrEmpty(stelle))
          sb.Append(" (").Append(stelle).Append(")");
      }
      return sb.ToString();
    }

    public void Dispose()
    {
      // Der HttpClient lebt nur für einen Aufruf von VDBLogInAsync; hier ist nichts freizugeben.
    }

    #endregion

    #region -- Anmeldung

    private static async Task AnmeldenAsync(HttpClient apiClient)
    {
      string uri = VDBGetUriForAction("Login");
      Log.Information("AnmeldenAsync - Anmeldung an " + uri + " als '" + Settings.Default.VdbBenutzer + "'");

      // The credentials from the settings are sent as a JSON object with username and password
      // properties.
      string anmeldung = JsonConvert.SerializeObject(new { username = Settings.Default.VdbBenutzer, password = Settings.Default.VdbPasswort });
      HttpResponseMessage apiResult;
      try
      {
        apiResult = await apiClient.PostAsync(uri, new StringContent(anmeldung, Encoding.UTF8, "application/json"));
      }
      catch (HttpRequestException ex)
      {
        Log.Information("AnmeldenAsync - keine Verbindung >> " + ex.GetBaseException().Message);
        throw new InvalidOperationException("Error connecting to " + uri + ": " + ex.GetBaseException().Message, ex);
      }
      catch (TaskCanceledException ex)
      {
        Log.Information("AnmeldenAsync - Zeitüberschreitung");
        throw new TimeoutException("Die VDB hat nicht innerhalb von " + apiClient.Timeout.TotalSeconds + " s geantwortet (" + uri + ").", ex);
      }

      if (!apiResult.IsSuccessStatusCode)
      {
        string meldung = FehlermeldungAusAntwort(apiResult);
        Log.Information("AnmeldenAsync - abgelehnt >> " + meldung.Replace("\n", " "));
        // Replacing the blank line with ": " joins the status line and detail into one sentence;
        // the lines for each single error keep their line breaks.
        throw new InvalidOperationException("Anmeldung an der VDB abgelehnt: " + meldung.Replace("\n\n", ": "));
      }

      JObject token = JObject.Parse(await apiResult.Content.ReadAsStringAsync());
      // The token is read from the accessToken property of the response and is sent as a bearer
      // token with every later request of this client.
      apiClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", (string)token["accessToken"]);
      Log.Information("AnmeldenAsync - angemeldet");
    }

    /// <summary>
    /// Die Organisation (Kanzlei) des angemeldeten Benutzers; bei mehreren die erste.
    /// </summary>
    private static async Task<string> GetOrganisationsIdAsync(HttpClient apiClient)
    {
      HttpResponseMessage apiResult = await apiClient.GetAsync(VDBGetUriForAction("GetOrganisationen"));
      if (!apiResult.IsSuccessStatusCode)
      {
        // The error is shown first and then turned into an exception, which ends VDBLogInAsync
        // before any action runs.
        ErrorHandling_VDB(apiResult);
        throw new InvalidOperationException("Die VDB nennt keine Organisation für den Benutzer.");
      }

      OrganizationList organisationen = JsonConvert.DeserializeObject<OrganizationList>(await apiResult.Content.ReadAsStringAsync());
      // Only the first organisation is used; an empty list or a body that cannot be read ends the
      // call with an exception.
      Organization organisation = organisationen?.Organizations?.FirstOrDefault();
      if (organisation == null)
      {
        throw new InvalidOperationException("Die VDB nennt keine Organisation für den Benutzer.");
      }

      Log.Information("GetOrganisationsIdAsync >> " + organisation.Id + " " + organisation.Name);
      return organisation.Id.ToString();
    }

    #endregion

    #region -- Aktionen

    /// <summary>
    /// Überträgt die Vollmachten: neue (ohne AuthorisationId) per POST, vorhandene per PUT.
    /// </summary>
    private static async Task PostBerechtigungenAsync(HttpClient apiClient, string organisationsId, IList<IVdbVvwRecht> liste)
    {
      foreach (IVdbVvwRecht recht in liste)
      {
        HttpResponseMessage apiResult;
        // AuthorisationId 0 marks a right that is not yet in the database, and it is posted to the
        // organisation found at login. A PUT goes to the OrganisationId stored on the right
        // instead.
        if (recht.AuthorisationId == 0)
        {
          string body = JsonConvert.SerializeObject(VdbVvwMapping.NeueVollmacht(recht));
          Log.Information("PostBerechtigungEinzeln >> Mandant " + recht.MandantNr + ": " + body);
          apiResult = await apiClient.PostAsync(VDBGetUriForAction("PostBerechtigungEinzeln", organisationsId),
                                                new StringContent(body, Encoding.UTF8, "application/json"));
        }
        else
        {
          string body = JsonConvert.SerializeObject(VdbVvwMapping.GeaenderteVollmacht(recht));
          Log.Information("PutBerechtigungEinzeln >> AuthorisationId " + recht.AuthorisationId + ": " + body);
          apiResult = await apiClient.PutAsync(VDBGetUriForAction("PutBerechtigungEinzeln", recht.OrganisationId.ToString(), recht.AuthorisationId.ToString()),
                                               new StringContent(body, Encoding.UTF8, "application/json"));
        }

        if (apiResult.IsSuccessStatusCode)
        {
          TaxPowerOfAttorney vollmacht = JsonConvert.DeserializeObject<TaxPowerOfAttorney>(await apiResult.Content.ReadAsStringAsync());
          // On success, the server's state is copied into the right, including the id assigned by
          // a POST, together with the configured user name, and the right is stored.
          VdbVvwMapping.Uebernehmen(vollmacht, recht, Settings.Default.VdbBenutzer);
          recht.Store();
          Log.Information("PostBerechtigungEinzeln - übertragen >> AuthorisationId " + recht.AuthorisationId + "/ Mandant " + recht.Name);
        }
        else
        {
          // The failure status is stored before the dialog opens. After confirmation the loop
          // continues with the next right.
          recht.TransferStatus = AuthorisationTransferStatus.Fehler;
          recht.Store();
          ErrorHandling_VDB(apiResult);
        }
      }
    }

    /// <summary>
    /// Holt alle Vollmachten der Organisation (seitenweise) und gleicht die übergebenen Rechte über die AuthorisationId ab.
    /// </summary>
    private static async Task GetBerechtigungListeAsync(HttpClient apiClient, string organisationsId, IList<IVdbVvwRecht> liste)
    {
      var alle = new List<TaxPowerOfAttorney>();
      // Pages are zero-based with 10 entries each. The loop runs at least once, and it stops after
      // the first page when TotalPages is 0 or the body is empty. For example, TotalPages 3
      // fetches pages 0, 1 and 2.
      int seite = 0;
      int seiten;
      do
      {
        var suche = new SearchTaxPowersOfAttorneyRequest { Size = 10, Page = seite };
        HttpResponseMessage apiResult = await apiClient.PostAsync(VDBGetUriForAction("GetBerechtigungListe", organisationsId),
                                                                  new StringContent(JsonConvert.SerializeObject(suche), Encoding.UTF8, "application/json"));
        if (!apiResult.IsSuccessStatusCode)
        {
          ErrorHandling_VDB(apiResult);
          // An error on any page ends the method without updating any right, including rights
          // whose entries were already fetched.
          return;
        }

        TaxPowerOfAttorneyList antwort = JsonConvert.DeserializeObject<TaxPowerOfAttorneyList>(await apiResult.Content.ReadAsStringAsync());
        alle.AddRange(antwort?.TaxPowersOfAttorney ?? new List<TaxPowerOfAttorney>());
        seiten = antwort?.TotalPages ?? 0;
        seite++;
      } while (seite < seiten);

      Log.Information("GetBerechtigungListe >> " + alle.Count + " Vollmacht/en in der VDB");

      // Rights without an id are skipped, and rights whose id the database does not return remain
      // unchanged.
      foreach (IVdbVvwRecht recht in liste.Where(r => r.AuthorisationId != 0))
      {
        TaxPowerOfAttorney vollmacht = alle.FirstOrDefault(v => v.Id == recht.AuthorisationId);
        if (vollmacht != null)
        {
          VdbVvwMapping.Uebernehmen(vollmacht, recht, Settings.Default.VdbBenutzer);
          recht.Store();
        }
      }
    }

    /// <summary>
    /// Holt jede übergebene Vollmacht einzeln und übernimmt ihren Stand.
    /// </summary>
    private static async Task GetBerechtigungenEinzelnAsync(HttpClient apiClient, IList<IVdbVvwRecht> liste)
    {
      foreach (IVdbVvwRecht recht in liste.Where(r => r.AuthorisationId != 0))
      {
        // Each request uses the OrganisationId stored on the right, not the organisation from
        // login.
        HttpResponseMessage apiResult = await apiClient.GetAsync(VDBGetUriForAction("GetBerechtigungListeEinzeln", recht.OrganisationId.ToString(), recht.AuthorisationId.ToString()));
        if (apiResult.IsSuccessStatusCode)
        {
          TaxPowerOfAttorney vollmacht = JsonConvert.DeserializeObject<TaxPowerOfAttorney>(await apiResult.Content.ReadAsStringAsync());
          VdbVvwMapping.Uebernehmen(vollmacht, recht, Settings.Default.VdbBenutzer);
          recht.Store();
        }
        else
        {
          ErrorHandling_VDB(apiResult);
        }
      }
    }

    /// <summary>
    /// Lässt die VDB das Vollmachtsformular als PDF erzeugen und legt es im Temp-Verzeichnis ab;
    /// der Pfad steht danach in AuthorisationGeneratedDocumentLocation.
    /// </summary>
    private static async Task PostBerechtigungPdfAsync(HttpClient apiClient, IList<IVdbVvwRecht> liste)
    {
      foreach (IVdbVvwRecht recht in liste.Where(r => r.AuthorisationId != 0))
      {
        // The request is posted with an empty body, and the response body is taken as the PDF
        // bytes.
        HttpResponseMessage apiResult = await apiClient.PostAsync(VDBGetUriForAction("PostBerechtigungPDF", recht.OrganisationId.ToString(), recht.AuthorisationId.ToString()), new StringContent(string.Empty));
        if (apiResult.IsSuccessStatusCode)
        {
          // The file name combines the client number and the id, for example client 1001 and id 42
          // give Vollmacht_1001_42.pdf. WriteAllBytes replaces an existing file of that name.
          string datei = Path.Combine(Path.GetTempPath(), string.Format("Vollmacht_{0}_{1}.pdf", recht.MandantNr, recht.AuthorisationId));
          File.WriteAllBytes(datei, await apiResult.Content.ReadAsByteArrayAsync());
          recht.AuthorisationGeneratedDocumentLocation = datei;
          recht.Store();
          Log.Information("PostBerechtigungPDF >> " + datei);
        }
        else
        {
          ErrorHandling_VDB(apiResult);
        }
      }
    }

    #endregion
  }
}
