/*
 * Builds one FullSyncCommand holding the firm record, clients and firms with their contacts,
 * relationships and team members, employees, relationship types, roles, companion configuration,
 * and business units and groups. It then uploads the command as a protobuf temp file. ExecuteCore
 * requires only TenantId. GetFullSyncCommand fills the command step by step through private
 * helpers that append into the command's lists. Progress goes out through Static.ProgressUpdater:
 * GetClients announces a maximum count, then each client, firm and closing step writes one line.
 * The _infoText field records the running step so the catch block can name it when logging a
 * failure.
 */
using Common.Foundation.Global.ConnectSDN;
using Common.Foundation.SDNFileUpload;
using Microsoft.Extensions.Logging;
using ProtoBuf;
using RConnect.Definitions;
using RConnect.Definitions.Enums;
using System;
using System.Collections.Generic;
using System.IO;
using eldetec.cpm.api.proto3;

namespace Common.Business.Global.CPM2.Messages
{
    public class FullSyncAction : SchedulerAction
    {
        /// <summary>
        /// Shared between the build steps and the catch block in ExecuteCore. Each step sets it
        /// before its work and the loops reset it to "" afterwards, so a logged failure names the
        /// last step that was started.
        /// </summary>
        private string _infoText = "";
        private const string _actionName = "FullSyncCommand";
        /// <summary>
        /// Number of closing progress lines written at the end of GetFullSyncCommand. It is also
        /// added to the #MAXCOUNT announced in GetClients, so both agree.
        /// </summary>
        private const int _progressPuffer = 10;

        protected override string ActionName { get { return _actionName; } }

        protected override void ExecuteCore(IBOLibrary library)
        {
            string fileName = string.Empty;
            try
            {
                // Hier wird explitzit gesagt, dass das Dokument über den Cloud-Server gesendet werden muss. Sonst nimmt DORRINEX OneClick den WCF-Weg.
                SendDataOverPortal = true;
                IsCpm2Message = true;

                // Only TenantId is required here; no client number is read, because the command is
                // filled from all clients the library returns.
                if (!TryGetProperty(ActionPropertyName.TenantId.ToString(), out ActionProperty actionPropertyTenantId))
                {
                    throw new ArgumentException($"Das ActionProperty \"{ActionPropertyName.TenantId}\" fehlt!");
                }
                TryGetProperty(ActionPropertyName.OperationId.ToString(), out ActionProperty actionPropertyOperationId);
                TryGetProperty(ActionPropertyName.OperationTags.ToString(), out ActionProperty actionPropertyOperationTags);

                // The command is built before the temp file is created. A failure while collecting
                // data therefore leaves fileName empty, and the finally block has nothing to
                // delete.
                FullSyncCommand fullSyncCommand = GetFullSyncCommand(library, actionPropertyTenantId, actionPropertyOperationId, actionPropertyOperationTags);

                fileName = Path.GetTempFileName();
                using (FileStream fs = File.OpenWrite(fileName))
                {
                    Serializer.Serialize<FullSyncCommand>(fs, fullSyncCommand);
                    fs.Close();
                }

                MessageDescription msgDescription = CreateMessageDescription(_actionName, "", "PracticeManagementDomain", "sdn.intl.domain.cpm");
                if (msgDescription == null)
                {
                    throw new ApplicationException("Fehler beim Anlegen der MessageDescription!");
                }

                msgDescription.Description = _actionName;
                // ClientNo is set to 0 here, while the single-client actions keep whatever
                // CreateMessageDescription gave.
                msgDescription.ClientNo = 0;
                msgDescription.messageId = FillCommandHelper.GetMessageId(msgDescription.messageId, actionPropertyOperationId);

                bool ergDateiUpload = UploadFile(fileName, msgDescription);

                if (ergDateiUpload == false)
                {
                    throw new ApplicationException(string.Format("Fehler beim Upload der Datei '{0}' zu DORRINEX OneClick!", fileName));
                }

            }
            catch (Exception ex)
            {
                // _infoText adds the running step, e.g. "Ermittle Daten für Mandant Nr: 42" when
                // the client loop failed at client 42.
                LogError("Fehler in FullSyncAction.ExecuteCore: " + _infoText, ex);
                Static.Logger.LogInformation("Fehler in FullSyncAction.ExecuteCore: " + _infoText, ex);
                throw;
            }
            finally
            {
                if (!string.IsNullOrEmpty(fileName) && File.Exists(fileName))
                {
                    File.Delete(fileName);
                }
            }
        }

