#pragma warning disable 1591

namespace TORRIVAN.DocumentManagerService {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="DocumentManagerSoap", Namespace="http://tempuri.org/")]
    public partial class DocumentManager : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback SetMetadataOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateTitleAndDateOperationCompleted;
        
        private System.Threading.SendOrPostCallback CheckInOperationCompleted;
        
        private System.Threading.SendOrPostCallback AddDocumentWithDCCOperationCompleted;
        
        private System.Threading.SendOrPostCallback MoveLinksOperationCompleted;
        
        public DocumentManager() {
            this.Url = "http://localhost/CH/TelneTia-Dratelio/WebServices/DocumentManager.asmx";
        }
        
        public event SetMetadataCompletedEventHandler SetMetadataCompleted;
        
        public event UpdateTitleAndDateCompletedEventHandler UpdateTitleAndDateCompleted;
        
        public event CheckInCompletedEventHandler CheckInCompleted;
        
        public event AddDocumentWithDCCCompletedEventHandler AddDocumentWithDCCCompleted;
        
        public event MoveLinksCompletedEventHandler MoveLinksCompleted;
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetTitleAndDate", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public object[] GetTitleAndDate(string dcc, int metadataVersionId) {
            object[] results = this.Invoke("GetTitleAndDate", new object[] {
                        dcc,
                        metadataVersionId});
            return ((object[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SetMetadata", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SetMetadata(int metadataVersionId, int documentSchemaId, string documentName, FieldWithValue[] metadata, bool checkIn) {
            this.Invoke("SetMetadata", new object[] {
                        metadataVersionId,
                        documentSchemaId,
                        documentName,
                        metadata,
                        checkIn});
        }
        
        public void SetMetadataAsync(int metadataVersionId, int documentSchemaId, string documentName, FieldWithValue[] metadata, bool checkIn, object userState) {
            if ((this.SetMetadataOperationCompleted == null)) {
                this.SetMetadataOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetMetadataOperationCompleted);
            }
            this.InvokeAsync("SetMetadata", new object[] {
                        metadataVersionId,
                        documentSchemaId,
                        documentName,
                        metadata,
                        checkIn}, this.SetMetadataOperationCompleted, userState);
        }
        
        private void OnSetMetadataOperationCompleted(object arg) {
            if ((this.SetMetadataCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SetMetadataCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/UpdateTitleAndDate", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void UpdateTitleAndDate(int metadataVersionId, string title, System.DateTime date, string oldDCC) {
            this.Invoke("UpdateTitleAndDate", new object[] {
                        metadataVersionId,
                        title,
                        date,
                        oldDCC});
        }
        
        public void UpdateTitleAndDateAsync(int metadataVersionId, string title, System.DateTime date, string oldDCC, object userState) {
            if ((this.UpdateTitleAndDateOperationCompleted == null)) {
                this.UpdateTitleAndDateOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateTitleAndDateOperationCompleted);
            }
            this.InvokeAsync("UpdateTitleAndDate", new object[] {
                        metadataVersionId,
                        title,
                        date,
                        oldDCC}, this.UpdateTitleAndDateOperationCompleted, userState);
        }
        
        private void OnUpdateTitleAndDateOperationCompleted(object arg) {
            if ((this.UpdateTitleAndDateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateTitleAndDateCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SetMultiMetadata", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SetMultiMetadata(System.Guid selectionId, int documentSchemaId, FieldWithValue[] metadata) {
            this.Invoke("SetMultiMetadata", new object[] {
                        selectionId,
                        documentSchemaId,
                        metadata});
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/AddRemoveFavourites", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void AddRemoveFavourites(int documentId, bool remove) {
            this.Invoke("AddRemoveFavourites", new object[] {
                        documentId,
                        remove});
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetFileExtensions", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public FileExtension[] GetFileExtensions() {
            object[] results = this.Invoke("GetFileExtensions", new object[0]);
            return ((FileExtension[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/CheckIn", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int CheckIn(System.Guid token, bool moveTempFile, string fileName, string documentName, int metadataVersionId, bool emailNotify) {
            object[] results = this.Invoke("CheckIn", new object[] {
                        token,
                        moveTempFile,
                        fileName,
                        documentName,
                        metadataVersionId,
                        emailNotify});
            return ((int)(results[0]));
        }
        
        public void CheckInAsync(System.Guid token, bool moveTempFile, string fileName, string documentName, int metadataVersionId, bool emailNotify, object userState) {
            if ((this.CheckInOperationCompleted == null)) {
                this.CheckInOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCheckInOperationCompleted);
            }
            this.InvokeAsync("CheckIn", new object[] {
                        token,
                        moveTempFile,
                        fileName,
                        documentName,
                        metadataVersionId,
                        emailNotify}, this.CheckInOperationCompleted, userState);
        }
        
        private void OnCheckInOperationCompleted(object arg) {
            if ((this.CheckInCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CheckInCompleted(this, new CheckInCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/AddDocumentWithDCC", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int AddDocumentWithDCC(string dcc, int folderId, int documentSchemaId, string documentName, FieldWithValue[] metadata, System.Guid token, string fileName, System.Guid folderSnapshotId, bool emailNotify, string documentTitle, System.DateTime documentDate, string oldDCC) {
            object[] results = this.Invoke("AddDocumentWithDCC", new object[] {
                        dcc,
                        folderId,
                        documentSchemaId,
                        documentName,
                        metadata,
                        token,
                        fileName,
                        folderSnapshotId,
                        emailNotify,
                        documentTitle,
                        documentDate,
                        oldDCC});
            return ((int)(results[0]));
        }
        
        public void AddDocumentWithDCCAsync(string dcc, int folderId, int documentSchemaId, string documentName, FieldWithValue[] metadata, System.Guid token, string fileName, System.Guid folderSnapshotId, bool emailNotify, string documentTitle, System.DateTime documentDate, string oldDCC, object userState) {
            if ((this.AddDocumentWithDCCOperationCompleted == null)) {
                this.AddDocumentWithDCCOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAddDocumentWithDCCOperationCompleted);
            }
            this.InvokeAsync("AddDocumentWithDCC", new object[] {
                        dcc,
                        folderId,
                        documentSchemaId,
                        documentName,
                        metadata,
                        token,
                        fileName,
                        folderSnapshotId,
                        emailNotify,
                        documentTitle,
                        documentDate,
                        oldDCC}, this.AddDocumentWithDCCOperationCompleted, userState);
        }
        
        private void OnAddDocumentWithDCCOperationCompleted(object arg) {
            if ((this.AddDocumentWithDCCCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AddDocumentWithDCCCompleted(this, new AddDocumentWithDCCCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/MoveLinks", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void MoveLinks(int metadataVersionId, bool allVersions) {
            this.Invoke("MoveLinks", new object[] {
                        metadataVersionId,
                        allVersions});
        }
        
        public void MoveLinksAsync(int metadataVersionId, bool allVersions, object userState) {
            if ((this.MoveLinksOperationCompleted == null)) {
                this.MoveLinksOperationCompleted = new System.Threading.SendOrPostCallback(this.OnMoveLinksOperationCompleted);
            }
            this.InvokeAsync("MoveLinks", new object[] {
                        metadataVersionId,
                        allVersions}, this.MoveLinksOperationCompleted, userState);
        }
        
        private void OnMoveLinksOperationCompleted(object arg) {
            if ((this.MoveLinksCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.MoveLinksCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/PrepareSingleDocumentToDownload", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void PrepareSingleDocumentToDownload(int metadataVersionId, ref System.Guid token, ref long fileSize, ref string fileName) {
            object[] results = this.Invoke("PrepareSingleDocumentToDownload", new object[] {
                        metadataVersionId,
                        token,
                        fileSize,
                        fileName});
            token = ((System.Guid)(results[0]));
            fileSize = ((long)(results[1]));
            fileName = ((string)(results[2]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/CreateSelection", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Guid CreateSelection(Selection selection) {
            object[] results = this.Invoke("CreateSelection", new object[] {
                        selection});
            return ((System.Guid)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/CheckSelectionSchemaType", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void CheckSelectionSchemaType(System.Guid selectionId, ref int schemaType) {
            object[] results = this.Invoke("CheckSelectionSchemaType", new object[] {
                        selectionId,
                        schemaType});
            schemaType = ((int)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/CheckSelectionContent", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void CheckSelectionContent(System.Guid selectionId, ref bool hasSource, ref bool hasShortcuts, ref bool hasCheckedOut, ref bool hasNonArchive, ref bool hasArchive) {
            object[] results = this.Invoke("CheckSelectionContent", new object[] {
                        selectionId,
                        hasSource,
                        hasShortcuts,
                        hasCheckedOut,
                        hasNonArchive,
                        hasArchive});
            hasSource = ((bool)(results[0]));
            hasShortcuts = ((bool)(results[1]));
            hasCheckedOut = ((bool)(results[2]));
            hasNonArchive = ((bool)(results[3]));
            hasArchive = ((bool)(results[4]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetSelectionContent", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public SelectionItem[] GetSelectionContent(System.Guid selectionId) {
            object[] results = this.Invoke("GetSelectionContent", new object[] {
                        selectionId});
            return ((SelectionItem[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/AddVersionLinks", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void AddVersionLinks(System.Guid selectionId, int fromDocumentVersionId) {
            this.Invoke("AddVersionLinks", new object[] {
                        selectionId,
                        fromDocumentVersionId});
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/RemoveVersionLinks", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void RemoveVersionLinks(System.Guid selectionId, int documentVersionId) {
            this.Invoke("RemoveVersionLinks", new object[] {
                        selectionId,
                        documentVersionId});
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/Copy", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void Copy(System.Guid selectionId, int folderId) {
            this.Invoke("Copy", new object[] {
                        selectionId,
                        folderId});
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/Move", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void Move(System.Guid selectionId, int folderId) {
            this.Invoke("Move", new object[] {
                        selectionId,
                        folderId});
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/DeleteDocuments", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void DeleteDocuments(System.Guid selectionId, bool allVersions) {
            this.Invoke("DeleteDocuments", new object[] {
                        selectionId,
                        allVersions});
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/AddShortcut", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void AddShortcut(int sourceDocumentId, int folderId) {
            this.Invoke("AddShortcut", new object[] {
                        sourceDocumentId,
                        folderId});
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetDocumentsInSchemaType", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int GetDocumentsInSchemaType(System.Guid selectionId, int maxNames, DocumentSchemaType type, ref string[] names) {
            object[] results = this.Invoke("GetDocumentsInSchemaType", new object[] {
                        selectionId,
                        maxNames,
                        type,
                        names});
            names = ((string[])(results[1]));
            return ((int)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetSchemaTypesFromSelection", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DocumentWithType[] GetSchemaTypesFromSelection(System.Guid selectionId) {
            object[] results = this.Invoke("GetSchemaTypesFromSelection", new object[] {
                        selectionId});
            return ((DocumentWithType[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/RemoveSelection", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void RemoveSelection(System.Guid selectionId) {
            this.Invoke("RemoveSelection", new object[] {
                        selectionId});
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetCheckedOutDocumentsFromSelection", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void GetCheckedOutDocumentsFromSelection(System.Guid selectionId, int maxNames, ref string[] names, ref int totalCount) {
            object[] results = this.Invoke("GetCheckedOutDocumentsFromSelection", new object[] {
                        selectionId,
                        maxNames,
                        names,
                        totalCount});
            names = ((string[])(results[0]));
            totalCount = ((int)(results[1]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetShortcutsFromSelection", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void GetShortcutsFromSelection(System.Guid selectionId, int maxNames, ref string[] names, ref int totalCount) {
            object[] results = this.Invoke("GetShortcutsFromSelection", new object[] {
                        selectionId,
                        maxNames,
                        names,
                        totalCount});
            names = ((string[])(results[0]));
            totalCount = ((int)(results[1]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/CheckOutDocuments", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void CheckOutDocuments(System.Guid selectionId, bool download) {
            this.Invoke("CheckOutDocuments", new object[] {
                        selectionId,
                        download});
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/CheckInDocumentsWithNoChanges", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void CheckInDocumentsWithNoChanges(System.Guid selectionId, bool emailNotify) {
            this.Invoke("CheckInDocumentsWithNoChanges", new object[] {
                        selectionId,
                        emailNotify});
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetDocumentsToSend", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public EmailDocumentInfo[] GetDocumentsToSend(System.Guid selectionId) {
            object[] results = this.Invoke("GetDocumentsToSend", new object[] {
                        selectionId});
            return ((EmailDocumentInfo[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SendDocuments", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SendDocuments(string to, string subject, string body, int[] metadataVersionIds) {
            this.Invoke("SendDocuments", new object[] {
                        to,
                        subject,
                        body,
                        metadataVersionIds});
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    public delegate void SetMetadataCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    public delegate void UpdateTitleAndDateCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    public delegate void CheckInCompletedEventHandler(object sender, CheckInCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class CheckInCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal CheckInCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public int Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((int)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    public delegate void AddDocumentWithDCCCompletedEventHandler(object sender, AddDocumentWithDCCCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class AddDocumentWithDCCCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal AddDocumentWithDCCCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public int Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((int)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    public delegate void MoveLinksCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(int[]))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class FieldWithValue {
        
        private int fieldIdField;
        
        private object fieldValueField;
        
        public int FieldId {
            get {
                return this.fieldIdField;
            }
            set {
                this.fieldIdField = value;
            }
        }
        
        public object FieldValue {
            get {
                return this.fieldValueField;
            }
            set {
                this.fieldValueField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class SnapshotSelection {
        
        private System.Guid snapshotIdField;
        
        private int[] documentIdListField;
        
        private int[] metadataVersionIdListField;
        
        private bool containsExcludedField;
        
        public System.Guid SnapshotId {
            get {
                return this.snapshotIdField;
            }
            set {
                this.snapshotIdField = value;
            }
        }
        
        public int[] DocumentIdList {
            get {
                return this.documentIdListField;
            }
            set {
                this.documentIdListField = value;
            }
        }
        
        public int[] MetadataVersionIdList {
            get {
                return this.metadataVersionIdListField;
            }
            set {
                this.metadataVersionIdListField = value;
            }
        }
        
        public bool ContainsExcluded {
            get {
                return this.containsExcludedField;
            }
            set {
                this.containsExcludedField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class Selection {
        
        private SnapshotSelection[] snapshotSelectionField;
        
        public SnapshotSelection[] SnapshotSelection {
            get {
                return this.snapshotSelectionField;
            }
            set {
                this.snapshotSelectionField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class SelectionItem {

        
        private int documentVersionIdField;
        
        private string documentNameField;
        
        public int DocumentVersionId {
            get {
                return this.documentVersionIdField;
            }
            set {
                this.documentVersionIdField = value;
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
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class FileExtension {
        
        private int idField;
        
        private string nameField;
        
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
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class DocumentWithType {
        
        private int metadataVersionIdField;
        
        private DocumentSchemaType documentSchemaTypeField;
        
        public int MetadataVersionId {
            get {
                return this.metadataVersionIdField;
            }
            set {
                this.metadataVersionIdField = value;
            }
        }
        
        public DocumentSchemaType DocumentSchemaType {
            get {
                return this.documentSchemaTypeField;
            }
            set {
                this.documentSchemaTypeField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class EmailDocumentInfo {

        
        private int metadataVersionIdField;
        
        private string documentNameField;
        
        public int MetadataVersionId {
            get {
                return this.metadataVersionIdField;
            }
            set {
                this.metadataVersionIdField = value;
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
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public enum DocumentSchemaType {
        
        ElectronicDocument,
        
        ElectronicRecord,
        
        OfflineDocument,
    }
}
