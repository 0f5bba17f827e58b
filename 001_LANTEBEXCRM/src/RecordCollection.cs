using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using LANTEBEX.CRM.OrionService;

namespace LANTEBEX.CRM
{
    internal interface IRecordCollection
    {
        event NotifyCollectionChangedEventHandler CollectionChanged;
    }

    /// <summary>
    /// Records of one entity, tracked by an EntityContext: adding a Record schedules a create and
    /// removing one schedules a delete. LoadAsync replaces the contents with a query's results.
    /// </summary>
    public class RecordCollection : ObservableCollection<Record>, IRecordCollection
    {
        readonly EntityContext context;

        /// <param name="entityName">the entity of the records; the query given to LoadAsync names it</param>
        public RecordCollection(EntityContext context, string entityName)
        {
            this.context = context;
            context.TrackCollection(this);
        }

        /// <summary>
        /// Raised after the reply to LoadAsync has been applied, with the collection as sender.
        /// </summary>
        public event EventHandler LoadCompleted;

        /// <summary>
        /// Runs the query through the context (which loads the entity's metadata first) and
        /// replaces the contents with the retrieved records. They are tracked as unchanged, so only
        /// later edits are saved. A failed query shows its error and leaves the contents as they are.
        /// </summary>
        public void LoadAsync(QueryExpression query)
        {
            context.RetrieveMultiple(query, null, (e, o) =>
            {
                if (e.Error != null)
                    System.Windows.MessageBox.Show(e.Error.Message);
                else
                {
                    EntityCollection result = (EntityCollection)((ExecuteCompletedEventArgs)e).Result.Results[0].Value;
                    var records = result.Entities.Select(entity =>
                    {
                        Record rec = context.ConvertEntityToRecord(entity);
                        context.TrackRecordForUpdate(rec);
                        context.ChangeStateToUnChange(rec);
                        return rec;
                    }).ToList();
                    Clear();
                    foreach (Record rec in records)
                        Add(rec);
                }
                if (LoadCompleted != null)
                    LoadCompleted(this, EventArgs.Empty);
            });
        }
    }
}
