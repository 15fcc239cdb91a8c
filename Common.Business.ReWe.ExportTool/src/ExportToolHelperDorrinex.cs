/*
 * Turns a JSON configuration file into one BWAConfig per listed evaluation for the Dorrinex
 * connection. ReadBwaInfoParams deserializes the file and looks up the evaluation circle named by
 * the base configuration in the client's accounting project. It then builds each result from the
 * base configuration plus the entry's key, headings and parameters. The constructor only stores
 * the client and base configuration, which every call reuses.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.IO;

using RConnect.Definitions;
using RConnect.Definitions.Fibu;

using Newtonsoft.Json;
#endregion

namespace Common.Business.ReWe.ExportTool
{
    /// <summary>
    /// Reads the BWA configuration file of the Dorrinex connection: a JSON list of evaluations,
    /// each with AuswertungsartKey, Ueberschrift1/2 and the BwaInfoParameter (Rahmen, Dichte,
    /// Schema, Vermerk, ...). Client, fiscal year, period and evaluation circle come from the
    /// base configuration of the call.
    /// </summary>
    public class ExportToolHelperDorrinex : IExportToolHelper
    {
        #region PrivateMembers
        private IMandant _mandant;
        private BWAConfig _baseConfig;
        #endregion

        public ExportToolHelperDorrinex(IMandant mandant, BWAConfig baseConfig)
        {
            _mandant = mandant;
            _baseConfig = baseConfig;
        }

        public List<BWAConfig> ReadBwaInfoParams(string configFile)
        {
            Static.Trace.TraceInformation("ExportToolHelperDorrinex: BWA-Konfiguration {0} lesen.", configFile);
            // A file that deserializes to null yields an empty list, but the circle lookup below
            // still runs and can still throw.
            List<BWAConfig> eintraege = JsonConvert.DeserializeObject<List<BWAConfig>>(File.ReadAllText(configFile)) ?? new List<BWAConfig>();

            Auswertungskreis auswertungskreis = null;
            // The project is disposed right after the lookup; if it is not an IFibuProject, fibu
            // is null and the circle stays null.
            using (var fibu = _mandant.GetProject(ProjektSachgebiet.Buchfuehrung, 0) as IFibuProject)
            {
                if (fibu != null)
                {
                    auswertungskreis = fibu.GetAuswertungskreis(_baseConfig.AuswertungskreisNummer);
                }
            }
            if (auswertungskreis == null)
            {
                throw new InvalidOperationException(string.Format("Auswertungskreis {0} ist beim Mandanten {1} nicht vorhanden.", _baseConfig.AuswertungskreisNummer, _baseConfig.MandantNummer));
            }

            List<BWAConfig> configs = new List<BWAConfig>();
            foreach (BWAConfig eintrag in eintraege)
            {
                // Each entry starts from the base configuration, so client, year and period never
                // come from the file; only the key, the headings and a non-null Parameter are
                // taken over.
                BWAConfig config = new BWAConfig(_baseConfig);
                config.AuswertungsartKey = eintrag.AuswertungsartKey;
                config.Ueberschrift1 = eintrag.Ueberschrift1;
                config.Ueberschrift2 = eintrag.Ueberschrift2;
                if (eintrag.Parameter != null)
                {
                    config.Parameter = eintrag.Parameter;
                }
                // Period and circle are written last, so any values for them inside the file's
                // Parameter are overwritten; every result gets the same circle object.
                config.Parameter.Periode = config.PeriodeNr;
                config.Parameter.Auswertungskreis = auswertungskreis;
                configs.Add(config);
            }
            return configs;
        }
    }
}
