// Stand-ins for Telerik's grouped-view types (Telerik.Windows.Data) that Ixrerio.UI.ProjMan (047) reads when it writes
// a grouped grid into a document: a group with its key, parent, subgroups, items and aggregate results. The grid
// stand-in does not group, so nothing here is filled by it.
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Telerik.Windows.Data
{
    /// <summary>A group of a grouped view.</summary>
    public interface IGroup
    {
        object Key { get; }
        IGroup ParentGroup { get; }
        bool HasSubgroups { get; }
        ReadOnlyCollection<IGroup> Subgroups { get; }
        IList Items { get; }
    }

    /// <summary>An aggregate function's result shown in a group's header.</summary>
    public class AggregateResult
    {
        public object Value { get; set; }
        public object FormattedValue { get; set; }
    }

    /// <summary>A group of a grid's items: its key, its subgroups or items, and its aggregate results.</summary>
    public class QueryableCollectionViewGroup : IGroup
    {
        private readonly List<IGroup> _subgroups = new List<IGroup>();

        public QueryableCollectionViewGroup(object key, IGroup parentGroup)
        {
            Key = key;
            ParentGroup = parentGroup;
        }

        public object Key { get; private set; }
        public IGroup ParentGroup { get; private set; }
        public bool HasSubgroups { get { return _subgroups.Count > 0; } }
        public ReadOnlyCollection<IGroup> Subgroups { get { return _subgroups.AsReadOnly(); } }
        /// <summary>The group's items, read-only as Telerik's (070's worksheet hands them to its presenter).</summary>
        public ReadOnlyObservableCollection<object> Items { get; } = new ReadOnlyObservableCollection<object>(new ObservableCollection<object>());
        IList IGroup.Items { get { return Items; } }
        public List<AggregateResult> AggregateResults { get; } = new List<AggregateResult>();
    }
}
