/*
 * Describes one document in a merge list and converts lists of them to and from a flat text form.
 * Each item is written as "desc,name,merge,enabled,deletable,type", and items are joined with '|'.
 * Parsing reverses this and silently drops any entry that does not have exactly six
 * comma-separated parts or whose last part is not an integer. Every constructor first sets the
 * data properties and then calls Initialize, which sets up the delete button's visibility and its
 * mouse commands. The Merge setter calls the optional MergeChanged action so that an owner can
 * save the list whenever a checkbox changes.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using Core.Data;
using Core.Rpt.Data;
using Core.Sys;
using Ixrerio.MP.ClaimManager.Model;
using Core.Data.Res;

namespace Ixrerio.MP.ClaimManager.Presenter
{
    /// <summary>
    /// This class represents a document to merge, which can be one
    /// of several types. 
    /// *Note: These should not be changed/re-aranged without alerting the 
    /// developers that input/output these documents.
    /// </summary>
    public class MergeDocumentItem : INotifyPropertyChangedHandler, INotifyPropertyChanged
    {
        #region Constants

        /// <summary>
        /// Separates items within a list string. Descriptions and names must not contain this
        /// character or SEPARATOR, because either one changes how the string splits.
        /// </summary>
        private const char DELIMITER = '|';
        private const char SEPARATOR = ',';

        #endregion

        #region DocType

        /// <summary>
        /// The integer value of each member is what gets stored in list strings: ESTIMATE_REPORTS
        /// is 0, CLAIM_REPORTS 1, ATTACHED_DOCUMENTS 2, TEMPLATE_DOCUMENTS 3, PHOTOGRAPHS 4, SKETCH
        /// 5, Coverage 6, Parameter 7 and Report 8. Reordering the members would change how saved
        /// strings are read back.
        /// </summary>
        public enum DocType
        {
            ESTIMATE_REPORTS,
            CLAIM_REPORTS,
            ATTACHED_DOCUMENTS,
            TEMPLATE_DOCUMENTS,
            PHOTOGRAPHS,
            SKETCH,
            // Named by 142 (Ixrerio.MP.EWD), which no version of the enum held; added at the end, no number moved.
            Coverage,
            Parameter,
            Report,
        }

        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// notifies frontend when property changed
        /// </summary>
        public void OnChange(string name)
        {
            // Copies the delegate to a local first, so a handler removed between the null check
            // and the call cannot cause a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }

        /// <summary>
        /// notifies frontend when property changed via lambda expression
        /// </summary>
        public void OnChange<EventType>(
                [CanBeNull] Expression<Func<EventType>> propertyExpression)
        {
            INotifyPropertyChangedExtensions.OnChange<EventType>(this, propertyExpression);
        }

        #endregion

        #region Members
        
        /// <summary>
        /// Set by the owner after construction, usually through an object initializer. Because of
        /// that, the Merge assignment made inside the constructor runs while this is still null and
        /// triggers no save.
        /// </summary>
        public Action MergeChanged;
        
        private string _docName;
        private string _desc;
        private bool _merge;
        private bool _enabled;
        private Visibility _deleteVisibility;
        private double _deleteOpacity;
        
        #endregion
        
        #region Constructors

        /// <summary>
        /// The type is cast without a range check, so an integer outside the enum is kept as it is.
        /// </summary>
        public MergeDocumentItem(string desc, string name, int type)
                : this(desc, name, true, true, true, (DocType)type)
        { }

        public MergeDocumentItem(string desc, string name, DocType type)
                : this(desc, name, true, true, true, type)
        { }
       
        /// <summary>
        /// Merge is always true here, and the enabled flag is also used for deletable.
        /// </summary>
        public MergeDocumentItem(string desc,string name, bool enabled, DocType type)
                : this(desc, name, true, enabled, enabled, type)
        { }

        public MergeDocumentItem (string desc, string name, bool merge, 
                bool enabled, bool deletable, int type) 
                : this(desc, name, merge, enabled, deletable, (DocType)type)
        { }

        public MergeDocumentItem(string desc, string name, bool merge,
                bool enabled, bool deletable, DocType type)
        {
            this.Description = desc;
            this.DocName = name;
            this.Merge = merge;
            this.Enabled = enabled;
            this.Deletable = deletable;
            this.DocumentType = type;

            // Must run after Deletable has been assigned, because the initial delete visibility is
            // computed from it.
            this.Initialize();
        }
        
        public MergeDocumentItem(string str)
        {
            // On unparsable input the fields fall back to the defaults from GetPartsFromString,
            // and DocumentType becomes (DocType)(-1).
            PopulateFromString(str);

            this.Initialize();
        }

        private void Initialize()
        {
            //initial visibility and opacity
            this.ChangeDeleteVisibility(false);

            //define commands
            this.SetupCommands();
        }

        #endregion

        #region Properties
        
        public string DeleteText
        {
            get { return RS.DELETE_BUTTON; }
        }

        /// <summary>
        /// Assigned only during construction, so an item's type never changes afterwards.
        /// </summary>
        public DocType DocumentType { get; private set; }

        public string Description
        {
            get { return this._desc; }
            set
            {
                this._desc = value;
                OnChange(() => Description);
            }
        }
               
        public string DocName
        {
            get { return this._docName; }
            set
            {
                this._docName = value;
                OnChange(() => DocName);
            }
        }

        public bool Merge
        {
            get { return this._merge; }
            set
            {
                this._merge = value;
                OnChange(() => Merge);
                // Fires on every assignment, including assignments of the same value, so each
                // checkbox change can be saved straight away.
                if(MergeChanged != null)
                    this.MergeChanged();
            }
        }

        public bool Enabled   
        {
            get { return _enabled; }
            set
            {
                _enabled = value;
                OnChange(() => Enabled);
            }
        }

        /// <summary>
        /// No change notification is raised; the delete button reads this only when
        /// ChangeDeleteVisibility runs.
        /// </summary>
        public bool Deletable { get; set; }

        public ICommand MouseEnter { get; private set; }
        public ICommand MouseLeave { get; private set; }

        #endregion

        #region View Comm/Props
        
        public Visibility DeleteVisibility
        {
            get { return this._deleteVisibility;}
            set
            {
                this._deleteVisibility = value;
                OnChange(() => DeleteVisibility);
            }
        }

        public double DeleteOpacity
        {
            get { return this._deleteOpacity; }
            set
            {
                this._deleteOpacity = value;
                OnChange(() => DeleteOpacity);
            }
        }

        #endregion

        #region Utility Methods

        /// <summary>
        /// create delimited string from collection
        /// </summary>
        [NotNull]
        public static string CreateStringFromCollection(
                ObservableCollection<MergeDocumentItem> col)
        {
            // Puts a DELIMITER in front of every item, and the Substring below removes the leading
            // one. For example, two items give "A,a,1,1,1,0|B,b,1,1,1,4". An empty collection
            // yields "".
            string str = col.Aggregate("", (current, item) => current + 
                    DELIMITER + CreateStringFromItem(item));

            if (str.Length > 0)
                str = str.Substring(1);

            return str;
        }

        /// <summary>
        /// create a delimited string from an item
        /// </summary>
        [NotNull]
        public static string CreateStringFromItem(MergeDocumentItem item)
        {
            //desc,name,merge,enable,deletable,documentType
            return string.Format("{1}{0}{2}{0}{3}{0}{4}{0}{5}{0}{6}", SEPARATOR,
                    item.Description, item.DocName, item.Merge ? "1" : "0",
                    item.Enabled ? "1" : "0", item.Deletable ? "1" : "0", 
                    (int)item.DocumentType);
        }

        /// <summary>
        /// create a collection from a delimited string
        /// </summary>
        [NotNull]
        public static ObservableCollection<MergeDocumentItem> 
                CreateCollectionFromString(string list)
        {
            // Passing null means the parsed items get no MergeChanged callback.
            return CreateCollectionFromString(list, null);
        }

        /// <summary>
        /// create a collection from a delimited string
        /// </summary>
        [NotNull]
        public static ObservableCollection<MergeDocumentItem> 
                CreateCollectionFromString(string list, Action onChange)
        {
            var actual = new ObservableCollection<MergeDocumentItem>();
            // An empty input string splits into one empty entry, which fails parsing and is
            // filtered out, so the result is an empty collection.
            var items = list.Split(DELIMITER);

            var parsed = items.Select(item => CreateItemFromString(item, onChange))
                .Where(mdi => mdi != null);

            foreach (var item in parsed)
            {
                actual.Add(item);
            }

            return actual;
        }

        [CanBeNull]
        public static MergeDocumentItem CreateItemFromString(string item)
        {
            return CreateItemFromString(item, null);
        }

        [CanBeNull]
        public static MergeDocumentItem CreateItemFromString(string item, Action onChange)
        {
            string desc, name;
            bool merge, enable, delete;
            int type;

            MergeDocumentItem.GetPartsFromString(item, out desc, out name, 
                    out merge, out enable, out delete, out type);

            // A type of -1 marks a parse failure. The callback is attached only after the
            // constructor has run, so building the item does not call onChange.
            return (type == -1) ? null : new MergeDocumentItem(
                    desc, name, merge, enable, delete, type) {MergeChanged = onChange};
        }

        /// <summary>
        /// removes any document that ends in a two, which denotes an attached
        /// document which technically should no longer merge.
        /// </summary>
        [NotNull]
        public static string RemoveAttachedDocsFromString(string list)
        {
            string[] items = list.Split(DELIMITER);
            // Matches on the text ending, so "X,x,1,1,1,2" is removed while "X,x,1,1,1,0" is kept.
            var newList = items.Where(item => !item.EndsWith(((int)DocType.ATTACHED_DOCUMENTS).ToString())).ToList();
            string after = newList.Aggregate("", (current, item) => current + DELIMITER + item);
            if (after.Length > 0)
                after = after.Substring(1);

            return after;
        }

        /// <summary>
        /// remove the attached docs setting from the claim file, sending
        /// these values to the default in the rpt/property doc.
        /// </summary>
        [NotNull]
        public static DocumentMergeListsDoc RemoveAttachedDocsFromCollection(
                DocumentMergeListsDoc oldLists)
        {
            var newDoc = new DocumentMergeListsDoc();
            DocumentMergeListDoc dmlIter;

            // Walks the lists with GetFirst/GetNext. A report whose list becomes empty after
            // filtering is not copied into the new document.
            if (oldLists.GetFirst(out dmlIter))
            {
                do
                {
                    string newList = RemoveAttachedDocsFromString(dmlIter.List);
                    if (!string.IsNullOrEmpty(newList))
                    {
                        newDoc.Add(new DocumentMergeListDoc()
                                       {
                                           Report = dmlIter.Report,
                                           List = newList
                                       });
                    }
                } while (oldLists.GetNext(ref dmlIter));
            }

            return newDoc;
        }

        /// <summary>
        /// get all the individual part of a delimited string in this
        /// form: desc,name,merge,enable,delete,type so it can be parsed easily.
        /// </summary>
        private static void GetPartsFromString(string str, out string desc, 
                out string name, out bool merge, out bool enable, 
                out bool delete, out int type)
        {
            var info = str.Split(SEPARATOR);
            // When the length is not 6, TryParse is never evaluated, so type is assigned in this
            // branch instead.
            if (info.Length != 6 || !int.TryParse(info[5], out type))
            {
                // Failure defaults: empty text, merge off, enabled and deletable on, and type -1
                // so that callers can tell the entry is invalid.
                desc = name = "";
                merge = false;
                enable = true;
                delete = true;
                type = -1;
                return;
            }

            desc = info[0];
            name = info[1];
            // Only the exact text "1" reads as true; anything else, including "true", reads as
            // false.
            merge = (info[2].Equals("1"));
            enable = (info[3].Equals("1"));
            delete = (info[4].Equals("1"));

        }

        /// <summary>
        /// populate this object from string
        /// </summary>
        private void PopulateFromString(string str)
        {
            string desc, name;
            bool merge, enable, delete;
            int type;

            GetPartsFromString(str, out desc, out name, out merge,
                    out enable, out delete, out type);

            this.Description = desc;
            this.DocName = name;
            this.Merge = merge;
            // Enabled is always set to true here, whatever the parsed flag says.
            this.Enabled = true;
            this.Deletable = delete;
            this.DocumentType = (DocType)type;
        }

        #endregion
        
        #region Button Actions

        /// <summary>
        /// pointer to mouse enter
        /// </summary>
        private void OnMouseEnter()
        {
            this.ChangeDeleteVisibility(true);
        }

        /// <summary>
        /// pointer to mouse leave
        /// </summary>
        private void OnMouseLeave()
        {
            this.ChangeDeleteVisibility(false);
        }

        private void ChangeDeleteVisibility(bool entered)
        {
            if (Deletable == false)
            {
                // A non-deletable item collapses the button, so it takes no layout space, and
                // makes it fully transparent.
                this.DeleteVisibility = Visibility.Collapsed;
                this.DeleteOpacity = 0.0;
                return;
            }

            // Hidden, rather than Collapsed, keeps the button's space reserved so the row layout
            // does not shift when the mouse enters or leaves.
            this.DeleteVisibility = (entered) ? Visibility.Visible : Visibility.Hidden;
            this.DeleteOpacity = 1.0f;
        }
        
        private void SetupCommands()    
        {
            MouseEnter = new RelayCommand(OnMouseEnter);
            MouseLeave = new RelayCommand(OnMouseLeave);
        }

        #endregion

    }
}
