namespace TORRIVAN.DocumentSchemaManagerService {
    
    
    public partial class DocumentSchemaManager {
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/RequestDCC", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string RequestDCC(int documentSchemaId) {
            object[] results = this.Invoke("RequestDCC", new object[] {
                        documentSchemaId});
            return ((string)(results[0]));
        }
    }
}
