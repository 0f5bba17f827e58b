using LANTEBEX.CRM.OrionService;

namespace LANTEBEX.RibbonEditor
{
    /// <summary>
    /// Receives the result of the ImportSolution request that Import sends.
    /// </summary>
    public delegate void RequestCompletedDel(object sender, ExecuteCompletedEventArgs e);
}
