using System;
using System.Globalization;
using System.IO;
using System.Xml.Serialization;
using Dorrinex.ModelSystem.Contracts.Elster.UStVA2024;

namespace Examples
{
    /// <summary>
    /// ustva [Unternehmen] [Jahr] [Monat] [Kz81 Kz86 ...]: builds a UStVA 2024 return of a company for one month,
    /// prints its XML and reads it back.
    /// </summary>
    internal static class UstvaExample
    {
        public static int Run(string[] args)
        {
            var unternehmen = args.Length > 0 ? args[0] : "Muster GmbH";
            var jahr = args.Length > 1 ? args[1] : "2024";
            // The month becomes the enum member name "Item" plus two digits, so 3 gives "Item03".
            // A month without such a member makes Enum.Parse throw.
            var monat = args.Length > 2 ? int.Parse(args[2]) : 1;
            var voranmeldung = new Umsatzsteuervoranmeldung_m472961002_CType
            {
                Jahr = jahr,
                Zeitraum = (Enum_Anmeldungssteuern_Steuerfall_Umsatzsteuervoranmeldung_Zeitraum_SType)
                    Enum.Parse(typeof(Enum_Anmeldungssteuern_Steuerfall_Umsatzsteuervoranmeldung_Zeitraum_SType), "Item" + monat.ToString("00")),
                ZeitraumSpecified = true,
                Steuernummer = "5133081508159",
                Kz10 = Ja1BaseSType.Item1,
                Kz10Specified = true,
            };
            // Kennzahlen: "81=1000" sets Kz81, "66=6543.21" the amount Kz66, "22=1" the flag Kz22
            for (int i = 3; i < args.Length; i++)
            {
                // "66=6543.21" splits into "66" and "6543.21". An argument without '=' has no
                // second part, so it fails at teile[1].
                var teile = args[i].Split('=');
                var property = typeof(Umsatzsteuervoranmeldung_m472961002_CType).GetProperty("Kz" + teile[0]);
                // The text as the Kennzahl's type: an amount in invariant culture, a digit as the enum's member
                var typ = property.PropertyType;
                // An enum-typed Kennzahl takes the member "Item" plus the text, so "22=1" gives
                // Item1. Amounts are parsed with a decimal point, not a comma.
                var wert = typ.IsEnum ? Enum.Parse(typ, "Item" + teile[1]) : Convert.ChangeType(teile[1], typ, CultureInfo.InvariantCulture);
                property.SetValue(voranmeldung, wert);
                // XmlSerializer writes a value member only while its Specified flag is true.
                // Members without such a flag are passed over by the ?. call.
                typeof(Umsatzsteuervoranmeldung_m472961002_CType).GetProperty("Kz" + teile[0] + "Specified")?.SetValue(voranmeldung, true);
            }
            var anmeldung = new Anmeldungssteuern_CType
            {
                Erstellungsdatum = DateTime.Today.ToString("yyyyMMdd", CultureInfo.InvariantCulture),
                Steuerfall = new Steuerfall_1280293165_CType
                {
                    Unternehmer = new Unternehmer_m472961002_CType { Bezeichnung = unternehmen },
                    Item = voranmeldung,
                },
            };
            var serializer = new XmlSerializer(typeof(Anmeldungssteuern_CType));
            var writer = new StringWriter();
            serializer.Serialize(writer, anmeldung);
            Console.WriteLine(writer);

            // Reading back with the same serializer checks that the written XML deserializes to
            // the same type again.
            var gelesen = (Anmeldungssteuern_CType)serializer.Deserialize(new StringReader(writer.ToString()));
            var zurueck = (Umsatzsteuervoranmeldung_m472961002_CType)gelesen.Steuerfall.Item;
            Console.WriteLine("Gelesen: {0}, {1}/{2}, Version {3}", gelesen.Steuerfall.Unternehmer.Bezeichnung, zurueck.Zeitraum, zurueck.Jahr, gelesen.version);
            return 0;
        }
    }
}
