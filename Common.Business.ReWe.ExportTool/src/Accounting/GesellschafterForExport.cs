/*
 * Collects one Gesellschafter's name and company fields and its list of GesellschafterReweVersion
 * entries; the constructor sets every string to empty and creates the list, so
 * AddVersionIfDifferent can scan it right away.
 */
using System.Collections.Generic;

namespace Common.Business.ReWe.ExportTool.Accounting
{
    internal class GesellschafterForExport
    {
        public string Vorname { get; set; }
        public string Nachname { get; set; }
        public string Firmenname1 { get; set; }
        public string Firmenname2 { get; set; }
        public string Firmenname3 { get; set; }

        public string MandantenTyp { get; set; }

        public List<GesellschafterReweVersion> GesellschafterReweVersions { get; set; }

        /// <summary>
        /// Linear scan that stops at the first match. Because IsSameVersion ignores GueltigAb, a
        /// version that differs only in its date is dropped, and the entry added first keeps its
        /// GueltigAb.
        /// </summary>
        public void AddVersionIfDifferent(GesellschafterReweVersion other)
        {
            bool isSame = false;
            foreach (GesellschafterReweVersion version in GesellschafterReweVersions)
            {
                isSame = version.IsSameVersion(other);
                if (isSame)
                {
                    break;
                }
            }

            if (!isSame)
            {
                GesellschafterReweVersions.Add(other);
            }
        }

        public GesellschafterForExport()
        {
            this.GesellschafterReweVersions = new List<GesellschafterReweVersion>();
            this.Vorname = string.Empty;
            this.Nachname = string.Empty;
            this.Firmenname1 = string.Empty;
            this.Firmenname2 = string.Empty;
            this.Firmenname3 = string.Empty;
            this.MandantenTyp = string.Empty;
        }
    }
}
