/*
 * Looks up a firm by its number and fills a TaxAdvisorFirm from it. The firm's Kurzbezeichnung is
 * the starting value for both names, and the master data, when present, adds the Firmenname,
 * address, email and phone.
 */
using RConnect.Definitions;
using eldetec.cpm.api.proto3;

namespace Common.Business.Global.CPM2.Messages
{
    /// <summary>
    /// Bildet eine Kanzlei aus RConnect auf die TaxAdvisorFirm ab.
    /// </summary>
    public static class FillCpmTaxAdvisorFirm
    {
        /// <summary>
        /// Null und kanzleiNrGefunden null, wenn die Kanzlei nicht existiert; sonst die Nummer der
        /// gefundenen Kanzlei und ihre Kurzbezeichnung.
        /// </summary>
        public static TaxAdvisorFirm GetTaxAdvisorFirm(IBOLibrary library, uint kanzleiNr, out uint? kanzleiNrGefunden, out string kurzbezeichnung)
        {
            // Both out values are reset first, so a failed lookup returns null with both of them
            // null.
            kanzleiNrGefunden = null;
            kurzbezeichnung = null;

            IMandant kanzlei = library.GetMandant(kanzleiNr, true);
            if (kanzlei == null)
            {
                return null;
            }
            // This reports the number of the record actually found, taken from its MandantNr.
            kanzleiNrGefunden = kanzlei.MandantNr;
            kurzbezeichnung = kanzlei.GetKurzbezeichnung();

            // Name starts as the Kurzbezeichnung and is replaced below only by a non-empty
            // Firmenname.
            TaxAdvisorFirm taxAdvisorFirm = new TaxAdvisorFirm
            {
                Id = FillCommandHelper.GetMandantUuid(kanzlei),
                ShortName = kurzbezeichnung ?? "",
                Name = kurzbezeichnung ?? ""
            };

            IMandantenDaten kanzleiDaten = kanzlei.GetMandantenInterface();
            if (kanzleiDaten != null)
            {
                if (!string.IsNullOrEmpty(kanzleiDaten.Firmenname))
                {
                    taxAdvisorFirm.Name = kanzleiDaten.Firmenname;
                }
                // GetAddress returns null when street, postcode and city are all empty, and then
                // the firm has no address.
                taxAdvisorFirm.Address = FillCpmClientContacts.GetAddress(kanzleiDaten);
                taxAdvisorFirm.Email = kanzleiDaten.Email ?? "";
                taxAdvisorFirm.Phone = kanzleiDaten.Telefon ?? "";
            }
            return taxAdvisorFirm;
        }
    }
}