        public FullSyncCommand GetFullSyncCommand(IBOLibrary library, ActionProperty tenantId, ActionProperty operationId, ActionProperty operationTags)
        {
            FullSyncCommand fullSyncCommand = new FullSyncCommand
            {
                Header = FillCommandHelper.GetCommandHeader(tenantId, operationId, operationTags, _actionName)
            };

            // Firm 0 is requested. When nothing comes back, the command's TaxAdvisorFirm stays
            // unset.
            TaxAdvisorFirm taxAdvisorFirm = FillCpmTaxAdvisorFirm.GetTaxAdvisorFirm(library, 0u, out uint? kanzleiId, out string kanzleiKurzbezeichnung);

            if (taxAdvisorFirm != null)
                fullSyncCommand.TaxAdvisorFirm = taxAdvisorFirm;

            // Clients are read first and fill four of the command's lists together, since each
            // client appends its own contacts, relationships and team members while it is mapped.
            GetClients(library, fullSyncCommand.Clients, fullSyncCommand.Contacts, fullSyncCommand.Relationships, fullSyncCommand.ClientTeamMembers);

            _infoText = "Ermittle Stammdaten der Mitarbeiter";
            Static.ProgressUpdater.LogInformation(_infoText);
            // A null firm id makes GetEmployees read by firm 0 on its branch that reads by firm.
            GetEmployees(library, fullSyncCommand.Employees, null);

            _infoText = "Ermittle weitere Daten (Zuständigkeiten, Organisationseinheiten usw.)";
            Static.ProgressUpdater.LogInformation(_infoText);
            GetRelationshipTypes(fullSyncCommand.RelationshipTypes);

            // FillRolesList also hands back the main contact role, which GetCompanionConfiguration
            // turns into the client manager, so it has to run before that call.
            FillCommandHelper.FillRolesList(library, fullSyncCommand.Roles, out Fachbereich hauptansprechpartner);
            GetCompanionConfiguration(library, fullSyncCommand, hauptansprechpartner);

            GetFreeFields(library, fullSyncCommand);
            GetBusinessUnits(library, fullSyncCommand);
            GetBusinessUnitGroups(library, fullSyncCommand);

            //Die letzten paar Prozent nutzen zur Demonstration des Prozesses
            for (int i = 1; i <= _progressPuffer; i++)
            {
                Static.ProgressUpdater.LogInformation("Abschluss der Übertragung...");
            }

            return fullSyncCommand;
        }

        private void GetClients(IBOLibrary library, List<Client> clients, List<Contact> contacts, List<Relationship> relationships, List<ClientTeamMember> clientTeamMembers)
        {
            int counter = 0;
            int lastPercentShown = 0;

            // The false argument reads clients. The firms, read with true, are loaded only for the
            // one source type checked below, and otherwise kanzleienCount stays 0.
            IMandanten mandanten = library.GetMandanten(false);
            int mandantenCount = mandanten.Count;

            IMandanten kanzleien = null;
            int kanzleienCount = 0;
            if (library.SourceType == Implementierung.ADWIN)
            {
                kanzleien = library.GetMandanten(true);
                kanzleienCount = kanzleien.Count;
            }
            // The total drives both the percentage and the maximum count. With 50 clients and 3
            // firms it is 53, and #MAXCOUNT becomes 53 + 2 + 10 = 65.
            int gesamtCount = mandantenCount + kanzleienCount;

            Static.Logger.LogInformation($"Anzahl Mandanten: {mandantenCount}, Anzahl Kanzleien: {kanzleienCount}");
            //Der Counter springt manchmal innerhalb der Progress Maschine nach oben. Der tatsächliche Grund konnte noch nicht gefunden werden.
            //Um das Delta klein zu halten, lehnt sich der Maximalwert noch ein wenig aus dem Fenster.
            Static.ProgressUpdater.LogCritical($"#MAXCOUNT={gesamtCount + 2 + _progressPuffer}"); //+2 Zeilen für Stammdaten der Kanzlei und 10 Zeilen Abschlussschuß

            foreach (IMandant mandant in mandanten)
            {
                counter++;
                // Integer division gives whole percents. With 53 records the first gives 100 / 53
                // = 1 and the second 200 / 53 = 3. gesamtCount is never 0 here, because the loop
                // runs only when a record exists.
                int percentThisTime = (counter * 100) / gesamtCount;

                // Only a record that moves the figure to a new percent logs it; the others log
                // just their number.
                if (percentThisTime != lastPercentShown)
                {
                    lastPercentShown = percentThisTime;
                    Static.Logger.LogInformation($"FullSync Mandanten Nr {mandant.MandantNr} Fortschritt {percentThisTime}%\n");
                }
                else
                {
                    Static.Logger.LogInformation($"FullSync Mandanten Nr {mandant.MandantNr}");
                }

                _infoText = $"Ermittle Daten für Mandant Nr: {mandant.MandantNr}";
                Static.ProgressUpdater.LogInformation(_infoText);
                // GetClient returns null when the client cannot be mapped, and then nothing of
                // that client is added to any list.
                Client client = GetClient(library, mandant, contacts, relationships, clientTeamMembers);
                if (client != null)
                {
                    clients.Add(client);
                }
            }

            _infoText = "";

            if (kanzleien != null)
            {
                // Firms go through the same GetClient mapping as clients and land in the same
                // lists. The counter carries on from the client loop, so the percentage reaches
                // 100 at the last firm.
                foreach (IMandant kanzlei in kanzleien)
                {
                    counter++;
                    int percentThisTime = (counter * 100) / gesamtCount;

                    if (percentThisTime != lastPercentShown)
                    {
                        lastPercentShown = percentThisTime;
                        Static.Logger.LogInformation($"FullSync Kanzlei Nr {kanzlei.MandantNr} Fortschritt {percentThisTime}%\n");
                    }
                    else
                    {
                        Static.Logger.LogInformation($"FullSync Kanzlei Nr {kanzlei.MandantNr}");
                    }

                    _infoText = $"Ermittle Daten für Kanzlei-Nr: {kanzlei.MandantNr}";
                    Static.ProgressUpdater.LogInformation(_infoText);

                    Client client = GetClient(library, kanzlei, contacts, relationships, clientTeamMembers);
                    if (client != null)
                    {
                        clients.Add(client);
                    }
                }
            }
            _infoText = "";
        }

