/*
 * Builds one ClientFullSyncCommand for chosen clients or for all clients, writes it with protobuf
 * to a temp file and uploads it as a portal message. ExecuteCore reads the action properties,
 * turns the client id property into inclusive number ranges through GetMandantArguments unless
 * SendAllObjects is set, and then builds the command either range by range or from the library's
 * full client list. Both ways pass each client to AddRcMandantToClientFullList, which appends the
 * client, its contacts, relationships and team members to the one shared command. Marker files on
 * disk can add an XML dump or skip the upload. The finally block deletes the temp file whether the
 * upload succeeds or throws.
 */
using Common.Foundation.SDNFileUpload;
using Common.Foundation.Global.ConnectSDN;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using eldetec.cpm.api.proto3;
using RConnect.Definitions;
using ProtoBuf;
using Microsoft.Extensions.Logging;

namespace Common.Business.Global.CPM2.Messages
{
    public class CreateOrUpdateFullClientAction : SchedulerAction
    {
        /// <summary>
        /// The same name is used as ActionName, as the command name in the header and as the prefix
        /// of the message description.
        /// </summary>
        readonly string _actionName = "ClientFullSyncCommand";

        /// <summary>
        /// Kept as a field because ExecuteCore sets it and then uses it again to choose the debug
        /// file name; each run sets it anew from SendAllObjects.
        /// </summary>
        bool _SendAllClients = false;

        protected override string ActionName
        {
            get { return _actionName; }
        }

