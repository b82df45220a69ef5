#pragma warning disable 1591

namespace TORRIVAN.LibraryStructureManagerService {
    
    public partial class LibraryStructureManager {
        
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
}
