using Common.Foundation.SDNFileUpload;
using RConnect.Definitions;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using eldetec.cpm.api.proto3;

namespace Common.Business.Global.CPM2.Messages
{
    /// <summary>
    /// Gemeinsame Bausteine der CPM2-Befehle: Header, Message-Id, Datumsformate, Mandantenteam,
    /// Rollen und Organisationseinheiten.
    /// </summary>
    public static class FillCommandHelper
    {
        /// <summary>
        /// Header eines Befehls. OperationTags werden als Liste oder als durch Komma getrennter
        /// Einzelwert übernommen; fehlende OperationId/-Tags bleiben leer.
        /// </summary>
        public static Header GetCommandHeader(ActionProperty tenantId, ActionProperty operationId, ActionProperty operationTags, string actionName)
        {
            Header header = new Header
            {
                MessageId = new Uuid { Value = Guid.NewGuid().ToString() },
                TenantId = new Uuid { Value = tenantId.Value },
                Command = actionName,
                CreatedAt = DateTimeToCPMDateTime(DateTime.Now)
            };

            if (operationId != null && !string.IsNullOrEmpty(operationId.Value))
            {
                header.OperationId = new Uuid { Value = operationId.Value };
            }

            if (operationTags != null)
            {
                IEnumerable<string> tags = operationTags.Type == ActionProperty.ValueType.SINGLE
                    ? (operationTags.Value ?? "").Split(',')
                    : operationTags.Values;
                header.OperationTags.AddRange(tags.Select(t => t.Trim()).Where(t => t.Length > 0));
            }

            return header;
        }

        /// <summary>
        /// Eine gültige OperationId wird zur Message-Id, damit die Antwort der Anfrage zugeordnet
        /// werden kann; sonst bleibt die vergebene Message-Id.
        /// </summary>
        public static Guid GetMessageId(Guid messageId, ActionProperty operationId)
        {
            if (operationId != null && Guid.TryParse(operationId.Value, out Guid operationGuid))
            {
                return operationGuid;
            }
            return messageId;
        }

        /// <summary>
        /// Datum ohne Uhrzeit als "yyyy-MM-dd"; null bleibt null.
        /// </summary>
        public static LocalDate DateTimeToCPMDate(DateTime? datum)
        {
            if (!datum.HasValue)
            {
                return null;
            }
            return new LocalDate { Value = datum.Value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) };
        }

