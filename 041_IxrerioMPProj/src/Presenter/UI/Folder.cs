/*
 * Presents a node in a bindable folder tree: each folder holds an observable list of child
 * folders, and adding a child to that list makes this folder its parent. Renaming goes through the
 * parent, which checks that the new name is non-empty and unique among its siblings before
 * accepting it, and reports the outcome through ErrorMessage. Toolbar button visibility comes from
 * selection, the hover commands and the CanAdd and Editable flags, and setters raise
 * PropertyChanged for the derived properties so bound views refresh them.
 */
using System;
using System.ComponentModel;
using System.Collections.ObjectModel;
using Core.Sys;
using System.Windows;
using System.Collections.Specialized;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using System.Windows.Input;

namespace Ixrerio.MP.Proj.Presenter.UI
{
    public class Folder : INotifyPropertyChanged
    {
        #region Fields
            private bool _toolbarVisible;
            private bool _editable;
            private bool _renaming;
            private bool _deleted;
            private bool _expanded;
            private bool _selected;

            private string _name;
            private string _errorMessage;
            private string _uniqueFilter;
            private int _count;


            private Folder parentFolder;
            private ObservableCollection<Folder> subFolders;
        #endregion Fields

        #region Constructor and Destructor
        public Folder(string name, string id, string uniqueFilter = null)
        {
            // The collection must exist and be hooked before any child is added, because the
            // handler is what links children back to this folder.
            SubFolders = new ObservableCollection<Folder>();
            SubFolders.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(SubFolders_CollectionChanged);
            
            // The commands are built here, so MouseEnter and MouseLeave are not null once the
            // folder is constructed.
            AttachEvents();
            ID = id;
            _name = name;
            _uniqueFilter = uniqueFilter;
        }

        ~Folder()
        {
            // Unsubscribes with a fresh delegate instance; delegates compare equal by target and
            // method, so this removes the handler added in the constructor.
            SubFolders.CollectionChanged -= new System.Collections.Specialized.NotifyCollectionChangedEventHandler(SubFolders_CollectionChanged);
        }
        #endregion Constructor and Destructor

        #region XMVP Properties

            #region Commands
            public System.Windows.Input.ICommand MouseEnter { get; private set; }
            public System.Windows.Input.ICommand MouseLeave { get; private set; }
            #endregion Commands

            #region Events
            public event PropertyChangedEventHandler PropertyChanged;
            #endregion Events

            #region INPC Bound
            /// <summary>
            /// Returns the filter given at construction, or the ID when none was given, so every
            /// folder has a filter key.
            /// </summary>
            public string Filter { get { return _uniqueFilter ?? ID; } }
            public string ErrorMessage 
            {
                get { return _errorMessage; }
                set
                {
                    _errorMessage = value;
                    // ErrorMsgVisibility is raised as well because its value comes from the
                    // message.
                    this.OnChange("ErrorMsgVisibility");
                    this.OnChange("ErrorMessage");
                }
            }

            public bool CanAdd { get; set; }
            
            public bool Renaming
            {
                get { return _renaming; }
                set
                {
                    _renaming = value;
                    // Writes the field directly, so the cleared message is not announced; only
                    // Renaming is raised.
                    _errorMessage = "";
                    this.OnChange("Renaming");
                }
            }

            /// <summary>
            /// Visible only when adding is allowed and the toolbar is showing, which includes any
            /// selected folder.
            /// </summary>
            public Visibility AddBtnVisibility 
            { 
                get 
                { 
                    if (this.CanAdd && this.ToolbarVisible)
                        return Visibility.Visible;
                    else
                        return Visibility.Collapsed; 
                } 
            }

            public Visibility EditBtnVisibility
            {
                get
                {
                    if (this.ToolbarVisible && this.Editable)
                        return Visibility.Visible;
                    else
                        return Visibility.Collapsed;
                }
            }

            public Visibility ErrorMsgVisibility
            {
                get
                {
                    if (!string.IsNullOrEmpty(_errorMessage))
                        return Visibility.Visible;
                    else
                        return Visibility.Collapsed;
                }
            }

            public bool ToolbarVisible
            {
                // A selected folder keeps its toolbar shown after the mouse leaves, because
                // leaving only clears the hover flag.
                get { return Selected || _toolbarVisible; }
                set
                {
                    _toolbarVisible = value;
                    // Both button visibilities depend on this value, so they are re-raised;
                    // ToolbarVisible itself is not raised.
                    this.OnChange("EditBtnVisibility");
                    this.OnChange("AddBtnVisibility");
                }
            }
            
            public bool Selected 
            {
                get { return _selected; }
                set
                {
                    _selected = value;
                    // Also overwrites the hover flag, so deselecting hides the toolbar even while
                    // the pointer is over the folder; no change is raised for Selected itself.
                    ToolbarVisible = value;
                }
            }

