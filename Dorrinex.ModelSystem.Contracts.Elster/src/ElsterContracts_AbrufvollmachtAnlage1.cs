namespace Dorrinex.ModelSystem.Contracts.Elster.AbrufvollmachtAnlage1 {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.elster.de/elsterxml/schema/v11")]
    [System.Xml.Serialization.XmlRootAttribute("Nutzdaten", Namespace="http://www.elster.de/elsterxml/schema/v11", IsNullable=false)]
    public partial class NutzdatenCType_AbrufvollmachtAnlage {
        
        private AbrufvollmachtAnlage_CType abrufvollmachtAnlageField;
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://finkonsens.de/elster/elsterbrm/abrufvollmachtanlage/v1")]
        public AbrufvollmachtAnlage_CType AbrufvollmachtAnlage {
            get {
                return this.abrufvollmachtAnlageField;
            }
            set {
                this.abrufvollmachtAnlageField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://finkonsens.de/elster/elsterbrm/abrufvollmachtanlage/v1")]
    [System.Xml.Serialization.XmlRootAttribute("AbrufvollmachtAnlage", Namespace="http://finkonsens.de/elster/elsterbrm/abrufvollmachtanlage/v1", IsNullable=false)]
    public partial class AbrufvollmachtAnlage_CType {
        
        private AbrufvollmachtAnlage_m147720481_CType abrufvollmachtAnlageField;
        
        private string versionField;
        
        public AbrufvollmachtAnlage_CType() {
            this.versionField = "1";
        }
        
        public AbrufvollmachtAnlage_m147720481_CType AbrufvollmachtAnlage {
            get {
                return this.abrufvollmachtAnlageField;
            }
            set {
                this.abrufvollmachtAnlageField = value;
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
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://finkonsens.de/elster/elsterbrm/abrufvollmachtanlage/v1")]
    public partial class AbrufvollmachtAnlage_m147720481_CType {
        
        private Vollmachtgeber_m432088127_CType vollmachtgeberField;
        
        private Steuernummern_m432088127_CType steuernummernField;
        
        public Vollmachtgeber_m432088127_CType Vollmachtgeber {
            get {
                return this.vollmachtgeberField;
            }
            set {
                this.vollmachtgeberField = value;
            }
        }
        
        public Steuernummern_m432088127_CType Steuernummern {
            get {
                return this.steuernummernField;
            }
            set {
                this.steuernummernField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://finkonsens.de/elster/elsterbrm/abrufvollmachtanlage/v1")]
    public partial class Vollmachtgeber_m432088127_CType {
        
        private NatuerlichePerson_m28186450_CType natuerlichePersonField;
        
        private NichtNatuerlichePerson_m28186450_CType nichtNatuerlichePersonField;
        
        public NatuerlichePerson_m28186450_CType NatuerlichePerson {
            get {
                return this.natuerlichePersonField;
            }
            set {
                this.natuerlichePersonField = value;
            }
        }
        
        public NichtNatuerlichePerson_m28186450_CType NichtNatuerlichePerson {
            get {
                return this.nichtNatuerlichePersonField;
            }
            set {
                this.nichtNatuerlichePersonField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://finkonsens.de/elster/elsterbrm/abrufvollmachtanlage/v1")]
    public partial class NatuerlichePerson_m28186450_CType {
        
        private string identifikationsnummerField;
        
        private string geburtsdatumField;
        
        private string nameField;
        
        private string vornameField;
        
        public string Identifikationsnummer {
            get {
                return this.identifikationsnummerField;
            }
            set {
                this.identifikationsnummerField = value;
            }
        }
        
        public string Geburtsdatum {
            get {
                return this.geburtsdatumField;
            }
            set {
                this.geburtsdatumField = value;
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
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://finkonsens.de/elster/elsterbrm/abrufvollmachtanlage/v1")]
    public partial class NichtNatuerlichePerson_m28186450_CType {
        
        private string firmennameField;
        
        public string Firmenname {
            get {
                return this.firmennameField;
            }
            set {
                this.firmennameField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://finkonsens.de/elster/elsterbrm/abrufvollmachtanlage/v1")]
    public partial class Steuernummern_m432088127_CType {
        
        private BekannteSteuernummer_m86997349_CType bekannteSteuernummerField;
        
        private NeuaufnahmeSteuernummer_m86997349_CType neuaufnahmeSteuernummerField;
        
        public BekannteSteuernummer_m86997349_CType BekannteSteuernummer {
            get {
                return this.bekannteSteuernummerField;
            }
            set {
                this.bekannteSteuernummerField = value;
            }
        }
        
        public NeuaufnahmeSteuernummer_m86997349_CType NeuaufnahmeSteuernummer {
            get {
                return this.neuaufnahmeSteuernummerField;
            }
            set {
                this.neuaufnahmeSteuernummerField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://finkonsens.de/elster/elsterbrm/abrufvollmachtanlage/v1")]
    public partial class BekannteSteuernummer_m86997349_CType {
        
        private string steuernummerField;
        
        public string Steuernummer {
            get {
                return this.steuernummerField;
            }
            set {
                this.steuernummerField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://finkonsens.de/elster/elsterbrm/abrufvollmachtanlage/v1")]
    public partial class NeuaufnahmeSteuernummer_m86997349_CType {
        
        private string finanzamtField;
        
        public string Finanzamt {
            get {
                return this.finanzamtField;
            }
            set {
                this.finanzamtField = value;
            }
        }
    }
}
