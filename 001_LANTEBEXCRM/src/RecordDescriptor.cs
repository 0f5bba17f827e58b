namespace LANTEBEX.CRM
{
    public enum RecordState
    {
        Added,
        Updated,
        Deleted,
        UnChanged
    }

    /// <summary>
    /// Pairs a tracked Record with the pending entity that SaveChanges sends for it.
    /// </summary>
    public class RecordDescriptor
    {
        public RecordState RecordState { get; set; }
        public OrionService.Entity Entity { get; set; }
        public Record Record { get; set; }
    }
}
