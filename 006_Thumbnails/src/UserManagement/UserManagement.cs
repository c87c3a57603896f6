namespace Thumbnails.UserManagement {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="UserInformation", Namespace="http://schemas.datacontract.org/2004/07/")]
    public class UserInformation : object, System.ComponentModel.INotifyPropertyChanged {
        
        private System.Nullable<System.DateTime> LastVisitField;
        
        private bool PasswordOkField;
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> LastVisit {
            get {
                return this.LastVisitField;
            }
            set {
                if ((this.LastVisitField.Equals(value) != true)) {
                    this.LastVisitField = value;
                    this.RaisePropertyChanged("LastVisit");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool PasswordOk {
            get {
                return this.PasswordOkField;
            }
            set {
                if ((this.PasswordOkField.Equals(value) != true)) {
                    this.PasswordOkField = value;
                    this.RaisePropertyChanged("PasswordOk");
                }
            }
        }
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public class ValidateUserCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public ValidateUserCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public Thumbnails.UserManagement.UserInformation Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Thumbnails.UserManagement.UserInformation)(this.results[0]));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public class AddUserCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public AddUserCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.galasoft.ch", ConfigurationName="UserManagement.UserManagementService")]
    public interface UserManagementService {
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.galasoft.ch/UserManagementService/ValidateUser", ReplyAction="http://www.galasoft.ch/UserManagementService/ValidateUserResponse")]
        System.IAsyncResult BeginValidateUser(string name, string password, System.AsyncCallback callback, object asyncState);
        
        Thumbnails.UserManagement.UserInformation EndValidateUser(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.galasoft.ch/UserManagementService/AddUser", ReplyAction="http://www.galasoft.ch/UserManagementService/AddUserResponse")]
        System.IAsyncResult BeginAddUser(string name, string password, System.AsyncCallback callback, object asyncState);
        
        string EndAddUser(System.IAsyncResult result);
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public partial class UserManagementServiceClient : System.ServiceModel.ClientBase<Thumbnails.UserManagement.UserManagementService>, Thumbnails.UserManagement.UserManagementService {
        
        private BeginOperationDelegate onBeginValidateUserDelegate;
        
        private EndOperationDelegate onEndValidateUserDelegate;
        
        private System.Threading.SendOrPostCallback onValidateUserCompletedDelegate;
        
        private BeginOperationDelegate onBeginAddUserDelegate;
        
        private EndOperationDelegate onEndAddUserDelegate;
        
        private System.Threading.SendOrPostCallback onAddUserCompletedDelegate;
        
        public UserManagementServiceClient() {
        }
        
        public event System.EventHandler<ValidateUserCompletedEventArgs> ValidateUserCompleted;
        
        public event System.EventHandler<AddUserCompletedEventArgs> AddUserCompleted;
        
        System.IAsyncResult Thumbnails.UserManagement.UserManagementService.BeginValidateUser(string name, string password, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginValidateUser(name, password, callback, asyncState);
        }
        
        Thumbnails.UserManagement.UserInformation Thumbnails.UserManagement.UserManagementService.EndValidateUser(System.IAsyncResult result) {
            return base.Channel.EndValidateUser(result);
        }
        
        private System.IAsyncResult OnBeginValidateUser(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string name = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            return ((Thumbnails.UserManagement.UserManagementService)(this)).BeginValidateUser(name, password, callback, asyncState);
        }
        
        private object[] OnEndValidateUser(System.IAsyncResult result) {
            Thumbnails.UserManagement.UserInformation retVal = ((Thumbnails.UserManagement.UserManagementService)(this)).EndValidateUser(result);
            return new object[] {
                    retVal};
        }
        
        private void OnValidateUserCompleted(object state) {
            if ((this.ValidateUserCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.ValidateUserCompleted(this, new ValidateUserCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ValidateUserAsync(string name, string password) {
            if ((this.onBeginValidateUserDelegate == null)) {
                this.onBeginValidateUserDelegate = new BeginOperationDelegate(this.OnBeginValidateUser);
            }
            if ((this.onEndValidateUserDelegate == null)) {
                this.onEndValidateUserDelegate = new EndOperationDelegate(this.OnEndValidateUser);
            }
            if ((this.onValidateUserCompletedDelegate == null)) {
                this.onValidateUserCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnValidateUserCompleted);
            }
            base.InvokeAsync(this.onBeginValidateUserDelegate, new object[] {
                        name,
                        password}, this.onEndValidateUserDelegate, this.onValidateUserCompletedDelegate, null);
        }
        
        System.IAsyncResult Thumbnails.UserManagement.UserManagementService.BeginAddUser(string name, string password, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddUser(name, password, callback, asyncState);
        }
        
        string Thumbnails.UserManagement.UserManagementService.EndAddUser(System.IAsyncResult result) {
            return base.Channel.EndAddUser(result);
        }
        
        private System.IAsyncResult OnBeginAddUser(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string name = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            return ((Thumbnails.UserManagement.UserManagementService)(this)).BeginAddUser(name, password, callback, asyncState);
        }
        
        private object[] OnEndAddUser(System.IAsyncResult result) {
            string retVal = ((Thumbnails.UserManagement.UserManagementService)(this)).EndAddUser(result);
            return new object[] {
                    retVal};
        }
        
        private void OnAddUserCompleted(object state) {
            if ((this.AddUserCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.AddUserCompleted(this, new AddUserCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void AddUserAsync(string name, string password) {
            if ((this.onBeginAddUserDelegate == null)) {
                this.onBeginAddUserDelegate = new BeginOperationDelegate(this.OnBeginAddUser);
            }
            if ((this.onEndAddUserDelegate == null)) {
                this.onEndAddUserDelegate = new EndOperationDelegate(this.OnEndAddUser);
            }
            if ((this.onAddUserCompletedDelegate == null)) {
                this.onAddUserCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddUserCompleted);
            }
            base.InvokeAsync(this.onBeginAddUserDelegate, new object[] {
                        name,
                        password}, this.onEndAddUserDelegate, this.onAddUserCompletedDelegate, null);
        }
        
        protected override Thumbnails.UserManagement.UserManagementService CreateChannel() {
            return new UserManagementServiceClientChannel(this);
        }
        
        // Silverlight has no transparent proxies: the channel turns each Begin/End call into a message.
        private class UserManagementServiceClientChannel : ChannelBase<Thumbnails.UserManagement.UserManagementService>, Thumbnails.UserManagement.UserManagementService {
            
            public UserManagementServiceClientChannel(System.ServiceModel.ClientBase<Thumbnails.UserManagement.UserManagementService> client) : 
                    base(client) {
            }
            
            public System.IAsyncResult BeginValidateUser(string name, string password, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = name;
                _args[1] = password;
                System.IAsyncResult _result = base.BeginInvoke("ValidateUser", _args, callback, asyncState);
                return _result;
            }
            
            public Thumbnails.UserManagement.UserInformation EndValidateUser(System.IAsyncResult result) {
                object[] _args = new object[0];
                Thumbnails.UserManagement.UserInformation _result = ((Thumbnails.UserManagement.UserInformation)(base.EndInvoke("ValidateUser", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginAddUser(string name, string password, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = name;
                _args[1] = password;
                System.IAsyncResult _result = base.BeginInvoke("AddUser", _args, callback, asyncState);
                return _result;
            }
            
            public string EndAddUser(System.IAsyncResult result) {
                object[] _args = new object[0];
                string _result = ((string)(base.EndInvoke("AddUser", _args, result)));
                return _result;
            }
        }
    }
}