        private Client GetClient(IBOLibrary library, IMandant rcMandant, List<Contact> contacts, List<Relationship> relationships, List<ClientTeamMember> clientTeamMembers)
        {
            bool isADWIN = library.SourceType == Implementierung.ADWIN;
            // Besides the client, the mapping hands back its master data, which the contacts and
            // team members below are read from.
            Client client = FillCpmClient.GetCpmClient(rcMandant, true, isADWIN, false, out IMandantenDaten rcMandantDaten);
            if (client == null)
            {
                return null;
            }

            // A required last name is derived from the client, its short name and its number, and
            // handed to the contact filling.
            string pflichtfeldnachname = FillCommandHelper.GetPflichtfeldNachname(client, rcMandant.GetKurzbezeichnung(), rcMandant.MandantNr);
            // Contacts, relationships and team members are keyed by client.Contact.Id. That id
            // must be set for every non-null client, since it is read here without a check.
            FillCpmClientContacts.FillContactsForClient(contacts, client.Contact.Id, rcMandantDaten, relationships, pflichtfeldnachname);

            FillCommandHelper.GetClientTeamMembers(clientTeamMembers, client.Contact.Id, rcMandantDaten);

            return client;
        }

        /// <summary>
        /// ADWIN reads staff and ASP client users of the given firm, with null read as firm 0;
        /// DORRINEX reads active users. Other source types add nothing.
        /// </summary>
        private void GetEmployees(IBOLibrary library, List<Employee> employees, uint? kanzleiId)
        {
            if (library.SourceType == Implementierung.ADWIN)
            {
                uint kanzleiIdValue = kanzleiId == null ? 0 : kanzleiId.Value;

                List<IMitarbeiter> mitarbeiterListe = library.GetMitarbeiterListe(kanzleiIdValue);
                if (mitarbeiterListe != null)
                {
                    foreach (IMitarbeiter mitarbeiter in mitarbeiterListe)
                    {
                        _infoText = $"Ermittle Daten für Mitarbeiter Nr. {mitarbeiter.MitarbeiterNr}";
                        Employee employee = FillCpmEmployee.GetCpmEmployee(mitarbeiter, true, library);
                        if (employee != null)
                        {
                            employees.Add(employee);
                        }
                    }
                    _infoText = "";
                }

                // Staff and ASP client users are appended to the same list, after the entries from
                // the first loop.
                mitarbeiterListe = library.GetAspMandantenUserListe(kanzleiIdValue);
                if (mitarbeiterListe != null)
                {
                    foreach (IMitarbeiter mitarbeiter in mitarbeiterListe)
                    {
                        _infoText = $"Ermittle Daten für ASP-Mandant Nr. {mitarbeiter.MitarbeiterNr}";
                        Employee employee = FillCpmEmployee.GetCpmEmployee(mitarbeiter, true, library);
                        if (employee != null)
                        {
                            employees.Add(employee);
                        }
                    }
                    _infoText = "";
                }
            }

            // This is a separate if rather than else. SourceType holds one value, so at most one
            // of the two branches runs.
            if (library.SourceType == Implementierung.DORRINEX)
            {
                List<IUser> users = library.GetUsers();
                if (users == null)
                {
                    return;
                }

                foreach (IUser user in users)
                {
                    // A user is taken only if it is active, has a staff record, and has either a
                    // staff number other than 0 or a network member id.
                    if (user.IsDeactivated)
                    {
                        continue;
                    }

                    IMitarbeiter mitarbeiter = user.GetMitarbeiter();
                    if (mitarbeiter == null)
                    {
                        continue;
                    }

                    //Ebenfalls auf NetworkmemberId prüfen, da statt mitarbeiter.MitarbeiterNr teilweise der comparer genutzt wird...
                    if ((mitarbeiter.MitarbeiterNr == 0) && (mitarbeiter.NetworkmemberId == null))
                    {
                        continue;
                    }

                    Employee employee = FillCpmEmployee.GetCpmEmployee(mitarbeiter, true, library);
                    if (employee != null)
                    {
                        employees.Add(employee);
                    }


                }

            }
        }

