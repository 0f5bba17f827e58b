/*
 * Runs on Create and Update of lantebex_licensing records and compares the saved target record
 * with every licensing record. Execute reads the execution context and builds a service that acts
 * as the calling user. It returns early at depths above one, so the plugin's own writes do not run
 * this logic again. For each record that has a name, it reloads the target. If the names match, it
 * sends the target to Update. If both names are SuperGrid or EditableGridPro, it deletes the other
 * record.
 */
using System;
using Microsoft.Xrm.Sdk;
using Microsoft.Xrm.Sdk.Query;

namespace ValidateLicensing
{
    /// <summary>
    /// Plugin for Create and Update of lantebex_licensing records; every step runs under the
    /// triggering user's identity.
    /// </summary>
    public class ValidateLicesing : IPlugin
    {
        public void Execute(IServiceProvider serviceProvider)
        {
            IPluginExecutionContext context = (IPluginExecutionContext)serviceProvider.GetService(typeof(IPluginExecutionContext));
            IOrganizationServiceFactory serviceFactory = (IOrganizationServiceFactory)serviceProvider.GetService(typeof(IOrganizationServiceFactory));
            IOrganizationService service = serviceFactory.CreateOrganizationService(context.UserId);

            Entity merchant = context.InputParameters["Target"] as Entity;

            // Writes made by this plugin run at depth 2, so the Update below triggers the plugin
            // again, which stops here.
            if (context.Depth > 1)
                return;

            if (context.PrimaryEntityName == "lantebex_licensing" && (context.MessageName == "Create" || context.MessageName == "Update"))
            {
                // The query sets no criteria, so it matches every licensing record, the target
                // included.
                QueryExpression query = new QueryExpression()
                {
                    ColumnSet = new ColumnSet { AllColumns = true },
                    EntityName = "lantebex_licensing",
                };

                EntityCollection entityCollection = service.RetrieveMultiple(query);
                if (entityCollection.Entities.Count > 0)
                {
                    for (int i = 0; i < entityCollection.Entities.Count; i++)
                    {
                        Entity enterprise = entityCollection.Entities[i];
                        if (enterprise.Contains("lantebex_name") && enterprise.Attributes["lantebex_name"] != null)
                        {
                            Entity preImage = null;
                            // Reloads the target's stored values, including its name, on every
                            // loop pass.
                            preImage = service.Retrieve(merchant.LogicalName, merchant.Id, new ColumnSet(true));
                            if (enterprise.Attributes["lantebex_name"].ToString() == preImage.Attributes["lantebex_name"].ToString())
                            {
                                service.Update(merchant);
                            }
                            else if (enterprise.Attributes["lantebex_name"].ToString() == "SuperGrid" || enterprise.Attributes["lantebex_name"].ToString() == "EditableGridPro")
                            {
                                // Example: the target is stored as SuperGrid and a record is named
                                // EditableGridPro, so that record is deleted. A record named
                                // anything else is left alone.
                                if (preImage.Attributes["lantebex_name"].ToString() == "SuperGrid" || preImage.Attributes["lantebex_name"].ToString() == "EditableGridPro")
                                {
                                    service.Delete("lantebex_licensing", enterprise.Id);
                                }
                            }
                        }

                    }
                }
            }
        }
    }
}
