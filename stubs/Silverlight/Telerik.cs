// Plain stand-in for Telerik's Silverlight grid (RadGridView) so the project's code and XAML
// compile and run on .NET: it only holds its items and selection; no rendering, columns or
// data-binding engine.
using System;
using System.Collections;
using System.Windows.Controls;

namespace Telerik.Windows.Controls.GridView
{
    public class GridViewDataControl : Control
    {
        public IEnumerable ItemsSource { get; set; }

        public object SelectedItem { get; set; }
    }
}

namespace Telerik.Windows.Controls
{
    public class RadGridView : Telerik.Windows.Controls.GridView.GridViewDataControl
    {
    }
}
