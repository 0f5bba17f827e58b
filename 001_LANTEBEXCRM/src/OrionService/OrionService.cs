namespace LANTEBEX.CRM.OrionService {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AttributeMapping", Namespace="http://schemas.microsoft.com/xrm/2014/Contracts")]
    public class AttributeMapping : object, System.ComponentModel.INotifyPropertyChanged {
        
        private int AllowedSyncDirectionField;
        
        private string AttributeCrmNameField;
        
        private string AttributeExchangeNameField;
        
        private System.Guid AttributeMappingIdField;
        
        private System.Collections.ObjectModel.ObservableCollection<string> ComputedPropertiesField;
        
        private int DefaultSyncDirectionField;
        
        private int EntityNameField;
        
        private bool IsComputedField;
        
        private string MappingNameField;
        
        private int SyncDirectionField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int AllowedSyncDirection {
            get {
                return this.AllowedSyncDirectionField;
            }
            set {
                if ((this.AllowedSyncDirectionField.Equals(value) != true)) {
                    this.AllowedSyncDirectionField = value;
                    this.RaisePropertyChanged("AllowedSyncDirection");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AttributeCrmName {
            get {
                return this.AttributeCrmNameField;
            }
            set {
                if ((object.ReferenceEquals(this.AttributeCrmNameField, value) != true)) {
                    this.AttributeCrmNameField = value;
                    this.RaisePropertyChanged("AttributeCrmName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AttributeExchangeName {
            get {
                return this.AttributeExchangeNameField;
            }
            set {
                if ((object.ReferenceEquals(this.AttributeExchangeNameField, value) != true)) {
                    this.AttributeExchangeNameField = value;
                    this.RaisePropertyChanged("AttributeExchangeName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid AttributeMappingId {
            get {
                return this.AttributeMappingIdField;
            }
            set {
                if ((this.AttributeMappingIdField.Equals(value) != true)) {
                    this.AttributeMappingIdField = value;
                    this.RaisePropertyChanged("AttributeMappingId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.ObjectModel.ObservableCollection<string> ComputedProperties {
            get {
                return this.ComputedPropertiesField;
            }
            set {
                if ((object.ReferenceEquals(this.ComputedPropertiesField, value) != true)) {
                    this.ComputedPropertiesField = value;
                    this.RaisePropertyChanged("ComputedProperties");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int DefaultSyncDirection {
            get {
                return this.DefaultSyncDirectionField;
            }
            set {
                if ((this.DefaultSyncDirectionField.Equals(value) != true)) {
                    this.DefaultSyncDirectionField = value;
                    this.RaisePropertyChanged("DefaultSyncDirection");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int EntityName {
            get {
                return this.EntityNameField;
            }
            set {
                if ((this.EntityNameField.Equals(value) != true)) {
                    this.EntityNameField = value;
                    this.RaisePropertyChanged("EntityName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsComputed {
            get {
                return this.IsComputedField;
            }
            set {
                if ((this.IsComputedField.Equals(value) != true)) {
                    this.IsComputedField = value;
                    this.RaisePropertyChanged("IsComputed");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string MappingName {
            get {
                return this.MappingNameField;
            }
            set {
                if ((object.ReferenceEquals(this.MappingNameField, value) != true)) {
                    this.MappingNameField = value;
                    this.RaisePropertyChanged("MappingName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int SyncDirection {
            get {
                return this.SyncDirectionField;
            }
            set {
                if ((this.SyncDirectionField.Equals(value) != true)) {
                    this.SyncDirectionField = value;
                    this.RaisePropertyChanged("SyncDirection");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="OrganizationDetail", Namespace="http://schemas.microsoft.com/xrm/2014/Contracts")]
    public class OrganizationDetail : object, System.ComponentModel.INotifyPropertyChanged {
        
        private EndpointCollection EndpointsField;
        
        private string FriendlyNameField;
        
        private System.Guid OrganizationIdField;
        
        private string OrganizationVersionField;
        
        private OrganizationState StateField;
        
        private string UniqueNameField;
        
        private string UrlNameField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public EndpointCollection Endpoints {
            get {
                return this.EndpointsField;
            }
            set {
                if ((object.ReferenceEquals(this.EndpointsField, value) != true)) {
                    this.EndpointsField = value;
                    this.RaisePropertyChanged("Endpoints");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FriendlyName {
            get {
                return this.FriendlyNameField;
            }
            set {
                if ((object.ReferenceEquals(this.FriendlyNameField, value) != true)) {
                    this.FriendlyNameField = value;
                    this.RaisePropertyChanged("FriendlyName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid OrganizationId {
            get {
                return this.OrganizationIdField;
            }
            set {
                if ((this.OrganizationIdField.Equals(value) != true)) {
                    this.OrganizationIdField = value;
                    this.RaisePropertyChanged("OrganizationId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OrganizationVersion {
            get {
                return this.OrganizationVersionField;
            }
            set {
                if ((object.ReferenceEquals(this.OrganizationVersionField, value) != true)) {
                    this.OrganizationVersionField = value;
                    this.RaisePropertyChanged("OrganizationVersion");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public OrganizationState State {
            get {
                return this.StateField;
            }
            set {
                if ((this.StateField.Equals(value) != true)) {
                    this.StateField = value;
                    this.RaisePropertyChanged("State");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UniqueName {
            get {
                return this.UniqueNameField;
            }
            set {
                if ((object.ReferenceEquals(this.UniqueNameField, value) != true)) {
                    this.UniqueNameField = value;
                    this.RaisePropertyChanged("UniqueName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UrlName {
            get {
                return this.UrlNameField;
            }
            set {
                if ((object.ReferenceEquals(this.UrlNameField, value) != true)) {
                    this.UrlNameField = value;
                    this.RaisePropertyChanged("UrlName");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="EndpointCollection", Namespace="http://schemas.microsoft.com/xrm/2014/Contracts", ItemName="KeyValuePairOfEndpointTypestringyDL0RVHi")]
    public class EndpointCollection : System.Collections.ObjectModel.ObservableCollection<System.Collections.Generic.KeyValuePair<EndpointType, string>> {
        
        public EndpointCollection() {
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ExecuteMultipleSettings", Namespace="http://schemas.microsoft.com/xrm/2012/Contracts")]
    public class ExecuteMultipleSettings : object, System.ComponentModel.INotifyPropertyChanged {
        
        private bool ContinueOnErrorField;
        
        private bool ReturnResponsesField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool ContinueOnError {
            get {
                return this.ContinueOnErrorField;
            }
            set {
                if ((this.ContinueOnErrorField.Equals(value) != true)) {
                    this.ContinueOnErrorField = value;
                    this.RaisePropertyChanged("ContinueOnError");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool ReturnResponses {
            get {
                return this.ReturnResponsesField;
            }
            set {
                if ((this.ReturnResponsesField.Equals(value) != true)) {
                    this.ReturnResponsesField = value;
                    this.RaisePropertyChanged("ReturnResponses");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="OrganizationRequestCollection", Namespace="http://schemas.microsoft.com/xrm/2012/Contracts", ItemName="OrganizationRequest")]
    public class OrganizationRequestCollection : System.Collections.ObjectModel.ObservableCollection<OrganizationRequest> {
        
        public OrganizationRequestCollection() {
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ExecuteMultipleResponseItem", Namespace="http://schemas.microsoft.com/xrm/2012/Contracts")]
    public class ExecuteMultipleResponseItem : object, System.ComponentModel.INotifyPropertyChanged {
        
        private OrganizationServiceFault FaultField;
        
        private int RequestIndexField;
        
        private OrganizationResponse ResponseField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public OrganizationServiceFault Fault {
            get {
                return this.FaultField;
            }
            set {
                if ((object.ReferenceEquals(this.FaultField, value) != true)) {
                    this.FaultField = value;
                    this.RaisePropertyChanged("Fault");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int RequestIndex {
            get {
                return this.RequestIndexField;
            }
            set {
                if ((this.RequestIndexField.Equals(value) != true)) {
                    this.RequestIndexField = value;
                    this.RaisePropertyChanged("RequestIndex");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public OrganizationResponse Response {
            get {
                return this.ResponseField;
            }
            set {
                if ((object.ReferenceEquals(this.ResponseField, value) != true)) {
                    this.ResponseField = value;
                    this.RaisePropertyChanged("Response");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="OrganizationResponseCollection", Namespace="http://schemas.microsoft.com/xrm/2012/Contracts", ItemName="ExecuteMultipleResponseItem")]
    public class OrganizationResponseCollection : System.Collections.ObjectModel.ObservableCollection<ExecuteMultipleResponseItem> {
        
        public OrganizationResponseCollection() {
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="QuickFindConfiguration", Namespace="http://schemas.datacontract.org/2004/07/Microsoft.Xrm.Sdk")]
    public class QuickFindConfiguration : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string EntityNameField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string EntityName {
            get {
                return this.EntityNameField;
            }
            set {
                if ((object.ReferenceEquals(this.EntityNameField, value) != true)) {
                    this.EntityNameField = value;
                    this.RaisePropertyChanged("EntityName");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AppointmentProposal", Namespace="http://schemas.microsoft.com/crm/2011/Contracts")]
    public class AppointmentProposal : object, System.ComponentModel.INotifyPropertyChanged {
        
        private System.Nullable<System.DateTime> EndField;
        
        private System.Collections.ObjectModel.ObservableCollection<ProposalParty> ProposalPartiesField;
        
        private System.Guid SiteIdField;
        
        private string SiteNameField;
        
        private System.Nullable<System.DateTime> StartField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> End {
            get {
                return this.EndField;
            }
            set {
                if ((this.EndField.Equals(value) != true)) {
                    this.EndField = value;
                    this.RaisePropertyChanged("End");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.ObjectModel.ObservableCollection<ProposalParty> ProposalParties {
            get {
                return this.ProposalPartiesField;
            }
            set {
                if ((object.ReferenceEquals(this.ProposalPartiesField, value) != true)) {
                    this.ProposalPartiesField = value;
                    this.RaisePropertyChanged("ProposalParties");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid SiteId {
            get {
                return this.SiteIdField;
            }
            set {
                if ((this.SiteIdField.Equals(value) != true)) {
                    this.SiteIdField = value;
                    this.RaisePropertyChanged("SiteId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SiteName {
            get {
                return this.SiteNameField;
            }
            set {
                if ((object.ReferenceEquals(this.SiteNameField, value) != true)) {
                    this.SiteNameField = value;
                    this.RaisePropertyChanged("SiteName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> Start {
            get {
                return this.StartField;
            }
            set {
                if ((this.StartField.Equals(value) != true)) {
                    this.StartField = value;
                    this.RaisePropertyChanged("Start");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ProposalParty", Namespace="http://schemas.microsoft.com/crm/2011/Contracts")]
    public class ProposalParty : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string DisplayNameField;
        
        private double EffortRequiredField;
        
        private string EntityNameField;
        
        private System.Guid ResourceIdField;
        
        private System.Guid ResourceSpecIdField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DisplayName {
            get {
                return this.DisplayNameField;
            }
            set {
                if ((object.ReferenceEquals(this.DisplayNameField, value) != true)) {
                    this.DisplayNameField = value;
                    this.RaisePropertyChanged("DisplayName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double EffortRequired {
            get {
                return this.EffortRequiredField;
            }
            set {
                if ((this.EffortRequiredField.Equals(value) != true)) {
                    this.EffortRequiredField = value;
                    this.RaisePropertyChanged("EffortRequired");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string EntityName {
            get {
                return this.EntityNameField;
            }
            set {
                if ((object.ReferenceEquals(this.EntityNameField, value) != true)) {
                    this.EntityNameField = value;
                    this.RaisePropertyChanged("EntityName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid ResourceId {
            get {
                return this.ResourceIdField;
            }
            set {
                if ((this.ResourceIdField.Equals(value) != true)) {
                    this.ResourceIdField = value;
                    this.RaisePropertyChanged("ResourceId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid ResourceSpecId {
            get {
                return this.ResourceSpecIdField;
            }
            set {
                if ((this.ResourceSpecIdField.Equals(value) != true)) {
                    this.ResourceSpecIdField = value;
                    this.RaisePropertyChanged("ResourceSpecId");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