        /// <summary>
        /// Both required properties are checked before any data is read, so a missing tenant or
        /// client id ends the run with an ArgumentException and no upload.
        /// </summary>
        protected override void ExecuteCore(IBOLibrary library)
        {
            string tempFileName = string.Empty;
            try
            {
                base.SendDataOverPortal = true;
                base.IsCpm2Message = true;

                ActionProperty tenantId;
                if (!base.TryGetProperty(ActionPropertyName.TenantId.ToString(), out tenantId))
                {
                    throw new ArgumentException(string.Format("Das ActionProperty \"{0}\" fehlt.", ActionPropertyName.TenantId));
                }

                ActionProperty mandantId;
                if (!base.TryGetProperty(ActionPropertyName.MandantId.ToString(), out mandantId))
                {
                    throw new ArgumentException(string.Format("Das ActionProperty \"{0}\" fehlt.", ActionPropertyName.MandantId));
                }

                bool isKanzlei = false;
                ActionProperty kanzleiPropertyValue;
                if (base.TryGetProperty(ActionPropertyName.IsKanzlei.ToString(), out kanzleiPropertyValue))
                {
                    // Only the exact value "1" selects the other lookup kind; any other value,
                    // including an empty one, leaves it false.
                    isKanzlei = kanzleiPropertyValue.Value == "1";
                }

                var sendClientAccessList = false;
                ActionProperty sendClientAccessListProperty;
                if (base.TryGetProperty(ActionPropertyName.SendClientAccessList.ToString(), out sendClientAccessListProperty))
                {
                    // Unlike IsKanzlei, any value except "0" counts as true, so "" or "yes" both
                    // turn the access list on.
                    sendClientAccessList = sendClientAccessListProperty.Value != "0";
                }

                ActionProperty sendAllObjects;
                _SendAllClients = false;
                if (base.TryGetProperty(ActionPropertyName.SendAllObjects.ToString(), out sendAllObjects))
                {
                    _SendAllClients = sendAllObjects.Value != "0";
                }

                // On the all-clients path these stay null and 0, so msg.ClientNo is later sent as
                // 0.
                List<Tuple<uint, uint>> mandantArguments = null;
                uint mandantNr = 0;
                if (!_SendAllClients)
                {
                    mandantArguments = GetMandantArguments(mandantId, out mandantNr);
                }

                ActionProperty operationId;
                // Optional: the result of TryGetProperty is ignored, so a missing id or tag set is
                // passed on in whatever state the out value is left.
                base.TryGetProperty(ActionPropertyName.OperationId.ToString(), out operationId);

                ActionProperty operationTags;
                base.TryGetProperty(ActionPropertyName.OperationTags.ToString(), out operationTags);

                string mandantName = string.Empty;
                ClientFullSyncCommand clientFullSyncCommand = null;
                if (!_SendAllClients)
                {
                    clientFullSyncCommand = GetCreateOrUpdateFullClientCommand(library, tenantId, operationId, operationTags, mandantArguments, isKanzlei, sendClientAccessList, out mandantName);
                }
                else
                {
                    mandantName = "Alle Mandanten";
                    clientFullSyncCommand = GetCreateOrUpdateFullClientCommandForAllClients(library, tenantId, operationId, operationTags, sendClientAccessList);
                }

                // A null command ends the run quietly, with no file and no upload.
                if (clientFullSyncCommand == null)
                    return;

                MessageDescription msg;
                try
                {
                    // Diagnostics only: any error in this block, including a failed dump, is
                    // swallowed by the empty catch so it cannot stop the upload.
                    if (File.Exists(@"c:\temp\CPM_Messages\WriteCommandsToFile.info"))
                    {
                        string path = string.Empty;
                        if (!_SendAllClients)
                        {
                            // Uses the start of the first range. If the id list was empty, the
                            // index throws and the catch only skips the dump.
                            path = string.Format(@"c:\temp\CPM_Messages\ClientFullSync_{0}_{1}.xml", mandantArguments[0].Item1, mandantName);
                        }
                        else
                        {
                            path = @"c:\temp\CPM_Messages\ClientFullSync_AlleMandanten.xml";
                        }
                        using (FileStream stream = new FileStream(path, FileMode.Create))
                        {
                            XmlSerializer serializer = new XmlSerializer(typeof(ClientFullSyncCommand));
                            serializer.Serialize(stream, clientFullSyncCommand);
                        }
                    }
                    if (File.Exists(@"c:\temp\CPM_Messages\NoFileUpload.txt"))
                    {
                        // Returning here comes before the temp file is made, so nothing is
                        // uploaded and the finally block has nothing to delete.
                        return;
                    }
                }
                catch
                {
                    //Ignorieren...
                }

                // GetTempFileName creates an empty file. OpenWrite then writes from its start, and
                // the finally block removes it.
                tempFileName = Path.GetTempFileName();
                using (FileStream stream = File.OpenWrite(tempFileName))
                {
                    Serializer.Serialize(stream, clientFullSyncCommand);
                    stream.Close();
                }

                msg = base.CreateMessageDescription(_actionName, "", "PracticeManagementDomain", "sdn.intl.domain.cpm");
                if (msg == null)
                    throw new ApplicationException("Fehler beim Anlegen der MessageDescription!");
                msg.Description = _actionName + " " + mandantName;
                // First number of the first range, for example 10 for "10-12,20", or 0 when all
                // clients are sent.
                msg.ClientNo = mandantNr;
                // The helper is given both the generated id and the operation id and returns the
                // id the message carries.
                msg.messageId = FillCommandHelper.GetMessageId(msg.messageId, operationId);

                // Zu DORRINEX Online hochladen
                if (!base.UploadFile(tempFileName, msg))
                    throw new ApplicationException("Fehler beim Upload der Datei '" + tempFileName + "' zu DORRINEX OneClick!");
            }
            catch (Exception ex)
            {
                LogError("Fehler in " + nameof(CreateOrUpdateFullClientAction) + "." + nameof(ExecuteCore) + ": ", ex);
                // A bare throw keeps the original stack trace, and the finally block still runs.
                throw;
            }
            finally
            {
                if (!string.IsNullOrEmpty(tempFileName) && File.Exists(tempFileName))
                    File.Delete(tempFileName);
            }
        }

