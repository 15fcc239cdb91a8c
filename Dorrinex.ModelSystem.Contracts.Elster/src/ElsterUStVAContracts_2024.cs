namespace Dorrinex.ModelSystem.Contracts.Elster.UStVA2024 {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://finkonsens.de/elster/elsteranmeldung/ustva/v2024")]
    [System.Xml.Serialization.XmlRootAttribute("Anmeldungssteuern", Namespace="http://finkonsens.de/elster/elsteranmeldung/ustva/v2024", IsNullable=false)]
    public class Anmeldungssteuern_CType {
        
        private string erstellungsdatumField;
        
        private DatenLieferant_1280293165_CType datenLieferantField;
        
        private Steuerfall_1280293165_CType steuerfallField;
        
        private EOP_1280293165_CType eOPField;
        
        private string versionField;
        
        public Anmeldungssteuern_CType() {
            this.versionField = "2024";
        }
        
        public string Erstellungsdatum {
            get {
                return this.erstellungsdatumField;
            }
            set {
                this.erstellungsdatumField = value;
            }
        }
        
        public DatenLieferant_1280293165_CType DatenLieferant {
            get {
                return this.datenLieferantField;
            }
            set {
                this.datenLieferantField = value;
            }
        }
        
        public Steuerfall_1280293165_CType Steuerfall {
            get {
                return this.steuerfallField;
            }
            set {
                this.steuerfallField = value;
            }
        }
        
        public EOP_1280293165_CType EOP {
            get {
                return this.eOPField;
            }
            set {
                this.eOPField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://finkonsens.de/elster/elsteranmeldung/ustva/v2024")]
    public class DatenLieferant_1280293165_CType {
        
        private string nameField;
        
        private string strasseField;
        
        private string pLZField;
        
        private string ortField;
        
        private string telefonField;
        
        private string emailField;
        
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public string Strasse {
            get {
                return this.strasseField;
            }
            set {
                this.strasseField = value;
            }
        }
        
        public string PLZ {
            get {
                return this.pLZField;
            }
            set {
                this.pLZField = value;
            }
        }
        
        public string Ort {
            get {
                return this.ortField;
            }
            set {
                this.ortField = value;
            }
        }
        
        public string Telefon {
            get {
                return this.telefonField;
            }
            set {
                this.telefonField = value;
            }
        }
        
        public string Email {
            get {
                return this.emailField;
            }
            set {
                this.emailField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://finkonsens.de/elster/elsteranmeldung/ustva/v2024")]
    public class EOP_1280293165_CType {
        
        private string transferaufgabeField;
        
        public string Transferaufgabe {
            get {
                return this.transferaufgabeField;
            }
            set {
                this.transferaufgabeField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://finkonsens.de/elster/elsteranmeldung/ustva/v2024")]
    public class Umsatzsteuersondervorauszahlung_m472961002_CType {
        
        private string jahrField;
        
        private string steuernummerField;
        
        private string kz09Field;
        
        private Ja1BaseSType kz10Field;
        
        private bool kz10FieldSpecified;
        
        private Ja1BaseSType kz23Field;
        
        private bool kz23FieldSpecified;
        
        private string kz23_BegruendungField;
        
        private Ja1BaseSType kz26Field;
        
        private bool kz26FieldSpecified;
        
        private Ja1BaseSType kz29Field;
        
        private bool kz29FieldSpecified;
        
        private string kz38Field;
        
        public string Jahr {
            get {
                return this.jahrField;
            }
            set {
                this.jahrField = value;
            }
        }
        
        public string Steuernummer {
            get {
                return this.steuernummerField;
            }
            set {
                this.steuernummerField = value;
            }
        }
        
        public string Kz09 {
            get {
                return this.kz09Field;
            }
            set {
                this.kz09Field = value;
            }
        }
        
        public Ja1BaseSType Kz10 {
            get {
                return this.kz10Field;
            }
            set {
                this.kz10Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Kz10Specified {
            get {
                return this.kz10FieldSpecified;
            }
            set {
                this.kz10FieldSpecified = value;
            }
        }
        
        public Ja1BaseSType Kz23 {
            get {
                return this.kz23Field;
            }
            set {
                this.kz23Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Kz23Specified {
            get {
                return this.kz23FieldSpecified;
            }
            set {
                this.kz23FieldSpecified = value;
            }
        }
        
        public string Kz23_Begruendung {
            get {
                return this.kz23_BegruendungField;
            }
            set {
                this.kz23_BegruendungField = value;
            }
        }
        
        public Ja1BaseSType Kz26 {
            get {
                return this.kz26Field;
            }
            set {
                this.kz26Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Kz26Specified {
            get {
                return this.kz26FieldSpecified;
            }
            set {
                this.kz26FieldSpecified = value;
            }
        }
        
        public Ja1BaseSType Kz29 {
            get {
                return this.kz29Field;
            }
            set {
                this.kz29Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Kz29Specified {
            get {
                return this.kz29FieldSpecified;
            }
            set {
                this.kz29FieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string Kz38 {
            get {
                return this.kz38Field;
            }
            set {
                this.kz38Field = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://finkonsens.de/elster/elsteranmeldung/ustva/v2024")]
    public class Dauerfristverlaengerung_m472961002_CType {
        
        private string jahrField;
        
        private string steuernummerField;
        
        private string kz09Field;
        
        private Ja1BaseSType kz23Field;
        
        private bool kz23FieldSpecified;
        
        private string kz23_BegruendungField;
        
        public string Jahr {
            get {
                return this.jahrField;
            }
            set {
                this.jahrField = value;
            }
        }
        
        public string Steuernummer {
            get {
                return this.steuernummerField;
            }
            set {
                this.steuernummerField = value;
            }
        }
        
        public string Kz09 {
            get {
                return this.kz09Field;
            }
            set {
                this.kz09Field = value;
            }
        }
        
        public Ja1BaseSType Kz23 {
            get {
                return this.kz23Field;
            }
            set {
                this.kz23Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Kz23Specified {
            get {
                return this.kz23FieldSpecified;
            }
            set {
                this.kz23FieldSpecified = value;
            }
        }
        
        public string Kz23_Begruendung {
            get {
                return this.kz23_BegruendungField;
            }
            set {
                this.kz23_BegruendungField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://finkonsens.de/elster/elsteranmeldung/ustva/v2024")]
    public class Umsatzsteuervoranmeldung_m472961002_CType {
        
        private string jahrField;
        
        private Enum_Anmeldungssteuern_Steuerfall_Umsatzsteuervoranmeldung_Zeitraum_SType zeitraumField;
        
        private bool zeitraumFieldSpecified;
        
        private string steuernummerField;
        
        private string kz09Field;
        
        private Ja1BaseSType kz10Field;
        
        private bool kz10FieldSpecified;
        
        private string kz21Field;
        
        private Ja1BaseSType kz22Field;
        
        private bool kz22FieldSpecified;
        
        private Ja1BaseSType kz23Field;
        
        private bool kz23FieldSpecified;
        
        private string kz23_BegruendungField;
        
        private Ja1BaseSType kz26Field;
        
        private bool kz26FieldSpecified;
        
        private Ja1BaseSType kz29Field;
        
        private bool kz29FieldSpecified;
        
        private string kz35Field;
        
        private decimal kz36Field;
        
        private bool kz36FieldSpecified;
        
        private decimal kz37Field;
        
        private bool kz37FieldSpecified;
        
        private decimal kz39Field;
        
        private bool kz39FieldSpecified;
        
        private string kz41Field;
        
        private string kz42Field;
        
        private string kz43Field;
        
        private string kz44Field;
        
        private string kz45Field;
        
        private string kz46Field;
        
        private decimal kz47Field;
        
        private bool kz47FieldSpecified;
        
        private string kz48Field;
        
        private string kz49Field;
        
        private string kz50Field;
        
        private decimal kz59Field;
        
        private bool kz59FieldSpecified;
        
        private string kz60Field;
        
        private decimal kz61Field;
        
        private bool kz61FieldSpecified;
        
        private decimal kz62Field;
        
        private bool kz62FieldSpecified;
        
        private decimal kz63Field;
        
        private bool kz63FieldSpecified;
        
        private decimal kz64Field;
        
        private bool kz64FieldSpecified;
        
        private decimal kz65Field;
        
        private bool kz65FieldSpecified;
        
        private decimal kz66Field;
        
        private bool kz66FieldSpecified;
        
        private decimal kz67Field;
        
        private bool kz67FieldSpecified;
        
        private decimal kz69Field;
        
        private bool kz69FieldSpecified;
        
        private string kz73Field;
        
        private decimal kz74Field;
        
        private bool kz74FieldSpecified;
        
        private string kz76Field;
        
        private string kz77Field;
        
        private decimal kz80Field;
        
        private bool kz80FieldSpecified;
        
        private string kz81Field;
        
        private decimal kz83Field;
        
        private bool kz83FieldSpecified;
        
        private string kz84Field;
        
        private decimal kz85Field;
        
        private bool kz85FieldSpecified;
        
        private string kz86Field;
        
        private string kz87Field;
        
        private string kz89Field;
        
        private string kz91Field;
        
        private string kz93Field;
        
        private string kz90Field;
        
        private string kz94Field;
        
        private string kz95Field;
        
        private decimal kz96Field;
        
        private bool kz96FieldSpecified;
        
        private decimal kz98Field;
        
        private bool kz98FieldSpecified;
        
        public string Jahr {
            get {
                return this.jahrField;
            }
            set {
                this.jahrField = value;
            }
        }
        
        public Enum_Anmeldungssteuern_Steuerfall_Umsatzsteuervoranmeldung_Zeitraum_SType Zeitraum {
            get {
                return this.zeitraumField;
            }
            set {
                this.zeitraumField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ZeitraumSpecified {
            get {
                return this.zeitraumFieldSpecified;
            }
            set {
                this.zeitraumFieldSpecified = value;
            }
        }
        
        public string Steuernummer {
            get {
                return this.steuernummerField;
            }
            set {
                this.steuernummerField = value;
            }
        }
        
        public string Kz09 {
            get {
                return this.kz09Field;
            }
            set {
                this.kz09Field = value;
            }
        }
        
        public Ja1BaseSType Kz10 {
            get {
                return this.kz10Field;
            }
            set {
                this.kz10Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Kz10Specified {
            get {
                return this.kz10FieldSpecified;
            }
            set {
                this.kz10FieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string Kz21 {
            get {
                return this.kz21Field;
            }
            set {
                this.kz21Field = value;
            }
        }
        
        public Ja1BaseSType Kz22 {
            get {
                return this.kz22Field;
            }
            set {
                this.kz22Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Kz22Specified {
            get {
                return this.kz22FieldSpecified;
            }
            set {
                this.kz22FieldSpecified = value;
            }
        }
        
        public Ja1BaseSType Kz23 {
            get {
                return this.kz23Field;
            }
            set {
                this.kz23Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Kz23Specified {
            get {
                return this.kz23FieldSpecified;
            }
            set {
                this.kz23FieldSpecified = value;
            }
        }
        
        public string Kz23_Begruendung {
            get {
                return this.kz23_BegruendungField;
            }
            set {
                this.kz23_BegruendungField = value;
            }
        }
        
        public Ja1BaseSType Kz26 {
            get {
                return this.kz26Field;
            }
            set {
                this.kz26Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Kz26Specified {
            get {
                return this.kz26FieldSpecified;
            }
            set {
                this.kz26FieldSpecified = value;
            }
        }
        
        public Ja1BaseSType Kz29 {
            get {
                return this.kz29Field;
            }
            set {
                this.kz29Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Kz29Specified {
            get {
                return this.kz29FieldSpecified;
            }
            set {
                this.kz29FieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string Kz35 {
            get {
                return this.kz35Field;
            }
            set {
                this.kz35Field = value;
            }
        }
        
        public decimal Kz36 {
            get {
                return this.kz36Field;
            }
            set {
                this.kz36Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Kz36Specified {
            get {
                return this.kz36FieldSpecified;
            }
            set {
                this.kz36FieldSpecified = value;
            }
        }
        
        public decimal Kz37 {
            get {
                return this.kz37Field;
            }
            set {
                this.kz37Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Kz37Specified {
            get {
                return this.kz37FieldSpecified;
            }
            set {
                this.kz37FieldSpecified = value;
            }
        }
        
        public decimal Kz39 {
            get {
                return this.kz39Field;
            }
            set {
                this.kz39Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Kz39Specified {
            get {
                return this.kz39FieldSpecified;
            }
            set {
                this.kz39FieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string Kz41 {
            get {
                return this.kz41Field;
            }
            set {
                this.kz41Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string Kz42 {
            get {
                return this.kz42Field;
            }
            set {
                this.kz42Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string Kz43 {
            get {
                return this.kz43Field;
            }
            set {
                this.kz43Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string Kz44 {
            get {
                return this.kz44Field;
            }
            set {
                this.kz44Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string Kz45 {
            get {
                return this.kz45Field;
            }
            set {
                this.kz45Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string Kz46 {
            get {
                return this.kz46Field;
            }
            set {
                this.kz46Field = value;
            }
        }
        
        public decimal Kz47 {
            get {
                return this.kz47Field;
            }
            set {
                this.kz47Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Kz47Specified {
            get {
                return this.kz47FieldSpecified;
            }
            set {
                this.kz47FieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string Kz48 {
            get {
                return this.kz48Field;
            }
            set {
                this.kz48Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string Kz49 {
            get {
                return this.kz49Field;
            }
            set {
                this.kz49Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string Kz50 {
            get {
                return this.kz50Field;
            }
            set {
                this.kz50Field = value;
            }
        }
        
        public decimal Kz59 {
            get {
                return this.kz59Field;
            }
            set {
                this.kz59Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Kz59Specified {
            get {
                return this.kz59FieldSpecified;
            }
            set {
                this.kz59FieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string Kz60 {
            get {
                return this.kz60Field;
            }
            set {
                this.kz60Field = value;
            }
        }
        
        public decimal Kz61 {
            get {
                return this.kz61Field;
            }
            set {
                this.kz61Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Kz61Specified {
            get {
                return this.kz61FieldSpecified;
            }
            set {
                this.kz61FieldSpecified = value;
            }
        }
        
        public decimal Kz62 {
            get {
                return this.kz62Field;
            }
            set {
                this.kz62Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Kz62Specified {
            get {
                return this.kz62FieldSpecified;
            }
            set {
                this.kz62FieldSpecified = value;
            }
        }
        
        public decimal Kz63 {
            get {
                return this.kz63Field;
            }
            set {
                this.kz63Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Kz63Specified {
            get {
                return this.kz63FieldSpecified;
            }
            set {
                this.kz63FieldSpecified = value;
            }
        }
        
        public decimal Kz64 {
            get {
                return this.kz64Field;
            }
            set {
                this.kz64Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Kz64Specified {
            get {
                return this.kz64FieldSpecified;
            }
            set {
                this.kz64FieldSpecified = value;
            }
        }
        
        public decimal Kz65 {
            get {
                return this.kz65Field;
            }
            set {
                this.kz65Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Kz65Specified {
            get {
                return this.kz65FieldSpecified;
            }
            set {
                this.kz65FieldSpecified = value;
            }
        }
        
        public decimal Kz66 {
            get {
                return this.kz66Field;
            }
            set {
                this.kz66Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Kz66Specified {
            get {
                return this.kz66FieldSpecified;
            }
            set {
                this.kz66FieldSpecified = value;
            }
        }
        
        public decimal Kz67 {
            get {
                return this.kz67Field;
            }
            set {
                this.kz67Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Kz67Specified {
            get {
                return this.kz67FieldSpecified;
            }
            set {
                this.kz67FieldSpecified = value;
            }
        }
        
        public decimal Kz69 {
            get {
                return this.kz69Field;
            }
            set {
                this.kz69Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Kz69Specified {
            get {
                return this.kz69FieldSpecified;
            }
            set {
                this.kz69FieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string Kz73 {
            get {
                return this.kz73Field;
            }
            set {
                this.kz73Field = value;
            }
        }
        
        public decimal Kz74 {
            get {
                return this.kz74Field;
            }
            set {
                this.kz74Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Kz74Specified {
            get {
                return this.kz74FieldSpecified;
            }
            set {
                this.kz74FieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string Kz76 {
            get {
                return this.kz76Field;
            }
            set {
                this.kz76Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string Kz77 {
            get {
                return this.kz77Field;
            }
            set {
                this.kz77Field = value;
            }
        }
        
        public decimal Kz80 {
            get {
                return this.kz80Field;
            }
            set {
                this.kz80Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Kz80Specified {
            get {
                return this.kz80FieldSpecified;
            }
            set {
                this.kz80FieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string Kz81 {
            get {
                return this.kz81Field;
            }
            set {
                this.kz81Field = value;
            }
        }
        
        public decimal Kz83 {
            get {
                return this.kz83Field;
            }
            set {
                this.kz83Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Kz83Specified {
            get {
                return this.kz83FieldSpecified;
            }
            set {
                this.kz83FieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string Kz84 {
            get {
                return this.kz84Field;
            }
            set {
                this.kz84Field = value;
            }
        }
        
        public decimal Kz85 {
            get {
                return this.kz85Field;
            }
            set {
                this.kz85Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Kz85Specified {
            get {
                return this.kz85FieldSpecified;
            }
            set {
                this.kz85FieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string Kz86 {
            get {
                return this.kz86Field;
            }
            set {
                this.kz86Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string Kz87 {
            get {
                return this.kz87Field;
            }
            set {
                this.kz87Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string Kz89 {
            get {
                return this.kz89Field;
            }
            set {
                this.kz89Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string Kz91 {
            get {
                return this.kz91Field;
            }
            set {
                this.kz91Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string Kz93 {
            get {
                return this.kz93Field;
            }
            set {
                this.kz93Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string Kz90 {
            get {
                return this.kz90Field;
            }
            set {
                this.kz90Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string Kz94 {
            get {
                return this.kz94Field;
            }
            set {
                this.kz94Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string Kz95 {
            get {
                return this.kz95Field;
            }
            set {
                this.kz95Field = value;
            }
        }
        
        public decimal Kz96 {
            get {
                return this.kz96Field;
            }
            set {
                this.kz96Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Kz96Specified {
            get {
                return this.kz96FieldSpecified;
            }
            set {
                this.kz96FieldSpecified = value;
            }
        }
        
        public decimal Kz98 {
            get {
                return this.kz98Field;
            }
            set {
                this.kz98Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Kz98Specified {
            get {
                return this.kz98FieldSpecified;
            }
            set {
                this.kz98FieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://finkonsens.de/elster/elsteranmeldung/ustva/v2024")]
    public class Unternehmer_m472961002_CType {
        
        private string bezeichnungField;
        
        private string nameField;
        
        private string vornameField;
        
        private string namensvorsatzField;
        
        private string namenszusatzField;
        
        private string strField;
        
        private string hausnummerField;
        
        private string hNrZusatzField;
        
        private string anschriftenZusatzField;
        
        private string ortField;
        
        private string pLZField;
        
        private string auslandsPLZField;
        
        private string landField;
        
        private string postfachOrtField;
        
        private string postfachField;
        
        private string postfachPLZField;
        
        private string gKPLZField;
        
        private string telefonField;
        
        private string emailField;
        
        public string Bezeichnung {
            get {
                return this.bezeichnungField;
            }
            set {
                this.bezeichnungField = value;
            }
        }
        
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public string Vorname {
            get {
                return this.vornameField;
            }
            set {
                this.vornameField = value;
            }
        }
        
        public string Namensvorsatz {
            get {
                return this.namensvorsatzField;
            }
            set {
                this.namensvorsatzField = value;
            }
        }
        
        public string Namenszusatz {
            get {
                return this.namenszusatzField;
            }
            set {
                this.namenszusatzField = value;
            }
        }
        
        public string Str {
            get {
                return this.strField;
            }
            set {
                this.strField = value;
            }
        }
        
        public string Hausnummer {
            get {
                return this.hausnummerField;
            }
            set {
                this.hausnummerField = value;
            }
        }
        
        public string HNrZusatz {
            get {
                return this.hNrZusatzField;
            }
            set {
                this.hNrZusatzField = value;
            }
        }
        
        public string AnschriftenZusatz {
            get {
                return this.anschriftenZusatzField;
            }
            set {
                this.anschriftenZusatzField = value;
            }
        }
        
        public string Ort {
            get {
                return this.ortField;
            }
            set {
                this.ortField = value;
            }
        }
        
        public string PLZ {
            get {
                return this.pLZField;
            }
            set {
                this.pLZField = value;
            }
        }
        
        public string AuslandsPLZ {
            get {
                return this.auslandsPLZField;
            }
            set {
                this.auslandsPLZField = value;
            }
        }
        
        public string Land {
            get {
                return this.landField;
            }
            set {
                this.landField = value;
            }
        }
        
        public string PostfachOrt {
            get {
                return this.postfachOrtField;
            }
            set {
                this.postfachOrtField = value;
            }
        }
        
        public string Postfach {
            get {
                return this.postfachField;
            }
            set {
                this.postfachField = value;
            }
        }
        
        public string PostfachPLZ {
            get {
                return this.postfachPLZField;
            }
            set {
                this.postfachPLZField = value;
            }
        }
        
        public string GKPLZ {
            get {
                return this.gKPLZField;
            }
            set {
                this.gKPLZField = value;
            }
        }
        
        public string Telefon {
            get {
                return this.telefonField;
            }
            set {
                this.telefonField = value;
            }
        }
        
        public string Email {
            get {
                return this.emailField;
            }
            set {
                this.emailField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://finkonsens.de/elster/elsteranmeldung/ustva/v2024")]
    public class Mandant_m472961002_CType {
        
        private string nameField;
        
        private string vornameField;
        
        private string mandantenNrField;
        
        private string bearbeiterkennzeichenField;
        
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public string Vorname {
            get {
                return this.vornameField;
            }
            set {
                this.vornameField = value;
            }
        }
        
        public string MandantenNr {
            get {
                return this.mandantenNrField;
            }
            set {
                this.mandantenNrField = value;
            }
        }
        
        public string Bearbeiterkennzeichen {
            get {
                return this.bearbeiterkennzeichenField;
            }
            set {
                this.bearbeiterkennzeichenField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://finkonsens.de/elster/elsteranmeldung/ustva/v2024")]
    public class Berater_m472961002_CType {
        
        private string bezeichnungField;
        
        private string nameField;
        
        private string vornameField;
        
        private string namensvorsatzField;
        
        private string namenszusatzField;
        
        private string strField;
        
        private string hausnummerField;
        
        private string hNrZusatzField;
        
        private string anschriftenZusatzField;
        
        private string ortField;
        
        private string pLZField;
        
        private string auslandsPLZField;
        
        private string landField;
        
        private string postfachOrtField;
        
        private string postfachField;
        
        private string postfachPLZField;
        
        private string gKPLZField;
        
        private string telefonField;
        
        private string emailField;
        
        public string Bezeichnung {
            get {
                return this.bezeichnungField;
            }
            set {
                this.bezeichnungField = value;
            }
        }
        
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public string Vorname {
            get {
                return this.vornameField;
            }
            set {
                this.vornameField = value;
            }
        }
        
        public string Namensvorsatz {
            get {
                return this.namensvorsatzField;
            }
            set {
                this.namensvorsatzField = value;
            }
        }
        
        public string Namenszusatz {
            get {
                return this.namenszusatzField;
            }
            set {
                this.namenszusatzField = value;
            }
        }
        
        public string Str {
            get {
                return this.strField;
            }
            set {
                this.strField = value;
            }
        }
        
        public string Hausnummer {
            get {
                return this.hausnummerField;
            }
            set {
                this.hausnummerField = value;
            }
        }
        
        public string HNrZusatz {
            get {
                return this.hNrZusatzField;
            }
            set {
                this.hNrZusatzField = value;
            }
        }
        
        public string AnschriftenZusatz {
            get {
                return this.anschriftenZusatzField;
            }
            set {
                this.anschriftenZusatzField = value;
            }
        }
        
        public string Ort {
            get {
                return this.ortField;
            }
            set {
                this.ortField = value;
            }
        }
        
        public string PLZ {
            get {
                return this.pLZField;
            }
            set {
                this.pLZField = value;
            }
        }
        
        public string AuslandsPLZ {
            get {
                return this.auslandsPLZField;
            }
            set {
                this.auslandsPLZField = value;
            }
        }
        
        public string Land {
            get {
                return this.landField;
            }
            set {
                this.landField = value;
            }
        }
        
        public string PostfachOrt {
            get {
                return this.postfachOrtField;
            }
            set {
                this.postfachOrtField = value;
            }
        }
        
        public string Postfach {
            get {
                return this.postfachField;
            }
            set {
                this.postfachField = value;
            }
        }
        
        public string PostfachPLZ {
            get {
                return this.postfachPLZField;
            }
            set {
                this.postfachPLZField = value;
            }
        }
        
        public string GKPLZ {
            get {
                return this.gKPLZField;
            }
            set {
                this.gKPLZField = value;
            }
        }
        
        public string Telefon {
            get {
                return this.telefonField;
            }
            set {
                this.telefonField = value;
            }
        }
        
        public string Email {
            get {
                return this.emailField;
            }
            set {
                this.emailField = value;
            }
        }
    }
}
