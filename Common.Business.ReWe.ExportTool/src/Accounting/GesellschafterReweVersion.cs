/*
 * Holds one dated state of a Gesellschafter, with its Vollhafter flag, Kontoendnummer and
 * Unterkontoendnummer, built from a Gesellschafter and a start date.
 */
using RConnect.Definitions;
using System;

namespace Common.Business.ReWe.ExportTool.Accounting
{
    internal class GesellschafterReweVersion
    {
        public DateTime GueltigAb { get; set; }
        public bool IsVollhafter { get; set; }
        public int Kontoendnummer { get; set; }
        public int Unterkontoendnummer { get; set; }

        public bool IsSameVersion(GesellschafterReweVersion other)
        {
            // GueltigAb is left out, so versions with the same three values match whatever their
            // dates; a null other throws.
            return this.IsVollhafter == other.IsVollhafter && this.Kontoendnummer == other.Kontoendnummer && this.Unterkontoendnummer == other.Unterkontoendnummer;
        }

        public GesellschafterReweVersion(Gesellschafter gesellschafter, DateTime gueltigAb)
        {
            this.IsVollhafter = gesellschafter.Vollhafter;
            this.Unterkontoendnummer = (int)gesellschafter.Unterkonto;
            // Kontoendnummer starts at 0 instead of being read from gesellschafter.
            this.Kontoendnummer = 0;
            this.GueltigAb = gueltigAb;
            // magic number: 2015 will never calculate the correct past vollhafter/gesellschafter situation
            // WorkAround: 2015 nach von (unendl.) verschoben
            if (GueltigAb.Year == 2015)
            {
                // Any date in 2015, not only its first day, is moved here.
                GueltigAb = DateTime.MinValue;
            }
        }
    }
}