            public bool CanDropFolders { get; set; }
            public bool CanDropImages { get; set; }

            public bool Deleted
            {
                get { return _deleted; }
                set
                {
                    _deleted = value;
                    this.OnChange("Deleted");
                }
            }

            public string Name 
            {
                get { return _name; }
                set
                {
                    // A root folder accepts any name, including an empty one; otherwise the parent
                    // checks the name against the siblings and writes its message straight into
                    // _errorMessage.
                    if (ParentFolder == null || ParentFolder.FolderNameValid(value, this, out _errorMessage))
                    {
                        _name = value;
                        this.OnChange("Name");
                    }

                    // Raised on both outcomes, so a rejected name shows its message and a valid
                    // name clears a stale one.
                    this.OnChange("ErrorMessage");
                    this.OnChange("ErrorMsgVisibility");
                }
            }

            public string Path
            {
                get
                {
                    // The root contributes an empty path, so its children get their bare Name and
                    // deeper folders join names with "/"; e.g. root, then Photos, then Kitchen
                    // gives "Photos/Kitchen", while the root itself returns "".
                    if (ParentFolder != null)
                    {
                        string parentPath = ParentFolder.Path;
                        if (string.IsNullOrEmpty(parentPath))
                            return Name;
                        else
                            return parentPath + "/" + Name;
                    }

                    return "";
                    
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
                    // ItemCount and CountVisible are computed from Count, so those are the names
                    // raised; Count itself is not.
                    this.OnChange("ItemCount");
                    this.OnChange("CountVisible");
                    
                }
            }

            public string ItemCount
            {
                get
                {
                    // Wraps the count in parentheses, e.g. 3 gives "(3)".
                    return "(" + Count + ")";
                }
            }

            public bool CountVisible
            {
                get
                {
                    // A count of zero or less hides the label.
                    return Count > 0;
                }
            }
            #endregion INPC Bound

            #region INPC UnBound
            public string ID { get; set; }

            public Folder ParentFolder 
            {
                get { return parentFolder; }
                set
                {
                    parentFolder = value;
                    this.OnChange("ParentFolder");
                }
            }

            public bool Editable 
            {
                get
                {
                    return _editable;
                }
                set
                {
                    // Only a folder without a parent accepts a new value; once the folder is added
                    // to a parent's SubFolders the flag is fixed, so set it before attaching.
                    if (parentFolder == null)
                        _editable = value;
                }
            }

            public ObservableCollection<Folder> SubFolders 
            { 
                get 
                { 
                    return subFolders; 
                } 

                private set
                {
                    subFolders = value; 
                }
            }

            public bool Expanded
            {
                get
                {
                    return _expanded;
                }

                set
                {
                    _expanded = value;
                    this.OnChange("Expanded");
                }
            }



            #endregion INPC UnBound
        #endregion XMVP Properties

        #region XMVP Implementation
        private void SubFolders_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only Add actions set the parent link; a removed or replaced folder keeps whatever
            // ParentFolder it had.
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (Folder folder in e.NewItems)
                {
                    folder.ParentFolder = this;
                }
            }
        }

        private void OnMouseEnter()
        {
            this.ToolbarVisible = true;
        }

        private void OnMouseLeave()
        {
            this.ToolbarVisible = false;
        }

        public void OnChange<T>(System.Linq.Expressions.Expression<Func<T>> propertyExpression)
        {
            ((INotifyPropertyChangedHandler)this).OnChange(propertyExpression);
        }
        /// <summary>
        /// Copies the handler to a local before the null check so that it is not read twice; a null
        /// name is sent as an empty string, which WPF bindings treat as "all properties changed".
        /// </summary>
        private void OnChange([CanBeNull]string name)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name ?? String.Empty));
            }
        }

        public void AttachEvents()
        {
            // Builds new commands on each call; the properties have private setters, so this
            // method is the only way to replace them.
            MouseEnter = new RelayCommand(OnMouseEnter);
            MouseLeave = new RelayCommand(OnMouseLeave);
        }

        /// <summary>
        /// Checks to see if the name is unique among the folders, and is not empty
        /// </summary>
        public bool FolderNameValid(string name, Folder folder, out string errorMsg)
        {
            // A null or empty name fails with an empty message, so the Name setter rejects it
            // without showing any text.
            errorMsg = "";

            if (string.IsNullOrEmpty(name))
                return false;
            
            foreach (Folder existingFolder in SubFolders)
            {
                // The comparison is case-sensitive and skips the folder being renamed, so keeping
                // its own name passes; e.g. with siblings A and B, renaming B to A fails with the
                // duplicate error, while renaming B to B passes.
                if (existingFolder.Name == name && existingFolder != folder)
                {
                    errorMsg = RS.DUPLICATE_NAME_ERROR;
                    return false;
                }
            }

            errorMsg = "";
            return true;
        }
        #endregion XMVP Implementation





    }
}
