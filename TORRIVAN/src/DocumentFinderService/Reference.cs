#pragma warning disable 1591

namespace TORRIVAN.DocumentFinderService {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="DocumentFinderSoap", Namespace="http://tempuri.org/")]
    public partial class DocumentFinder : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        public DocumentFinder() {
            this.Url = "http://localhost/CH/TelneTia-Dratelio/WebServices/DocumentFinder.asmx";
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetDocumentDetails", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ColumnsWithValues GetDocumentDetails(int metadataVersionId) {
            object[] results = this.Invoke("GetDocumentDetails", new object[] {
                        metadataVersionId});
            return ((ColumnsWithValues)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetDocumentDetailsForSchema", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ColumnsWithValues GetDocumentDetailsForSchema(int metadataVersionId, int documentSchemaId) {
            object[] results = this.Invoke("GetDocumentDetailsForSchema", new object[] {
                        metadataVersionId,
                        documentSchemaId});
            return ((ColumnsWithValues)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetMergedDocuments", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ColumnsWithValues GetMergedDocuments(System.Guid selectionId, int schemaTemplate, int metadataTemplate) {
            object[] results = this.Invoke("GetMergedDocuments", new object[] {
                        selectionId,
                        schemaTemplate,
                        metadataTemplate});
            return ((ColumnsWithValues)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetDocumentDetailsWithChanges", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ColumnsWithValues GetDocumentDetailsWithChanges(int metadataVersionId) {
            object[] results = this.Invoke("GetDocumentDetailsWithChanges", new object[] {
                        metadataVersionId});
            return ((ColumnsWithValues)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetDocumentSystemDetails", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DocumentSystemFields GetDocumentSystemDetails(int metadataVersionId) {
            object[] results = this.Invoke("GetDocumentSystemDetails", new object[] {
                        metadataVersionId});
            return ((DocumentSystemFields)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetDocumentsBySnapshot", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ColumnsWithValues GetDocumentsBySnapshot(System.Guid snapshotId, ref System.Guid newSnapshotId, string viewType, SearchCriteria criteria, ColumnSelector[] sortOrder, int firstRow, int maxCount) {
            object[] results = this.Invoke("GetDocumentsBySnapshot", new object[] {
                        snapshotId,
                        newSnapshotId,
                        viewType,
                        criteria,
                        sortOrder,
                        firstRow,
                        maxCount});
            newSnapshotId = ((System.Guid)(results[1]));
            return ((ColumnsWithValues)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetUserViewFields", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public FieldDefinition[] GetUserViewFields(string viewType) {
            object[] results = this.Invoke("GetUserViewFields", new object[] {
                        viewType});
            return ((FieldDefinition[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetUsageLog", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public UsageLogEntry[] GetUsageLog(UsageLogCriteria criteria) {
            object[] results = this.Invoke("GetUsageLog", new object[] {
                        criteria});
            return ((UsageLogEntry[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/LoadSmartFolder", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public SearchCriteria LoadSmartFolder(int smartFolderId) {
            object[] results = this.Invoke("LoadSmartFolder", new object[] {
                        smartFolderId});
            return ((SearchCriteria)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SaveSmartFolder", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SaveSmartFolder(int smartFolderId, SearchCriteria criteria) {
            this.Invoke("SaveSmartFolder", new object[] {
                        smartFolderId,
                        criteria});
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
    public partial class ColumnsWithValues {
        
        private FieldDefinition[] columnsField;
        
        private DocumentData[] documentValuesField;
        
        public FieldDefinition[] Columns {
            get {
                return this.columnsField;
            }
            set {
                this.columnsField = value;
            }
        }
        
        public DocumentData[] DocumentValues {
            get {
                return this.documentValuesField;
            }
            set {
                this.documentValuesField = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DropdownFieldChoice[]))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ActionType))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class DocumentData {
        
        private object[] dataColumnsField;
        
        private int documentSchemaIdField;
        
        private int metadataVersionIdField;
        
        private int documentIdField;
        
        private int sourceDocumentIdField;
        
        private int documentVersionIdField;
        
        private bool canEditField;
        
        private bool showEditField;
        
        private bool showCheckInField;
        
        private bool canCheckInField;
        
        private bool showCreateShortcutField;
        
        private bool canCreateShortcutField;
        
        private bool showViewHistoryField;
        
        private bool canViewHistoryField;
        
        private bool alertMeOfChangesField;
        
        public object[] DataColumns {
            get {
                return this.dataColumnsField;
            }
            set {
                this.dataColumnsField = value;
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
        
        public int MetadataVersionId {
            get {
                return this.metadataVersionIdField;
            }
            set {
                this.metadataVersionIdField = value;
            }
        }
        
        public int DocumentId {
            get {
                return this.documentIdField;
            }
            set {
                this.documentIdField = value;
            }
        }
        
        public int SourceDocumentId {
            get {
                return this.sourceDocumentIdField;
            }
            set {
                this.sourceDocumentIdField = value;
            }
        }
        
        public int DocumentVersionId {
            get {
                return this.documentVersionIdField;
            }
            set {
                this.documentVersionIdField = value;
            }
        }
        
        public bool CanEdit {
            get {
                return this.canEditField;
            }
            set {
                this.canEditField = value;
            }
        }
        
        public bool ShowEdit {
            get {
                return this.showEditField;
            }
            set {
                this.showEditField = value;
            }
        }
        
        public bool ShowCheckIn {
            get {
                return this.showCheckInField;
            }
            set {
                this.showCheckInField = value;
            }
        }
        
        public bool CanCheckIn {
            get {
                return this.canCheckInField;
            }
            set {
                this.canCheckInField = value;
            }
        }
        
        public bool ShowCreateShortcut {
            get {
                return this.showCreateShortcutField;
            }
            set {
                this.showCreateShortcutField = value;
            }
        }
        
        public bool CanCreateShortcut {
            get {
                return this.canCreateShortcutField;
            }
            set {
                this.canCreateShortcutField = value;
            }
        }
        
        public bool ShowViewHistory {
            get {
                return this.showViewHistoryField;
            }
            set {
                this.showViewHistoryField = value;
            }
        }
        
        public bool CanViewHistory {
            get {
                return this.canViewHistoryField;
            }
            set {
                this.canViewHistoryField = value;
            }
        }
        
        public bool AlertMeOfChanges {
            get {
                return this.alertMeOfChangesField;
            }
            set {
                this.alertMeOfChangesField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class DocumentSystemFields {
        
        private string dCCField;
        
        private string documentTitleField;
        
        private System.DateTime documentDateField;
        
        private string oldDCCField;
        
        private string ownerField;
        
        private string locationField;
        
        private int versionField;
        
        private int lastAvailableVersionField;
        
        private string documentNumberField;
        
        private string typeField;
        
        private string formatField;
        
        private System.DateTime scheduledArchivizationField;
        
        private System.DateTime scheduledDestructionField;
        
        private long fileSizeField;
        
        private string checkOutByField;
        
        private System.DateTime checkOutDateField;
        
        private System.DateTime lastModifiedOnField;
        
        private string lastModifiedByField;
        
        private System.DateTime createdOnField;
        
        private string createdByField;
        
        public string DCC {
            get {
                return this.dCCField;
            }
            set {
                this.dCCField = value;
            }
        }
        
        public string DocumentTitle {
            get {
                return this.documentTitleField;
            }
            set {
                this.documentTitleField = value;
            }
        }
        
        public System.DateTime DocumentDate {
            get {
                return this.documentDateField;
            }
            set {
                this.documentDateField = value;
            }
        }
        
        public string OldDCC {
            get {
                return this.oldDCCField;
            }
            set {
                this.oldDCCField = value;
            }
        }
        
        public string Owner {
            get {
                return this.ownerField;
            }
            set {
                this.ownerField = value;
            }
        }
        
        public string Location {
            get {
                return this.locationField;
            }
            set {
                this.locationField = value;
            }
        }
        
        public int Version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        public int LastAvailableVersion {
            get {
                return this.lastAvailableVersionField;
            }
            set {
                this.lastAvailableVersionField = value;
            }
        }
        
        public string DocumentNumber {
            get {
                return this.documentNumberField;
            }
            set {
                this.documentNumberField = value;
            }
        }
        
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        public string Format {
            get {
                return this.formatField;
            }
            set {
                this.formatField = value;
            }
        }
        
        public System.DateTime ScheduledArchivization {
            get {
                return this.scheduledArchivizationField;
            }
            set {
                this.scheduledArchivizationField = value;
            }
        }
        
        public System.DateTime ScheduledDestruction {
            get {
                return this.scheduledDestructionField;
            }
            set {
                this.scheduledDestructionField = value;
            }
        }
        
        public long FileSize {
            get {
                return this.fileSizeField;
            }
            set {
                this.fileSizeField = value;
            }
        }
        
        public string CheckOutBy {
            get {
                return this.checkOutByField;
            }
            set {
                this.checkOutByField = value;
            }
        }
        
        public System.DateTime CheckOutDate {
            get {
                return this.checkOutDateField;
            }
            set {
                this.checkOutDateField = value;
            }
        }
        
        public System.DateTime LastModifiedOn {
            get {
                return this.lastModifiedOnField;
            }
            set {
                this.lastModifiedOnField = value;
            }
        }
        
        public string LastModifiedBy {
            get {
                return this.lastModifiedByField;
            }
            set {
                this.lastModifiedByField = value;
            }
        }
        
        public System.DateTime CreatedOn {
            get {
                return this.createdOnField;
            }
            set {
                this.createdOnField = value;
            }
        }
        
        public string CreatedBy {
            get {
                return this.createdByField;
            }
            set {
                this.createdByField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class SearchCriteria {
        
        private SearchCondition[] searchConditionsField;
        
        private bool onlyMetadataField;
        
        public SearchCondition[] searchConditions {
            get {
                return this.searchConditionsField;
            }
            set {
                this.searchConditionsField = value;
            }
        }
        
        public bool OnlyMetadata {
            get {
                return this.onlyMetadataField;
            }
            set {
                this.onlyMetadataField = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SearchType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ActionType))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class SearchCondition {
        
        private SearchType searchTypeField;
        
        private Operator operatorTypeField;
        
        private object[] operandsField;
        
        public SearchType searchType {
            get {
                return this.searchTypeField;
            }
            set {
                this.searchTypeField = value;
            }
        }
        
        public Operator operatorType {
            get {
                return this.operatorTypeField;
            }
            set {
                this.operatorTypeField = value;
            }
        }
        
        public object[] operands {
            get {
                return this.operandsField;
            }
            set {
                this.operandsField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class ColumnSelector {
        
        private int idField;
        
        private bool isSystemField;
        
        private bool isAscField;
        
        public int Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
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
        
        public bool IsAsc {
            get {
                return this.isAscField;
            }
            set {
                this.isAscField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class UsageLogCriteria {
        
        private int[] documentVersionIdsField;
        
        private int firstRowField;
        
        private int pageSizeField;
        
        private int sortByField;
        
        private bool isAscField;
        
        public int[] DocumentVersionIds {
            get {
                return this.documentVersionIdsField;
            }
            set {
                this.documentVersionIdsField = value;
            }
        }
        
        public int FirstRow {
            get {
                return this.firstRowField;
            }
            set {
                this.firstRowField = value;
            }
        }
        
        public int PageSize {
            get {
                return this.pageSizeField;
            }
            set {
                this.pageSizeField = value;
            }
        }
        
        public int SortBy {
            get {
                return this.sortByField;
            }
            set {
                this.sortByField = value;
            }
        }
        
        public bool IsAsc {
            get {
                return this.isAscField;
            }
            set {
                this.isAscField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class UsageLogEntry {
        
        private int documentVersionIdField;
        
        private System.DateTime actionDateField;
        
        private string performedByField;
        
        private ActionType typeField;
        
        private int versionField;
        
        private string linkedVersionsField;
        
        private string schemaField;
        
        private string documentNameField;
        
        private int documentIconField;
        
        public int DocumentVersionId {
            get {
                return this.documentVersionIdField;
            }
            set {
                this.documentVersionIdField = value;
            }
        }
        
        public System.DateTime ActionDate {
            get {
                return this.actionDateField;
            }
            set {
                this.actionDateField = value;
            }
        }
        
        public string PerformedBy {
            get {
                return this.performedByField;
            }
            set {
                this.performedByField = value;
            }
        }
        
        public ActionType Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        public int Version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        public string LinkedVersions {
            get {
                return this.linkedVersionsField;
            }
            set {
                this.linkedVersionsField = value;
            }
        }
        
        public string Schema {
            get {
                return this.schemaField;
            }
            set {
                this.schemaField = value;
            }
        }
        
        public string DocumentName {
            get {
                return this.documentNameField;
            }
            set {
                this.documentNameField = value;
            }
        }
        
        public int DocumentIcon {
            get {
                return this.documentIconField;
            }
            set {
                this.documentIconField = value;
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public enum ActionType {
        
        CheckedOut,
        
        Downloaded,
        
        EditMetadata,
        
        CheckedIn,
        
        CheckedInNoChanges,
        
        AddDocument,
        
        ScheduledForDeletion,
        
        Linked,
        
        Moved,
        
        Copied,
        
        Email,
        
        DocumentRecovered,
        
        PermanentlyDeleted,
        
        TransferedFrom,
        
        TransferedTo,
        
        Archived,
        
        CreatedByCopy,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public enum SearchType {
        
        AnywhereInTelneTia,
        
        CabinetId,
        
        DCC,
        
        DateCreated,
        
        DateLastModified,
        
        DocumentDate,
        
        DocumentId,
        
        DocumentName,
        
        DocumentTitle,
        
        DocumentVersionId,
        
        DrawerAndFolderGroup,
        
        DrawerId,
        
        FileSize,
        
        FileType,
        
        FolderId,
        
        FolderName,
        
        IncludeArchive,
        
        IncludeDeleted,
        
        IncludeShortcuts,
        
        IsCheckedOutByUser,
        
        IsLinkedWithDocumentVersion,
        
        IsStarredByUser,
        
        Location,
        
        LogAction,
        
        LogActionPerformer,
        
        LogEntryDate,
        
        MetadataVersionId,
        
        OLDDCC,
        
        OnlyLastVersion,
        
        OwnedBy,
        
        ReturnLastForBinaryVersion,
        
        SchemaFieldValue,
        
        SchemaId,
        
        SchemaWithField,
        
        Tray,
        
        VirtualFolderId,
        
        WithAlert,
        
        WithReminder,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public enum Operator {
        
        Equal,
        
        InList,
        
        Between,
        
        Greater,
        
        Smaller,
        
        GreaterOrEqual,
        
        SmallerOrEqual,
        
        IsBlank,
    }
}
