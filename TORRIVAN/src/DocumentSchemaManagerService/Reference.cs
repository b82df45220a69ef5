#pragma warning disable 1591

namespace TORRIVAN.DocumentSchemaManagerService {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="DocumentSchemaManagerSoap", Namespace="http://tempuri.org/")]
    public partial class DocumentSchemaManager : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        public DocumentSchemaManager() {
            this.Url = "http://localhost/CH/TelneTia-Dratelio/WebServices/DocumentSchemaManager.asmx";
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetDropDownMenuItems", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DropdownFieldChoice[] GetDropDownMenuItems(int metadataFieldId) {
            object[] results = this.Invoke("GetDropDownMenuItems", new object[] {
                        metadataFieldId});
            return ((DropdownFieldChoice[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetDocumentSchemaFields", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public FieldDefinition[] GetDocumentSchemaFields(int documentSchemaId) {
            object[] results = this.Invoke("GetDocumentSchemaFields", new object[] {
                        documentSchemaId});
            return ((FieldDefinition[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetDocumentDetailsFields", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public FieldDefinition[] GetDocumentDetailsFields(int documentSchemaId) {
            object[] results = this.Invoke("GetDocumentDetailsFields", new object[] {
                        documentSchemaId});
            return ((FieldDefinition[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetSchemaListOfDocumentType", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DocumentSchemaItem[] GetSchemaListOfDocumentType(int metadataVersionId) {
            object[] results = this.Invoke("GetSchemaListOfDocumentType", new object[] {
                        metadataVersionId});
            return ((DocumentSchemaItem[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetOfflineSchemaList", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DocumentSchemaItem[] GetOfflineSchemaList() {
            object[] results = this.Invoke("GetOfflineSchemaList", new object[0]);
            return ((DocumentSchemaItem[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetElectronicSchemaList", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DocumentSchemaItem[] GetElectronicSchemaList() {
            object[] results = this.Invoke("GetElectronicSchemaList", new object[0]);
            return ((DocumentSchemaItem[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetAllFileTypesDCCListWithSchemas", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DocumentSchemaItem[] GetAllFileTypesDCCListWithSchemas() {
            object[] results = this.Invoke("GetAllFileTypesDCCListWithSchemas", new object[0]);
            return ((DocumentSchemaItem[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetOfflineDCCListWithSchemas", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DocumentSchemaItem[] GetOfflineDCCListWithSchemas() {
            object[] results = this.Invoke("GetOfflineDCCListWithSchemas", new object[0]);
            return ((DocumentSchemaItem[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetElectronicDCCListWithSchemas", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DocumentSchemaItem[] GetElectronicDCCListWithSchemas() {
            object[] results = this.Invoke("GetElectronicDCCListWithSchemas", new object[0]);
            return ((DocumentSchemaItem[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetSchemaList", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DocumentSchemaItem[] GetSchemaList(bool includeDisabled) {
            object[] results = this.Invoke("GetSchemaList", new object[] {
                        includeDisabled});
            return ((DocumentSchemaItem[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetAllFileTypesSchemaList", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DocumentSchemaItem[] GetAllFileTypesSchemaList() {
            object[] results = this.Invoke("GetAllFileTypesSchemaList", new object[0]);
            return ((DocumentSchemaItem[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetDocumentSchema", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DocumentSchema GetDocumentSchema(int documentSchemaId) {
            object[] results = this.Invoke("GetDocumentSchema", new object[] {
                        documentSchemaId});
            return ((DocumentSchema)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetFieldsOverviewList", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public FieldOverview[] GetFieldsOverviewList() {
            object[] results = this.Invoke("GetFieldsOverviewList", new object[0]);
            return ((FieldOverview[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetGlobalField", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public GlobalFieldDefinition GetGlobalField(int fieldId) {
            object[] results = this.Invoke("GetGlobalField", new object[] {
                        fieldId});
            return ((GlobalFieldDefinition)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/CheckHasAccessToSchemaInCabinet", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool CheckHasAccessToSchemaInCabinet(int documentSchemaId, int cabinetId) {
            object[] results = this.Invoke("CheckHasAccessToSchemaInCabinet", new object[] {
                        documentSchemaId,
                        cabinetId});
            return ((bool)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/AreDocumentTypesCompatible", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool AreDocumentTypesCompatible(int[] documentSchemaIds) {
            object[] results = this.Invoke("AreDocumentTypesCompatible", new object[] {
                        documentSchemaIds});
            return ((bool)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/RequestDCC", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string RequestDCC(int documentSchemaId) {
            object[] results = this.Invoke("RequestDCC", new object[] {
                        documentSchemaId});
            return ((string)(results[0]));
        }
    }
    
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(int[]))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class FieldDefinition {
        
        private bool allowEditField;
        
        private bool allowMultiselectionField;
        
        private int columnIndexField;
        
        private string currencySymbolField;
        
        private string descriptionField;
        
        private DisplayFormat displayFormatField;
        
        private string headerTextField;
        
        private object initialValueField;
        
        private bool isHighlightedField;
        
        private bool isSystemField;
        
        private int maxCharCountField;
        
        private int metadataFieldIdField;
        
        private int[] notRequiredInSchemasField;
        
        private int[] requiredInSchemasField;
        
        private int systemFieldIdField;
        
        private FieldTypes typeField;
        
        public bool AllowEdit {
            get {
                return this.allowEditField;
            }
            set {
                this.allowEditField = value;
            }
        }
        
        public bool AllowMultiselection {
            get {
                return this.allowMultiselectionField;
            }
            set {
                this.allowMultiselectionField = value;
            }
        }
        
        public int ColumnIndex {
            get {
                return this.columnIndexField;
            }
            set {
                this.columnIndexField = value;
            }
        }
        
        public string CurrencySymbol {
            get {
                return this.currencySymbolField;
            }
            set {
                this.currencySymbolField = value;
            }
        }
        
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        public DisplayFormat DisplayFormat {
            get {
                return this.displayFormatField;
            }
            set {
                this.displayFormatField = value;
            }
        }
        
        public string HeaderText {
            get {
                return this.headerTextField;
            }
            set {
                this.headerTextField = value;
            }
        }
        
        public object InitialValue {
            get {
                return this.initialValueField;
            }
            set {
                this.initialValueField = value;
            }
        }
        
        public bool IsHighlighted {
            get {
                return this.isHighlightedField;
            }
            set {
                this.isHighlightedField = value;
            }
        }
        
        public bool IsSystem {
            get {
                return this.isSystemField;
            }
            set {
                this.isSystemField = value;
            }
        }
        
        public int MaxCharCount {
            get {
                return this.maxCharCountField;
            }
            set {
                this.maxCharCountField = value;
            }
        }
        
        public int MetadataFieldId {
            get {
                return this.metadataFieldIdField;
            }
            set {
                this.metadataFieldIdField = value;
            }
        }
        
        public int[] NotRequiredInSchemas {
            get {
                return this.notRequiredInSchemasField;
            }
            set {
                this.notRequiredInSchemasField = value;
            }
        }
        
        public int[] RequiredInSchemas {
            get {
                return this.requiredInSchemasField;
            }
            set {
                this.requiredInSchemasField = value;
            }
        }
        
        public int SystemFieldId {
            get {
                return this.systemFieldIdField;
            }
            set {
                this.systemFieldIdField = value;
            }
        }
        
        public FieldTypes Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class DisplayFormat {
        
        private bool commaSeparatorField;
        
        private string dateOrNegativeFormatField;
        
        private int decimalPlacesField;
        
        private string negativeColorField;
        
        private int rowsField;
        
        public bool CommaSeparator {
            get {
                return this.commaSeparatorField;
            }
            set {
                this.commaSeparatorField = value;
            }
        }
        
        public string DateOrNegativeFormat {
            get {
                return this.dateOrNegativeFormatField;
            }
            set {
                this.dateOrNegativeFormatField = value;
            }
        }
        
        public int DecimalPlaces {
            get {
                return this.decimalPlacesField;
            }
            set {
                this.decimalPlacesField = value;
            }
        }
        
        public string NegativeColor {
            get {
                return this.negativeColorField;
            }
            set {
                this.negativeColorField = value;
            }
        }
        
        public int Rows {
            get {
                return this.rowsField;
            }
            set {
                this.rowsField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class DropdownFieldChoice {
        
        private int idField;
        
        private string valueField;
        
        public int Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class DocumentSchemaItem {
        
        private int idField;
        
        private string nameField;
        
        private int documentSchemaIdField;
        
        private bool canMarkCriticalField;
        
        public int Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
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
        
        public int DocumentSchemaId {
            get {
                return this.documentSchemaIdField;
            }
            set {
                this.documentSchemaIdField = value;
            }
        }
        
        public bool CanMarkCritical {
            get {
                return this.canMarkCriticalField;
            }
            set {
                this.canMarkCriticalField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class DocumentSchema {
        
        private int idField;
        
        private string nameField;
        
        private FieldInfo[] fieldsField;
        
        public int Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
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
        
        public FieldInfo[] Fields {
            get {
                return this.fieldsField;
            }
            set {
                this.fieldsField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class FieldInfo {
        
        private int idField;
        
        private string nameField;
        
        private bool isVisibleField;
        
        public int Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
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
        
        public bool IsVisible {
            get {
                return this.isVisibleField;
            }
            set {
                this.isVisibleField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class FieldOverview {
        
        private int idField;
        
        public int Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class GlobalFieldDefinition {
        
        private int idField;
        
        private string nameField;
        
        private FieldTypes typeField;
        
        private DisplayFormat displayFormatField;
        
        private int maxCharCountField;
        
        private DropdownFieldChoice[] choicesField;
        
        private int[] schemasField;
        
        public int Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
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
        
        public FieldTypes Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        public DisplayFormat DisplayFormat {
            get {
                return this.displayFormatField;
            }
            set {
                this.displayFormatField = value;
            }
        }
        
        public int MaxCharCount {
            get {
                return this.maxCharCountField;
            }
            set {
                this.maxCharCountField = value;
            }
        }
        
        public DropdownFieldChoice[] Choices {
            get {
                return this.choicesField;
            }
            set {
                this.choicesField = value;
            }
        }
        
        public int[] Schemas {
            get {
                return this.schemasField;
            }
            set {
                this.schemasField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public enum FieldTypes {
        
        Text,
        
        Number,
        
        Date,
        
        Currency,
        
        Checkbox,
        
        DropdownMenu,
    }
}
