#pragma warning disable 1591

namespace TORRIVAN.UserPreferencesService {
    
    public partial class UserPreferences {
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SetAlertSettings", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SetAlertSettings(AlertSettings settings) {
            this.Invoke("SetAlertSettings", new object[] {
                        settings});
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetAlerts", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public AlertInfo[] GetAlerts() {
            object[] results = this.Invoke("GetAlerts", new object[0]);
            return ((AlertInfo[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetReminders", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ReminderInfo[] GetReminders() {
            object[] results = this.Invoke("GetReminders", new object[0]);
            return ((ReminderInfo[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SetReminder", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SetReminder(ReminderInfo reminder) {
            this.Invoke("SetReminder", new object[] {
                        reminder});
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/RemoveReminder", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void RemoveReminder(int reminderId) {
            this.Invoke("RemoveReminder", new object[] {
                        reminderId});
        }
    }
    
    public partial class AlertSettings {
        
        private bool addedToFolderField;
        
        private bool transferedToFolderField;
        
        private bool deletedFromFolderField;
        
        public bool AddedToFolder {
            get {
                return this.addedToFolderField;
            }
            set {
                this.addedToFolderField = value;
            }
        }
        
        public bool TransferedToFolder {
            get {
                return this.transferedToFolderField;
            }
            set {
                this.transferedToFolderField = value;
            }
        }
        
        public bool DeletedFromFolder {
            get {
                return this.deletedFromFolderField;
            }
            set {
                this.deletedFromFolderField = value;
            }
        }
    }
    
    public partial class ReminderInfo {
        
        private System.DateTime reminderDateField;
        
        private int frequencyField;
        
        private string noteField;
        
        public System.DateTime ReminderDate {
            get {
                return this.reminderDateField;
            }
            set {
                this.reminderDateField = value;
            }
        }
        
        public int Frequency {
            get {
                return this.frequencyField;
            }
            set {
                this.frequencyField = value;
            }
        }
        
        public string Note {
            get {
                return this.noteField;
            }
            set {
                this.noteField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class AlertInfo {
        
        private int idField;
        
        private bool isFolderField;
        
        private string nameField;
        
        public int Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        public bool IsFolder {
            get {
                return this.isFolderField;
            }
            set {
                this.isFolderField = value;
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
}
