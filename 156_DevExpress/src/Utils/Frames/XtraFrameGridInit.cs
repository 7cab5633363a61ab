using System.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Card;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.Utils.Frames {
    /// <summary>
    /// this class was made to open a GridControl for a user in DisplayFrame
    /// </summary>
    public class XtraFrameGridInit: XtraFrameBaseInit {
		/// <summary>
		/// Kept public and non-readonly, so changing it changes which level IsSelectedDefault
		/// reports.
		/// </summary>
		static public string MainLevel = "(Main) ";		// this is a main level prefix of a custom row

		private string levelname;						// custom level name that is shown
		private bool customlevel;						// a flag indicates whether a level is custom
		private BaseView gridview;						// a view object determines whether a user will edit GridView or CardView
		/// <summary>
        /// class constructor
        /// </summary>
        /// <param name="name">a custom level name</param>
        /// <param name="custom">indicates if the level is custom</param>
        /// <param name="grid">GridControl that a user will edit in DisplayFrame</param>
        /// <param name="view">view object indicates whether a user will edit GridView or CardView</param>
        /// <param name="caption">caption of the tab page at XtraTabControl in DisplayFrame</param>
        /// <param name="img">an image of the tab page at XtraTabControl in DisplayFrame</param>
        public XtraFrameGridInit(string name, bool custom, GridControl grid, BaseView view, string caption, Bitmap img) : base(grid, caption, img) {
			levelname = name;
			customlevel = custom;
			gridview = view;
		}
		/// <summary>
		/// Returns null when the object passed to the base is not a GridControl, which StyleNames
		/// would then dereference.
		/// </summary>
		public GridControl EditingGrid { get { return EditingObject as GridControl; } }
        public BaseView GridView { get { return gridview; } }
	
        public string LevelName { 
			get { return levelname; }
			set { levelname = value; }
		}

		public bool CustomLevel {
			get { return customlevel; }
			set { customlevel = value; }
		}
	
        public virtual bool IsSelectedDefault {
            // True only when the name equals the prefix exactly, including its trailing space, so
            // "(Main) Orders" is not the default.
            get { return LevelName == MainLevel; }
        }

        public string GridViewType {
            get {
                string result = "";
                // The first "GridView" here is the property, so this tests the view object's type;
                // a null view gives "None".
                if (GridView is GridView) result = "GridView";
                else if (GridView is CardView) result = "CardView";
                else result = "None";
                return result;
            }
 		}
		public string[] StyleNames {
			get {
				// Sizing the array from Count relies on Values yielding exactly Count items, or
				// the index overruns or leaves nulls.
				string[] arr = new string[EditingGrid.Styles.Count];
				int i = 0;
				
				foreach(ViewStyle vstyles in EditingGrid.Styles.Values)
					arr[i++] = vstyles.StyleName;
				return arr;
			}
		}
		public string[] ViewStyleNames {
			get {
				// Without a view there are no view styles, so callers must handle null rather than
				// an empty array.
				if (GridView != null) {
					int i = 0;
					string[] arr = new string[GridView.ViewStyles.Count];
					foreach(string style in GridView.ViewStyles.Keys)
						arr[i++] = style;
					return arr;
				}
				else return null;
			}
		}
	}
}
