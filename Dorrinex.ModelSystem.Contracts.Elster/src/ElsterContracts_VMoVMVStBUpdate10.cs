namespace Dorrinex.ModelSystem.Contracts.Elster.VMoVMVStBUpdate10 {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.elster.de/elsterxml/schema/v11")]
    [System.Xml.Serialization.XmlRootAttribute("Nutzdaten", Namespace="http://www.elster.de/elsterxml/schema/v11", IsNullable=false)]
    public partial class NutzdatenCType_VMoVMVStBUpdate {
        
        private VMoVMVStBUpdate_CType vMoVMVStBUpdateField;
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://finkonsens.de/elster/elsterbrm/vmovmvstbupdate/v10")]
        public VMoVMVStBUpdate_CType VMoVMVStBUpdate {
            get {
                return this.vMoVMVStBUpdateField;
            }
            set {
                this.vMoVMVStBUpdateField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://finkonsens.de/elster/elsterbrm/vmovmvstbupdate/v10")]
    [System.Xml.Serialization.XmlRootAttribute("VMoVMVStBUpdate", Namespace="http://finkonsens.de/elster/elsterbrm/vmovmvstbupdate/v10", IsNullable=false)]
    public partial class VMoVMVStBUpdate_CType {
        
        private VMoVMVStBUpdate_m1822733925_CType vMoVMVStBUpdateField;
        
        private string versionField;
        
        public VMoVMVStBUpdate_CType() {
            this.versionField = "10";
        }
        
        public VMoVMVStBUpdate_m1822733925_CType VMoVMVStBUpdate {
            get {
                return this.vMoVMVStBUpdateField;
            }
            set {
                this.vMoVMVStBUpdateField = value;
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://finkonsens.de/elster/elsterbrm/vmovmvstbupdate/v10")]
    public partial class VMoVMVStBUpdate_m1822733925_CType {
        
        private string vollmachtIDField;
        
        private Bekanntgabevollmacht_m1822733925_CType bekanntgabevollmachtField;
        
        private Steuernummern_m1822733925_CType steuernummernField;
        
        private Diva_m1822733925_CType divaField;
        
        public string VollmachtID {
            get {
                return this.vollmachtIDField;
            }
            set {
                this.vollmachtIDField = value;
            }
        }
        
        public Bekanntgabevollmacht_m1822733925_CType Bekanntgabevollmacht {
            get {
                return this.bekanntgabevollmachtField;
            }
            set {
                this.bekanntgabevollmachtField = value;
            }
        }
        
        public Steuernummern_m1822733925_CType Steuernummern {
            get {
                return this.steuernummernField;
            }
            set {
                this.steuernummernField = value;
            }
        }
        
        public Diva_m1822733925_CType Diva {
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://finkonsens.de/elster/elsterbrm/vmovmvstbupdate/v10")]
    public partial class Bekanntgabevollmacht_m1822733925_CType {
        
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://finkonsens.de/elster/elsterbrm/vmovmvstbupdate/v10")]
    public partial class Steuernummern_m1822733925_CType {
        
        private BekannteSteuernummer_m1822733925_CType[] bekannteSteuernummerField;
        
        private NeuaufnahmeSteuernummer_m1822733925_CType neuaufnahmeSteuernummerField;
        
        [System.Xml.Serialization.XmlElementAttribute("BekannteSteuernummer")]
        public BekannteSteuernummer_m1822733925_CType[] BekannteSteuernummer {
            get {
                return this.bekannteSteuernummerField;
            }
            set {
                this.bekannteSteuernummerField = value;
            }
        }
        
        public NeuaufnahmeSteuernummer_m1822733925_CType NeuaufnahmeSteuernummer {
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://finkonsens.de/elster/elsterbrm/vmovmvstbupdate/v10")]
    public partial class BekannteSteuernummer_m1822733925_CType {
        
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://finkonsens.de/elster/elsterbrm/vmovmvstbupdate/v10")]
    public partial class NeuaufnahmeSteuernummer_m1822733925_CType {
        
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://finkonsens.de/elster/elsterbrm/vmovmvstbupdate/v10")]
    public partial class Diva_m1822733925_CType {
        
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://finkonsens.de/elster/elsterbrm/vmovmvstbupdate/v10")]
    public enum JaXBaseSType {
        
        /// <remarks/>
        X,
    }
}
