// Example of LANTEBEX.CRM against a CRM organization (the stand-in: stubs/CrmServer).
// Usage: EntityContextExample <organization url> [account name]
// Creates an account through EntityContext, queries it back with a RecordCollection and prints it.
using System;
using System.Collections.ObjectModel;
using System.Threading;
using System.Windows;
using LANTEBEX.CRM;
using LANTEBEX.CRM.OrionService;

namespace EntityContextExample
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            // Without an organization URL the program prints its usage and exits with 2, before
            // any request is made.
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: EntityContextExample <organization url> [account name]");
                return 2;
            }
            // The account name is the second argument, or "Contoso" when only the URL is given.
            string name = args.Length > 1 ? args[1] : "Contoso";
            // The innermost callback sets this event, so Main can block until the whole chain of
            // requests has finished.
            ManualResetEventSlim done = new ManualResetEventSlim();
            // Every step runs inside this dispatcher callback, and each one is started from the
            // previous step's completion callback. The order is metadata, then new record, then
            // SaveChanges, then LoadAsync.
            Deployment.Current.Dispatcher.BeginInvoke(() =>
            {
                EntityContext context = EntityContext.GetEntityContext(new Uri(args[0]));
                // The record is created only in this callback, after the account metadata request
                // has completed.
                context.RetrieveEntityMetadata("account", (e, o) =>
                {
                    Record account = context.GetNewRecord("account");
                    context.AddRecord(account);
                    account["name"] = name;
                    account["numberofemployees"] = "250";
                    // The Id is printed and the query is built only from this SaveChanges
                    // callback, so both use the Id the record holds after the save.
                    context.SaveChanges(replies =>
                    {
                        Console.WriteLine("created account " + account.Id);
                        RecordCollection found = new RecordCollection(context, "account");
                        found.LoadCompleted += (s, a) =>
                        {
                            foreach (Record r in found)
                                Console.WriteLine(r.Id + " name=" + r["name"] + " numberofemployees=" + r["numberofemployees"]);
                            done.Set();
                        };
                        // The query selects the rows whose accountid equals the new record's Id,
                        // with all columns.
                        found.LoadAsync(new QueryExpression
                        {
                            EntityName = "account",
                            ColumnSet = new ColumnSet { AllColumns = true },
                            Criteria = new FilterExpression
                            {
                                Conditions = new ObservableCollection<ConditionExpression>
                                {
                                    new ConditionExpression { AttributeName = "accountid", Operator = ConditionOperator.Equal, Values = new ObservableCollection<object> { account.Id } }
                                }
                            }
                        });
                    });
                });
            });
            // Exits with 0 if the chain reached done.Set within 30 seconds. Exits with 1 if it did
            // not, for example when some callback never runs.
            return done.Wait(TimeSpan.FromSeconds(30)) ? 0 : 1;
        }
    }
}
