namespace SuperGridSettings
{
    /// <summary>
    /// One filtered-lookup relation of a grid setting, stored in lantebex_filterlookupids as
    /// "AttributeName:DependentAttributeName:RelationName:AllowFiltering:RType,".
    /// </summary>
    public class FilterLookup
    {
        public string AttributeName { get; set; }
        public string DependentAttributeName { get; set; }
        public string RelationName { get; set; }
        public int AllowFiltering { get; set; }
        public int RType { get; set; }
        public string EntityName { get; set; }
    }
}
