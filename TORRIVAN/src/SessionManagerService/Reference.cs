namespace TORRIVAN.SessionManagerService {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class LicenseInformation {
        
        private int calNumberField;
        
        private int licensedUserNumberField;
        
        private string licensedToField;
        
        private string hardwareKeyField;
        
        private System.DateTime issuedDateField;
        
        private bool isTimeLimitedField;
        
        private System.DateTime licenseStartDateField;
        
        private System.DateTime licenseExpiresDateField;
        
        public int CalNumber {
            get {
                return this.calNumberField;
            }
            set {
                this.calNumberField = value;
            }
        }
        
        public int LicensedUserNumber {
            get {
                return this.licensedUserNumberField;
            }
            set {
                this.licensedUserNumberField = value;
            }
        }
        
        public string LicensedTo {
            get {
                return this.licensedToField;
            }
            set {
                this.licensedToField = value;
            }
        }
        
        public string HardwareKey {
            get {
                return this.hardwareKeyField;
            }
            set {
                this.hardwareKeyField = value;
            }
        }
        
        public System.DateTime IssuedDate {
            get {
                return this.issuedDateField;
            }
            set {
                this.issuedDateField = value;
            }
        }
        
        public bool IsTimeLimited {
            get {
                return this.isTimeLimitedField;
            }
            set {
                this.isTimeLimitedField = value;
            }
        }
        
        public System.DateTime LicenseStartDate {
            get {
                return this.licenseStartDateField;
            }
            set {
                this.licenseStartDateField = value;
            }
        }
        
        public System.DateTime LicenseExpiresDate {
            get {
                return this.licenseExpiresDateField;
            }
            set {
                this.licenseExpiresDateField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class ActivityLogEntry {
        
        private string sessionIdField;
        
        private string lastNameField;
        
        private string firstNameField;
        
        private string userNameField;
        
        private int clientTypeField;
        
        private System.DateTime loginTimeField;
        
        private System.DateTime logoutTimeField;
        
        public string SessionId {
            get {
                return this.sessionIdField;
            }
            set {
                this.sessionIdField = value;
            }
        }
        
        public string LastName {
            get {
                return this.lastNameField;
            }
            set {
                this.lastNameField = value;
            }
        }
        
        public string FirstName {
            get {
                return this.firstNameField;
            }
            set {
                this.firstNameField = value;
            }
        }
        
        public string UserName {
            get {
                return this.userNameField;
            }
            set {
                this.userNameField = value;
            }
        }
        
        public int ClientType {
            get {
                return this.clientTypeField;
            }
            set {
                this.clientTypeField = value;
            }
        }
        
        public System.DateTime LoginTime {
            get {
                return this.loginTimeField;
            }
            set {
                this.loginTimeField = value;
            }
        }
        
        public System.DateTime LogoutTime {
            get {
                return this.logoutTimeField;
            }
            set {
                this.logoutTimeField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class DomainInfo {
        
        private string nameField;
        
        private System.Guid idField;
        
        private string addressField;
        
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public System.Guid Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        public string Address {
            get {
                return this.addressField;
            }
            set {
                this.addressField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class SelfRegisterUser {
        
        private string cityField;
        
        private string companyTitleField;
        
        private string countryRegionField;
        
        private string departmentField;
        
        private string divisionField;
        
        private string emailField;
        
        private string faxField;
        
        private string firstNameField;
        
        private string homeField;
        
        private string initialsField;
        
        private string instantMessangerField;
        
        private string iPPhoneField;
        
        private string lastNameField;
        
        private string mobileField;
        
        private string notesField;
        
        private string officeField;
        
        private string pagerField;
        
        private string passwordField;
        
        private string stateProvinceField;
        
        private string userNameField;
        
        private string webPageField;
        
        private string workField;
        
        private string zipPostalCodeField;
        
        private string pOBoxField;
        
        private string streetField;
        
        private string companyNameField;
        
        public string City {
            get {
                return this.cityField;
            }
            set {
                this.cityField = value;
            }
        }
        
        public string CompanyTitle {
            get {
                return this.companyTitleField;
            }
            set {
                this.companyTitleField = value;
            }
        }
        
        public string CountryRegion {
            get {
                return this.countryRegionField;
            }
            set {
                this.countryRegionField = value;
            }
        }
        
        public string Department {
            get {
                return this.departmentField;
            }
            set {
                this.departmentField = value;
            }
        }
        
        public string Division {
            get {
                return this.divisionField;
            }
            set {
                this.divisionField = value;
            }
        }
        
        public string Email {
            get {
                return this.emailField;
            }
            set {
                this.emailField = value;
            }
        }
        
        public string Fax {
            get {
                return this.faxField;
            }
            set {
                this.faxField = value;
            }
        }
        
        public string FirstName {
            get {
                return this.firstNameField;
            }
            set {
                this.firstNameField = value;
            }
        }
        
        public string Home {
            get {
                return this.homeField;
            }
            set {
                this.homeField = value;
            }
        }
        
        public string Initials {
            get {
                return this.initialsField;
            }
            set {
                this.initialsField = value;
            }
        }
        
        public string InstantMessanger {
            get {
                return this.instantMessangerField;
            }
            set {
                this.instantMessangerField = value;
            }
        }
        
        public string IPPhone {
            get {
                return this.iPPhoneField;
            }
            set {
                this.iPPhoneField = value;
            }
        }
        
        public string LastName {
            get {
                return this.lastNameField;
            }
            set {
                this.lastNameField = value;
            }
        }
        
        public string Mobile {
            get {
                return this.mobileField;
            }
            set {
                this.mobileField = value;
            }
        }
        
        public string Notes {
            get {
                return this.notesField;
            }
            set {
                this.notesField = value;
            }
        }
        
        public string Office {
            get {
                return this.officeField;
            }
            set {
                this.officeField = value;
            }
        }
        
        public string Pager {
            get {
                return this.pagerField;
            }
            set {
                this.pagerField = value;
            }
        }
        
        public string Password {
            get {
                return this.passwordField;
            }
            set {
                this.passwordField = value;
            }
        }
        
        public string StateProvince {
            get {
                return this.stateProvinceField;
            }
            set {
                this.stateProvinceField = value;
            }
        }
        
        public string UserName {
            get {
                return this.userNameField;
            }
            set {
                this.userNameField = value;
            }
        }
        
        public string WebPage {
            get {
                return this.webPageField;
            }
            set {
                this.webPageField = value;
            }
        }
        
        public string Work {
            get {
                return this.workField;
            }
            set {
                this.workField = value;
            }
        }
        
        public string ZipPostalCode {
            get {
                return this.zipPostalCodeField;
            }
            set {
                this.zipPostalCodeField = value;
            }
        }
        
        public string POBox {
            get {
                return this.pOBoxField;
            }
            set {
                this.pOBoxField = value;
            }
        }
        
        public string Street {
            get {
                return this.streetField;
            }
            set {
                this.streetField = value;
            }
        }
        
        public string CompanyName {
            get {
                return this.companyNameField;
            }
            set {
                this.companyNameField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="SessionManagerSoap", Namespace="http://tempuri.org/")]
    public partial class SessionManager : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        public SessionManager() {
            this.Url = "http://localhost/CH/TelneTia-Dratelio/WebServices/SessionManager.asmx";
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/StartSession", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string StartSession(string login, string password, bool desktopClient) {
            object[] results = this.Invoke("StartSession", new object[] {
                        login,
                        password,
                        desktopClient});
            return ((string)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/StartSessionAndChangePassword", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string StartSessionAndChangePassword(string login, string oldPassword, string newPassword, bool desktopClient) {
            object[] results = this.Invoke("StartSessionAndChangePassword", new object[] {
                        login,
                        oldPassword,
                        newPassword,
                        desktopClient});
            return ((string)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/StartSessionForDomainUser", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string StartSessionForDomainUser(string login, string password, System.Guid domainId, bool desktopClient) {
            object[] results = this.Invoke("StartSessionForDomainUser", new object[] {
                        login,
                        password,
                        domainId,
                        desktopClient});
            return ((string)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/EndSession", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void EndSession(string sessionId) {
            this.Invoke("EndSession", new object[] {
                        sessionId});
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IsCurrentLicenseActive", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool IsCurrentLicenseActive() {
            object[] results = this.Invoke("IsCurrentLicenseActive", new object[0]);
            return ((bool)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetSessionInfo", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public SessionInfo GetSessionInfo(string sessionId) {
            object[] results = this.Invoke("GetSessionInfo", new object[] {
                        sessionId});
            return ((SessionInfo)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IsSessionValid", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool IsSessionValid(string sessionId, bool keepAlive) {
            object[] results = this.Invoke("IsSessionValid", new object[] {
                        sessionId,
                        keepAlive});
            return ((bool)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetStoredDomains", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DomainInfo[] GetStoredDomains() {
            object[] results = this.Invoke("GetStoredDomains", new object[0]);
            return ((DomainInfo[])(results[0]));
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class SessionInfo {
        
        private string sessionIdField;
        
        private string userNameField;
        
        private System.Guid userGuidField;
        
        private bool isDomainUserField;
        
        private int[] allowedOperationsField;
        
        public string SessionId {
            get {
                return this.sessionIdField;
            }
            set {
                this.sessionIdField = value;
            }
        }
        
        public string UserName {
            get {
                return this.userNameField;
            }
            set {
                this.userNameField = value;
            }
        }
        
        public System.Guid UserGuid {
            get {
                return this.userGuidField;
            }
            set {
                this.userGuidField = value;
            }
        }
        
        public bool IsDomainUser {
            get {
                return this.isDomainUserField;
            }
            set {
                this.isDomainUserField = value;
            }
        }
        
        public int[] AllowedOperations {
            get {
                return this.allowedOperationsField;
            }
            set {
                this.allowedOperationsField = value;
            }
        }
    }
}
