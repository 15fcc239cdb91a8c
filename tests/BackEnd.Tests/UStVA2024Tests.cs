/*
 * Writes an ELSTER 2024 VAT pre-declaration with XmlSerializer and reads it back. The test checks
 * the root element, namespace and version attribute, and that enum values come out as their XML
 * codes. It then checks that the polymorphic Item deserializes back to the declaration type.
 */
using System.IO;
using System.Xml.Serialization;
using Dorrinex.ModelSystem.Contracts.Elster.UStVA2024;
using Xunit;

namespace BackEnd.Tests
{
    public class UStVA2024Tests
    {
        [Fact]
        public void Voranmeldung_WirdMitWurzelNamensraumUndVersionGeschriebenUndGelesen()
        {
            // ZeitraumSpecified and Kz10Specified are set because XmlSerializer omits an optional
            // value-type element whose Specified companion is false.
            var anmeldung = new Anmeldungssteuern_CType
            {
                Erstellungsdatum = "20240210",
                Steuerfall = new Steuerfall_1280293165_CType
                {
                    Unternehmer = new Unternehmer_m472961002_CType { Bezeichnung = "Muster GmbH", Ort = "Köln" },
                    Item = new Umsatzsteuervoranmeldung_m472961002_CType
                    {
                        Jahr = "2024",
                        Zeitraum = Enum_Anmeldungssteuern_Steuerfall_Umsatzsteuervoranmeldung_Zeitraum_SType.Item01,
                        ZeitraumSpecified = true,
                        Steuernummer = "5133081508159",
                        Kz10 = Ja1BaseSType.Item1,
                        Kz10Specified = true,
                    },
                },
            };
            var serializer = new XmlSerializer(typeof(Anmeldungssteuern_CType));
            var writer = new StringWriter();
            serializer.Serialize(writer, anmeldung);
            var xml = writer.ToString();

            Assert.Contains("<Anmeldungssteuern", xml);
            Assert.Contains("xmlns=\"http://finkonsens.de/elster/elsteranmeldung/ustva/v2024\"", xml);
            Assert.Contains("version=\"2024\"", xml);
            // The enum member Item01 is written as its XML code "01".
            Assert.Contains("<Zeitraum>01</Zeitraum>", xml);
            Assert.Contains("<Kz10>1</Kz10>", xml);

            var gelesen = (Anmeldungssteuern_CType)serializer.Deserialize(new StringReader(xml));
            // Steuerfall.Item is typed loosely, so the assert also checks that the concrete type
            // survives the round trip.
            var voranmeldung = Assert.IsType<Umsatzsteuervoranmeldung_m472961002_CType>(gelesen.Steuerfall.Item);
            Assert.Equal(Enum_Anmeldungssteuern_Steuerfall_Umsatzsteuervoranmeldung_Zeitraum_SType.Item01, voranmeldung.Zeitraum);
            Assert.Equal("Muster GmbH", gelesen.Steuerfall.Unternehmer.Bezeichnung);
        }
    }
}
