#pragma warning disable 1591

namespace TORRIVAN.UserGroupManagerService {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;


    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class LocalUserProperties {
        
        private System.Guid[] memberOfFHGroupIDsField;
        
        private bool hasFHAccountEnabledField;
        
        private System.Guid idField;
        
        private string cityField;
        
        private string companyTitleField;
        
        private string countryRegionField;
        
        private string departmentField;
        
        private string divisionField;
        
        private string emailField;
        
        private System.DateTime expireDateField;
        
        private bool expiresField;
        
        private string faxField;
        
        private string firstNameField;
        
        private string homeField;
        
        private string initialsField;
        
        private string instantMessangerField;
        
        private string iPPhoneField;
        
        private string lastNameField;
        
        private string mobileField;
        
        private bool mustChangePasswordField;
        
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
        
        private bool hasGuaranteedAccessField;
        
        private string companyNameField;
        
        public System.Guid[] MemberOfFHGroupIDs {
            get {
                return this.memberOfFHGroupIDsField;
            }
            set {
                this.memberOfFHGroupIDsField = value;
            }
        }
        
        public bool HasFHAccountEnabled {
            get {
                return this.hasFHAccountEnabledField;
            }
            set {
                this.hasFHAccountEnabledField = value;
            }
        }
        
        public System.Guid ID {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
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
        
        public System.DateTime ExpireDate {
            get {
                return this.expireDateField;
            }
            set {
                this.expireDateField = value;
            }
        }
        
        public bool Expires {
            get {
                return this.expiresField;
            }
            set {
                this.expiresField = value;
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
        
        public bool MustChangePassword {
            get {
                return this.mustChangePasswordField;
            }
            set {
                this.mustChangePasswordField = value;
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
        
        public bool HasGuaranteedAccess {
            get {
                return this.hasGuaranteedAccessField;
            }
            set {
                this.hasGuaranteedAccessField = value;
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
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class LogonAndPasswordSettings {
        
        private int logonAttemptsAllowedTimesField;
        
        private int logInactiveUsersOffAfterMinutesField;
        
        private int minNumberOfCharactersInPasswordField;
        
        private bool passwordMustContainsNumberField;
        
        private bool allowPasswordReuseField;
        
        private int passwordExpiresAfterDaysField;
        
        private bool allowPasswordRecoveryField;
        
        public int LogonAttemptsAllowedTimes {
            get {
                return this.logonAttemptsAllowedTimesField;
            }
            set {
                this.logonAttemptsAllowedTimesField = value;
            }
        }
        
        public int LogInactiveUsersOffAfterMinutes {
            get {
                return this.logInactiveUsersOffAfterMinutesField;
            }
            set {
                this.logInactiveUsersOffAfterMinutesField = value;
            }
        }
        
        public int MinNumberOfCharactersInPassword {
            get {
                return this.minNumberOfCharactersInPasswordField;
            }
            set {
                this.minNumberOfCharactersInPasswordField = value;
            }
        }
        
        public bool PasswordMustContainsNumber {
            get {
                return this.passwordMustContainsNumberField;
            }
            set {
                this.passwordMustContainsNumberField = value;
            }
        }
        
        public bool AllowPasswordReuse {
            get {
                return this.allowPasswordReuseField;
            }
            set {
                this.allowPasswordReuseField = value;
            }
        }
        
        public int PasswordExpiresAfterDays {
            get {
                return this.passwordExpiresAfterDaysField;
            }
            set {
                this.passwordExpiresAfterDaysField = value;
            }
        }
        
        public bool AllowPasswordRecovery {
            get {
                return this.allowPasswordRecoveryField;
            }
            set {
                this.allowPasswordRecoveryField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class DomainGroupProperties {
        
        private System.Guid[] memberOfFHGroupIDsField;
        
        private System.Guid idField;
        
        public System.Guid[] MemberOfFHGroupIDs {
            get {
                return this.memberOfFHGroupIDsField;
            }
            set {
                this.memberOfFHGroupIDsField = value;
            }
        }
        
        public System.Guid ID {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class DomainUserProperties {
        
        private System.Guid[] memberOfFHGroupIDsField;
        
        private bool hasFHAccountEnabledField;
        
        private System.Guid idField;
        
        private bool hasGuaranteedAccessField;
        
        public System.Guid[] MemberOfFHGroupIDs {
            get {
                return this.memberOfFHGroupIDsField;
            }
            set {
                this.memberOfFHGroupIDsField = value;
            }
        }
        
        public bool HasFHAccountEnabled {
            get {
                return this.hasFHAccountEnabledField;
            }
            set {
                this.hasFHAccountEnabledField = value;
            }
        }
        
        public System.Guid ID {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        public bool HasGuaranteedAccess {
            get {
                return this.hasGuaranteedAccessField;
            }
            set {
                this.hasGuaranteedAccessField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class DomainGroupDetails {
        
        private string descriptionField;
        
        private string emailField;
        
        private string nameField;
        
        private string scopeField;
        
        private string typeField;

        private string sourceField;

        private ADAMObject[] memberOfFHGroupsField;

        private ADAMObject[] membersField;

        private System.Guid idField;

        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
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
        
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public string Scope {
            get {
                return this.scopeField;
            }
            set {
                this.scopeField = value;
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

        public string Source {
            get {
                return this.sourceField;
            }
            set {
                this.sourceField = value;
            }
        }

        public ADAMObject[] MemberOfFHGroups {
            get {
                return this.memberOfFHGroupsField;
            }
            set {
                this.memberOfFHGroupsField = value;
            }
        }
        
        public ADAMObject[] Members {
            get {
                return this.membersField;
            }
            set {
                this.membersField = value;
            }
        }

        public System.Guid ID {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class ADAMObject {
        
        private bool belongsDirectlyField;
        
        private System.Guid idField;
        
        private string sourceField;
        
        private string belongsToFHGroupsField;
        
        private System.DateTime lastModifiedDateField;
        
        private string objectNameField;
        
        private string descriptionField;
        
        private string roleNameField;
        
        private bool hasFHAccountEnabledField;
        
        private string emailField;
        
        private string firstNameField;
        
        private string lastNameField;
        
        private string userNameField;
        
        private string workPhoneField;
        
        private ADAMObjectType typeField;
        
        private bool hasGuaranteedAccessField;
        
        private string aDFolderField;
        
        private bool isUserEnabledInADField;
        
        public bool BelongsDirectly {
            get {
                return this.belongsDirectlyField;
            }
            set {
                this.belongsDirectlyField = value;
            }
        }
        
        public System.Guid ID {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        public string Source {
            get {
                return this.sourceField;
            }
            set {
                this.sourceField = value;
            }
        }
        
        public string BelongsToFHGroups {
            get {
                return this.belongsToFHGroupsField;
            }
            set {
                this.belongsToFHGroupsField = value;
            }
        }
        
        public System.DateTime LastModifiedDate {
            get {
                return this.lastModifiedDateField;
            }
            set {
                this.lastModifiedDateField = value;
            }
        }
        
        public string ObjectName {
            get {
                return this.objectNameField;
            }
            set {
                this.objectNameField = value;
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
        
        public string RoleName {
            get {
                return this.roleNameField;
            }
            set {
                this.roleNameField = value;
            }
        }
        
        public bool HasFHAccountEnabled {
            get {
                return this.hasFHAccountEnabledField;
            }
            set {
                this.hasFHAccountEnabledField = value;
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
        
        public string FirstName {
            get {
                return this.firstNameField;
            }
            set {
                this.firstNameField = value;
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
        
        public string UserName {
            get {
                return this.userNameField;
            }
            set {
                this.userNameField = value;
            }
        }
        
        public string WorkPhone {
            get {
                return this.workPhoneField;
            }
            set {
                this.workPhoneField = value;
            }
        }
        
        public ADAMObjectType Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        public bool HasGuaranteedAccess {
            get {
                return this.hasGuaranteedAccessField;
            }
            set {
                this.hasGuaranteedAccessField = value;
            }
        }
        
        public string ADFolder {
            get {
                return this.aDFolderField;
            }
            set {
                this.aDFolderField = value;
            }
        }
        
        public bool IsUserEnabledInAD {
            get {
                return this.isUserEnabledInADField;
            }
            set {
                this.isUserEnabledInADField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class DomainUserDetails {
        
        private string pOBoxField;
        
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

        private string sourceField;

        private string stateProvinceField;
        
        private string streetField;
        
        private string userNameField;
        
        private string webPageField;
        
        private string workField;
        
        private string zipPostalCodeField;
        
        private bool hasFHAccountEnabledField;
        
        private System.Guid idField;

        private ADAMObject[] memberOfFHGroupsField;
        
        private bool hasGuaranteedAccessField;
        
        private string companyNameField;

        public string POBox {
            get {
                return this.pOBoxField;
            }
            set {
                this.pOBoxField = value;
            }
        }
        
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

        public string Source {
            get {
                return this.sourceField;
            }
            set {
                this.sourceField = value;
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
        
        public string Street {
            get {
                return this.streetField;
            }
            set {
                this.streetField = value;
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
        
        public bool HasFHAccountEnabled {
            get {
                return this.hasFHAccountEnabledField;
            }
            set {
                this.hasFHAccountEnabledField = value;
            }
        }
        
        public System.Guid ID {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }

        public ADAMObject[] MemberOfFHGroups {
            get {
                return this.memberOfFHGroupsField;
            }
            set {
                this.memberOfFHGroupsField = value;
            }
        }

        public bool HasGuaranteedAccess {
            get {
                return this.hasGuaranteedAccessField;
            }
            set {
                this.hasGuaranteedAccessField = value;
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
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class TelnetiaGroupDetails {
        
        private System.DateTime creationDateField;
        
        private string createdByField;
        
        private string lastModifiedByField;
        
        private System.DateTime lastModifiedDateField;

        private ADAMObject[] membersField;

        private string descriptionField;

        private string nameField;

        private string notesField;

        private string roleNameField;

        private System.Guid idField;

        public System.DateTime CreationDate {
            get {
                return this.creationDateField;
            }
            set {
                this.creationDateField = value;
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
        
        public string LastModifiedBy {
            get {
                return this.lastModifiedByField;
            }
            set {
                this.lastModifiedByField = value;
            }
        }
        
        public System.DateTime LastModifiedDate {
            get {
                return this.lastModifiedDateField;
            }
            set {
                this.lastModifiedDateField = value;
            }
        }
        
        public ADAMObject[] Members {
            get {
                return this.membersField;
            }
            set {
                this.membersField = value;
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
        
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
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
        
        public string RoleName {
            get {
                return this.roleNameField;
            }
            set {
                this.roleNameField = value;
            }
        }

        public System.Guid ID {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class LocalUserDetails {
        
        private string companyNameField;
        
        private bool hasGuaranteedAccessField;
        
        private System.DateTime expireDateField;
        
        private bool expiresField;
        
        private bool mustChangePasswordField;
        
        private bool hasFHAccountEnabledField;
        
        private System.Guid idField;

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
        
        private string stateProvinceField;
        
        private string userNameField;
        
        private string webPageField;
        
        private string workField;
        
        private string zipPostalCodeField;

        private ADAMObject[] memberOfFHGroupsField;

        private string pOBoxField;
        
        private string streetField;
        
        public string CompanyName {
            get {
                return this.companyNameField;
            }
            set {
                this.companyNameField = value;
            }
        }
        
        public bool HasGuaranteedAccess {
            get {
                return this.hasGuaranteedAccessField;
            }
            set {
                this.hasGuaranteedAccessField = value;
            }
        }
        
        public System.DateTime ExpireDate {
            get {
                return this.expireDateField;
            }
            set {
                this.expireDateField = value;
            }
        }
        
        public bool Expires {
            get {
                return this.expiresField;
            }
            set {
                this.expiresField = value;
            }
        }
        
        public bool MustChangePassword {
            get {
                return this.mustChangePasswordField;
            }
            set {
                this.mustChangePasswordField = value;
            }
        }
        
        public bool HasFHAccountEnabled {
            get {
                return this.hasFHAccountEnabledField;
            }
            set {
                this.hasFHAccountEnabledField = value;
            }
        }
        
        public System.Guid ID {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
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
        
        public ADAMObject[] MemberOfFHGroups {
            get {
                return this.memberOfFHGroupsField;
            }
            set {
                this.memberOfFHGroupsField = value;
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
    }
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class DomainItem {
        
        private System.Guid idField;
        
        private string nameField;
        
        private bool isGroupField;
        
        private bool isUserField;

        private bool isUserEnabledInADField;

        private DomainItem[] childrenField;

        public System.Guid Id {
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
        
        public bool IsGroup {
            get {
                return this.isGroupField;
            }
            set {
                this.isGroupField = value;
            }
        }
        
        public bool IsUser {
            get {
                return this.isUserField;
            }
            set {
                this.isUserField = value;
            }
        }

        public bool IsUserEnabledInAD {
            get {
                return this.isUserEnabledInADField;
            }
            set {
                this.isUserEnabledInADField = value;
            }
        }

        public DomainItem[] Children {
            get {
                return this.childrenField;
            }
            set {
                this.childrenField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.42")]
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
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class TelnetiaGroupProperties {
        
        private System.Guid[] memberIDsField;
        
        private string descriptionField;
        
        private string nameField;
        
        private string notesField;
        
        private string roleNameField;
        
        private System.Guid idField;
        
        public System.Guid[] MemberIDs {
            get {
                return this.memberIDsField;
            }
            set {
                this.memberIDsField = value;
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
        
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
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
        
        public string RoleName {
            get {
                return this.roleNameField;
            }
            set {
                this.roleNameField = value;
            }
        }
        
        public System.Guid ID {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="UserGroupManagerSoap", Namespace="http://tempuri.org/")]
    public partial class UserGroupManager : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        public UserGroupManager() {
            this.Url = "http://localhost/CH/TelneTia-Dratelio/WebServices/UserGroupManager.asmx";
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetADAMObjectsFromIds", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ADAMObject[] GetADAMObjectsFromIds(System.Guid[] ids) {
            object[] results = this.Invoke("GetADAMObjectsFromIds", new object[] {
                        ids});
            return ((ADAMObject[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetTelnetiaGroups", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ADAMObject[] GetTelnetiaGroups() {
            object[] results = this.Invoke("GetTelnetiaGroups", new object[0]);
            return ((ADAMObject[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetAvailableUserPropertyValues", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string[] GetAvailableUserPropertyValues(UserProperty property) {
            object[] results = this.Invoke("GetAvailableUserPropertyValues", new object[] {
                        property});
            return ((string[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetMemberUsersOfTelnetiaGroups", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ADAMObject[] GetMemberUsersOfTelnetiaGroups(System.Guid[] groupIds) {
            object[] results = this.Invoke("GetMemberUsersOfTelnetiaGroups", new object[] {
                        groupIds});
            return ((ADAMObject[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetUsersWithSpecifiedProperties", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ADAMObject[] GetUsersWithSpecifiedProperties(UserProperty property, string[] values) {
            object[] results = this.Invoke("GetUsersWithSpecifiedProperties", new object[] {
                        property,
                        values});
            return ((ADAMObject[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/ExpandAllToMembers", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ADAMObject[] ExpandAllToMembers(System.Guid[] groupIds) {
            object[] results = this.Invoke("ExpandAllToMembers", new object[] {
                        groupIds});
            return ((ADAMObject[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetUserObjects", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ADAMObject[] GetUserObjects(string firstName, string lastName, string userName) {
            object[] results = this.Invoke("GetUserObjects", new object[] {
                        firstName,
                        lastName,
                        userName});
            return ((ADAMObject[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetDomainUserDetails", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DomainUserDetails GetDomainUserDetails(System.Guid userId) {
            object[] results = this.Invoke("GetDomainUserDetails", new object[] {
                        userId});
            return ((DomainUserDetails)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetLocalUserDetails", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public LocalUserDetails GetLocalUserDetails(System.Guid userId) {
            object[] results = this.Invoke("GetLocalUserDetails", new object[] {
                        userId});
            return ((LocalUserDetails)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SetLocalUserDetails", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SetLocalUserDetails(System.Guid userId, LocalUserDetails details) {
            this.Invoke("SetLocalUserDetails", new object[] {
                        userId,
                        details});
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public enum ADAMObjectType {
        
        TelnetiaGroup,
        
        DomainGroup,
        
        User,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public enum UserProperty {
        
        Department,
        
        Company,
    }
}

#pragma warning restore 1591