        public static LocalDateTime DateTimeToCPMDateTime(DateTime zeitpunkt)
        {
            return new LocalDateTime { Value = zeitpunkt.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture) };
        }

        /// <summary>
        /// Die Uuid eines Mandanten; sie ist zugleich die Id seines Kontakts.
        /// </summary>
        public static Uuid GetMandantUuid(IMandant mandant)
        {
            return new Uuid { Value = mandant.GUID.ToString() };
        }

        /// <summary>
        /// Ein Teammitglied je Zuständigkeit des Mandanten (Mitarbeiter mit Fachbereich als Rolle).
        /// </summary>
        public static void GetClientTeamMembers(List<ClientTeamMember> clientTeamMembers, Uuid clientId, IMandantenDaten mandantenDaten)
        {
            if (mandantenDaten == null || mandantenDaten.Zustaendigkeiten == null)
            {
                return;
            }

            foreach (Zustaendigkeit zustaendigkeit in mandantenDaten.Zustaendigkeiten)
            {
                clientTeamMembers.Add(new ClientTeamMember
                {
                    ClientId = clientId,
                    EmployeeId = new Uuid { Value = zustaendigkeit.MitarbeiterGUID.ToString() },
                    RoleId = new Uuid { Value = zustaendigkeit.FachbereichGUID.ToString() }
                });
            }
        }

        /// <summary>
        /// Der Nachname, den Angehörige ohne eigenen Nachnamen erhalten: Nachname bzw. Name des
        /// Mandanten, sonst seine Kurzbezeichnung, sonst "Mandant &lt;Nr&gt;".
        /// </summary>
        public static string GetPflichtfeldNachname(Client client, string kurzbezeichnung, uint mandantNr)
        {
            Contact contact = client?.Contact;
            if (contact != null)
            {
                if (!string.IsNullOrEmpty(contact.LastName))
                {
                    return contact.LastName;
                }
                if (!string.IsNullOrEmpty(contact.Name))
                {
                    return contact.Name;
                }
            }
            if (!string.IsNullOrEmpty(kurzbezeichnung))
            {
                return kurzbezeichnung;
            }
            return $"Mandant {mandantNr}";
        }

        /// <summary>
        /// Eine Rolle je Fachbereich; der erste als Hauptansprechpartner markierte Fachbereich wird
        /// zurückgegeben (null, wenn keiner markiert ist).
        /// </summary>
        public static void FillRolesList(IBOLibrary library, List<Role> roles, out Fachbereich hauptansprechpartner)
        {
            hauptansprechpartner = null;
            List<Fachbereich> fachbereiche = library.GetFachbereiche();
            if (fachbereiche == null)
            {
                return;
            }

            foreach (Fachbereich fachbereich in fachbereiche)
            {
                roles.Add(new Role
                {
                    Id = new Uuid { Value = fachbereich.GUID.ToString() },
                    Name = fachbereich.Name ?? "",
                    Description = fachbereich.Beschreibung ?? ""
                });
                if (fachbereich.IstHauptansprechpartner && hauptansprechpartner == null)
                {
                    hauptansprechpartner = fachbereich;
                }
            }
        }

        /// <summary>
        /// Null für eine Organisationseinheit ohne GUID.
        /// </summary>
        public static BusinessUnit GetBusinessUnit(CPMBusinessUnit cpmBusinessUnit)
        {
            if (cpmBusinessUnit == null || cpmBusinessUnit.GUID == Guid.Empty)
            {
                return null;
            }

            return new BusinessUnit
            {
                Id = new Uuid { Value = cpmBusinessUnit.GUID.ToString() },
                Name = cpmBusinessUnit.Name ?? "",
                Description = cpmBusinessUnit.Beschreibung ?? "",
                Address = new BusinessUnitCommunication
                {
                    emailAddress = cpmBusinessUnit.Email ?? "",
                    phoneNumber = cpmBusinessUnit.Telefon ?? "",
                    faxNumber = cpmBusinessUnit.Fax ?? "",
                    Address = new BusinessUnitAddress
                    {
                        AddressLine1 = cpmBusinessUnit.Strasse ?? "",
                        PostalCode = cpmBusinessUnit.Plz ?? "",
                        Town = cpmBusinessUnit.Ort ?? "",
                        Country = cpmBusinessUnit.Land ?? ""
                    }
                }
            };
        }

        /// <summary>
        /// Null für eine Gruppe ohne GUID; die Mitglieder werden als SelectedBusinessUnit übernommen.
        /// </summary>
        public static BusinessUnitGroup GetBusinessUnitGroup(CPMBusinessUnitGroup cpmBusinessUnitGroup)
        {
            if (cpmBusinessUnitGroup == null || cpmBusinessUnitGroup.GUID == Guid.Empty)
            {
                return null;
            }

            BusinessUnitGroup businessUnitGroup = new BusinessUnitGroup
            {
                Id = new Uuid { Value = cpmBusinessUnitGroup.GUID.ToString() },
                Name = cpmBusinessUnitGroup.Name ?? "",
                Description = cpmBusinessUnitGroup.Beschreibung ?? ""
            };
            if (cpmBusinessUnitGroup.BusinessUnits != null)
            {
                foreach (Guid businessUnitGuid in cpmBusinessUnitGroup.BusinessUnits)
                {
                    businessUnitGroup.BusinessUnits.Add(new SelectedBusinessUnit { BusinessUnitId = new Uuid { Value = businessUnitGuid.ToString() } });
                }
            }
            return businessUnitGroup;
        }
    }
}
