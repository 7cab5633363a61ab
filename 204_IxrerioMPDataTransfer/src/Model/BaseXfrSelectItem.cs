/*
 * Represents one transfer data type as a selectable entry: its display name, item count, marked
 * keys, cache list presenter and visibility. Name and Count raise PropertyChanged when set, so a
 * bound view refreshes. ToString builds the label shown for the entry. A protected copy
 * constructor lets derived items start from an existing item's values.
 */
using System.ComponentModel;
using Core.Sys;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Data;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.DataTransfer.Presenter;

namespace Ixrerio.MP.DataTransfer.Model
{
    public class BaseXfrSelectItem : INotifyPropertyChanged
    {

        public readonly XfrDataType DataType;

        public bool ViewInitialized;

        [NotNull] private string _name;
        private int _count;
        public XfrItems MarkedKeys;
        private XfrCacheSLPresenter _cacheSLPresenter;
        private bool _visible;
        public event PropertyChangedEventHandler PropertyChanged;

        [NotNull]
        public string Name
        {
            get { return _name; }
            private set
            {
                _name = value;
                OnChange("Name");
            }
        }

        public int Count
        {
            get
            {
                return _count;
            }
            set
            {
                _count = value;
                OnChange("Count");
            }

        }
        public XfrCacheSLPresenter CacheSLPresenter
        {
            get
            {
                return _cacheSLPresenter;
            }
            set
            {
                _cacheSLPresenter = value;
                // Assigning a presenter clears ViewInitialized, which marks that the view for the
                // new presenter is not set up yet.
                ViewInitialized = false;
            }
        }
        public BaseXfrSelectItem(XfrDataType dataType, [NotNull] IXm8State xm8State)
        {
            _visible = true;
            DataType = dataType;
            // A null display name becomes empty, which keeps Name non-null.
            Name = XfrData.GetTypeDisplayName(dataType, xm8State, false) ?? string.Empty;
            ViewInitialized = false;
        }

        /// <summary>
        /// The copy shares the MarkedKeys and presenter references with the source item. Visibility
        /// is not copied, so _visible stays false here.
        /// </summary>
        protected BaseXfrSelectItem([NotNull] BaseXfrSelectItem selectItem)
        {
            DataType = selectItem.DataType;
            Name = selectItem.Name;
            Count = selectItem.Count;
            MarkedKeys = selectItem.MarkedKeys;
            CacheSLPresenter = selectItem.CacheSLPresenter;
        }

        public bool IsVisible()
        {
            return _visible;
        }
        public virtual void SetIsVisible(bool visible)
        {
            _visible = visible;
        }

        [NotNull]
        public override string ToString()
        {
            string val = Name;
            // A zero count shows the bare name. For example, Name "Projects" with Count 3 gives
            // "Projects (3)".
            if (Count != 0)
                val += " (" + Count + ')';
            return val;
        }

        private void OnChange([NotNull] string name)
        {
            // Reading the handler once into a local means the check and the call use the same
            // subscriber list.
            PropertyChangedEventHandler handler = PropertyChanged;
            handler?.Invoke(this, new PropertyChangedEventArgs(name));
        }

    }
}
