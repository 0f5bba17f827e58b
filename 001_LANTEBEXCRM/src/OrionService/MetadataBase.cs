namespace LANTEBEX.CRM.OrionService {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MetadataBase", Namespace="http://schemas.microsoft.com/xrm/2011/Metadata")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EntityMetadata))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(OptionSetMetadataBase))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(OptionMetadata))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ManagedPropertyMetadata))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(StateOptionMetadata))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(OptionSetMetadata))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(StatusOptionMetadata))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ManyToManyRelationshipMetadata))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(OneToManyRelationshipMetadata))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(IntegerAttributeMetadata))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DecimalAttributeMetadata))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DoubleAttributeMetadata))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(BooleanAttributeMetadata))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EntityNameAttributeMetadata))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PicklistAttributeMetadata))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(BooleanOptionSetMetadata))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(AttributeMetadata))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(LookupAttributeMetadata))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(StringAttributeMetadata))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ManagedPropertyAttributeMetadata))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(StateAttributeMetadata))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(StatusAttributeMetadata))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EnumAttributeMetadata))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DateTimeAttributeMetadata))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(BigIntAttributeMetadata))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MemoAttributeMetadata))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MoneyAttributeMetadata))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(RelationshipMetadataBase))]
    public class MetadataBase : object, System.ComponentModel.INotifyPropertyChanged {
        
        private System.Nullable<System.Guid> MetadataIdField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.Guid> MetadataId {
            get {
                return this.MetadataIdField;
            }
            set {
                if ((this.MetadataIdField.Equals(value) != true)) {
                    this.MetadataIdField = value;
                    this.RaisePropertyChanged("MetadataId");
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
