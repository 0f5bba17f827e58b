// Plain stand-in for Silverlight namespaces that the project's code imports but uses nothing
// from (template usings of Silverlight projects). One empty type each lets the usings compile.
namespace System.Windows.Ink
{
    public sealed class Stroke
    {
    }
}

namespace System.Windows.Media.Animation
{
    public sealed class Storyboard
    {
    }
}

namespace System.Windows.Documents
{
    public sealed class Run
    {
    }
}

namespace System.Net.Browser
{
    public static class WebRequestCreator
    {
    }
}
