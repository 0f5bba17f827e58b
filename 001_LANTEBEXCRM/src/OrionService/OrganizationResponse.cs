namespace LANTEBEX.CRM.OrionService {
    using System.Runtime.Serialization;
    using System;
    
    
    /// <summary>
    /// Expected data to be returned from an execute operation.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="OrganizationResponse", Namespace="http://schemas.microsoft.com/xrm/2011/Contracts")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EntityMetadata))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EntityFilters))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(AccessRights))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(AttributeMetadata))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(AttributePrivilegeCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(AuditDetail))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(AuditDetailCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(AuditPartitionDetailCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.DateTime))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Entity))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EntityCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EntityReferenceCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Guid))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Label))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ManagedPropertyMetadata))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(OptionSetMetadataBase))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(OrganizationResources))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ParameterCollection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(QueryExpression))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(RelationshipMetadataBase))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SearchResults))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ValidationResult))]
    public class OrganizationResponse : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string ResponseNameField;
        
        private ParameterCollection ResultsField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ResponseName {
            get {
                return this.ResponseNameField;
            }
            set {
                if ((object.ReferenceEquals(this.ResponseNameField, value) != true)) {
                    this.ResponseNameField = value;
                    this.RaisePropertyChanged("ResponseName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ParameterCollection Results {
            get {
                return this.ResultsField;
            }
            set {
                if ((object.ReferenceEquals(this.ResultsField, value) != true)) {
                    this.ResultsField = value;
                    this.RaisePropertyChanged("Results");
                }
            }
        }
        
        /// <summary>
        /// This property allows the response result to be accessed via its key.
        /// </summary>
        public object this[string key] {
            get {
                if ((null == this.Results)) {
                    this.Results = new ParameterCollection();
                }
                return this.Results.GetItem(key);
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
