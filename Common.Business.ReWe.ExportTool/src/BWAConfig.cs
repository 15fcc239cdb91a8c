/*
 * Holds the settings for one BWA export: the BwaInfoParameter passed to the fiscal year's
 * LoadInfo, the AuswertungsartKey, the Mandant, fiscal-year start, period and Auswertungskreis,
 * and two headings written into the CSV.
 */
#region Using Directives
using System;

using RConnect.Definitions;
using RConnect.Definitions.Fibu;
#endregion

namespace Common.Business.ReWe.ExportTool
{
    public class BWAConfig
    {
        public BwaInfoParameter Parameter { get; set; }
        public string AuswertungsartKey { get; set; }
        public uint MandantNummer { get; set; }
        public bool KanzleiMandant { get; set; }
        public DateTime WJBegin { get; set; }
        public int PeriodeNr { get; set; }
        public int AuswertungskreisNummer { get; set; }
        public string Ueberschrift1 { get; set; }
        public string Ueberschrift2 { get; set; }

        public BWAConfig()
        {
            // Parameter is never null after construction, because the export reads and writes its
            // fields directly.
            Parameter = new BwaInfoParameter();
        }
        /// <summary>
        /// Copies only MandantNummer, KanzleiMandant, WJBegin, PeriodeNr and
        /// AuswertungskreisNummer. Parameter is a fresh instance, and the key and headings stay
        /// null.
        /// </summary>
        public BWAConfig(BWAConfig other) : this()
        {
            this.MandantNummer = other.MandantNummer;
            this.KanzleiMandant = other.KanzleiMandant;
            this.WJBegin = other.WJBegin;
            this.PeriodeNr = other.PeriodeNr;
            this.AuswertungskreisNummer = other.AuswertungskreisNummer;
        }
    }
}
