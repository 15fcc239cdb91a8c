/*
 * Fetches the announcement address list of one organisation from the VDB in two ways, both
 * building the request URI from the action name and the organisation ID.
 * GetBekanntgabeadressenAccessAsync hands back the raw response whatever its status, so the caller
 * must check it. GetBekanntgabeadressenAsync checks the status itself, passes failures to
 * VdbVvwAPIHelper.ErrorHandling_VDB and turns a successful JSON body into a list of
 * AnnouncementAddress.
 */
using Common.Business.Global.Elster.VdbVvw.Models;
using Newtonsoft.Json;
using RConnect.Definitions;
using Serilog;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using static Common.Business.Global.Elster.VdbVvw.Static;

namespace Common.Business.Global.Elster.VdbVvw.API
{
  /// <summary>
  /// Static class for retrieving Bekanntabgeadressen.
  /// </summary>
  public static class BekanntgabeadressenGet
  {
    /// <summary>
    /// Retrieve the Bekanntgabeadressen
    /// </summary>
    /// <param name="apiClient"></param>
    /// <param name="organisationsID"></param>
    /// <returns></returns>
    public static async Task<HttpResponseMessage> GetBekanntgabeadressenAccessAsync(HttpClient apiClient, string organisationsID)
    {
      Log.Information("GetBekanntgabeadressenAccessAsync - Start");
      Trace.TraceInformation("Start {0}", MethodBase.GetCurrentMethod().ToString());

      string uri = VdbVvwAPIHelper.VDBGetUriForAction("GetBekanntgabeadressenListe", organisationsID);
      // Non-success responses are returned unchanged; only their status code is logged.
      HttpResponseMessage apiResult = await apiClient.GetAsync(uri);

      Log.Information("GetBekanntgabeadressenAccessAsync - apiResult.StatusCode: " + apiResult.StatusCode.ToString());
      Log.Information("GetBekanntgabeadressenAccessAsync - Ende");

      return apiResult;
    }

    /// <summary>
    /// Retrieve the Bekanntgabeadressen
    /// </summary>
    /// <param name="apiClient"></param>
    /// <param name="organisationsID"></param>
    /// <returns></returns>
    public static async Task<List<AnnouncementAddress>> GetBekanntgabeadressenAsync(HttpClient apiClient, string organisationsID)
    {
      Log.Information("GetBekanntgabeadressenAsync - Start");
      Trace.TraceInformation("Start {0}", MethodBase.GetCurrentMethod().ToString());

      string uri = VdbVvwAPIHelper.VDBGetUriForAction("GetBekanntgabeadressenListe", organisationsID);
      HttpResponseMessage apiResult = await apiClient.GetAsync(uri);

      Log.Information("GetBekanntgabeadressenAsync - apiResult.StatusCode: " + apiResult.StatusCode.ToString());

      // Stays null when the status is not successful (unless ErrorHandling_VDB leaves the method)
      // or when the body deserialises to nothing.
      List<AnnouncementAddress> adressen = null;

      if (apiResult.IsSuccessStatusCode == false)
      {
        //************************* VDB ERROR HANDLING **************************
        Log.Information("GetBekanntgabeadressenAsync - apiResult.IsSuccessStatusCode false >> ErrorHandling_VDB");
        VdbVvwAPIHelper.ErrorHandling_VDB(apiResult);
      }
      else
      {
        // The body is read synchronously through .Result; an empty body makes DeserializeObject
        // return null, which the ?. below turns into a null list.
        AnnouncementAddresses antwort = JsonConvert.DeserializeObject<AnnouncementAddresses>(apiResult.Content.ReadAsStringAsync().Result);
        adressen = antwort?.Addresses;
        // Reads the body a second time to log the raw JSON.
        Log.Information("GetBekanntgabeadressenAsync >> " + apiResult.Content.ReadAsStringAsync().Result);
      }

      Log.Information("GetBekanntgabeadressenAsync - Ende");

      return adressen;
    }
  }
}
