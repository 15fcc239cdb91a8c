namespace Dorrinex.ModelSystem.Contracts.Elster.Datenabholung32 {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.elster.de/elsterxml/schema/v11")]
    [System.Xml.Serialization.XmlRootAttribute("Nutzdaten", Namespace="http://www.elster.de/elsterxml/schema/v11", IsNullable=false)]
    public partial class NutzdatenCType_Datenabholung {
        
        private Datenabholung datenabholungField;
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://finkonsens.de/elster/elsterdatenabholung/v3")]
        public Datenabholung Datenabholung {
            get {
                return this.datenabholungField;
            }
            set {
                this.datenabholungField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://finkonsens.de/elster/elsterdatenabholung/v3")]
    [System.Xml.Serialization.XmlRootAttribute("Datenabholung", Namespace="http://finkonsens.de/elster/elsterdatenabholung/v3", IsNullable=false)]
    public partial class Datenabholung {
        
        private PostfachAnfrageRequestCType postfachAnfrageField;
        
        private PostfachAnfrageAntwortCType postfachAnfrageAntwortField;
        
        private DatenabholungVersion versionField;
        
        public PostfachAnfrageRequestCType PostfachAnfrage {
            get {
                return this.postfachAnfrageField;
            }
            set {
                this.postfachAnfrageField = value;
            }
        }
        
        public PostfachAnfrageAntwortCType PostfachAnfrageAntwort {
            get {
                return this.postfachAnfrageAntwortField;
            }
            set {
                this.postfachAnfrageAntwortField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public DatenabholungVersion version {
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://finkonsens.de/elster/elsterdatenabholung/v3")]
    public enum DatenabholungVersion {
        
        [System.Xml.Serialization.XmlEnumAttribute("32")]
        Item32,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://finkonsens.de/elster/elsterdatenabholung/v3")]
    public partial class PostfachAnfrageRequestCType {
        
        private PostfachAnfrageDatenartBereitstellungCType[] datenartBereitstellungField;
        
        private PostfachAnfrageRequestCTypeEinschraenkung einschraenkungField;
        
        private string maxField;
        
        [System.Xml.Serialization.XmlElementAttribute("DatenartBereitstellung")]
        public PostfachAnfrageDatenartBereitstellungCType[] DatenartBereitstellung {
            get {
                return this.datenartBereitstellungField;
            }
            set {
                this.datenartBereitstellungField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public PostfachAnfrageRequestCTypeEinschraenkung einschraenkung {
            get {
                return this.einschraenkungField;
            }
            set {
                this.einschraenkungField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string max {
            get {
                return this.maxField;
            }
            set {
                this.maxField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://finkonsens.de/elster/elsterdatenabholung/v3")]
    public enum PostfachAnfrageRequestCTypeEinschraenkung {
        
        /// <remarks/>
        bestaetigt,
        
        /// <remarks/>
        alle,
        
        /// <remarks/>
        neue,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://finkonsens.de/elster/elsterdatenabholung/v3")]
    public partial class PostfachAnfrageDatenartBereitstellungCType {
        
        private string nameField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://finkonsens.de/elster/elsterdatenabholung/v3")]
    public partial class PostfachAnfrageAntwortCType {
        
        private PAAntwortDatenartBereitstellungCType[] datenartBereitstellungField;
        
        [System.Xml.Serialization.XmlElementAttribute("DatenartBereitstellung")]
        public PAAntwortDatenartBereitstellungCType[] DatenartBereitstellung {
            get {
                return this.datenartBereitstellungField;
            }
            set {
                this.datenartBereitstellungField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://finkonsens.de/elster/elsterdatenabholung/v3")]
    public partial class PAAntwortDatenartBereitstellungCType {
        
        private PAAntwortBereitstellungCType[] bereitstellungenField;
        
        private string nameField;
        
        private string anzahltrefferField;
        
        [System.Xml.Serialization.XmlArrayItemAttribute("Bereitstellung", IsNullable=false)]
        public PAAntwortBereitstellungCType[] Bereitstellungen {
            get {
                return this.bereitstellungenField;
            }
            set {
                this.bereitstellungenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string anzahltreffer {
            get {
                return this.anzahltrefferField;
            }
            set {
                this.anzahltrefferField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://finkonsens.de/elster/elsterdatenabholung/v3")]
    public partial class PAAntwortBereitstellungCType {
        
        private PAAntwortBereitstellungCTypeMetaInformationen metaInformationenField;
        
        private PAAntwortBereitstellungCTypeAnhaenge anhaengeField;
        
        private PAAntwortBereitstellungCTypeDatenpaket datenpaketField;
        
        private string bereitstellungsticketField;
        
        private string idField;
        
        public PAAntwortBereitstellungCTypeMetaInformationen MetaInformationen {
            get {
                return this.metaInformationenField;
            }
            set {
                this.metaInformationenField = value;
            }
        }
        
        public PAAntwortBereitstellungCTypeAnhaenge Anhaenge {
            get {
                return this.anhaengeField;
            }
            set {
                this.anhaengeField = value;
            }
        }
        
        public PAAntwortBereitstellungCTypeDatenpaket Datenpaket {
            get {
                return this.datenpaketField;
            }
            set {
                this.datenpaketField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string bereitstellungsticket {
            get {
                return this.bereitstellungsticketField;
            }
            set {
                this.bereitstellungsticketField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://finkonsens.de/elster/elsterdatenabholung/v3")]
    public partial class PAAntwortBereitstellungCTypeMetaInformationen {
        
        private MetaCType[] metaField;
        
        [System.Xml.Serialization.XmlElementAttribute("Meta")]
        public MetaCType[] Meta {
            get {
                return this.metaField;
            }
            set {
                this.metaField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://finkonsens.de/elster/elsterdatenabholung/v3")]
    public partial class MetaCType {
        
        private string nameField;
        
        private string valueField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://finkonsens.de/elster/elsterdatenabholung/v3")]
    public partial class PAAntwortBereitstellungCTypeAnhaenge {
        
        private PAAntwortBereitstellungCTypeAnhaengeAnhang[] anhangField;
        
        [System.Xml.Serialization.XmlElementAttribute("Anhang")]
        public PAAntwortBereitstellungCTypeAnhaengeAnhang[] Anhang {
            get {
                return this.anhangField;
            }
            set {
                this.anhangField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://finkonsens.de/elster/elsterdatenabholung/v3")]
    public partial class PAAntwortBereitstellungCTypeAnhaengeAnhang {
        
        private string dateibezeichnungField;
        
        private string dateitypField;
        
        private string dateiReferenzIdField;
        
        private MetadatumAnhangCType[] metadatenAnhangField;
        
        public string Dateibezeichnung {
            get {
                return this.dateibezeichnungField;
            }
            set {
                this.dateibezeichnungField = value;
            }
        }
        
        public string Dateityp {
            get {
                return this.dateitypField;
            }
            set {
                this.dateitypField = value;
            }
        }
        
        public string DateiReferenzId {
            get {
                return this.dateiReferenzIdField;
            }
            set {
                this.dateiReferenzIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("MetadatumAnhang", IsNullable=false)]
        public MetadatumAnhangCType[] MetadatenAnhang {
            get {
                return this.metadatenAnhangField;
            }
            set {
                this.metadatenAnhangField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://finkonsens.de/elster/elsterdatenabholung/v3")]
    public partial class MetadatumAnhangCType {
        
        private string schluesselAnhangField;
        
        private string wertAnhangField;
        
        public string SchluesselAnhang {
            get {
                return this.schluesselAnhangField;
            }
            set {
                this.schluesselAnhangField = value;
            }
        }
        
        public string WertAnhang {
            get {
                return this.wertAnhangField;
            }
            set {
                this.wertAnhangField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://finkonsens.de/elster/elsterdatenabholung/v3")]
    public partial class PAAntwortBereitstellungCTypeDatenpaket {
        
        private string referenzIdField;
        
        public string ReferenzId {
            get {
                return this.referenzIdField;
            }
            set {
                this.referenzIdField = value;
            }
        }
    }
}
