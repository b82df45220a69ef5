#pragma warning disable 1591

namespace TORRIVAN.LibraryStructureManagerService {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="LibraryStructureManagerSoap", Namespace="http://tempuri.org/")]
    public partial class LibraryStructureManager : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        public LibraryStructureManager() {
            this.Url = "http://localhost/CH/TelneTia-Dratelio/WebServices/LibraryStructureManager.asmx";
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetCabinetStructure", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Cabinet GetCabinetStructure(int cabinetId) {
            object[] results = this.Invoke("GetCabinetStructure", new object[] {
                        cabinetId});
            return ((Cabinet)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetDrawerStructure", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Drawer GetDrawerStructure(int drawerId) {
            object[] results = this.Invoke("GetDrawerStructure", new object[] {
                        drawerId});
            return ((Drawer)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetCategoryStructure", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Category GetCategoryStructure(int drawerId, int categoryId) {
            object[] results = this.Invoke("GetCategoryStructure", new object[] {
                        drawerId,
                        categoryId});
            return ((Category)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetFolderStructure", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Folder GetFolderStructure(int folderId) {
            object[] results = this.Invoke("GetFolderStructure", new object[] {
                        folderId});
            return ((Folder)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetExpandedRoots", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int[] GetExpandedRoots() {
            object[] results = this.Invoke("GetExpandedRoots", new object[0]);
            return ((int[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SaveExpandedNodes", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SaveExpandedNodes(NodeInfo[] nodes) {
            this.Invoke("SaveExpandedNodes", new object[] {
                        nodes});
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetTreeStructure", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Cabinet[] GetTreeStructure() {
            object[] results = this.Invoke("GetTreeStructure", new object[0]);
            return ((Cabinet[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetArchiveTreeStructure", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Cabinet[] GetArchiveTreeStructure() {
            object[] results = this.Invoke("GetArchiveTreeStructure", new object[0]);
            return ((Cabinet[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetCategoriesForCabinet", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Category[] GetCategoriesForCabinet(int cabinetId) {
            object[] results = this.Invoke("GetCategoriesForCabinet", new object[] {
                        cabinetId});
            return ((Category[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/CopyCabinet", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void CopyCabinet(int sourceCabinetId, string destName) {
            this.Invoke("CopyCabinet", new object[] {
                        sourceCabinetId,
                        destName});
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/CloneCabinet", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void CloneCabinet(int sourceCabinetId, string destName) {
            this.Invoke("CloneCabinet", new object[] {
                        sourceCabinetId,
                        destName});
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/RemoveCabinet", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void RemoveCabinet(int cabinetId, bool force) {
            this.Invoke("RemoveCabinet", new object[] {
                        cabinetId,
                        force});
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/CopyDrawer", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void CopyDrawer(int sourceDrawerId, int destCabinetId, string destName) {
            this.Invoke("CopyDrawer", new object[] {
                        sourceDrawerId,
                        destCabinetId,
                        destName});
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/CloneDrawer", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void CloneDrawer(int sourceDrawerId, int destCabinetId, string destName) {
            this.Invoke("CloneDrawer", new object[] {
                        sourceDrawerId,
                        destCabinetId,
                        destName});
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/RemoveDrawer", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void RemoveDrawer(int drawerId, bool force) {
            this.Invoke("RemoveDrawer", new object[] {
                        drawerId,
                        force});
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/CopyCategory", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void CopyCategory(int sourceDrawerId, int sourceCategoryId, int destDrawerId, string destName) {
            this.Invoke("CopyCategory", new object[] {
                        sourceDrawerId,
                        sourceCategoryId,
                        destDrawerId,
                        destName});
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/CloneCategory", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void CloneCategory(int sourceDrawerId, int sourceCategoryId, int destDrawerId, string destName) {
            this.Invoke("CloneCategory", new object[] {
                        sourceDrawerId,
                        sourceCategoryId,
                        destDrawerId,
                        destName});
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/RemoveCategory", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void RemoveCategory(int categoryId, int drawerId, bool force) {
            this.Invoke("RemoveCategory", new object[] {
                        categoryId,
                        drawerId,
                        force});
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/CopyFolder", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void CopyFolder(int sourceFolderId, int destDrawerId, int destCategoryId, string destName) {
            this.Invoke("CopyFolder", new object[] {
                        sourceFolderId,
                        destDrawerId,
                        destCategoryId,
                        destName});
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/RemoveFolder", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void RemoveFolder(int folderId, bool force) {
            this.Invoke("RemoveFolder", new object[] {
                        folderId,
                        force});
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/MoveDrawer", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void MoveDrawer(int drawerId, int destCabinetId) {
            this.Invoke("MoveDrawer", new object[] {
                        drawerId,
                        destCabinetId});
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/MoveCategory", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void MoveCategory(int drawerId, int categoryId, int destDrawerId) {
            this.Invoke("MoveCategory", new object[] {
                        drawerId,
                        categoryId,
                        destDrawerId});
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/MoveFolder", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void MoveFolder(int folderId, int destDrawerId, int destCategoryId) {
            this.Invoke("MoveFolder", new object[] {
                        folderId,
                        destDrawerId,
                        destCategoryId});
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetCabinetMembers", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Guid[] GetCabinetMembers(int cabinetId) {
            object[] results = this.Invoke("GetCabinetMembers", new object[] {
                        cabinetId});
            return ((System.Guid[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/AddCabinet", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void AddCabinet(string cabinetName, int defaultSchema, System.Guid[] members, bool isArchive) {
            this.Invoke("AddCabinet", new object[] {
                        cabinetName,
                        defaultSchema,
                        members,
                        isArchive});
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/UpdateCabinet", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void UpdateCabinet(int cabinetId, string cabinetName, int defaultSchema, System.Guid[] members) {
            this.Invoke("UpdateCabinet", new object[] {
                        cabinetId,
                        cabinetName,
                        defaultSchema,
                        members});
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/AddDrawer", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void AddDrawer(int cabinetId, string drawerName) {
            this.Invoke("AddDrawer", new object[] {
                        cabinetId,
                        drawerName});
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/UpdateDrawer", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void UpdateDrawer(int drawerId, string drawerName) {
            this.Invoke("UpdateDrawer", new object[] {
                        drawerId,
                        drawerName});
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/AddCategory", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void AddCategory(int cabinetId, string categoryName) {
            this.Invoke("AddCategory", new object[] {
                        cabinetId,
                        categoryName});
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/UpdateCategory", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void UpdateCategory(int categoryId, string categoryName) {
            this.Invoke("UpdateCategory", new object[] {
                        categoryId,
                        categoryName});
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetFolderMembers", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Guid[] GetFolderMembers(int folderId) {
            object[] results = this.Invoke("GetFolderMembers", new object[] {
                        folderId});
            return ((System.Guid[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/AddFolder", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int AddFolder(int drawerId, int categoryId, string folderName, System.Guid[] members) {
            object[] results = this.Invoke("AddFolder", new object[] {
                        drawerId,
                        categoryId,
                        folderName,
                        members});
            return ((int)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/UpdateFolder", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void UpdateFolder(int folderId, string folderName, System.Guid[] members) {
            this.Invoke("UpdateFolder", new object[] {
                        folderId,
                        folderName,
                        members});
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class Cabinet {
        
        private string cabinetNameField;
        
        private int cabinetIdField;
        
        private int defaultSchemaField;
        
        private bool canEditField;
        
        private bool showEditField;
        
        private bool canDeleteField;
        
        private bool showDeleteField;
        
        private bool canAddDrawerField;
        
        private bool showAddDrawerField;
        
        private bool canCopyField;
        
        private bool showCopyField;
        
        private bool canCloneField;
        
        private bool showCloneField;
        
        private bool expandedField;
        
        private Drawer[] drawersField;
        
        public string CabinetName {
            get {
                return this.cabinetNameField;
            }
            set {
                this.cabinetNameField = value;
            }
        }
        
        public int CabinetId {
            get {
                return this.cabinetIdField;
            }
            set {
                this.cabinetIdField = value;
            }
        }
        
        public int DefaultSchema {
            get {
                return this.defaultSchemaField;
            }
            set {
                this.defaultSchemaField = value;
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
        
        public bool CanDelete {
            get {
                return this.canDeleteField;
            }
            set {
                this.canDeleteField = value;
            }
        }
        
        public bool ShowDelete {
            get {
                return this.showDeleteField;
            }
            set {
                this.showDeleteField = value;
            }
        }
        
        public bool CanAddDrawer {
            get {
                return this.canAddDrawerField;
            }
            set {
                this.canAddDrawerField = value;
            }
        }
        
        public bool ShowAddDrawer {
            get {
                return this.showAddDrawerField;
            }
            set {
                this.showAddDrawerField = value;
            }
        }
        
        public bool CanCopy {
            get {
                return this.canCopyField;
            }
            set {
                this.canCopyField = value;
            }
        }
        
        public bool ShowCopy {
            get {
                return this.showCopyField;
            }
            set {
                this.showCopyField = value;
            }
        }
        
        public bool CanClone {
            get {
                return this.canCloneField;
            }
            set {
                this.canCloneField = value;
            }
        }
        
        public bool ShowClone {
            get {
                return this.showCloneField;
            }
            set {
                this.showCloneField = value;
            }
        }
        
        public bool Expanded {
            get {
                return this.expandedField;
            }
            set {
                this.expandedField = value;
            }
        }
        
        public Drawer[] Drawers {
            get {
                return this.drawersField;
            }
            set {
                this.drawersField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class Drawer {
        
        private string drawerNameField;
        
        private int drawerIdField;
        
        private bool canEditField;
        
        private bool showEditField;
        
        private bool canDeleteField;
        
        private bool showDeleteField;
        
        private bool canAddFolderField;
        
        private bool showAddFolderField;
        
        private bool canCopyField;
        
        private bool showCopyField;
        
        private bool canCloneField;
        
        private bool showCloneField;
        
        private bool canMoveField;
        
        private bool showMoveField;
        
        private bool expandedField;
        
        private Category[] categoriesField;
        
        private Folder[] foldersField;
        
        public string DrawerName {
            get {
                return this.drawerNameField;
            }
            set {
                this.drawerNameField = value;
            }
        }
        
        public int DrawerId {
            get {
                return this.drawerIdField;
            }
            set {
                this.drawerIdField = value;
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
        
        public bool CanDelete {
            get {
                return this.canDeleteField;
            }
            set {
                this.canDeleteField = value;
            }
        }
        
        public bool ShowDelete {
            get {
                return this.showDeleteField;
            }
            set {
                this.showDeleteField = value;
            }
        }
        
        public bool CanAddFolder {
            get {
                return this.canAddFolderField;
            }
            set {
                this.canAddFolderField = value;
            }
        }
        
        public bool ShowAddFolder {
            get {
                return this.showAddFolderField;
            }
            set {
                this.showAddFolderField = value;
            }
        }
        
        public bool CanCopy {
            get {
                return this.canCopyField;
            }
            set {
                this.canCopyField = value;
            }
        }
        
        public bool ShowCopy {
            get {
                return this.showCopyField;
            }
            set {
                this.showCopyField = value;
            }
        }
        
        public bool CanClone {
            get {
                return this.canCloneField;
            }
            set {
                this.canCloneField = value;
            }
        }
        
        public bool ShowClone {
            get {
                return this.showCloneField;
            }
            set {
                this.showCloneField = value;
            }
        }
        
        public bool CanMove {
            get {
                return this.canMoveField;
            }
            set {
                this.canMoveField = value;
            }
        }
        
        public bool ShowMove {
            get {
                return this.showMoveField;
            }
            set {
                this.showMoveField = value;
            }
        }
        
        public bool Expanded {
            get {
                return this.expandedField;
            }
            set {
                this.expandedField = value;
            }
        }
        
        public Category[] Categories {
            get {
                return this.categoriesField;
            }
            set {
                this.categoriesField = value;
            }
        }
        
        public Folder[] Folders {
            get {
                return this.foldersField;
            }
            set {
                this.foldersField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class Category {
        
        private string categoryNameField;
        
        private int categoryIdField;
        
        private bool canEditField;
        
        private bool showEditField;
        
        private bool canDeleteField;
        
        private bool showDeleteField;
        
        private bool canAddFolderField;
        
        private bool showAddFolderField;
        
        private bool canCopyField;
        
        private bool showCopyField;
        
        private bool canCloneField;
        
        private bool showCloneField;
        
        private bool canMoveField;
        
        private bool showMoveField;
        
        private bool expandedField;
        
        private Folder[] foldersField;
        
        public string CategoryName {
            get {
                return this.categoryNameField;
            }
            set {
                this.categoryNameField = value;
            }
        }
        
        public int CategoryId {
            get {
                return this.categoryIdField;
            }
            set {
                this.categoryIdField = value;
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
        
        public bool CanDelete {
            get {
                return this.canDeleteField;
            }
            set {
                this.canDeleteField = value;
            }
        }
        
        public bool ShowDelete {
            get {
                return this.showDeleteField;
            }
            set {
                this.showDeleteField = value;
            }
        }
        
        public bool CanAddFolder {
            get {
                return this.canAddFolderField;
            }
            set {
                this.canAddFolderField = value;
            }
        }
        
        public bool ShowAddFolder {
            get {
                return this.showAddFolderField;
            }
            set {
                this.showAddFolderField = value;
            }
        }
        
        public bool CanCopy {
            get {
                return this.canCopyField;
            }
            set {
                this.canCopyField = value;
            }
        }
        
        public bool ShowCopy {
            get {
                return this.showCopyField;
            }
            set {
                this.showCopyField = value;
            }
        }
        
        public bool CanClone {
            get {
                return this.canCloneField;
            }
            set {
                this.canCloneField = value;
            }
        }
        
        public bool ShowClone {
            get {
                return this.showCloneField;
            }
            set {
                this.showCloneField = value;
            }
        }
        
        public bool CanMove {
            get {
                return this.canMoveField;
            }
            set {
                this.canMoveField = value;
            }
        }
        
        public bool ShowMove {
            get {
                return this.showMoveField;
            }
            set {
                this.showMoveField = value;
            }
        }
        
        public bool Expanded {
            get {
                return this.expandedField;
            }
            set {
                this.expandedField = value;
            }
        }
        
        public Folder[] Folders {
            get {
                return this.foldersField;
            }
            set {
                this.foldersField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class Folder {
        
        private string folderNameField;
        
        private int folderIdField;
        
        private bool isReadOnlyField;
        
        private bool alertMeOfChangesField;
        
        private bool canEditField;
        
        private bool showEditField;
        
        private bool canDeleteField;
        
        private bool showDeleteField;
        
        private bool canCopyField;
        
        private bool showCopyField;
        
        private bool canMoveField;
        
        private bool showMoveField;
        
        private bool canAddModifyDocumentField;
        
        public string FolderName {
            get {
                return this.folderNameField;
            }
            set {
                this.folderNameField = value;
            }
        }
        
        public int FolderId {
            get {
                return this.folderIdField;
            }
            set {
                this.folderIdField = value;
            }
        }
        
        public bool IsReadOnly {
            get {
                return this.isReadOnlyField;
            }
            set {
                this.isReadOnlyField = value;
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
        
        public bool CanDelete {
            get {
                return this.canDeleteField;
            }
            set {
                this.canDeleteField = value;
            }
        }
        
        public bool ShowDelete {
            get {
                return this.showDeleteField;
            }
            set {
                this.showDeleteField = value;
            }
        }
        
        public bool CanCopy {
            get {
                return this.canCopyField;
            }
            set {
                this.canCopyField = value;
            }
        }
        
        public bool ShowCopy {
            get {
                return this.showCopyField;
            }
            set {
                this.showCopyField = value;
            }
        }
        
        public bool CanMove {
            get {
                return this.canMoveField;
            }
            set {
                this.canMoveField = value;
            }
        }
        
        public bool ShowMove {
            get {
                return this.showMoveField;
            }
            set {
                this.showMoveField = value;
            }
        }
        
        public bool CanAddModifyDocument {
            get {
                return this.canAddModifyDocumentField;
            }
            set {
                this.canAddModifyDocumentField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class NodeInfo {
        
        private NodeInfoType nodeTypeField;
        
        private int nodeIdField;
        
        private int nodeSubIdField;
        
        public NodeInfoType NodeType {
            get {
                return this.nodeTypeField;
            }
            set {
                this.nodeTypeField = value;
            }
        }
        
        public int NodeId {
            get {
                return this.nodeIdField;
            }
            set {
                this.nodeIdField = value;
            }
        }
        
        public int NodeSubId {
            get {
                return this.nodeSubIdField;
            }
            set {
                this.nodeSubIdField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public enum NodeInfoType {
        
        Root,
        
        Cabinet,
        
        Drawer,
        
        Category,
    }
}
