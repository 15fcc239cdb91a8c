/*
 * Drives CPM2 scheduler actions against an RConnect library and then decodes what they uploaded.
 * Run points RCONNECT_DATA at the JSON data, makes sure the outbox variable names a folder, and
 * runs each action through Ausfuehren, which stamps the tenant, sets properties and reports
 * success or the exception. After the library is closed, each XML message description in the
 * outbox names a protobuf command type and a payload file. The payload is deserialized, and
 * Beschreiben prints its header and type-specific content. Finally AnfragenLesen writes two
 * protobuf requests into the same folder and reads them back through RequestParser.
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
using ProtoBuf.Meta;
using RConnect.Definitions;

namespace Examples
{
    /// <summary>
    /// Part 004: runs CPM2 message actions over the library of stubs/RConnect/data/cpm2.json
    /// (or args[0]), reads every uploaded command back from the outbox (SDN_OUTBOX, else a temp
    /// folder) with protobuf-net and prints what it holds; then parses two request files.
    /// </summary>
    public static class Cpm2Example
    {
        /// <summary>
        /// Ausfuehren writes this tenant into every action unless ohneTenant is true, and
        /// AnfragenLesen puts it into the header of both requests.
        /// </summary>
        private const string TenantId = "3b0e8c9e-4f1d-4a57-9d43-6c2f0a7e1b11";

        public static int Run(string[] args)
        {
            // Climbs from the program folder to the first ancestor that holds BackEnd.sln. If
            // there is none, dir ends as null and the data path falls back to a stubs folder under
            // the current directory.
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (dir != null && !File.Exists(Path.Combine(dir.FullName, "BackEnd.sln")))
                dir = dir.Parent;
            string data = args.Length > 0 ? args[0] : Path.Combine(dir?.FullName ?? ".", "stubs", "RConnect", "data", "cpm2.json");
            // GetFullPath resolves a relative argument against the current directory now, so the
            // variable holds an absolute path whatever the working directory is later.
            Environment.SetEnvironmentVariable("RCONNECT_DATA", Path.GetFullPath(data));
            // An outbox already set in the environment is kept. Only when it is empty is a fresh
            // temp folder chosen, and the variable is set before any action runs, so the listing
            // below reads the folder the actions were given.
            string outbox = Environment.GetEnvironmentVariable(SchedulerAction.OutboxVariable);
            if (string.IsNullOrEmpty(outbox))
            {
                // The first eight hex digits of a new GUID keep separate runs in separate folders.
                outbox = Path.Combine(Path.GetTempPath(), "cpm2-outbox-" + Guid.NewGuid().ToString("N").Substring(0, 8));
                Environment.SetEnvironmentVariable(SchedulerAction.OutboxVariable, outbox);
            }
            Console.WriteLine("Daten:   {0}", Environment.GetEnvironmentVariable("RCONNECT_DATA"));
            Console.WriteLine("Outbox:  {0}", outbox);

            // Opened read-only and disposed before the outbox is read.
            using (IBOLibrary library = ResourceConnection.ConnectToLibrary(OpenMode.MODE_READ))
            {
                Ausfuehren(library, new FullSyncAction());
                // A non-null third element makes Ausfuehren use the array overload of SetProperty.
                // Here the single range string goes in as a one-element array, while
                // SendClientAccessList is a plain string value.
                Ausfuehren(library, new CreateOrUpdateFullClientAction(), ("MandantId", null, new[] { "10001-10002" }), ("SendClientAccessList", "1", null));
                Ausfuehren(library, new CreateOrUpdateEmployeeAction(), ("KanzleiId", "0", null), ("MitarbeiterId", "1", null));
                Ausfuehren(library, new SyncRolesCommandAction());
                Ausfuehren(library, new UpdateTaxAdvisorFirmAction(), ("KanzleiId", "0", null));
                Ausfuehren(library, new SyncClientTeamAction(), ("MandantId", "10001", null));
                Ausfuehren(library, new CreateOrUpdateContactAction(), ("MandantId", "10002", null));
                Ausfuehren(library, new DeactivateClientAction(), ("MandantId", "10002", null), ("OperationId", "0c7d2a55-1111-4c3e-9a1b-5d6e7f809a01", null));
                // This action gets its agreement and fiscal year through object initializers
                // rather than SetProperty. Only MandantId passes through the tuple list, so only
                // MandantId appears in the printed label.
                Ausfuehren(library, new CreateServiceAgreementFromTemplateAction
                {
                    ServiceAgreement = new ServiceAgreement
                    {
                        Id = "5a000000-0000-4000-8000-000000000001", ClientId = "6f1c2a10-0000-4000-8000-000000010001", TemplateId = "5a000000-0000-4000-8000-0000000000aa",
                        Processes = { new Process { Id = "5a000000-0000-4000-8000-000000000011", Name = "Fibu Q1", StartDate = new DateTime(2025, 1, 1), ClientDeliveryDate = new DateTime(2025, 4, 10) } }
                    },
                    Wirtschaftsjahr = new Common.Business.Global.CPM2.Messages.Wirtschaftsjahr
                    {
                        GUID = new Guid("6f1c2a10-0000-4000-8000-00000a025001"), Start = new DateTime(2025, 1, 1), End = new DateTime(2025, 12, 31),
                        FibuPeriode = eldetec.cpm.api.proto3.frameDe.FiscalYear.BookkeepingSettings.BookkeepingPeriodEntry.BookkeepingPeriod.Quarterly,
                        FibuPeriodeStart = new DateTime(2025, 1, 1)
                    }
                }, ("MandantId", "10001", null));

                // Fehlerfälle: ohne TenantId, und ein Mandant, den es nicht gibt.
                Ausfuehren(library, new SyncRolesCommandAction(), ohneTenant: true);
                Ausfuehren(library, new DeleteContactAction(), ("MandantId", "99999", null));
            }

            Console.WriteLine();
            Console.WriteLine("== Outbox ==");
            // Only the *.xml descriptions are listed. Ordering by last write time replays them in
            // upload order, and the path as tie-breaker keeps files with equal timestamps in a
            // stable order. The .req files that AnfragenLesen writes later don't match the
            // pattern.
            foreach (string xml in Directory.GetFiles(outbox, "*.xml").OrderBy(f => File.GetLastWriteTimeUtc(f)).ThenBy(f => f))
            {
                MessageDescription md;
                using (var stream = File.OpenRead(xml))
                    md = (MessageDescription)new XmlSerializer(typeof(MessageDescription)).Deserialize(stream);
                // The description's ActionName becomes a type name in the protobuf contracts'
                // namespace and is looked up in the assembly of Header. Because throwOnError is
                // true, an unknown name throws and ends the listing instead of yielding null.
                Type type = typeof(Header).Assembly.GetType("eldetec.cpm.api.proto3." + md.ActionName, true);
                object command;
                // The payload file is named by the description and sits in the same outbox folder.
                using (var stream = File.OpenRead(Path.Combine(outbox, md.FileName)))
                    command = RuntimeTypeModel.Default.Deserialize(stream, null, type);
                Console.WriteLine("{0} | {1} | ClientNo {2} | messageId {3} | {4}/{5}", md.FileName, md.Description, md.ClientNo, md.messageId, md.Domain, md.DomainId);
                Beschreiben(command);
            }

            Console.WriteLine();
            Console.WriteLine("== Anfragen ==");
            AnfragenLesen(outbox);
            return 0;
        }

        /// <summary>
        /// Overload for the usual case, in which the tenant is always set.
        /// </summary>
        private static void Ausfuehren(IBOLibrary library, SchedulerAction action, params (string Name, string Wert, string[] Werte)[] properties)
        {
            Ausfuehren(library, action, false, properties);
        }

        private static void Ausfuehren(IBOLibrary library, SchedulerAction action, bool ohneTenant, params (string Name, string Wert, string[] Werte)[] properties)
        {
            // TenantId is set before the listed properties, so a tuple named TenantId would
            // overwrite it.
            if (!ohneTenant)
                action.SetProperty("TenantId", TenantId);
            foreach (var p in properties)
            {
                // Werte wins whenever it is non-null. Wert is used only otherwise, even if Wert is
                // itself null.
                if (p.Werte != null)
                    action.SetProperty(p.Name, p.Werte);
                else
                    action.SetProperty(p.Name, p.Wert);
            }
            // Execute reports failure through its return value, and the action's Exception
            // supplies the message. The run goes on, so the error cases above are printed rather
            // than thrown.
            bool ok = action.Execute(library);
            // The label is the action type name followed by Name=value pairs, with multiple values
            // joined by semicolons, padded to 45 columns. For example, the client full sync prints
            // MandantId=10001-10002 and SendClientAccessList=1.
            Console.WriteLine("{0,-45} {1}", action.GetType().Name + "(" + string.Join(", ", properties.Select(p => p.Name + "=" + (p.Wert ?? string.Join(";", p.Werte)))) + ")",
                ok ? "hochgeladen" : "FEHLER: " + action.Exception.Message);
        }

        /// <summary>
        /// Returns the UUID's string or a dash, so null IDs coming out of the ?. chains below print
        /// as "-".
        /// </summary>
        private static string Id(Uuid uuid) { return uuid == null ? "-" : uuid.Value; }

        /// <summary>
        /// Every command type must expose a public property named Header of type Header, because it
        /// is read by reflection before the type switch. Types the switch doesn't list print only
        /// that header line.
        /// </summary>
        private static void Beschreiben(object command)
        {
            Header h = (Header)command.GetType().GetProperty("Header").GetValue(command);
            Console.WriteLine("   Header: Tenant {0}, Command {1}, Operation {2}", Id(h.TenantId), h.Command, Id(h.OperationId));
            switch (command)
            {
                case FullSyncCommand f:
                    // The firm may be absent. In that case ?. passes null into Id, which prints a
                    // dash.
                    Console.WriteLine("   TaxAdvisorFirm: {0} ({1})", f.TaxAdvisorFirm?.Name, Id(f.TaxAdvisorFirm?.Id));
                    // Full sync and client full sync share the same client, contact, relationship
                    // and team summary.
                    Clients(f.Clients, f.Contacts, f.Relationships, f.ClientTeamMembers);
                    foreach (var e in f.Employees) Console.WriteLine("   Employee: {0} {1} ({2}) user {3}", e.FirstName, e.LastName, e.ShortName, e.UserName);
                    foreach (var r in f.Roles) Console.WriteLine("   Role: {0} ({1})", r.Name, Id(r.Id));
                    Console.WriteLine("   RelationshipTypes: {0}", string.Join(", ", f.RelationshipTypes.Select(t => t.Name)));
                    var cc = f.CompanionConfiguration;
                    Console.WriteLine("   Companion: {0} {1}, ClientManager {2}, Help {3} | {4}", cc.CompanionApp, cc.CompanionName, cc.ClientManager?.Name,
                        cc.HelpUrls?.ReadOnlyRoles?.Value, cc.HelpUrls?.ReadOnlyClientTeam?.Value);
                    Console.WriteLine("   BusinessUnits: {0}; Groups: {1}", string.Join(", ", f.BusinessUnits.Select(b => b.Name)),
                        string.Join(", ", f.BusinessUnitGroups.Select(g => g.Name + "[" + g.BusinessUnits.Count + "]")));
                    break;
                case ClientFullSyncCommand cf:
                    Clients(cf.Clients, cf.Contacts, cf.Relationships, cf.ClientTeamMembers);
                    break;
                case CreateOrUpdateEmployeeCommand ce:
                    Console.WriteLine("   Employee: {0} {1} ({2}) {3} {4} active={5}", ce.Employee.FirstName, ce.Employee.LastName, ce.Employee.ShortName, ce.Employee.Email, ce.Employee.EmployeeType, ce.Employee.Active);
                    break;
                case SyncRolesCommand sr:
                    foreach (var r in sr.Roles) Console.WriteLine("   Role: {0} - {1}", r.Name, r.Description);
                    break;
                case UpdateTaxAdvisorFirmCommand ut:
                    Console.WriteLine("   TaxAdvisorFirm: {0} / {1}, {2} {3}, {4}", ut.TaxAdvisorFirm.Name, ut.TaxAdvisorFirm.ShortName, ut.TaxAdvisorFirm.Address?.PostalCode, ut.TaxAdvisorFirm.Address?.City, ut.TaxAdvisorFirm.Email);
                    break;
                case CreateOrUpdateContactCommand co:
                    // If Contact is null, the whole Select is null and the empty array yields an
                    // empty string.
                    Console.WriteLine("   Contact {0}: {1} ({2}), {3}", Id(co.Contact?.Id), co.Contact?.Name, co.Contact?.ContactType,
                        string.Join("; ", co.Contact?.Addresses.Select(a => a.AddressLine1 + ", " + a.PostalCode + " " + a.City) ?? new string[0]));
                    break;
                case SyncClientTeamCommand st:
                    Console.WriteLine("   ClientId {0}", Id(st.ClientId));
                    foreach (var m in st.ClientTeamMembers) Console.WriteLine("   Team: client {0} employee {1} role {2}", Id(m.ClientId), Id(m.EmployeeId), Id(m.RoleId));
                    break;
                case DeactivateClientCommand dc:
                    Console.WriteLine("   ClientId {0}, suppressMissingIdError {1}", Id(dc.ClientId), dc.suppressMissingIdError);
                    break;
                case CreateServiceAgreementFromTemplateCommand sa:
                    Console.WriteLine("   ServiceAgreement {0} client {1} template {2}", Id(sa.ServiceAgreement.ServiceAgreementId), Id(sa.ServiceAgreement.ClientId), Id(sa.ServiceAgreement.TemplateId));
                    foreach (var p in sa.ServiceAgreement.ProcessStarts)
                        Console.WriteLine("   ProcessStart {0}: start {1}, client delivery {2}", p.ProcessName, p.startDate?.Value, p.clientDeliveryDate?.Value);
                    Frames(sa.FramesUpdate.FramesToCreateOrUpdates);
                    break;
            }
        }

        /// <summary>
        /// Prints one line per client with its frame-list count (0 when Frames is null) and its
        /// access-list count, then one line per contact. Relationships and team members are only
        /// counted.
        /// </summary>
        private static void Clients(List<Client> clients, List<Contact> contacts, List<Relationship> relationships, List<ClientTeamMember> team)
        {
            foreach (var cl in clients)
            {
                Console.WriteLine("   Client {0}: {1} ({2}) firm={3} frames={4} access={5} since {6}", cl.ClientCode, cl.Contact.Name, cl.Contact.ContactType, cl.isFirm,
                    cl.Frames?.FramesLists.Count ?? 0, cl.clientAccessLists.Count, cl.Authorization?.Start?.Value);
            }
            foreach (var co in contacts) Console.WriteLine("   Contact: {0} {1} born {2}", co.FirstName, co.LastName, co.BirthDate?.Value);
            Console.WriteLine("   Relationships: {0}, ClientTeamMembers: {1}", relationships.Count, team.Count);
        }

        /// <summary>
        /// A frame prints a WJ line for a fiscal-year part and a KJ line for a calendar-year part:
        /// both lines if both parts are set, nothing if neither is. Missing period settings print
        /// as an empty list, and missing annual-accounts settings print as a dash.
        /// </summary>
        private static void Frames(List<Frame> frames)
        {
            foreach (var fr in frames)
            {
                var fy = fr.FrameDe?.FiscalYear;
                var cy = fr.FrameDe?.CalendarYear;
                if (fy != null)
                    Console.WriteLine("   Frame WJ {0}..{1}: Buchführung {2}, Abschluss {3}", fr.Start.Value, fr.End.Value,
                        string.Join(";", fy.bookkeeping_settings?.BookkeepingPeriods.Select(p => p.bookkeepingPeriod + " ab " + p.From.Value) ?? new string[0]),
                        fy.annual_accounts_settings?.TypeOfAnnualAccounts.ToString() ?? "-");
                if (cy != null)
                    Console.WriteLine("   Frame KJ {0}..{1}: Voranmeldung {2}", fr.Start.Value, fr.End.Value,
                        string.Join(";", cy.recurring_tax_consulting_settings?.TaxConsultingPeriodLists.Select(p => p.tax_consulting_period + " ab " + p.From.Value) ?? new string[0]));
            }
        }

        /// <summary>
        /// Schreibt zwei Anfragen, wie sie der Dienst schickt, und liest sie mit dem RequestParser.
        /// </summary>
        private static void AnfragenLesen(string ordner)
        {
            // One header instance serves both requests, so both carry the same tenant.
            var header = new Header { TenantId = new Uuid { Value = TenantId } };
            var clientRequest = new ClientFullSyncRequest { Header = header };
            clientRequest.Clients.Add(new SyncRequestData { Id = new Uuid { Value = "6f1c2a10-0000-4000-8000-000000010001" } });
            clientRequest.Clients.Add(new SyncRequestData { Id = new Uuid { Value = "6f1c2a10-0000-4000-8000-000000010002" } });
            // The request files go into the outbox folder. They are written after the listing and
            // have a .req extension, so they never appear in it.
            string clientFile = Path.Combine(ordner, "ClientFullSyncRequest.req");
            using (var stream = File.Create(clientFile))
                ProtoBuf.Serializer.Serialize(stream, clientRequest);

            var fullRequest = new FullSyncRequest { Header = header };
            fullRequest.Subsets.Add(SyncSubset.Clients);
            fullRequest.Subsets.Add(SyncSubset.Employees);
            string fullFile = Path.Combine(ordner, "FullSyncRequest.req");
            using (var stream = File.Create(fullFile))
                ProtoBuf.Serializer.Serialize(stream, fullRequest);

            // ParseFullSyncRequest leaves its result in the parser's IsFullSync and Subset
            // properties, so those are read only after that call.
            var parser = new RequestParser();
            // Returns the client IDs as GUIDs and hands back the header's tenant through the out
            // parameter.
            List<Guid> clients = parser.ParseClientFullSyncRequest(clientFile, out string tenant);
            Console.WriteLine("ClientFullSyncRequest: Tenant {0}, Mandanten {1}", tenant, string.Join(", ", clients));
            parser.ParseFullSyncRequest(fullFile);
            Console.WriteLine("FullSyncRequest: IsFullSync {0}, Subset {1}", parser.IsFullSync, string.Join(", ", parser.Subset));
        }
    }
}
