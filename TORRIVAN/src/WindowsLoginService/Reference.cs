#pragma warning disable 1591

namespace TORRIVAN.WindowsLoginService {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="WindowsLoginSoap", Namespace="http://tempuri.org/")]
    public partial class WindowsLogin : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        public WindowsLogin() {
            this.Url = "http://localhost/CH/TelneTia-Dratelio/WebServices/WindowsLogin.asmx";
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/StartSession", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string StartSession(bool desktopClient) {
            object[] results = this.Invoke("StartSession", new object[] {
                        desktopClient});
            return ((string)(results[0]));
        }
    }
}
