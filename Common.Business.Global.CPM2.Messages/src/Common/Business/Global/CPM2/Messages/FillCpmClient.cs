using RConnect.Definitions;
using eldetec.cpm.api.proto3;

namespace Common.Business.Global.CPM2.Messages
{
    /// <summary>
    /// Bildet einen Mandanten (oder eine Kanzlei) aus RConnect auf einen CPM-Client ab.
    /// </summary>
    public static class FillCpmClient
    {
        /// <summary>
        /// Null, wenn der Mandant keine Stammdaten hat oder nur aktive verlangt sind und er nicht
        /// aktiv ist. Rahmen (Wirtschafts- und Kalenderjahre) nur mit mitRahmen, die Zugriffsliste
        /// nur mit sendClientAccessList.
        /// </summary>
        public static Client GetCpmClient(IMandant mandant, bool nurAktive, bool mitRahmen, bool sendClientAccessList, out IMandantenDaten mandantenDaten)
        {
            mandantenDaten = mandant.GetMandantenInterface();
            if (mandantenDaten == null)
            {
                return null;
            }
            if (nurAktive && !mandantenDaten.Aktiv)
            {
                return null;
            }

            Client client = new Client
            {
                ClientCode = mandant.MandantNr.ToString(),
                Contact = FillCpmClientContacts.GetMandantContact(mandant, mandantenDaten),
                isFirm = mandant.IsKanzlei()
            };

            if (mandantenDaten.Mandatsbeginn.HasValue || mandantenDaten.Mandatsende.HasValue)
            {
                client.Authorization = new Authorization
                {
                    Start = FillCommandHelper.DateTimeToCPMDate(mandantenDaten.Mandatsbeginn),
                    End = FillCommandHelper.DateTimeToCPMDate(mandantenDaten.Mandatsende),
                    ReasonForEnd = mandantenDaten.Beendigungsgrund ?? ""
                };
            }

            if (mitRahmen)
            {
                client.Frames = FillCpmClientFrames.GetClientFrames(mandant, mandantenDaten, true);
            }

            if (sendClientAccessList && mandantenDaten.Zugriffsliste != null)
            {
                foreach (Zugriffsrecht zugriffsrecht in mandantenDaten.Zugriffsliste)
                {
                    client.clientAccessLists.Add(new ClientAccessList
                    {
                        memberId = new Uuid { Value = zugriffsrecht.MitarbeiterGUID.ToString() },
                        hasAccess = zugriffsrecht.Zugriff
                    });
                }
            }

            return client;
        }
    }
}
