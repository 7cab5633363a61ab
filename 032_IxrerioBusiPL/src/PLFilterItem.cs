/*
 * Holds the data for price list filter entries and a tree of nodes with tri-state check boxes.
 * PlFilterInfo is the name entry built by PLFilterData. PlFilterNodeInfo and PlFilterNode produce
 * the same display text based on node type. Each PlFilterNode raises change notifications. Its
 * IsSelected setter pushes a definite state down to all children and pushes a uniform child state
 * up to the parent, with a per-node reentry flag stopping the two directions from looping.
 */
using System.Collections.ObjectModel;

using System.ComponentModel;

using System.Runtime.CompilerServices;



namespace Ixrerio.Busi.PL

{

    public struct PlFilterInfo

    {

        public string _plFilterName;

        public bool _isSysPlFilter;

        public bool _isSet;



        public void Clear()

        {

            _plFilterName = "";

            _isSysPlFilter = false;

            _isSet = false;

        }



        public override string ToString()

        {

            return _plFilterName;



        }

    }



    public struct PlFilterNodeInfo

    {

        /// <summary>
        /// Static, so this one flag controls the display of every PlFilterNodeInfo at once. The
        /// instance node type has its own IsCategory property instead.
        /// </summary>
        public static bool IsCategory = true;

        public string _id;

        public string _catCode;

        public string _desc;

        public PlFilterNodeType _type;

        public int _checkedChildren;

        public int _partialChildren;



        /// <summary>
        /// Zenlelix nodes show the ID, item nodes show the category code, and phase or other nodes
        /// show the ID only when IsCategory is set. Three spaces separate the code from the
        /// description.
        /// </summary>
        public override string ToString()

        {

            switch (_type)

            {

                case PlFilterNodeType.ZENLELIX:

                    return _id + "   " + _desc;

                case PlFilterNodeType.Item:

                    return _catCode + "   " + _desc;

                case PlFilterNodeType.Phase:

                    if (IsCategory)

                        return _id + "   " + _desc;

                    return _desc;

            }

            if (IsCategory)

                return _id + "   " + _desc;

            return _desc;

        }



        /// <summary>
        /// Clears type, ID and description only. The category code and the child counters keep
        /// their values.
        /// </summary>
        public void Reset()

        {

            _type = PlFilterNodeType.NotSet;

            _id = "";

            _desc = "";

        }

    }



    public class PlFilterNode : INotifyPropertyChanged

    {

        private string _catCode;

        private string _desc;

        private string _id;

        private bool _isCategory;

        private bool _isExpanded;

        private bool? _isSelected;

        private ObservableCollection<PlFilterNode> _items;

        private readonly PlFilterNode _parent;

        private bool _reentryCheck;

        private PlFilterNodeType _type;

        private bool _isContents;



        public PlFilterNode(PlFilterNode parent)

        {

            _parent = parent;

            Items = new ObservableCollection<PlFilterNode>();

        }



        public event PropertyChangedEventHandler PropertyChanged;



        /// <summary>
        /// With no children, returns the node's own state. Otherwise it returns the shared child
        /// state, or null when any two children differ. For example, children [true, true] give
        /// true, and [true, false] give null.
        /// </summary>
        private bool? DeterminCheckState()

        {

            bool? result = IsSelected;

            for (var i = 0; i < Items.Count; i++)

            {

                if (i == 0)

                    result = Items[i].IsSelected;

                else if (result != Items[i].IsSelected)

                    return null;

            }

            return result;

        }



        /// <summary>
        /// An indeterminate (null) state is never pushed down, so children keep their own values.
        /// </summary>
        private void UpdateChildren()

        {

            if (IsSelected.HasValue)

                foreach (PlFilterNode plfilternode in Items)

                    plfilternode.IsSelected = IsSelected;

        }



        /// <summary>
        /// Skipped while the parent is running its own IsSelected setter, because that setter is
        /// what changed this child. A mixed result is not passed up, so the parent keeps its
        /// previous value.
        /// </summary>
        private void UpdateParent()

        {

            if (_parent != null && !_parent._reentryCheck)

            {

                bool? state = _parent.DeterminCheckState();

                if (state.HasValue)

                    _parent.IsSelected = state;

            }

        }



        public string CatCode

        {

            get { return _catCode; }

            set

            {

                _catCode = value;

                OnChange("CatCode");

                OnChange("Header");

            }

        }



        public string Description

        {

            get { return _desc; }

            set

            {

                _desc = value;

                OnChange("Description");

                OnChange("Header");

            }

        }



        /// <summary>
        /// Uses the same display rules as PlFilterNodeInfo.ToString, but with this node's own
        /// IsCategory flag.
        /// </summary>
        public string Header

        {

            get

            {

                switch (_type)

                {

                    case PlFilterNodeType.ZENLELIX:

                        return _id + "   " + _desc;



                    case PlFilterNodeType.Item:

                        return _catCode + "   " + _desc;



                    case PlFilterNodeType.Phase:

                        if (IsCategory)

                            return _id + "   " + _desc;

                        return _desc;

                }



                if (IsCategory)

                    return _id + "   " + _desc;

                return _desc;

            }

        }



        public string Id

        {

            get { return _id; }

            set

            {

                _id = value;

                OnChange("ID");

                OnChange("Header");

            }

        }



        public bool IsCategory

        {

            get { return _isCategory; }

            set

            {

                _isCategory = value;

                OnChange("IsCategory");

                OnChange("Header");

            }

        }



        public bool IsExpanded

        {

            get { return _isExpanded; }

            set

            {

                _isExpanded = value;

                OnChange("IsExpanded");

            }

        }



        public bool? IsSelected

        {

            get { return _isSelected; }

            set

            {

                // Setting an equal value does nothing. Assignments made to this node while its own
                // propagation is running are ignored. For example, when a parent set to true
                // pushes true to its children, each child's UpdateParent sees the parent's reentry
                // flag and does not write back.
                if (!_reentryCheck && _isSelected != value)

                {

                    _reentryCheck = true;

                    _isSelected = value;

                    UpdateChildren();

                    UpdateParent();

                    OnChange("IsSelected");

                    _reentryCheck = false;

                }

            }

        }



        /// <summary>
        /// Replacing the collection raises "Items", but changes inside the collection are reported
        /// only by ObservableCollection itself.
        /// </summary>
        public ObservableCollection<PlFilterNode> Items

        {

            get { return _items; }

            set

            {

                _items = value;

                OnChange("Items");

            }

        }



        public PlFilterNodeType Type

        {

            get { return _type; }

            set

            {

                _type = value;

                OnChange("Type");

                OnChange("Header");

            }

        }



        public bool IsContents

        {

            get { return _isContents; }

            set { _isContents = value; }

        }



        private void OnChange(string name)

        {

            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));

        }

    }

}