        /// <summary>
        /// Wraps one number as the range (n, n) and always asks for the access list. For example,
        /// 42 gives the range 42–42.
        /// </summary>
        public ClientFullSyncCommand GetCreateOrUpdateFullClientCommand(IBOLibrary library, ActionProperty tenantId, ActionProperty operationId,
            ActionProperty operationTags, uint mandantNr, bool isKanzlei, out string mandantName)
        {
            var tupel = new Tuple<uint, uint>(mandantNr, mandantNr);
            var tupels = new List<Tuple<uint, uint>>() { tupel };
            return GetCreateOrUpdateFullClientCommand(library, tenantId, operationId, operationTags, tupels, isKanzlei, true, out mandantName);
        }

        /// <summary>
        /// Ranges are inclusive. "5-7" gives 5, 6 and 7, and a range whose start is above its end
        /// adds nothing. Any missing number throws and aborts the whole command, so no partial
        /// result is returned.
        /// </summary>
        public ClientFullSyncCommand GetCreateOrUpdateFullClientCommand(IBOLibrary library, ActionProperty tenantId, ActionProperty operationId,
            ActionProperty operationTags, List<Tuple<uint, uint>> mandanten, bool isKanzlei, bool sendClientAccessList, out string mandantName)
        {
            mandantName = "";
            var clientFullSyncCommand = new ClientFullSyncCommand()
            {
                Header = FillCommandHelper.GetCommandHeader(tenantId, operationId, operationTags, _actionName),
            };

            string mandantKanzlei = isKanzlei ? "Kanzlei" : "Mandant";
            foreach (var mandant in mandanten)
            {
                for (uint mandantNr = mandant.Item1; mandantNr <= mandant.Item2; ++mandantNr)
                {
                    var rcMandant = library.GetMandant(mandantNr, isKanzlei);
                    // A client returned with number 0 is treated the same as a missing one.
                    if (rcMandant == null || rcMandant.MandantNr == 0)
                    {
                        throw new ApplicationException($"{mandantKanzlei} Nr. {mandantNr} existiert nicht");
                    }
                    // The name comes from the first client only and is then reused for all
                    // following log lines.
                    if (string.IsNullOrEmpty(mandantName))
                    {// erster mandant
                        mandantName = rcMandant.GetKurzbezeichnung();
                        // One range 3-3 gives just the short name. The range 3-5, or a second
                        // range, adds the suffix, which marks that more clients follow.
                        if ((mandanten.Count > 1) || (mandant.Item1 < mandant.Item2))
                            mandantName += " und weitere";
                    }
                    Static.Logger.LogInformation($"Ermittle Daten für {mandantKanzlei} {mandantName} ({mandantNr})");
                    // Passes false for activeClientsOnly, while the all-clients path passes true.
                    AddRcMandantToClientFullList(sendClientAccessList, false, rcMandant.GetKurzbezeichnung(), clientFullSyncCommand, mandantNr, rcMandant);
                }
            }
            return clientFullSyncCommand;
        }

        /// <summary>
        /// When GetCpmClient returns null, the client is left out with no error. Otherwise its
        /// contacts, relationships and team members are keyed by the client's contact id and
        /// appended to the command's shared lists before the client itself is added.
        /// </summary>
        private static void AddRcMandantToClientFullList(bool sendClientAccessList, bool activeClientsOnly, string mandantName, ClientFullSyncCommand clientFullSyncCommand, uint mandantNr, IMandant rcMandant)
        {
            IMandantenDaten rcMandantDaten;
            var cpmMandant = FillCpmClient.GetCpmClient(rcMandant, activeClientsOnly, true, sendClientAccessList, out rcMandantDaten);
            if (cpmMandant != null)
            {
                var pflichtfeldNachname = FillCommandHelper.GetPflichtfeldNachname(cpmMandant, mandantName, mandantNr);
                FillCpmClientContacts.FillContactsForClient(clientFullSyncCommand.Contacts, cpmMandant.Contact.Id, rcMandantDaten, clientFullSyncCommand.Relationships, pflichtfeldNachname);
                FillCommandHelper.GetClientTeamMembers(clientFullSyncCommand.ClientTeamMembers, cpmMandant.Contact.Id, rcMandantDaten);
                clientFullSyncCommand.Clients.Add(cpmMandant);
            }
        }

