/*
 * Drives each CPM2 scheduler action against a library opened from a per-test copy of the cpm2.json
 * stub, then reads back the protobuf command it wrote to a temporary outbox. The constructor
 * points the outbox variable at a fresh temp folder, and Dispose restores the old value and
 * deletes the folder, so every test starts with an empty outbox. Bibliothek copies the JSON,
 * optionally edits it, and opens it as a library. Ausfuehren sets TenantId and "name=value"
 * properties before Execute, and Gesendet finds the single XML description for a command type and
 * deserializes the binary file it names. The last tests call the header, date and request-parser
 * helpers directly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Common.Business.Global.CPM2.Messages;
using Common.Foundation.Global.ConnectSDN;
using Common.Foundation.SDNFileUpload;
using eldetec.cpm.api.proto3;
using eldetec.cpm.api.proto3.requests;
using Newtonsoft.Json.Linq;
using ProtoBuf;
using RConnect.Definitions;
using Xunit;
using frameDe = eldetec.cpm.api.proto3.frameDe;

namespace BackEnd.Tests
{
    /// <summary>
    /// Part 004: the CPM2 message actions over the library of stubs/RConnect/data/cpm2.json; each
    /// uploaded command is read back from the outbox (SDN_OUTBOX) with protobuf-net.
    /// </summary>
    [Collection("Cpm2Messages")]
    public class Cpm2MessagesTests : IDisposable
    {
        /// <summary>
        /// Tenant id that Ausfuehren puts on every action unless the caller lists TenantId itself.
        /// The full-sync and header tests expect it back in the command header.
        /// </summary>
        private const string Tenant = "3b0e8c9e-4f1d-4a57-9d43-6c2f0a7e1b11";
        /// <summary>
        /// Contact uuid of client 10001 in the stub data. Tests expect it as the client id, the
        /// contact id and the relationship source, depending on the command.
        /// </summary>
        private const string Meier = "6f1c2a10-0000-4000-8000-000000010001";
        /// <summary>
        /// xUnit builds a new instance per test, so each test gets its own folder name. The folder
        /// itself is only created by Bibliothek or by the request-parser test.
        /// </summary>
        private readonly string _outbox = Path.Combine(Path.GetTempPath(), "cpm2-test-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Value of the outbox variable before the test, put back in Dispose. If it was null,
        /// setting it back removes the variable again.
        /// </summary>
        private readonly string _altOutbox = Environment.GetEnvironmentVariable(SchedulerAction.OutboxVariable);

        public Cpm2MessagesTests()
        {
            // Every action uploads to the folder named by this process-wide variable. The
            // Collection attribute keeps the tests of this class from running in parallel and
            // sharing it.
            Environment.SetEnvironmentVariable(SchedulerAction.OutboxVariable, _outbox);
        }

        public void Dispose()
        {
            // The variable is restored first, so a failing delete cannot leave it pointing at a
            // removed folder.
            Environment.SetEnvironmentVariable(SchedulerAction.OutboxVariable, _altOutbox);
            // DirectoryNotFoundException derives from IOException, so a folder that was never
            // created, or was already deleted by the test, is ignored as well as a locked one.
            try { Directory.Delete(_outbox, true); } catch (IOException) { }
        }

        /// <summary>The library of cpm2.json, changed by aendern; RCONNECT_DATA is set only while it opens.</summary>
        private IBOLibrary Bibliothek(Action<JObject> aendern = null)
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            // Walks up from the test binary folder to the folder holding BackEnd.sln. That way the
            // stub path resolves whatever the depth of the build output.
            while (!File.Exists(Path.Combine(dir.FullName, "BackEnd.sln")))
                dir = dir.Parent;
            var json = JObject.Parse(File.ReadAllText(Path.Combine(dir.FullName, "stubs", "RConnect", "data", "cpm2.json")));
            // The edit runs on the parsed tree before it is written, so a test can change single
            // fields without touching the stub file on disk.
            aendern?.Invoke(json);
            // The edited copy lives in the outbox folder, so Dispose removes it too.
            // AnzahlGesendet counts only *.bin files, so this copy never counts as an upload.
            Directory.CreateDirectory(_outbox);
            string datei = Path.Combine(_outbox, "cpm2.json.daten");
            File.WriteAllText(datei, json.ToString());
            // The previous value is kept so that the variable points at this copy only for the
            // duration of the open call.
            string alt = Environment.GetEnvironmentVariable("RCONNECT_DATA");
            try
            {
                Environment.SetEnvironmentVariable("RCONNECT_DATA", datei);
                // The finally block restores the variable right after this call returns, so code
                // running later sees its old value, not the test copy.
                return ResourceConnection.ConnectToLibrary(OpenMode.MODE_READ);
            }
            finally
            {
                Environment.SetEnvironmentVariable("RCONNECT_DATA", alt);
            }
        }

        /// <summary>
        /// Finds the client entry whose MandantNr equals nr and returns the live node, so
        /// assignments through it change the tree that Bibliothek writes. First throws if no entry
        /// matches.
        /// </summary>
        private static JObject Mandant(JObject json, int nr) { return (JObject)json["Mandanten"].First(m => (int)m["MandantNr"] == nr); }

        /// <summary>Runs the action with TenantId (unless given as null) and "Name=Wert" properties; "Name=a|b" sets a list.</summary>
        private static bool Ausfuehren(SchedulerAction action, IBOLibrary library, params string[] properties)
        {
            // This is a prefix test, so a bare "TenantId" with no equals sign suppresses the
            // default. The loop below then skips it, because it has no '=', and the property stays
            // unset. PflichtPropertyFehlt relies on this.
            if (!properties.Any(p => p.StartsWith("TenantId")))
                action.SetProperty("TenantId", Tenant);
            // Entries without '=' are ignored here. The split is at the first '=', so a value may
            // itself contain '='.
            foreach (string p in properties.Where(p => p.Contains("=")))
            {
                string name = p.Substring(0, p.IndexOf('=')), wert = p.Substring(p.IndexOf('=') + 1);
                // Example: "MandantId=10001|10002" sets the string array {"10001","10002"}.
                // "MandantId=10001-10002" stays one string, which the action parses as a range.
                if (wert.Contains("|")) action.SetProperty(name, wert.Split('|'));
                else action.SetProperty(name, wert);
            }
            // Returns the action's success flag. Tests read failures afterwards from
            // action.Exception and ErrorLog.
            return action.Execute(library);
        }

        /// <summary>The one uploaded command of type T with its description.</summary>
        private T Gesendet<T>(out MessageDescription md)
        {
            // Assert.Single fails if the command type was uploaded zero times or more than once.
            // The pattern is the command type name plus an underscore, so each type is found
            // separately in a shared outbox.
            string xml = Assert.Single(Directory.GetFiles(_outbox, typeof(T).Name + "_*.xml"));
            using (var stream = File.OpenRead(xml))
                md = (MessageDescription)new XmlSerializer(typeof(MessageDescription)).Deserialize(stream);
            // FileName from the description is joined to the outbox folder, so it is expected to
            // be a bare file name of the binary payload.
            using (var stream = File.OpenRead(Path.Combine(_outbox, md.FileName)))
                return Serializer.Deserialize<T>(stream);
        }

        /// <summary>
        /// Same lookup for tests that do not need the description.
        /// </summary>
        private T Gesendet<T>() { return Gesendet<T>(out _); }

        /// <summary>
        /// Counts binary payloads only. Returns 0 when no action or library ever created the
        /// folder.
        /// </summary>
        private int AnzahlGesendet() { return Directory.Exists(_outbox) ? Directory.GetFiles(_outbox, "*.bin").Length : 0; }

        /// <summary>
        /// Full sync on the unchanged stub: one command carrying the firm, both clients, their
        /// contacts and relationships, one employee and one role, the companion configuration and
        /// the business units.
        /// </summary>
        [Fact]
        public void FullSync_Dorrinex_SendetKanzleiMandantenKontakteMitarbeiterUndKonfiguration()
        {
            Assert.True(Ausfuehren(new FullSyncAction(), Bibliothek()));

            var cmd = Gesendet<FullSyncCommand>(out var md);
            // The description is expected to carry client number 0 here, unlike the single-client
            // commands further down, which carry their client number.
            Assert.Equal(0u, md.ClientNo);
            Assert.True(md.IsCpm2Message && md.SendDataOverPortal);
            // Domain and DomainId of the description are checked together as a pair.
            Assert.Equal(new[] { "PracticeManagementDomain", "sdn.intl.domain.cpm" }, new[] { md.Domain, md.DomainId });
            Assert.Equal(Tenant, cmd.Header.TenantId.Value);
            Assert.Equal("Steuerberatung Muster & Partner", cmd.TaxAdvisorFirm.Name);
            Assert.Equal(new[] { "10001", "10002" }, cmd.Clients.Select(c => c.ClientCode));
            Assert.Equal(Meier, cmd.Clients[0].Contact.Id.Value);
            Assert.Equal(ContactType.LegalEntity, cmd.Clients[1].Contact.ContactType);
            // Anna has no last name of her own and gets the client's.
            Assert.Equal(new[] { "Anna Meier", "Paul Meier" }, cmd.Contacts.Select(c => c.FirstName + " " + c.LastName));
            Assert.All(cmd.Relationships, r => Assert.Equal(Meier, r.SourceContact.Value));
            // Relationship types are compared with the relationships' type references as ordered
            // sequences, so the counts must match and each relationship points at the type in the
            // same position.
            Assert.Equal(cmd.RelationshipTypes.Select(t => t.Id.Value), cmd.Relationships.Select(r => r.RelationshipType.Value));
            // Both team assignments of the stub are expected as separate members.
            Assert.Equal(2, cmd.ClientTeamMembers.Count);
            Assert.Equal("mmustermann", Assert.Single(cmd.Employees).UserName);
            Assert.Equal("Mandatsverantwortlicher", Assert.Single(cmd.Roles).Name);
            Assert.Equal(CompanionApp.Dorrinex, cmd.CompanionConfiguration.CompanionApp);
            Assert.Equal("Mandatsverantwortlicher", cmd.CompanionConfiguration.ClientManager.Name);
            // The help link comes from the stub data and is compared as a plain string.
            Assert.Equal("https://hilfe.example.org/cpm/mandantenteam", cmd.CompanionConfiguration.HelpUrls.ReadOnlyClientTeam.Value);
            Assert.Equal("Standort Nürnberg", Assert.Single(cmd.BusinessUnits).Name);
            // One business unit group is expected, holding exactly one business unit.
            Assert.Single(Assert.Single(cmd.BusinessUnitGroups).BusinessUnits);
        }

        /// <summary>
        /// With SourceType ADWIN the firm is added as a third client with code 0. Of the two
        /// employees added here, only the ASP user is sent, after the existing one.
        /// </summary>
        [Fact]
        public void FullSync_Adwin_NimmtKanzleienAlsMandantenUndNurAktiveMitarbeiter()
        {
            var library = Bibliothek(json =>
            {
                json["SourceType"] = "ADWIN";
                var mitarbeiter = (JArray)json["Mitarbeiter"];
                // Employee marked Ausgeschieden; the expected employee list below leaves it out.
                mitarbeiter.Add(new JObject { ["GUID"] = Guid.NewGuid(), ["MitarbeiterNr"] = 2, ["KanzleiNr"] = 0, ["Kurzbezeichnung"] = "AL", ["Ausgeschieden"] = true });
                // ASP user; it is expected with type AspClientEmployee, while the stub's own
                // employee stays Regular.
                mitarbeiter.Add(new JObject { ["GUID"] = Guid.NewGuid(), ["MitarbeiterNr"] = 3, ["KanzleiNr"] = 0, ["Kurzbezeichnung"] = "ASP", ["IsAspMandantUser"] = true });
            });

            Assert.True(Ausfuehren(new FullSyncAction(), library));

            var cmd = Gesendet<FullSyncCommand>();
            Assert.Equal(new[] { "10001", "10002", "0" }, cmd.Clients.Select(c => c.ClientCode));
            // The third client carries the firm flag.
            Assert.True(cmd.Clients[2].isFirm);
            // Four frame lists per client are expected, the same count the client full sync
            // checks.
            Assert.Equal(4, cmd.Clients[0].Frames.FramesLists.Count);
            Assert.Equal(new[] { "MM:Regular", "ASP:AspClientEmployee" }, cmd.Employees.Select(e => e.ShortName + ":" + e.EmployeeType));
            Assert.Equal(CompanionApp.Akte, cmd.CompanionConfiguration.CompanionApp);
        }

        /// <summary>
        /// The range form "a-b" and the list form "a|b" must select the same two clients. The
        /// description joins the first client's name with "und weitere", and ClientNo is the first
        /// client's number.
        /// </summary>
        [Theory]
        [InlineData("10001-10002")]
        [InlineData("10001|10002")]
        public void ClientFullSync_MandantenbereichOderListe_SendetAlleMandantenDesBereichs(string mandanten)
        {
            // SendClientAccessList=1 is expected to give each client an access list. Here client
            // 10001 is checked to have exactly one.
            Assert.True(Ausfuehren(new CreateOrUpdateFullClientAction(), Bibliothek(), "MandantId=" + mandanten, "SendClientAccessList=1"));

            var cmd = Gesendet<ClientFullSyncCommand>(out var md);
            Assert.Equal("ClientFullSyncCommand Meier und weitere", md.Description);
            Assert.Equal(10001u, md.ClientNo);
            Assert.Equal(new[] { "10001", "10002" }, cmd.Clients.Select(c => c.ClientCode));
            Assert.Single(cmd.Clients[0].clientAccessLists);
            Assert.Equal(4, cmd.Clients[0].Frames.FramesLists.Count);
            Assert.Equal(2, cmd.Contacts.Count);
            // A client sync carries the contacts but no employees.
            Assert.Empty(cmd.Employees);
        }

        /// <summary>
        /// Each bad MandantId makes Execute return false with the given exception message, one
        /// ErrorLog entry prefixed with the method name, and no upload. In the first case 10001
        /// exists, yet nothing is sent for it.
        /// </summary>
        [Theory]
        [InlineData("10001-10003", "Mandant Nr. 10003 existiert nicht")]
        [InlineData("10x", "Fehler bei der Konvertierung von \"10x\" zu einer Zahl")]
        [InlineData("10001-x", "Fehler bei der Konvertierung von \"10001-x\" zu einem Zahlenbereich")]
        public void ClientFullSync_UnbekannterMandantOderFalscheNummer_SchlaegtFehlOhneUpload(string mandanten, string fehler)
        {
            var action = new CreateOrUpdateFullClientAction();

            Assert.False(Ausfuehren(action, Bibliothek(), "MandantId=" + mandanten));

            Assert.Equal(fehler, action.Exception.Message);
            Assert.StartsWith("Fehler in CreateOrUpdateFullClientAction.ExecuteCore: ", Assert.Single(action.ErrorLog));
            Assert.Equal(0, AnzahlGesendet());
        }

        /// <summary>
        /// SendAllObjects=1 with MandantId=0 sends every active client. The edited stub makes 10002
        /// inactive, so only 10001 remains.
        /// </summary>
        [Fact]
        public void ClientFullSync_AlleObjekte_SendetNurAktiveMandanten()
        {
            // Mandant returns a live node of the parsed tree, so this assignment changes what
            // Bibliothek writes.
            var library = Bibliothek(json => Mandant(json, 10002)["Daten"]["Aktiv"] = false);

            var action = new CreateOrUpdateFullClientAction();
            Assert.True(Ausfuehren(action, library, "MandantId=0", "SendAllObjects=1"));

            var cmd = Gesendet<ClientFullSyncCommand>(out var md);
            Assert.Equal("ClientFullSyncCommand Alle Mandanten", md.Description);
            // With all clients selected, the description carries client number 0.
            Assert.Equal(0u, md.ClientNo);
            Assert.Equal("10001", Assert.Single(cmd.Clients).ClientCode);

            // dieselbe Aktion ohne SendAllObjects sendet wieder nur den genannten Mandanten
            Directory.Delete(_outbox, true);
            // Properties stay on the action between Execute calls, so SendAllObjects has to be
            // removed before reuse. The outbox was emptied first, so Gesendet sees only the new
            // upload.
            action.RemoveProperty("SendAllObjects");
            // Naming the inactive 10002 directly still sends it, so the active filter only applies
            // to the SendAllObjects path.
            Assert.True(Ausfuehren(action, library, "MandantId=10002"));
            Assert.Equal("10002", Assert.Single(Gesendet<ClientFullSyncCommand>().Clients).ClientCode);
        }

        /// <summary>
        /// Employee 1 of firm 0 is sent with its uuid, names and user name. A user name that
        /// matches nobody, or an unknown employee number, fails with its own message.
        /// </summary>
        [Fact]
        public void Employee_NachNummerOderBenutzer_SendetDenMitarbeiter()
        {
            var library = Bibliothek();
            Assert.True(Ausfuehren(new CreateOrUpdateEmployeeAction(), library, "KanzleiId=0", "MitarbeiterId=1"));
            var cmd = Gesendet<CreateOrUpdateEmployeeCommand>(out var md);
            Assert.Equal("CreateOrUpdateEmployeeCommand MM", md.Description);
            Assert.Equal(new[] { "6f1c2a10-0000-4000-8000-0000000a0001", "Max", "Mustermann", "mmustermann" },
                new[] { cmd.Employee.Id.Value, cmd.Employee.FirstName, cmd.Employee.LastName, cmd.Employee.UserName });
            Assert.True(cmd.Employee.Active);

            var perBenutzer = new CreateOrUpdateEmployeeAction();
            // The user-name property overrides the lookup: an unknown user fails even though
            // MitarbeiterId names an existing employee.
            Assert.False(Ausfuehren(perBenutzer, library, "KanzleiId=0", "MitarbeiterId=1", "DorrinexUser=unbekannt"));
            Assert.Equal("Keine Daten zu DorrinexUser unbekannt geladen", perBenutzer.Exception.Message);

            var unbekannt = new CreateOrUpdateEmployeeAction();
            // Employee number 7 does not exist in the stub; note the message ends with a full
            // stop.
            Assert.False(Ausfuehren(unbekannt, library, "KanzleiId=0", "MitarbeiterId=7"));
            Assert.Equal("Keine Daten zu Mitarbeiter Nr. 7 gefunden.", unbekannt.Exception.Message);
        }

        /// <summary>
        /// Marking the stub's employee as Ausgeschieden still sends it when it is asked for
        /// directly, only with Active false. The ADWIN full sync above drops such employees
        /// instead.
        /// </summary>
        [Fact]
        public void EinzelneMitarbeiterAusgeschieden_GehtAlsInaktivHinaus()
        {
            var library = Bibliothek(json => json["Mitarbeiter"][0]["Ausgeschieden"] = true);

            Assert.True(Ausfuehren(new CreateOrUpdateEmployeeAction(), library, "KanzleiId=0", "MitarbeiterId=1", "DorrinexUser=mmustermann"));

            Assert.False(Gesendet<CreateOrUpdateEmployeeCommand>().Employee.Active);
        }

        [Fact]
        public void KontaktAktionen_SendenDieUuidDesMandantenBzwDerKanzlei()
        {
            var library = Bibliothek();
            // SuppressMissingIdError is set false on the action and is expected to reach the
            // command unchanged.
            Assert.True(Ausfuehren(new DeactivateClientAction { SuppressMissingIdError = false }, library, "MandantId=10002"));
            // IsKanzlei=1 makes MandantId a firm number. For firm 0 the contact id checked below
            // differs from the client uuids.
            Assert.True(Ausfuehren(new DeleteContactAction(), library, "MandantId=0", "IsKanzlei=1"));
            // Three actions on one library write to one outbox. Gesendet tells the uploads apart
            // by the command-type prefix of their file names.
            Assert.True(Ausfuehren(new CreateOrUpdateContactAction(), library, "MandantId=10001"));

            var deaktiviert = Gesendet<DeactivateClientCommand>(out var md);
            Assert.Equal("6f1c2a10-0000-4000-8000-000000010002", deaktiviert.ClientId.Value);
            Assert.False(deaktiviert.suppressMissingIdError);
            // The description takes the client name of 10002.
            Assert.Equal("DeactivateClientCommand Bau GmbH", md.Description);
            Assert.Equal("6f1c2a10-0000-4000-8000-000000000001", Gesendet<DeleteContactCommand>().ContactId.Value);
            var kontakt = Gesendet<CreateOrUpdateContactCommand>();
            // The header names the command type as a string.
            Assert.Equal("CreateOrUpdateContactCommand", kontakt.Header.Command);
            Assert.Equal(new[] { Meier, "Hans Meier", "Gartenweg 5", "90403", "Nürnberg" }, new[] { kontakt.Contact.Id.Value, kontakt.Contact.Name,
                kontakt.Contact.Addresses[0].AddressLine1, kontakt.Contact.Addresses[0].PostalCode, kontakt.Contact.Addresses[0].City });

            var fehlt = new DeleteContactAction();
            // Firm 5 does not exist, so the message names a Kanzlei rather than a client.
            Assert.False(Ausfuehren(fehlt, library, "MandantId=5", "IsKanzlei=1"));
            Assert.Equal("Kanzlei Nr. 5 existiert nicht", fehlt.Exception.Message);
        }

        [Fact]
        public void TeamRollenUndKanzlei_SendenTeamRollenUndKanzleidaten()
        {
            var library = Bibliothek();
            Assert.True(Ausfuehren(new SyncClientTeamAction(), library, "MandantId=10001"));
            // The roles sync needs no property beyond the default TenantId.
            Assert.True(Ausfuehren(new SyncRolesCommandAction(), library));
            Assert.True(Ausfuehren(new UpdateTaxAdvisorFirmAction(), library, "KanzleiId=0"));

            var teamCommand = Gesendet<SyncClientTeamCommand>();
            Assert.Equal(Meier, teamCommand.ClientId.Value);
            // Client 10001 has exactly one team member in the stub. The member's ids link the
            // client, the employee and the role.
            var team = Assert.Single(teamCommand.ClientTeamMembers);
            Assert.Equal(new[] { Meier, "6f1c2a10-0000-4000-8000-0000000a0001", "6f1c2a10-0000-4000-8000-0000000f0001" },
                new[] { team.ClientId.Value, team.EmployeeId.Value, team.RoleId.Value });
            // The single role's description comes from the stub.
            Assert.Equal("Hauptansprechpartner des Mandanten", Assert.Single(Gesendet<SyncRolesCommand>().Roles).Description);
            var kanzlei = Gesendet<UpdateTaxAdvisorFirmCommand>(out var md);
            Assert.Equal("UpdateTaxAdvisorFirmCommand Muster StB", md.Description);
            Assert.Equal("Nürnberg", kanzlei.TaxAdvisorFirm.Address.City);

            var fehlt = new UpdateTaxAdvisorFirmAction();
            // Unknown firm number 9 fails the same way as in the contact test.
            Assert.False(Ausfuehren(fehlt, library, "KanzleiId=9"));
            Assert.Equal("Kanzlei Nr. 9 existiert nicht", fehlt.Exception.Message);

            // ohne Team nennt der Befehl trotzdem den Mandanten
            Directory.Delete(_outbox, true);
            // Removing Zustaendigkeiten from client 10001 leaves an empty team list, while the
            // command still names the client by its uuid.
            Assert.True(Ausfuehren(new SyncClientTeamAction(), Bibliothek(json => ((JObject)Mandant(json, 10001)["Daten"]).Remove("Zustaendigkeiten")), "MandantId=10001"));
            teamCommand = Gesendet<SyncClientTeamCommand>();
            Assert.Empty(teamCommand.ClientTeamMembers);
            Assert.Equal(Meier, teamCommand.ClientId.Value);
        }

        [Fact]
        public void Geldwaesche_SendetJeMandantDieDatenOderLehntLeereListeAb()
        {
            var mandant = Guid.NewGuid();
            var aktivitaet = Guid.NewGuid();
            var action = new AntiMoneyLaunderingDataSyncAction();
            // The data come from the action's own list, not from the library, though a library
            // still has to be passed to Execute.
            action.GeldwaeschedatenProMandantListe.Add(new AntiMoneyLaunderingDataSyncAction.GeldwaeschedatenProMandant
            {
                MandantGuid = mandant, Hochrisikoland = true,
                Aktivitaeten = { new AntiMoneyLaunderingDataSyncAction.Aktivitaet { Id = aktivitaet, IstAktiv = true } }
            });

            Assert.True(Ausfuehren(action, Bibliothek()));

            var daten = Assert.Single(Gesendet<AntiMoneyLaunderingDataSyncCommand>().AntiMoneyLaunderingDatas);
            Assert.Equal(mandant.ToString(), daten.clientId.Value);
            Assert.True(daten.highRiskCountry);
            // Pep was never set, so it is expected to arrive false.
            Assert.False(daten.Pep);
            Assert.Equal(aktivitaet.ToString(), Assert.Single(daten.Activities).activityId.Value);

            var leer = new AntiMoneyLaunderingDataSyncAction();
            // A fresh action with an empty list fails with the given message instead of sending an
            // empty command.
            Assert.False(Ausfuehren(leer, Bibliothek()));
            Assert.Equal("Es wurden keine Daten übergeben.", leer.Exception.Message);
        }

        [Fact]
        public void Checkpoint_SendetCheckpointsFuerDieMandantenOrgId()
        {
            var action = new SetCheckpointAction();
            // The due date goes out as a date-only string, Erledigt as Done, and the checkpoint
            // type unchanged.
            action.Checkpoints.Add(new SetCheckpointAction.Checkpoint { GUID = CheckpointIds.Fibu_Fertiggestellt, Stichtag = new DateTime(2025, 3, 31), Erledigt = true, Type = SetCheckpointAction.Checkpoint.CheckpointType.Claim });

            // MandantOrgId supplies the client uuid in the command. MandantId supplies the number
            // used in the description and in ClientNo.
            Assert.True(Ausfuehren(action, Bibliothek(), "MandantOrgId=" + Meier, "MandantId=10001"));

            var cmd = Gesendet<SetCheckpointCommand>(out var md);
            Assert.Equal("SetCheckpointCommand für Mandant Nr. 10001", md.Description);
            Assert.Equal(10001u, md.ClientNo);
            Assert.Equal(Meier, cmd.ClientId.Value);
            var checkpoint = Assert.Single(cmd.Checkpoints);
            Assert.Equal(CheckpointIds.Fibu_Fertiggestellt, checkpoint.CheckpointId.Value);
            Assert.Equal("2025-03-31", checkpoint.ModificationDate.Value);
            Assert.Equal(CheckpointType.Claim, checkpoint.CheckpointType);
            Assert.True(checkpoint.Done);

            // Reuses the checkpoint list but omits MandantOrgId, which is required. This message
            // has no exclamation mark, unlike the TenantId one.
            var ohneOrgId = new SetCheckpointAction { Checkpoints = action.Checkpoints };
            Assert.False(Ausfuehren(ohneOrgId, Bibliothek()));
            Assert.Equal("Das ActionProperty \"MandantOrgId\" fehlt.", ohneOrgId.Exception.Message);
        }

        [Fact]
        public void Leistungsvereinbarung_AusVorlage_SendetProzessstartsUndGeaenderteRahmen()
        {
            // Agreement, fiscal year and series pattern are set as objects on the action; only
            // MandantId comes through the properties.
            var action = new CreateServiceAgreementFromTemplateAction
            {
                ServiceAgreement = new ServiceAgreement
                {
                    Id = "5a000000-0000-4000-8000-000000000001", ClientId = Meier, TemplateId = "5a000000-0000-4000-8000-0000000000aa",
                    Processes = { new Process { Id = "5a000000-0000-4000-8000-000000000011", Name = "Fibu Q1", StartDate = new DateTime(2025, 1, 1) } }
                },
                Wirtschaftsjahr = new Common.Business.Global.CPM2.Messages.Wirtschaftsjahr
                {
                    GUID = new Guid("6f1c2a10-0000-4000-8000-00000a024001"), Start = new DateTime(2024, 1, 1), End = new DateTime(2024, 12, 31),
                    FibuPeriode = frameDe.FiscalYear.BookkeepingSettings.BookkeepingPeriodEntry.BookkeepingPeriod.Quarterly, FibuPeriodeStart = new DateTime(2024, 1, 1)
                },
                Serienmuster = new SerienmusterCpm
                {
                    Serienstart = new DateTime(2025, 5, 15),
                    TaxConsultingPeriod = frameDe.CalendarYear.RecurringTaxConsultingSettings.TaxConsultingPeriodEntry.TaxConsultingPeriod.Monthly
                }
            };

            Assert.True(Ausfuehren(action, Bibliothek(), "MandantId=10001"));

            var cmd = Gesendet<CreateServiceAgreementFromTemplateCommand>(out var md);
            Assert.Equal(10001u, md.ClientNo);
            var start = Assert.Single(cmd.ServiceAgreement.ProcessStarts);
            Assert.Equal("2025-01-01", start.startDate.Value);
            // No client delivery date was given, so that field stays null.
            Assert.Null(start.clientDeliveryDate);
            var frames = cmd.FramesUpdate.FramesToCreateOrUpdates;
            // Four frames are expected: the fiscal-year frame first and the calendar-year frames
            // from index 2 on.
            Assert.Equal(4, frames.Count);
            var wj2024 = frames[0].FrameDe.FiscalYear;
            // The quarterly bookkeeping period is expected to start at the fiscal year's
            // FibuPeriodeStart.
            Assert.Equal("Quarterly ab 2024-01-01", string.Join(";", wj2024.bookkeeping_settings.BookkeepingPeriods.Select(p => p.bookkeepingPeriod + " ab " + p.From.Value)));
            // The action sets no annual accounts type, and cash basis is expected.
            Assert.Equal(frameDe.FiscalYear.AnnualAccountsType.AnnualAccountTypeCashBasis, wj2024.annual_accounts_settings.TypeOfAnnualAccounts);
            // The series starts in May 2025: 2024 keeps its quarterly returns, 2025 turns monthly from the start.
            Assert.Equal(new[] { "Quarterly ab 2024-01-01", "Monthly ab 2025-05-15" },
                frames.Skip(2).Select(f => string.Join(";", f.FrameDe.CalendarYear.recurring_tax_consulting_settings.TaxConsultingPeriodLists.Select(p => p.tax_consulting_period + " ab " + p.From.Value))));
        }

        [Fact]
        public void RahmenUndLoeschen_SendenEinstellungenUndDieZuLoeschendeVereinbarung()
        {
            var library = Bibliothek();
            var kj = Guid.NewGuid();
            var frames = new UpdateFrameSettingsAction
            {
                Kalenderjahre = new List<UpdateFrameSettingsAction.KalenderjahrSettings>
                {
                    new UpdateFrameSettingsAction.KalenderjahrSettings
                    {
                        // A random calendar-year id is expected back as the FrameId of the single
                        // update.
                        GUID = kj,
                        NewRecurringTaxConsultingPeriods = new List<UpdateFrameSettingsAction.KalenderjahrSettings.TaxConsultingPeriodUpdate>
                        {
                            new UpdateFrameSettingsAction.KalenderjahrSettings.TaxConsultingPeriodUpdate { From = new DateTime(2025, 1, 1), Period = frameDe.CalendarYear.RecurringTaxConsultingSettings.TaxConsultingPeriodEntry.TaxConsultingPeriod.Yearly }
                        }
                    }
                }
            };
            // Frame settings and the delete run on the same library and outbox, and each is read
            // back by its type.
            Assert.True(Ausfuehren(frames, library, "MandantId=10001"));
            // ServiceAgreementId and MandantOrgId are expected unchanged in the delete command.
            // MandantId supplies the client name for the description.
            Assert.True(Ausfuehren(new ServiceAgreementWithProcessesDeleteAction(), library, "MandantId=10001", "ServiceAgreementId=5a000000-0000-4000-8000-000000000001", "MandantOrgId=" + Meier));

            var update = Assert.Single(Gesendet<UpdateFrameSettingsCommand>().FrameSettingsUpdates);
            Assert.Equal(kj.ToString(), update.FrameId.Value);
            Assert.Equal("2025-01-01", Assert.Single(update.FrameDe.CalendarYear.recurring_tax_consulting_settings.TaxConsultingPeriodLists).From.Value);
            var loeschen = Gesendet<ServiceAgreementWithProcessesDeleteCommand>(out var md);
            Assert.Equal("ServiceAgreementWithProcessesDeleteCommand Meier", md.Description);
            Assert.Equal(Meier, loeschen.ServiceAgreementDelete.ClientId.Value);
            Assert.Equal("5a000000-0000-4000-8000-000000000001", loeschen.ServiceAgreementDelete.ServiceAgreementId.Value);
        }

        /// <summary>
        /// A bare "TenantId" makes Ausfuehren skip its default, so the required property is
        /// missing.
        /// </summary>
        [Fact]
        public void PflichtPropertyFehlt_AktionMeldetFehlerUndSendetNichts()
        {
            var action = new FullSyncAction();

            Assert.False(Ausfuehren(action, Bibliothek(), "TenantId"));

            Assert.Equal("Das ActionProperty \"TenantId\" fehlt!", action.Exception.Message);
            // The failed check happens before any upload.
            Assert.Equal(0, AnzahlGesendet());
        }

        /// <summary>
        /// The library is opened while the outbox variable is still set, and only then is the
        /// variable removed, so only the upload step fails. The outer message names the upload and
        /// the inner one the missing variable.
        /// </summary>
        [Fact]
        public void UploadOhneAusgangsordner_FehlerTraegtDenUploadfehlerAlsInnereException()
        {
            var library = Bibliothek();
            Environment.SetEnvironmentVariable(SchedulerAction.OutboxVariable, null);
            var action = new DeactivateClientAction();

            Assert.False(Ausfuehren(action, library, "MandantId=10001"));

            Assert.StartsWith("Fehler beim Upload der Datei", action.Exception.Message);
            Assert.Contains("SDN_OUTBOX", action.Exception.InnerException.Message);
        }

        [Fact]
        public void Header_UebernimmtTenantOperationUndTags_OperationIdWirdMessageId()
        {
            var operation = Guid.NewGuid();

            // The tags text "fibu, quartal ," is split at commas, trimmed, and the empty last
            // piece dropped, giving two tags.
            Header header = FillCommandHelper.GetCommandHeader(new ActionProperty("TenantId", Tenant), new ActionProperty("OperationId", operation.ToString()),
                new ActionProperty("OperationTags", "fibu, quartal ,"), "SyncRolesCommand");

            Assert.Equal(Tenant, header.TenantId.Value);
            Assert.Equal(operation.ToString(), header.OperationId.Value);
            Assert.Equal(new[] { "fibu", "quartal" }, header.OperationTags);
            Assert.Equal("SyncRolesCommand", header.Command);
            // MessageId has to be a parseable Guid.
            Assert.True(Guid.TryParse(header.MessageId.Value, out _));
            // An array property is taken as the tag list directly, with no splitting.
            Assert.Equal(new[] { "a", "b" }, FillCommandHelper.GetCommandHeader(new ActionProperty("TenantId", Tenant), null,
                new ActionProperty("OperationTags", new[] { "a", "b" }), "x").OperationTags);
            // Without an OperationId property the header carries no OperationId at all.
            Assert.Null(FillCommandHelper.GetCommandHeader(new ActionProperty("TenantId", Tenant), null, null, "x").OperationId);

            var eigene = Guid.NewGuid();
            // GetMessageId prefers a parseable OperationId over the Guid passed in. An unparseable
            // value or a null property falls back to that Guid.
            Assert.Equal(operation, FillCommandHelper.GetMessageId(eigene, new ActionProperty("OperationId", operation.ToString())));
            Assert.Equal(eigene, FillCommandHelper.GetMessageId(eigene, new ActionProperty("OperationId", "keine-guid")));
            Assert.Equal(eigene, FillCommandHelper.GetMessageId(eigene, null));
        }

        [Fact]
        public void Datumsumwandlung_DatumOhneZeitUndLeereWerte()
        {
            // The time part is dropped, even a minute before midnight, leaving only year, month
            // and day.
            Assert.Equal("2024-02-29", FillCommandHelper.DateTimeToCPMDate(new DateTime(2024, 2, 29, 23, 59, 0)).Value);
            // A null date maps to null, not to an empty value.
            Assert.Null(FillCommandHelper.DateTimeToCPMDate(null));
            // The date-time form keeps zero-padded hours, minutes and seconds with no offset.
            Assert.Equal("2024-02-29T07:05:09", FillCommandHelper.DateTimeToCPMDateTime(new DateTime(2024, 2, 29, 7, 5, 9)).Value);
        }

        [Fact]
        public void RequestParser_LiestAnfragenDesDienstes()
        {
            // This test writes request files itself and opens no library, so it creates the folder
            // here.
            Directory.CreateDirectory(_outbox);
            var header = new Header { TenantId = new Uuid { Value = Tenant } };
            Guid a = Guid.NewGuid(), b = Guid.NewGuid();
            var gw = new AntiMoneyLaunderingDataForClientRequest { Header = header };
            gw.Clients.Add(new Uuid { Value = a.ToString() });
            var mandanten = new ClientFullSyncRequest { Header = header };
            mandanten.Clients.Add(new SyncRequestData { Id = new Uuid { Value = a.ToString() } });
            mandanten.Clients.Add(new SyncRequestData { Id = new Uuid { Value = b.ToString() } });
            var mitarbeiter = new EmployeeRequest { Header = header };
            mitarbeiter.Employees.Add(new SyncRequestData { Id = new Uuid { Value = b.ToString() } });
            var teil = new FullSyncRequest { Header = header };
            teil.Subsets.Add(SyncSubset.Employees);
            // Local helper: serializes a request with protobuf-net into a file named after its
            // type and returns the path. Each request type gets its own file.
            string Datei<T>(T request) { string f = Path.Combine(_outbox, typeof(T).Name); using (var s = File.Create(f)) Serializer.Serialize(s, request); return f; }
            var parser = new RequestParser();

            // Each parse returns the uuids of the request as Guids and hands back the header's
            // tenant id through its out parameter.
            Assert.Equal(new[] { a }, parser.ParseAntiMoneyLaunderingRequest(Datei(gw), out string t1));
            Assert.Equal(new[] { a, b }, parser.ParseClientFullSyncRequest(Datei(mandanten), out string t2));
            Assert.Equal(new[] { b }, parser.ParseEmployeeSyncRequest(Datei(mitarbeiter), out string t3));
            Assert.Equal(new[] { Tenant, Tenant, Tenant }, new[] { t1, t2, t3 });
            parser.ParseFullSyncRequest(Datei(teil));
            // A request with subsets is a partial sync, and the subsets are reported by name.
            Assert.False(parser.IsFullSync);
            Assert.Equal(new[] { "Employees" }, parser.Subset);
            // A request without subsets is read as a full sync. The same parser object is reused,
            // so IsFullSync is overwritten.
            parser.ParseFullSyncRequest(Datei(new FullSyncRequest { Header = header }));
            Assert.True(parser.IsFullSync);
            // A bare Header is serialized on its own as the change-version request, and Version is
            // expected to be 1.
            parser.ParseChangeVersionRequest(Datei(header));
            Assert.Equal(1, parser.Version);
        }
    }
}
