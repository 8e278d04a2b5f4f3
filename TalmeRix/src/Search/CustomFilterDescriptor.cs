using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Data;

namespace TalmeRix.Search
{
    /// <summary>A grid filter over the given columns, as the search box of CustomFilterBehavior adds it.</summary>
    public class CustomFilterDescriptor : IFilterDescriptor
    {
        public CustomFilterDescriptor(IEnumerable<Telerik.Windows.Controls.GridViewColumn> Columns)
        {
            this.Columns = Columns.ToList();
        }

        public List<Telerik.Windows.Controls.GridViewColumn> Columns { get; private set; }
    }
}
