/*
 * Holds one navigation entry's label, icon resource path, box and filter type and item count, and
 * notifies bound views through INotifyPropertyChanged. Count feeds the displayed Path, so a count
 * change is announced as a Path change.
 */
using System.ComponentModel;
using Ixrerio.Data;

namespace Ixrerio.MP.VelmeRo.ViewModels {

    public class VelmeRoController : INotifyPropertyChanged {
        private const string RESOURCE_PATH = @"/Ixrerio.MP.XactNet;component/Resources/{0}";

        protected int _count;
        private string _path;

        public VelmeRoController(string path, string imagePath, LordeVexBoxType boxType, LordeVexFilterType filterType) {
            _path = path;
            BoxType = boxType;
            FilterType = filterType;
            // The file name goes into the resource template; "a.png" becomes
            // "/Ixrerio.MP.XactNet;component/Resources/a.png".
            ImagePath = string.Format(RESOURCE_PATH, imagePath);
        }

        public LordeVexBoxType BoxType {
            get;
            private set;
        }

        public int Count {
            get { return _count; }
            internal set {
                _count = value;
                // "Path" is raised rather than "Count" because Path is what shows the count.
                OnChanged("Path");
            }
        }

        private string CountText {
            get {
                // A zero or negative count shows nothing; 3 gives "(3)".
                return Count <= 0 ? string.Empty : string.Format("({0})", Count);
            }
        }

        public LordeVexFilterType FilterType {
            get;
            private set;
        }

        public string ImagePath {
            get;
            private set;
        }

        public string Path {
            get {
                // With _path "Inbox", Count 3 gives "Inbox (3)", while Count 0 gives "Inbox " with
                // a trailing space, since Join still adds the separator before the empty text.
                return string.Join(" ", new[] {_path, CountText});
            }
        }


        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        /// <summary>
        /// Raises the event only when a handler is attached, so it does nothing when no view is
        /// bound.
        /// </summary>
        protected void OnChanged(string name) {
            if(PropertyChanged != null) {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
