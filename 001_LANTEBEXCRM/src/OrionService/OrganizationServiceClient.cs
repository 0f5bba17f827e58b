namespace LANTEBEX.CRM.OrionService {
    using System.Runtime.Serialization;
    using System;
    
    
    /// <summary>
    /// The proxy's key/value pair. On the wire it is the same KeyValuePairOfstringanyType as the
    /// System.Collections.Generic pair that the collections hold, and it converts to and from it.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="KeyValuePairOf{0}{1}", Namespace="http://schemas.datacontract.org/2004/07/System.Collections.Generic")]
    public struct KeyValuePair<TKey, TValue> {
        
        private TKey keyField;
        
        private TValue valueField;
        
        public KeyValuePair(TKey key, TValue value) {
            this.keyField = key;
            this.valueField = value;
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="key")]
        public TKey Key {
            get {
                return this.keyField;
            }
            set {
                this.keyField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="value")]
        public TValue Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
        
        public static implicit operator System.Collections.Generic.KeyValuePair<TKey, TValue>(KeyValuePair<TKey, TValue> pair) {
            return new System.Collections.Generic.KeyValuePair<TKey, TValue>(pair.Key, pair.Value);
        }
        
        public static implicit operator KeyValuePair<TKey, TValue>(System.Collections.Generic.KeyValuePair<TKey, TValue> pair) {
            return new KeyValuePair<TKey, TValue>(pair.Key, pair.Value);
        }
    }
    
    /// <summary>
    /// Access by key to the attribute and parameter collections, which hold key/value pairs.
    /// </summary>
    public static class CollectionExtensions {
        
        public static bool ContainsKey(this AttributeCollection collection, string key) {
            foreach (System.Collections.Generic.KeyValuePair<string, object> pair in collection) {
                if ((pair.Key == key)) {
                    return true;
                }
            }
            return false;
        }
        
        /// <summary>
        /// Returns the value stored under the key, or null when there is none.
        /// </summary>
        public static object GetItem(this AttributeCollection collection, string key) {
            foreach (System.Collections.Generic.KeyValuePair<string, object> pair in collection) {
                if ((pair.Key == key)) {
                    return pair.Value;
                }
            }
            return null;
        }
        
        /// <summary>
        /// Replaces the value stored under the key, or adds the pair when the key is new.
        /// </summary>
        public static void SetItem(this AttributeCollection collection, string key, object value) {
            for (int i = 0; (i < collection.Count); i = (i + 1)) {
                if ((collection[i].Key == key)) {
                    collection[i] = new System.Collections.Generic.KeyValuePair<string, object>(key, value);
                    return;
                }
            }
            collection.Add(new System.Collections.Generic.KeyValuePair<string, object>(key, value));
        }
        
        /// <summary>
        /// Returns the value stored under the key, or null when there is none.
        /// </summary>
        public static object GetItem(this ParameterCollection collection, string key) {
            foreach (System.Collections.Generic.KeyValuePair<string, object> pair in collection) {
                if ((pair.Key == key)) {
                    return pair.Value;
                }
            }
            return null;
        }
        
        /// <summary>
        /// Replaces the value stored under the key, or adds the pair when the key is new.
        /// </summary>
        public static void SetItem(this ParameterCollection collection, string key, object value) {
            for (int i = 0; (i < collection.Count); i = (i + 1)) {
                if ((collection[i].Key == key)) {
                    collection[i] = new System.Collections.Generic.KeyValuePair<string, object>(key, value);
                    return;
                }
            }
            collection.Add(new System.Collections.Generic.KeyValuePair<string, object>(key, value));
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://schemas.microsoft.com/xrm/2011/Contracts/Services", ConfigurationName="OrionService.IOrganizationService")]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Entity))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(EntityCollection))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(EntityReference))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(OptionSetValue))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Money))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(QueryExpression))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FetchExpression))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(EntityFilters))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(EntityMetadata))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.ObjectModel.ObservableCollection<EntityMetadata>))]
    public interface IOrganizationService {
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://schemas.microsoft.com/xrm/2011/Contracts/Services/IOrganizationService/Create", ReplyAction="http://schemas.microsoft.com/xrm/2011/Contracts/Services/IOrganizationService/CreateResponse")]
        System.IAsyncResult BeginCreate(Entity entity, System.AsyncCallback callback, object asyncState);
        
        System.Guid EndCreate(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://schemas.microsoft.com/xrm/2011/Contracts/Services/IOrganizationService/Update", ReplyAction="http://schemas.microsoft.com/xrm/2011/Contracts/Services/IOrganizationService/UpdateResponse")]
        System.IAsyncResult BeginUpdate(Entity entity, System.AsyncCallback callback, object asyncState);
        
        void EndUpdate(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://schemas.microsoft.com/xrm/2011/Contracts/Services/IOrganizationService/Delete", ReplyAction="http://schemas.microsoft.com/xrm/2011/Contracts/Services/IOrganizationService/DeleteResponse")]
        System.IAsyncResult BeginDelete(string entityName, System.Guid id, System.AsyncCallback callback, object asyncState);
        
        void EndDelete(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://schemas.microsoft.com/xrm/2011/Contracts/Services/IOrganizationService/Execute", ReplyAction="http://schemas.microsoft.com/xrm/2011/Contracts/Services/IOrganizationService/ExecuteResponse")]
        System.IAsyncResult BeginExecute(OrganizationRequest request, System.AsyncCallback callback, object asyncState);
        
        OrganizationResponse EndExecute(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://schemas.microsoft.com/xrm/2011/Contracts/Services/IOrganizationService/RetrieveMultiple", ReplyAction="http://schemas.microsoft.com/xrm/2011/Contracts/Services/IOrganizationService/RetrieveMultipleResponse")]
        System.IAsyncResult BeginRetrieveMultiple(QueryBase query, System.AsyncCallback callback, object asyncState);
        
        EntityCollection EndRetrieveMultiple(System.IAsyncResult result);
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class CreateCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public CreateCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public System.Guid Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((System.Guid)(this.results[0]));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class ExecuteCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public ExecuteCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public OrganizationResponse Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((OrganizationResponse)(this.results[0]));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class RetrieveMultipleCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public RetrieveMultipleCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public EntityCollection Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((EntityCollection)(this.results[0]));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class OrganizationServiceClient : System.ServiceModel.ClientBase<IOrganizationService>, IOrganizationService {
        
        private BeginOperationDelegate onBeginCreateDelegate;
        
        private EndOperationDelegate onEndCreateDelegate;
        
        private System.Threading.SendOrPostCallback onCreateCompletedDelegate;
        
        private BeginOperationDelegate onBeginUpdateDelegate;
        
        private EndOperationDelegate onEndUpdateDelegate;
        
        private System.Threading.SendOrPostCallback onUpdateCompletedDelegate;
        
        private BeginOperationDelegate onBeginDeleteDelegate;
        
        private EndOperationDelegate onEndDeleteDelegate;
        
        private System.Threading.SendOrPostCallback onDeleteCompletedDelegate;
        
        private BeginOperationDelegate onBeginExecuteDelegate;
        
        private EndOperationDelegate onEndExecuteDelegate;
        
        private System.Threading.SendOrPostCallback onExecuteCompletedDelegate;
        
        private BeginOperationDelegate onBeginRetrieveMultipleDelegate;
        
        private EndOperationDelegate onEndRetrieveMultipleDelegate;
        
        private System.Threading.SendOrPostCallback onRetrieveMultipleCompletedDelegate;
        
        public OrganizationServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public event System.EventHandler<CreateCompletedEventArgs> CreateCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> UpdateCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> DeleteCompleted;
        
        public event System.EventHandler<ExecuteCompletedEventArgs> ExecuteCompleted;
        
        public event System.EventHandler<RetrieveMultipleCompletedEventArgs> RetrieveMultipleCompleted;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IOrganizationService.BeginCreate(Entity entity, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCreate(entity, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Guid IOrganizationService.EndCreate(System.IAsyncResult result) {
            return base.Channel.EndCreate(result);
        }
        
        private System.IAsyncResult OnBeginCreate(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Entity entity = ((Entity)(inValues[0]));
            return ((IOrganizationService)(this)).BeginCreate(entity, callback, asyncState);
        }
        
        private object[] OnEndCreate(System.IAsyncResult result) {
            System.Guid retVal = ((IOrganizationService)(this)).EndCreate(result);
            return new object[] {
                    retVal};
        }
        
        private void OnCreateCompleted(object state) {
            if ((this.CreateCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.CreateCompleted(this, new CreateCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CreateAsync(Entity entity) {
            this.CreateAsync(entity, null);
        }
        
        public void CreateAsync(Entity entity, object userState) {
            if ((this.onBeginCreateDelegate == null)) {
                this.onBeginCreateDelegate = new BeginOperationDelegate(this.OnBeginCreate);
            }
            if ((this.onEndCreateDelegate == null)) {
                this.onEndCreateDelegate = new EndOperationDelegate(this.OnEndCreate);
            }
            if ((this.onCreateCompletedDelegate == null)) {
                this.onCreateCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCreateCompleted);
            }
            base.InvokeAsync(this.onBeginCreateDelegate, new object[] {
                        entity}, this.onEndCreateDelegate, this.onCreateCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IOrganizationService.BeginUpdate(Entity entity, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdate(entity, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void IOrganizationService.EndUpdate(System.IAsyncResult result) {
            base.Channel.EndUpdate(result);
        }
        
        private System.IAsyncResult OnBeginUpdate(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Entity entity = ((Entity)(inValues[0]));
            return ((IOrganizationService)(this)).BeginUpdate(entity, callback, asyncState);
        }
        
        private object[] OnEndUpdate(System.IAsyncResult result) {
            ((IOrganizationService)(this)).EndUpdate(result);
            return null;
        }
        
        private void OnUpdateCompleted(object state) {
            if ((this.UpdateCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.UpdateCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void UpdateAsync(Entity entity) {
            this.UpdateAsync(entity, null);
        }
        
        public void UpdateAsync(Entity entity, object userState) {
            if ((this.onBeginUpdateDelegate == null)) {
                this.onBeginUpdateDelegate = new BeginOperationDelegate(this.OnBeginUpdate);
            }
            if ((this.onEndUpdateDelegate == null)) {
                this.onEndUpdateDelegate = new EndOperationDelegate(this.OnEndUpdate);
            }
            if ((this.onUpdateCompletedDelegate == null)) {
                this.onUpdateCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateCompleted);
            }
            base.InvokeAsync(this.onBeginUpdateDelegate, new object[] {
                        entity}, this.onEndUpdateDelegate, this.onUpdateCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IOrganizationService.BeginDelete(string entityName, System.Guid id, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDelete(entityName, id, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void IOrganizationService.EndDelete(System.IAsyncResult result) {
            base.Channel.EndDelete(result);
        }
        
        private System.IAsyncResult OnBeginDelete(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string entityName = ((string)(inValues[0]));
            System.Guid id = ((System.Guid)(inValues[1]));
            return ((IOrganizationService)(this)).BeginDelete(entityName, id, callback, asyncState);
        }
        
        private object[] OnEndDelete(System.IAsyncResult result) {
            ((IOrganizationService)(this)).EndDelete(result);
            return null;
        }
        
        private void OnDeleteCompleted(object state) {
            if ((this.DeleteCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.DeleteCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void DeleteAsync(string entityName, System.Guid id) {
            this.DeleteAsync(entityName, id, null);
        }
        
        public void DeleteAsync(string entityName, System.Guid id, object userState) {
            if ((this.onBeginDeleteDelegate == null)) {
                this.onBeginDeleteDelegate = new BeginOperationDelegate(this.OnBeginDelete);
            }
            if ((this.onEndDeleteDelegate == null)) {
                this.onEndDeleteDelegate = new EndOperationDelegate(this.OnEndDelete);
            }
            if ((this.onDeleteCompletedDelegate == null)) {
                this.onDeleteCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteCompleted);
            }
            base.InvokeAsync(this.onBeginDeleteDelegate, new object[] {
                        entityName, id}, this.onEndDeleteDelegate, this.onDeleteCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IOrganizationService.BeginExecute(OrganizationRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginExecute(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OrganizationResponse IOrganizationService.EndExecute(System.IAsyncResult result) {
            return base.Channel.EndExecute(result);
        }
        
        private System.IAsyncResult OnBeginExecute(object[] inValues, System.AsyncCallback callback, object asyncState) {
            OrganizationRequest request = ((OrganizationRequest)(inValues[0]));
            return ((IOrganizationService)(this)).BeginExecute(request, callback, asyncState);
        }
        
        private object[] OnEndExecute(System.IAsyncResult result) {
            OrganizationResponse retVal = ((IOrganizationService)(this)).EndExecute(result);
            return new object[] {
                    retVal};
        }
        
        private void OnExecuteCompleted(object state) {
            if ((this.ExecuteCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.ExecuteCompleted(this, new ExecuteCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ExecuteAsync(OrganizationRequest request) {
            this.ExecuteAsync(request, null);
        }
        
        public void ExecuteAsync(OrganizationRequest request, object userState) {
            if ((this.onBeginExecuteDelegate == null)) {
                this.onBeginExecuteDelegate = new BeginOperationDelegate(this.OnBeginExecute);
            }
            if ((this.onEndExecuteDelegate == null)) {
                this.onEndExecuteDelegate = new EndOperationDelegate(this.OnEndExecute);
            }
            if ((this.onExecuteCompletedDelegate == null)) {
                this.onExecuteCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnExecuteCompleted);
            }
            base.InvokeAsync(this.onBeginExecuteDelegate, new object[] {
                        request}, this.onEndExecuteDelegate, this.onExecuteCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IOrganizationService.BeginRetrieveMultiple(QueryBase query, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRetrieveMultiple(query, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        EntityCollection IOrganizationService.EndRetrieveMultiple(System.IAsyncResult result) {
            return base.Channel.EndRetrieveMultiple(result);
        }
        
        private System.IAsyncResult OnBeginRetrieveMultiple(object[] inValues, System.AsyncCallback callback, object asyncState) {
            QueryBase query = ((QueryBase)(inValues[0]));
            return ((IOrganizationService)(this)).BeginRetrieveMultiple(query, callback, asyncState);
        }
        
        private object[] OnEndRetrieveMultiple(System.IAsyncResult result) {
            EntityCollection retVal = ((IOrganizationService)(this)).EndRetrieveMultiple(result);
            return new object[] {
                    retVal};
        }
        
        private void OnRetrieveMultipleCompleted(object state) {
            if ((this.RetrieveMultipleCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.RetrieveMultipleCompleted(this, new RetrieveMultipleCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void RetrieveMultipleAsync(QueryBase query) {
            this.RetrieveMultipleAsync(query, null);
        }
        
        public void RetrieveMultipleAsync(QueryBase query, object userState) {
            if ((this.onBeginRetrieveMultipleDelegate == null)) {
                this.onBeginRetrieveMultipleDelegate = new BeginOperationDelegate(this.OnBeginRetrieveMultiple);
            }
            if ((this.onEndRetrieveMultipleDelegate == null)) {
                this.onEndRetrieveMultipleDelegate = new EndOperationDelegate(this.OnEndRetrieveMultiple);
            }
            if ((this.onRetrieveMultipleCompletedDelegate == null)) {
                this.onRetrieveMultipleCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRetrieveMultipleCompleted);
            }
            base.InvokeAsync(this.onBeginRetrieveMultipleDelegate, new object[] {
                        query}, this.onEndRetrieveMultipleDelegate, this.onRetrieveMultipleCompletedDelegate, userState);
        }
    }
}
