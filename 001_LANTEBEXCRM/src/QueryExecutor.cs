using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ServiceModel;
using LANTEBEX.CRM.OrionService;

namespace LANTEBEX.CRM
{
    /// <summary>
    /// Receives the proxy's completed event args of one request and the state passed with it.
    /// </summary>
    public delegate void RequestCompleted(AsyncCompletedEventArgs e, object ObjectState);

    /// <summary>
    /// Receives every reply of one SaveChanges, keyed by its event args, with the descriptor sent.
    /// </summary>
    public delegate void SaveChangesCompleted(Dictionary<AsyncCompletedEventArgs, object> args);

    /// <summary>
    /// Sends one request to the organization service of the server URL (scheme://host:port/org)
    /// and hands the reply to the callback on the caller's synchronization context.
    /// </summary>
    internal class QueryExecutor
    {
        readonly Uri serverUrl;

        public QueryExecutor(Uri serverUrl)
        {
            this.serverUrl = serverUrl;
        }

        OrganizationServiceClient CreateClient()
        {
            BasicHttpBinding binding = new BasicHttpBinding(serverUrl.Scheme == Uri.UriSchemeHttps ? BasicHttpSecurityMode.Transport : BasicHttpSecurityMode.TransportCredentialOnly);
            binding.MaxReceivedMessageSize = Int32.MaxValue;
            binding.MaxBufferSize = Int32.MaxValue;
            binding.SendTimeout = TimeSpan.FromMinutes(10);
            binding.CloseTimeout = TimeSpan.FromMinutes(10);
            binding.OpenTimeout = TimeSpan.FromMinutes(10);
            binding.ReceiveTimeout = TimeSpan.FromMinutes(10);
            return new OrganizationServiceClient(binding, new EndpointAddress(new Uri(serverUrl + "/XRMServices/2011/Organization.svc/web")));
        }

        static void Complete(OrganizationServiceClient client, AsyncCompletedEventArgs e, RequestCompleted completed)
        {
            try
            {
                completed(e, e.UserState);
            }
            finally
            {
                client.Abort();
            }
        }

        public void Execute(OrganizationRequest request, object state, RequestCompleted completed)
        {
            OrganizationServiceClient client = CreateClient();
            client.ExecuteCompleted += (s, e) => Complete(client, e, completed);
            client.ExecuteAsync(request, state);
        }

        public void CreateEntity(Entity entity, object state, RequestCompleted completed)
        {
            OrganizationServiceClient client = CreateClient();
            client.CreateCompleted += (s, e) => Complete(client, e, completed);
            client.CreateAsync(entity, state);
        }

        public void UpdateEntity(Entity entity, object state, RequestCompleted completed)
        {
            OrganizationServiceClient client = CreateClient();
            client.UpdateCompleted += (s, e) => Complete(client, e, completed);
            client.UpdateAsync(entity, state);
        }

        public void DeleteEntity(Entity entity, object state, RequestCompleted completed)
        {
            OrganizationServiceClient client = CreateClient();
            client.DeleteCompleted += (s, e) => Complete(client, e, completed);
            client.DeleteAsync(entity.LogicalName, entity.Id, state);
        }
    }
}
