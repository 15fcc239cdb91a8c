/*
 * Builds the CPM contact records for a client from its RConnect master data. GetMandantContact
 * turns the master data into the client's own Contact, taking its Id from the client's Uuid,
 * picking person or legal entity from IstNatuerlichePerson and attaching at most one Address.
 * FillContactsForClient appends to two lists owned by the caller: one Contact per spouse or child
 * entry, and one Relationship from the given client contact id to that Contact. The caller should
 * therefore pass the Id of the client's own contact to link the relatives to it. GetAddress is
 * shared with the firm mapping in FillCpmTaxAdvisorFirm.
 */
using RConnect.Definitions;
using System;
using System.Collections.Generic;
using eldetec.cpm.api.proto3;

namespace Common.Business.Global.CPM2.Messages
{
    /// <summary>
    /// Kontakte eines Mandanten: sein eigener Kontakt und seine Angehörigen mit ihren Beziehungen.
    /// </summary>
    public static class FillCpmClientContacts
    {
        /// <summary>
        /// Die beiden Beziehungstypen, die der Full-Sync als RelationshipTypes sendet.
        /// </summary>
        internal const string BeziehungstypEhegatte = "2943f585-e126-45f0-bce9-48c746e0cbe6";
        /// <summary>
        /// GetBeziehungstyp returns this id for the Art "Kind", and it is sent as the
        /// RelationshipType of each child's Relationship.
        /// </summary>
        internal const string BeziehungstypKind = "9ad363bf-2417-4121-bc69-467213f78b8a";

        /// <summary>
        /// Ein Kontakt je Angehörigem (Ehegatte, Kind) und eine Beziehung vom Mandanten zu ihm.
        /// Angehörige ohne Nachnamen erhalten den Pflichtfeld-Nachnamen; andere Beziehungsarten
        /// werden nicht übertragen.
        /// </summary>
        public static void FillContactsForClient(List<Contact> contacts, Uuid clientContactId, IMandantenDaten mandantenDaten, List<Relationship> relationships, string pflichtfeldNachname)
        {
            // Missing master data or a null relationship list leaves both lists unchanged. The two
            // lists themselves are not checked and must not be null.
            if (mandantenDaten == null || mandantenDaten.Beziehungen == null)
            {
                return;
            }

            foreach (Beziehung beziehung in mandantenDaten.Beziehungen)
            {
                // Only "Ehegatte" and "Kind", in any letter case, map to a type id. Every other
                // Art, including null, skips the entry, so no contact and no relationship is added
                // for it.
                string beziehungstyp = GetBeziehungstyp(beziehung.Art);
                if (beziehungstyp == null)
                {
                    continue;
                }

                // The relative's GUID becomes the contact Id, which the Relationship below
                // targets. For example, Vorname "Anna", an empty Nachname and pflichtfeldNachname
                // "X" give FirstName "Anna" and LastName "X".
                Contact contact = new Contact
                {
                    Id = new Uuid { Value = beziehung.GUID.ToString() },
                    ContactType = ContactType.Person,
                    FirstName = beziehung.Vorname ?? "",
                    LastName = string.IsNullOrEmpty(beziehung.Nachname) ? pflichtfeldNachname : beziehung.Nachname,
                    BirthDate = FillCommandHelper.DateTimeToCPMDate(beziehung.Geburtsdatum)
                };
                // Trim drops the joining space when one part is empty: FirstName "" and LastName
                // "B" give "B", not " B".
                contact.Name = (contact.FirstName + " " + contact.LastName).Trim();
                contacts.Add(contact);

                // The direction is client to relative: SourceContact is the client's contact and
                // TargetContact is the contact just added.
                relationships.Add(new Relationship
                {
                    SourceContact = clientContactId,
                    TargetContact = contact.Id,
                    RelationshipType = new Uuid { Value = beziehungstyp }
                });
            }
        }

        /// <summary>
        /// Der Kontakt des Mandanten selbst; seine Id ist die Uuid des Mandanten.
        /// </summary>
        internal static Contact GetMandantContact(IMandant mandant, IMandantenDaten mandantenDaten)
        {
            // Email and Phone fall back to "" when null. The name fields are filled below by
            // contact type.
            Contact contact = new Contact
            {
                Id = FillCommandHelper.GetMandantUuid(mandant),
                ContactType = mandantenDaten.IstNatuerlichePerson ? ContactType.Person : ContactType.LegalEntity,
                Email = mandantenDaten.Email ?? "",
                Phone = mandantenDaten.Telefon ?? ""
            };

            if (mandantenDaten.IstNatuerlichePerson)
            {
                contact.FirstName = mandantenDaten.Vorname ?? "";
                contact.LastName = mandantenDaten.Nachname ?? "";
                contact.Name = (contact.FirstName + " " + contact.LastName).Trim();
                contact.BirthDate = FillCommandHelper.DateTimeToCPMDate(mandantenDaten.Geburtsdatum);
            }
            else
            {
                contact.Name = mandantenDaten.Firmenname ?? "";
            }
            // This fallback covers a legal entity without a Firmenname and a person whose first
            // and last names are both empty, because Trim turns " " into "".
            if (string.IsNullOrEmpty(contact.Name))
            {
                contact.Name = mandant.GetKurzbezeichnung() ?? "";
            }

            // At most one address is attached. It is left out when street, postcode and city are
            // all empty.
            Address address = GetAddress(mandantenDaten);
            if (address != null)
            {
                contact.Addresses.Add(address);
            }
            return contact;
        }

        /// <summary>
        /// Die Anschrift aus den Stammdaten; null, wenn keine Angabe vorhanden ist.
        /// </summary>
        internal static Address GetAddress(IMandantenDaten mandantenDaten)
        {
            // Only these three fields decide. A record with only Land set gets no address, while a
            // record with any one of the three set gets an Address whose empty parts become "".
            if (string.IsNullOrEmpty(mandantenDaten.Strasse) && string.IsNullOrEmpty(mandantenDaten.Plz) && string.IsNullOrEmpty(mandantenDaten.Ort))
            {
                return null;
            }
            return new Address
            {
                AddressLine1 = mandantenDaten.Strasse ?? "",
                PostalCode = mandantenDaten.Plz ?? "",
                City = mandantenDaten.Ort ?? "",
                Country = mandantenDaten.Land ?? ""
            };
        }

        private static string GetBeziehungstyp(string art)
        {
            // The comparison is ordinal and ignores case, so "kind" and "KIND" also match. A null
            // art matches neither and yields null.
            if (string.Equals(art, "Ehegatte", StringComparison.OrdinalIgnoreCase))
            {
                return BeziehungstypEhegatte;
            }
            if (string.Equals(art, "Kind", StringComparison.OrdinalIgnoreCase))
            {
                return BeziehungstypKind;
            }
            return null;
        }
    }
}