        /// <summary>
        /// A SINGLE property is read from Value, and any other type from Values. Each entry is
        /// either "n" or "a-b", for example "10-12" → (10, 12). Entries that do not parse as uint,
        /// such as "-5" or "abc", throw ArithmeticException. The out number is the start of the
        /// first range, or 0 if the list is empty.
        /// </summary>
        private List<Tuple<uint, uint>> GetMandantArguments(ActionProperty mandantId, out uint mandantNr)
        {
            mandantNr = 0;
            List<Tuple<uint, uint>> mandanten = new List<Tuple<uint, uint>>();

            List<string> valueList = null;
            if (mandantId.Type == ActionProperty.ValueType.SINGLE)
            {
                valueList = new List<string>() { mandantId.Value };
            }
            else
            {
                valueList = mandantId.Values;
            }

            foreach (var stringValue in valueList)
            {
                // Only the first hyphen splits. "1-2-3" leaves "2-3" as the end part, which fails
                // to parse and throws.
                int pos = stringValue.IndexOf('-');
                if (pos == -1)
                {
                    uint value;
                    if (uint.TryParse(stringValue, out value))
                    {
                        mandanten.Add(new Tuple<uint, uint>(value, value));
                    }
                    else
                    {
                        throw new ArithmeticException("Fehler bei der Konvertierung von \"" + stringValue + "\" zu einer Zahl");
                    }
                }
                else
                {
                    uint value1;
                    uint value2;
                    if (uint.TryParse(stringValue.Substring(0, pos), out value1) && uint.TryParse(stringValue.Substring(pos + 1), out value2))
                    {
                        mandanten.Add(new Tuple<uint, uint>(value1, value2));
                    }
                    else
                    {
                        throw new ArithmeticException("Fehler bei der Konvertierung von \"" + stringValue + "\" zu einem Zahlenbereich");
                    }
                }
            }

            if (mandanten.Count > 0)
            {
                mandantNr = mandanten[0].Item1;
            }

            return mandanten;
        }

        /// <summary>
        /// Builds one command from every client the library lists with GetMandanten(false). When
        /// the source type is VCARD, it also adds a second list fetched with true. Every client
        /// goes through the same helper with activeClientsOnly set to true.
        /// </summary>
        private ClientFullSyncCommand GetCreateOrUpdateFullClientCommandForAllClients(IBOLibrary library, ActionProperty tenantId, ActionProperty operationId,
            ActionProperty operationTags, bool sendClientAccessList)
        {
            var clientFullSyncCommand = new ClientFullSyncCommand()
            {
                Header = FillCommandHelper.GetCommandHeader(tenantId, operationId, operationTags, _actionName),
            };

            IMandanten rcMandanten = library.GetMandanten(false);
            int nrOfMandanten = rcMandanten.Count;
            IMandanten rcMandantenVcard = null;
            int nrOfMandantenVcard = 0;
            if (library.SourceType == RConnect.Definitions.Implementierung.VCARD)
            {
                rcMandantenVcard = library.GetMandanten(true);
                nrOfMandantenVcard = rcMandantenVcard.Count;
            }

            foreach (IMandant rcMandant in rcMandanten)
            {
                // Each client's own short name is passed as the fallback name, as on the ranged
                // path.
                AddRcMandantToClientFullList(sendClientAccessList, true, rcMandant.GetKurzbezeichnung(), clientFullSyncCommand, rcMandant.MandantNr, rcMandant);
            }

            if (rcMandantenVcard != null)
            {
                foreach (IMandant rcMandant in rcMandantenVcard)
                {
                    AddRcMandantToClientFullList(sendClientAccessList, true, rcMandant.GetKurzbezeichnung(), clientFullSyncCommand, rcMandant.MandantNr, rcMandant);
                }
            }

            return clientFullSyncCommand;
        }
    }
}
