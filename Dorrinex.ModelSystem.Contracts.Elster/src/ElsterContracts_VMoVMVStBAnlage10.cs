namespace Dorrinex.ModelSystem.Contracts.Elster.VMoVMVStBAnlage10 {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.elster.de/elsterxml/schema/v11")]
    [System.Xml.Serialization.XmlRootAttribute("Nutzdaten", Namespace="http://www.elster.de/elsterxml/schema/v11", IsNullable=false)]
    public partial class NutzdatenCType_VMoVMVStBAnlage {
        
        private VMoVMVStBAnlage_CType vMoVMVStBAnlageField;
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://finkonsens.de/elster/elsterbrm/vmovmvstbanlage/v10")]
        public VMoVMVStBAnlage_CType VMoVMVStBAnlage {
            get {
                return this.vMoVMVStBAnlageField;
            }
            set {
                this.vMoVMVStBAnlageField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://finkonsens.de/elster/elsterbrm/vmovmvstbanlage/v10")]
    [System.Xml.Serialization.XmlRootAttribute("VMoVMVStBAnlage", Namespace="http://finkonsens.de/elster/elsterbrm/vmovmvstbanlage/v10", IsNullable=false)]
    public partial class VMoVMVStBAnlage_CType {
        
        private VMoVMVStBAnlage_907919129_CType vMoVMVStBAnlageField;
        
        private string versionField;
        
        public VMoVMVStBAnlage_CType() {
            this.versionField = "10";
        }
        
        public VMoVMVStBAnlage_907919129_CType VMoVMVStBAnlage {
            get {
                return this.vMoVMVStBAnlageField;
            }
            set {
                this.vMoVMVStBAnlageField = value;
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://finkonsens.de/elster/elsterbrm/vmovmvstbanlage/v10")]
    public partial class VMoVMVStBAnlage_907919129_CType {
        
        private Vollmachtgeber_m1011358975_CType vollmachtgeberField;
        
        private Untervollmachten_m1011358975_CType untervollmachtenField;
        
        private SteuerartenUndVerfahren_m2069678751_CType[] ausschlussField;
        
        private Bekanntgabevollmacht_m1011358975_CType bekanntgabevollmachtField;
        
        private ZeitlicheVertretung_m1011358975_CType zeitlicheVertretungField;
        
        private ErloeschenVollmacht_m1011358975_CType erloeschenVollmachtField;
        
        private Abrufbefugnis_m1011358975_CType abrufbefugnisField;
        
        private Steuernummern_m1011358975_CType steuernummernField;
        
        private Diva_m1011358975_CType divaField;
        
        public Vollmachtgeber_m1011358975_CType Vollmachtgeber {
            get {
                return this.vollmachtgeberField;
            }
            set {
                this.vollmachtgeberField = value;
            }
        }
        
        public Untervollmachten_m1011358975_CType Untervollmachten {
            get {
                return this.untervollmachtenField;
            }
            set {
                this.untervollmachtenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("SteuerartenUndVerfahren", IsNullable=false)]
        public SteuerartenUndVerfahren_m2069678751_CType[] Ausschluss {
            get {
                return this.ausschlussField;
            }
            set {
                this.ausschlussField = value;
            }
        }
        
        public Bekanntgabevollmacht_m1011358975_CType Bekanntgabevollmacht {
            get {
                return this.bekanntgabevollmachtField;
            }
            set {
                this.bekanntgabevollmachtField = value;
            }
        }
        
        public ZeitlicheVertretung_m1011358975_CType ZeitlicheVertretung {
            get {
                return this.zeitlicheVertretungField;
            }
            set {
                this.zeitlicheVertretungField = value;
            }
        }
        
        public ErloeschenVollmacht_m1011358975_CType ErloeschenVollmacht {
            get {
                return this.erloeschenVollmachtField;
            }
            set {
                this.erloeschenVollmachtField = value;
            }
        }
        
        public Abrufbefugnis_m1011358975_CType Abrufbefugnis {
            get {
                return this.abrufbefugnisField;
            }
            set {
                this.abrufbefugnisField = value;
            }
        }
        
        public Steuernummern_m1011358975_CType Steuernummern {
            get {
                return this.steuernummernField;
            }
            set {
                this.steuernummernField = value;
            }
        }
        
        public Diva_m1011358975_CType Diva {
            get {
                return this.divaField;
            }
            set {
                this.divaField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://finkonsens.de/elster/elsterbrm/vmovmvstbanlage/v10")]
    public partial class Vollmachtgeber_m1011358975_CType {
        
        private NatuerlichePerson_m607457298_CType natuerlichePersonField;
        
        private NichtNatuerlichePerson_m607457298_CType nichtNatuerlichePersonField;
        
        public NatuerlichePerson_m607457298_CType NatuerlichePerson {
            get {
                return this.natuerlichePersonField;
            }
            set {
                this.natuerlichePersonField = value;
            }
        }
        
        public NichtNatuerlichePerson_m607457298_CType NichtNatuerlichePerson {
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://finkonsens.de/elster/elsterbrm/vmovmvstbanlage/v10")]
    public partial class NatuerlichePerson_m607457298_CType {
        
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://finkonsens.de/elster/elsterbrm/vmovmvstbanlage/v10")]
    public partial class NichtNatuerlichePerson_m607457298_CType {
        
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://finkonsens.de/elster/elsterbrm/vmovmvstbanlage/v10")]
    public partial class Untervollmachten_m1011358975_CType {
        
        private JaXBaseSType untervollmachtenMoeglichField;
        
        private bool untervollmachtenMoeglichFieldSpecified;
        
        public JaXBaseSType UntervollmachtenMoeglich {
            get {
                return this.untervollmachtenMoeglichField;
            }
            set {
                this.untervollmachtenMoeglichField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UntervollmachtenMoeglichSpecified {
            get {
                return this.untervollmachtenMoeglichFieldSpecified;
            }
            set {
                this.untervollmachtenMoeglichFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://finkonsens.de/elster/elsterbrm/vmovmvstbanlage/v10")]
    public partial class SteuerartenUndVerfahren_m2069678751_CType {
        
        private Enum_VMoVMVStBAnlage_Ausschluss_SteuerartenUndVerfahren_SteuerartOderVerfahren_SType steuerartOderVerfahrenField;
        
        private bool steuerartOderVerfahrenFieldSpecified;
        
        public Enum_VMoVMVStBAnlage_Ausschluss_SteuerartenUndVerfahren_SteuerartOderVerfahren_SType SteuerartOderVerfahren {
            get {
                return this.steuerartOderVerfahrenField;
            }
            set {
                this.steuerartOderVerfahrenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SteuerartOderVerfahrenSpecified {
            get {
                return this.steuerartOderVerfahrenFieldSpecified;
            }
            set {
                this.steuerartOderVerfahrenFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://finkonsens.de/elster/elsterbrm/vmovmvstbanlage/v10")]
    public enum Enum_VMoVMVStBAnlage_Ausschluss_SteuerartenUndVerfahren_SteuerartOderVerfahren_SType {
        
        /// <remarks/>
        Einkommensteuer,
        
        /// <remarks/>
        Koerperschaftsteuer,
        
        /// <remarks/>
        Gewerbesteuer,
        
        /// <remarks/>
        Umsatzsteuer,
        
        /// <remarks/>
        Lohnsteuer,
        
        /// <remarks/>
        Erbschaftsteuer,
        
        /// <remarks/>
        Schenkungsteuer,
        
        /// <remarks/>
        Grundsteuer,
        
        /// <remarks/>
        Kraftfahrzeugsteuer,
        
        /// <remarks/>
        Feststellung,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://finkonsens.de/elster/elsterbrm/vmovmvstbanlage/v10")]
    public partial class Bekanntgabevollmacht_m1011358975_CType {
        
        private JaXBaseSType entgegennahmeMahnungenField;
        
        private bool entgegennahmeMahnungenFieldSpecified;
        
        private JaXBaseSType entgegennahmeSteuerbescheideField;
        
        private bool entgegennahmeSteuerbescheideFieldSpecified;
        
        public JaXBaseSType EntgegennahmeMahnungen {
            get {
                return this.entgegennahmeMahnungenField;
            }
            set {
                this.entgegennahmeMahnungenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EntgegennahmeMahnungenSpecified {
            get {
                return this.entgegennahmeMahnungenFieldSpecified;
            }
            set {
                this.entgegennahmeMahnungenFieldSpecified = value;
            }
        }
        
        public JaXBaseSType EntgegennahmeSteuerbescheide {
            get {
                return this.entgegennahmeSteuerbescheideField;
            }
            set {
                this.entgegennahmeSteuerbescheideField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EntgegennahmeSteuerbescheideSpecified {
            get {
                return this.entgegennahmeSteuerbescheideFieldSpecified;
            }
            set {
                this.entgegennahmeSteuerbescheideFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://finkonsens.de/elster/elsterbrm/vmovmvstbanlage/v10")]
    public partial class ZeitlicheVertretung_m1011358975_CType {
        
        private Vollmachtsdauer_1657308138_CType vollmachtsdauerField;
        
        public Vollmachtsdauer_1657308138_CType Vollmachtsdauer {
            get {
                return this.vollmachtsdauerField;
            }
            set {
                this.vollmachtsdauerField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://finkonsens.de/elster/elsterbrm/vmovmvstbanlage/v10")]
    public partial class Vollmachtsdauer_1657308138_CType {
        
        private string abVZField;
        
        private string bisVZField;
        
        public string AbVZ {
            get {
                return this.abVZField;
            }
            set {
                this.abVZField = value;
            }
        }
        
        public string BisVZ {
            get {
                return this.bisVZField;
            }
            set {
                this.bisVZField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://finkonsens.de/elster/elsterbrm/vmovmvstbanlage/v10")]
    public partial class ErloeschenVollmacht_m1011358975_CType {
        
        private Enum_VMoVMVStBAnlage_ErloeschenVollmacht_VollmachtErloeschen_SType vollmachtErloeschenField;
        
        private bool vollmachtErloeschenFieldSpecified;
        
        public Enum_VMoVMVStBAnlage_ErloeschenVollmacht_VollmachtErloeschen_SType VollmachtErloeschen {
            get {
                return this.vollmachtErloeschenField;
            }
            set {
                this.vollmachtErloeschenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VollmachtErloeschenSpecified {
            get {
                return this.vollmachtErloeschenFieldSpecified;
            }
            set {
                this.vollmachtErloeschenFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://finkonsens.de/elster/elsterbrm/vmovmvstbanlage/v10")]
    public enum Enum_VMoVMVStBAnlage_ErloeschenVollmacht_VollmachtErloeschen_SType {
        
        /// <remarks/>
        JaDieVollmachtErloescht,
        
        /// <remarks/>
        NeinDieVollmachtErloeschtNicht,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://finkonsens.de/elster/elsterbrm/vmovmvstbanlage/v10")]
    public partial class Abrufbefugnis_m1011358975_CType {
        
        private JaXBaseSType abrufbefugnisNichtErteiltField;
        
        private bool abrufbefugnisNichtErteiltFieldSpecified;
        
        private JaXBaseSType unbeschraenkteAbrufbefugnisField;
        
        private bool unbeschraenkteAbrufbefugnisFieldSpecified;
        
        public JaXBaseSType AbrufbefugnisNichtErteilt {
            get {
                return this.abrufbefugnisNichtErteiltField;
            }
            set {
                this.abrufbefugnisNichtErteiltField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AbrufbefugnisNichtErteiltSpecified {
            get {
                return this.abrufbefugnisNichtErteiltFieldSpecified;
            }
            set {
                this.abrufbefugnisNichtErteiltFieldSpecified = value;
            }
        }
        
        public JaXBaseSType UnbeschraenkteAbrufbefugnis {
            get {
                return this.unbeschraenkteAbrufbefugnisField;
            }
            set {
                this.unbeschraenkteAbrufbefugnisField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UnbeschraenkteAbrufbefugnisSpecified {
            get {
                return this.unbeschraenkteAbrufbefugnisFieldSpecified;
            }
            set {
                this.unbeschraenkteAbrufbefugnisFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://finkonsens.de/elster/elsterbrm/vmovmvstbanlage/v10")]
    public partial class Steuernummern_m1011358975_CType {
        
        private BekannteSteuernummer_m666268197_CType[] bekannteSteuernummerField;
        
        private NeuaufnahmeSteuernummer_m666268197_CType neuaufnahmeSteuernummerField;
        
        [System.Xml.Serialization.XmlElementAttribute("BekannteSteuernummer")]
        public BekannteSteuernummer_m666268197_CType[] BekannteSteuernummer {
            get {
                return this.bekannteSteuernummerField;
            }
            set {
                this.bekannteSteuernummerField = value;
            }
        }
        
        public NeuaufnahmeSteuernummer_m666268197_CType NeuaufnahmeSteuernummer {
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://finkonsens.de/elster/elsterbrm/vmovmvstbanlage/v10")]
    public partial class BekannteSteuernummer_m666268197_CType {
        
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://finkonsens.de/elster/elsterbrm/vmovmvstbanlage/v10")]
    public partial class NeuaufnahmeSteuernummer_m666268197_CType {
        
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://finkonsens.de/elster/elsterbrm/vmovmvstbanlage/v10")]
    public partial class Diva_m1011358975_CType {
        
        private JaXBaseSType divaTeilnahmeField;
        
        private bool divaTeilnahmeFieldSpecified;
        
        public JaXBaseSType DivaTeilnahme {
            get {
                return this.divaTeilnahmeField;
            }
            set {
                this.divaTeilnahmeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DivaTeilnahmeSpecified {
            get {
                return this.divaTeilnahmeFieldSpecified;
            }
            set {
                this.divaTeilnahmeFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://finkonsens.de/elster/elsterbrm/vmovmvstbanlage/v10")]
    public enum JaXBaseSType {
        
        /// <remarks/>
        X,
    }
}
