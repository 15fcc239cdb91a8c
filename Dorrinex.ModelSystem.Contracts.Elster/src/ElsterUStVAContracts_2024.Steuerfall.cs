namespace Dorrinex.ModelSystem.Contracts.Elster.UStVA2024 {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://finkonsens.de/elster/elsteranmeldung/ustva/v2024")]
    public class Steuerfall_1280293165_CType {
        
        private Berater_m472961002_CType beraterField;
        
        private Mandant_m472961002_CType mandantField;
        
        private Unternehmer_m472961002_CType unternehmerField;
        
        private object itemField;
        
        public Berater_m472961002_CType Berater {
            get {
                return this.beraterField;
            }
            set {
                this.beraterField = value;
            }
        }
        
        public Mandant_m472961002_CType Mandant {
            get {
                return this.mandantField;
            }
            set {
                this.mandantField = value;
            }
        }
        
        public Unternehmer_m472961002_CType Unternehmer {
            get {
                return this.unternehmerField;
            }
            set {
                this.unternehmerField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Dauerfristverlaengerung", typeof(Dauerfristverlaengerung_m472961002_CType))]
        [System.Xml.Serialization.XmlElementAttribute("Umsatzsteuersondervorauszahlung", typeof(Umsatzsteuersondervorauszahlung_m472961002_CType))]
        [System.Xml.Serialization.XmlElementAttribute("Umsatzsteuervoranmeldung", typeof(Umsatzsteuervoranmeldung_m472961002_CType))]
        public object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://finkonsens.de/elster/elsteranmeldung/ustva/v2024")]
    public enum Ja1BaseSType {
        
        [System.Xml.Serialization.XmlEnumAttribute("1")]
        Item1,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://finkonsens.de/elster/elsteranmeldung/ustva/v2024")]
    public enum Enum_Anmeldungssteuern_Steuerfall_Umsatzsteuervoranmeldung_Zeitraum_SType {
        
        [System.Xml.Serialization.XmlEnumAttribute("01")]
        Item01,
        
        [System.Xml.Serialization.XmlEnumAttribute("02")]
        Item02,
        
        [System.Xml.Serialization.XmlEnumAttribute("03")]
        Item03,
        
        [System.Xml.Serialization.XmlEnumAttribute("04")]
        Item04,
        
        [System.Xml.Serialization.XmlEnumAttribute("05")]
        Item05,
        
        [System.Xml.Serialization.XmlEnumAttribute("06")]
        Item06,
        
        [System.Xml.Serialization.XmlEnumAttribute("07")]
        Item07,
        
        [System.Xml.Serialization.XmlEnumAttribute("08")]
        Item08,
        
        [System.Xml.Serialization.XmlEnumAttribute("09")]
        Item09,
        
        [System.Xml.Serialization.XmlEnumAttribute("10")]
        Item10,
        
        [System.Xml.Serialization.XmlEnumAttribute("11")]
        Item11,
        
        [System.Xml.Serialization.XmlEnumAttribute("12")]
        Item12,
        
        [System.Xml.Serialization.XmlEnumAttribute("41")]
        Item41,
        
        [System.Xml.Serialization.XmlEnumAttribute("42")]
        Item42,
        
        [System.Xml.Serialization.XmlEnumAttribute("43")]
        Item43,
        
        [System.Xml.Serialization.XmlEnumAttribute("44")]
        Item44,
    }
}
