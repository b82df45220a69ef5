namespace TORRIVAN.DocumentManagerService {
    
    
    public partial class DocumentManager {
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SendDocuments", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SendDocuments(string to, string subject, string body, int[] metadataVersionIds) {
            this.Invoke("SendDocuments", new object[] {
                        to,
                        subject,
                        body,
                        metadataVersionIds});
        }
    }
    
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
}