        private void GetRelationshipTypes(List<RelationshipType> relationshipTypes)
        {
            // Both types share one group uuid. Their ids come from FillCpmClientContacts, the
            // class that also fills the relationships in GetClient.
            RelationshipType ehegatte = new RelationshipType
            {
                Id = new Uuid { Value = FillCpmClientContacts.BeziehungstypEhegatte },
                Description = "",
                Group = new Uuid { Value = "982346a1-108b-472b-af62-2920d672ac4e" },
                Name = "Ehegatte",
            };
            relationshipTypes.Add(ehegatte);

            RelationshipType kind = new RelationshipType
            {
                Id = new Uuid { Value = FillCpmClientContacts.BeziehungstypKind },
                Description = "",
                Group = new Uuid { Value = "982346a1-108b-472b-af62-2920d672ac4e" },
                Name = "Kind",
            };
            relationshipTypes.Add(kind);
        }

        private void GetCompanionConfiguration(IBOLibrary library, FullSyncCommand fullSyncCommand, Fachbereich hauptansprechpartner)
        {
            HelpUrls helpUrls = new HelpUrls();
            // Only keys present in the dictionary produce URLs. A null dictionary leaves HelpUrls
            // empty, but the object is still set on the configuration.
            Dictionary<CpmHelpUrlTypes, string> cpmHelpUrls = library.GetGlobalDataFactory().GetCpmHelpUrls();
            if (cpmHelpUrls != null)
            {
                if (cpmHelpUrls.TryGetValue(CpmHelpUrlTypes.ReadOnlyRoles, out string url))
                {
                    helpUrls.ReadOnlyRoles = new Url { Value = url };
                }
                if (cpmHelpUrls.TryGetValue(CpmHelpUrlTypes.ReadWriteClientTeam, out url))
                {
                    helpUrls.ReadOnlyClientTeam = new Url { Value = url };
                }
            }

            ClientManager clientManager = null;
            // Without a main contact role from FillRolesList, ClientManager stays null.
            if (hauptansprechpartner != null)
            {
                clientManager = new ClientManager
                {
                    Id = new Uuid { Value = hauptansprechpartner.GUID.ToString() },
                    Description = hauptansprechpartner.Beschreibung,
                    Name = hauptansprechpartner.Name
                };
            }
            fullSyncCommand.CompanionConfiguration = new CompanionConfiguration
            {
                ClientManager = clientManager,
                CompanionApp = (library.SourceType == Implementierung.DORRINEX ? CompanionApp.Dorrinex : CompanionApp.Akte),
                CompanionName = library.SourceName,
                HelpUrls = helpUrls
            };
        }

        private void GetBusinessUnits(IBOLibrary library, FullSyncCommand fullSyncCommand)
        {
            // A null list from the library adds nothing, and entries the helper returns as null
            // are skipped.
            List<CPMBusinessUnit> unprocessedList = library.GetCPMBusinessUnits();
            if (unprocessedList == null)
            {
                return;
            }

            foreach (CPMBusinessUnit cpmBusinessUnit in unprocessedList)
            {
                BusinessUnit businessUnit = FillCommandHelper.GetBusinessUnit(cpmBusinessUnit);
                if (businessUnit != null)
                {
                    fullSyncCommand.BusinessUnits.Add(businessUnit);
                }
            }
        }

        private void GetBusinessUnitGroups(IBOLibrary library, FullSyncCommand fullSyncCommand)
        {
            // Same pattern as GetBusinessUnits: a null list adds nothing, and unmapped groups are
            // skipped.
            List<CPMBusinessUnitGroup> unprocessedList = library.GetCPMBusinessUnitGroups();
            if (unprocessedList == null)
            {
                return;
            }

            foreach (CPMBusinessUnitGroup cpmBusinessUnitGroup in unprocessedList)
            {
                BusinessUnitGroup businessUnitGroup = FillCommandHelper.GetBusinessUnitGroup(cpmBusinessUnitGroup);
                if (businessUnitGroup != null)
                {
                    fullSyncCommand.BusinessUnitGroups.Add(businessUnitGroup);
                }
            }
        }

        private void GetFreeFields(IBOLibrary library, FullSyncCommand fullSyncCommand)
        {

        }
    }
}
