#pragma warning disable 1591

namespace TORRIVAN.RepositoryControllerService {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="RepositoryControllerSoap", Namespace="http://tempuri.org/")]
    public partial class RepositoryController : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback CreateUploadTokenOperationCompleted;
        
        private System.Threading.SendOrPostCallback UploadFileDataChunkOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetFileDataChunkOperationCompleted;
        
        public RepositoryController() {
            this.Url = "http://localhost/CH/TelneTia-Dratelio/WebServices/RepositoryController.asmx";
        }
        
        public event CreateUploadTokenCompletedEventHandler CreateUploadTokenCompleted;
        
        public event UploadFileDataChunkCompletedEventHandler UploadFileDataChunkCompleted;
        
        public event GetFileDataChunkCompletedEventHandler GetFileDataChunkCompleted;
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/CreateUploadToken", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Guid CreateUploadToken(long fileSize) {
            object[] results = this.Invoke("CreateUploadToken", new object[] {
                        fileSize});
            return ((System.Guid)(results[0]));
        }
        
        public void CreateUploadTokenAsync(long fileSize, object userState) {
            if ((this.CreateUploadTokenOperationCompleted == null)) {
                this.CreateUploadTokenOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCreateUploadTokenOperationCompleted);
            }
            this.InvokeAsync("CreateUploadToken", new object[] {
                        fileSize}, this.CreateUploadTokenOperationCompleted, userState);
        }
        
        private void OnCreateUploadTokenOperationCompleted(object arg) {
            if ((this.CreateUploadTokenCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CreateUploadTokenCompleted(this, new CreateUploadTokenCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/UploadFileDataChunk", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void UploadFileDataChunk(System.Guid token, byte[] data) {
            this.Invoke("UploadFileDataChunk", new object[] {
                        token,
                        data});
        }
        
        public void UploadFileDataChunkAsync(System.Guid token, byte[] data, object userState) {
            if ((this.UploadFileDataChunkOperationCompleted == null)) {
                this.UploadFileDataChunkOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUploadFileDataChunkOperationCompleted);
            }
            this.InvokeAsync("UploadFileDataChunk", new object[] {
                        token,
                        data}, this.UploadFileDataChunkOperationCompleted, userState);
        }
        
        private void OnUploadFileDataChunkOperationCompleted(object arg) {
            if ((this.UploadFileDataChunkCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UploadFileDataChunkCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetFileDataChunk", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void GetFileDataChunk(System.Guid token, ref byte[] buffer, long offset, int chunkSize) {
            object[] results = this.Invoke("GetFileDataChunk", new object[] {
                        token,
                        buffer,
                        offset,
                        chunkSize});
            buffer = ((byte[])(results[0]));
        }
        
        public void GetFileDataChunkAsync(System.Guid token, byte[] buffer, long offset, int chunkSize, object userState) {
            if ((this.GetFileDataChunkOperationCompleted == null)) {
                this.GetFileDataChunkOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetFileDataChunkOperationCompleted);
            }
            this.InvokeAsync("GetFileDataChunk", new object[] {
                        token,
                        buffer,
                        offset,
                        chunkSize}, this.GetFileDataChunkOperationCompleted, userState);
        }
        
        private void OnGetFileDataChunkOperationCompleted(object arg) {
            if ((this.GetFileDataChunkCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetFileDataChunkCompleted(this, new GetFileDataChunkCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    public delegate void CreateUploadTokenCompletedEventHandler(object sender, CreateUploadTokenCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class CreateUploadTokenCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal CreateUploadTokenCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public System.Guid Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Guid)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    public delegate void UploadFileDataChunkCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    public delegate void GetFileDataChunkCompletedEventHandler(object sender, GetFileDataChunkCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetFileDataChunkCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetFileDataChunkCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public byte[] buffer {
            get {
                this.RaiseExceptionIfNecessary();
                return ((byte[])(this.results[0]));
            }
        }
    }
}
