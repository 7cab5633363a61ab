using System;
using Core.Sys;

namespace Ixrerio.Data.Res
{
  public static partial class RS
  {  
		#region Properties
		/// <summary>
    /// Property GROUPING_FILTER_OPTIONS_LABEL_DESELECT_ALL
    ///
    /// Returns:"De-Select All"
    /// </summary>
    [NotNull]
    public static string GROUPING_FILTER_OPTIONS_LABEL_DESELECT_ALL
    {
      // There is no caching here. Every read calls RC.GetStr again, so the text follows whatever
      // RC currently supplies.
      get
      {
        // Each getter passes a literal key, so renaming the property leaves the key unchanged. The
        // key must still match the resource table entry exactly, or the lookup will not find this
        // text.
        return RC.GetStr("GROUPING_FILTER_OPTIONS_LABEL_DESELECT_ALL");
      }
    }
		
		/// <summary>
		/// Property GROUPING_FILTER_OPTIONS_LABEL_FILTER_BY_ROOM_NAME
		///
		/// Returns:"Filter by Room Name:"
		/// </summary>
		[NotNull]
		public static string GROUPING_FILTER_OPTIONS_LABEL_FILTER_BY_ROOM_NAME
		{
			get
			{
				return RC.GetStr("GROUPING_FILTER_OPTIONS_LABEL_FILTER_BY_ROOM_NAME");
			}
		}
		
		/// <summary>
		/// Property GROUPING_FILTER_OPTIONS_LABEL_FILTER_BY_ROOM_TYPE
		///
		/// Returns:"Filter by Room Type:"
		/// </summary>
		[NotNull]
		public static string GROUPING_FILTER_OPTIONS_LABEL_FILTER_BY_ROOM_TYPE
		{
			get
			{
				return RC.GetStr("GROUPING_FILTER_OPTIONS_LABEL_FILTER_BY_ROOM_TYPE");
			}
		}
		
		/// <summary>
    /// Property GROUPING_FILTER_OPTIONS_LABEL_SELECT_ALL
    ///
    /// Returns:"Select All"
    /// </summary>
    [NotNull]
    public static string GROUPING_FILTER_OPTIONS_LABEL_SELECT_ALL
    {
      get
      {
        return RC.GetStr("GROUPING_FILTER_OPTIONS_LABEL_SELECT_ALL");
      }
    }
		
		/// <summary>
    /// Property GROUPING_FILTER_OPTIONS_WINDOW_TITLE
    ///
    /// Returns:"Grouping Filter Options"
    /// </summary>
    [NotNull]
    public static string GROUPING_FILTER_OPTIONS_WINDOW_TITLE
    {
      get
      {
        return RC.GetStr("GROUPING_FILTER_OPTIONS_WINDOW_TITLE");
      }
    }
		
		/// <summary>
    /// Property GROUPING_IS_MAPPED_COLUMN
    ///
    /// Returns:"IsMapped"
    /// </summary> 
    [NotNull]
    public static string GROUPING_IS_MAPPED_COLUMN
    {
      get
      {
        // This value reads like a column identifier rather than display text. If a grid binds
        // columns by this name, changing the stored text would change the binding.
        return RC.GetStr("GROUPING_IS_MAPPED_COLUMN");
      }
    }
		
		/// <summary>
		/// Property GROUPING_ITEM
		///
		/// Returns:"Grouping Item"
		/// </summary>
		[NotNull]
		public static string GROUPING_ITEM
		{
			get
			{
				return RC.GetStr("GROUPING_ITEM");
			}
		}
		
		/// <summary>
    /// Property GROUPING_MAPPED_COLUMN
    ///
    /// Returns:"Mapped"
    /// </summary>
    [NotNull]
    public static string GROUPING_MAPPED_COLUMN
    {
      get
      {
        // This is the short column heading paired with GROUPING_IS_MAPPED_COLUMN.
        return RC.GetStr("GROUPING_MAPPED_COLUMN");
      }
    }
		
		/// <summary>
		/// Property GROUPING_MAPPED_TO_COLUMN
		///
		/// Returns:"Mapped To Column"
		/// </summary>
		[NotNull]
		public static string GROUPING_MAPPED_TO_COLUMN
		{
			get
			{
				return RC.GetStr("GROUPING_MAPPED_TO_COLUMN");
			}
		}
		
		/// <summary>
	    /// Property GROUPING_NAME_COLUMN
	    ///
	    /// Returns:"Grouping Name"
	    /// </summary>
	    [NotNull]
	    public static string GROUPING_NAME_COLUMN
	    {
	      get
	      {
	        return RC.GetStr("GROUPING_NAME_COLUMN");
	      }
	    }
		
		/// <summary>
	    /// Property GROUPING_SELECTION
	    ///
	    /// Returns:"Grouping Selection"
	    /// </summary>
	    [NotNull]
	    public static string GROUPING_SELECTION
	    {
	      get
	      {
	        return RC.GetStr("GROUPING_SELECTION");
	      }
	    }
		
		/// <summary>
		/// Property GROUPINGS_MUST_BE_SELECTED_FOR_ALL_ITEMS_ADDED
		///
		/// Returns:"Mapping Data Error\n\nYou must select values in the Groupings for all Selection Items added.  If no selection item exists for a selection item, then add it."
		/// </summary>
		[NotNull]
		public static string GROUPINGS_MUST_BE_SELECTED_FOR_ALL_ITEMS_ADDED
		{
			get
			{
				return RC.GetStr("GROUPINGS_MUST_BE_SELECTED_FOR_ALL_ITEMS_ADDED");
			}
		}

		/// <summary>
		/// Property GRP_ADD
		///
		/// Returns:"Add"
		/// </summary>
		[NotNull]
		public static string GRP_ADD
		{
			get
			{
				return RC.GetStr("GRP_ADD");
			}
		}

    /// <summary>
    /// Helper method to retrieve string resource: "GRP_BAD_SELECTION".  (This method was auto-generated.)
    ///<pre>
    /// Displayed when trying to add a grouping to a selection item.
    ///
    /// </pre><para>
    /// Returns:"Unable to add grouping to selection item. Grouping \"{0}\" has a grid of \"{1}\", but grouping can only contain selection items with grid \"$\"."
    /// </para>
    /// </summary>
		[NotNull]
		public static string GRP_BAD_SELECTION([NotNull] object arg0, [NotNull] object arg1)
		{
			// arg0 fills {0} (the grouping) and arg1 fills {1} (its grid), in that order. Swapping
			// the arguments swaps them in the message.
			return RC.GetStr("GRP_BAD_SELECTION", arg0, arg1);
		}
		
		/// <summary>
		/// Property GRP_CANT_MOD_SKETCH_LEVEL
		///
		/// Returns:"This Grouping can not be modified because it is locked to sketch level."
		/// </summary>
		[NotNull]
		public static string GRP_CANT_MOD_SKETCH_LEVEL
		{
			get
			{
				return RC.GetStr("GRP_CANT_MOD_SKETCH_LEVEL");
			}
		}
		
		/// <summary>
    /// Property GRP_CONT_DEL_HEADER
    ///
    /// Returns:"This confirmation will alter your database.\nPlease select an action:"
    /// </summary>
    [NotNull]
    public static string GRP_CONT_DEL_HEADER
    {
      get
      {
        return RC.GetStr("GRP_CONT_DEL_HEADER");
      }
    }
		
		/// <summary>
    /// Property GRP_CONT_DEL_NONSKETCH_ITEMS
    ///
    /// Returns:"That were not part of the original sketch"
    /// </summary>
    [NotNull]
    public static string GRP_CONT_DEL_NONSKETCH_ITEMS
    {
      get
      {
        return RC.GetStr("GRP_CONT_DEL_NONSKETCH_ITEMS");
      }
    }
		
		/// <summary>
		/// Property GRP_COPIED
		///
		/// Returns:"Copied!"
		/// </summary>
		[NotNull]
		public static string GRP_COPIED
		{
			get
			{
				return RC.GetStr("GRP_COPIED");
			}
		}

		/// <summary>
		/// Property GRP_COPY
		///
		/// Returns:"Copy"
		/// </summary>
		[NotNull]
		public static string GRP_COPY
		{
			get
			{
				return RC.GetStr("GRP_COPY");
			}
		}

		/// <summary>
    /// Property GRP_COV_TYPE_DEFAULT
    ///
    /// Returns:"DFLT"
    /// </summary>
    [NotNull]
    public static string GRP_COV_TYPE_DEFAULT
    {
      get
      {
        // The short text "DFLT" reads like a code rather than prose, so it may be compared or
        // stored. Check its uses before changing it.
        return RC.GetStr("GRP_COV_TYPE_DEFAULT");
      }
    }
		
		/// <summary>
		/// Property GRP_CUT
		///
		/// Returns:"Cut"
		/// </summary>
		[NotNull]
		public static string GRP_CUT
		{
			get
			{
				return RC.GetStr("GRP_CUT");
			}
		}
		
		/// <summary>
    /// Property GRP_CUT_ROOT_SELECTED
    ///
    /// Returns:"You can not cut the root grouping or a grouping that is a master."
    /// </summary>
    [NotNull]
    public static string GRP_CUT_ROOT_SELECTED
    {
      get
      {
        return RC.GetStr("GRP_CUT_ROOT_SELECTED");
      }
    }
		
		/// <summary>
		/// Property GRP_DUP
		///
		/// Returns:"Duplicate"
		/// </summary>
		[NotNull]
		public static string GRP_DUP
		{
			get
			{
				return RC.GetStr("GRP_DUP");
			}
		}

		/// <summary>
		/// Property GRP_EDIT
		///<pre>
		/// Constant for grouping pad window title while in edit mode.
		/// 
		/// </pre><para>
		/// Returns:"Edit Grouping"
		/// </para>
		/// </summary>
		[NotNull]
		public static string GRP_EDIT
		{
			get
			{
				return RC.GetStr("GRP_EDIT");
			}
		}
		
		/// <summary>
		/// Property GRP_EMPTY_NAME
		///
		/// Returns:"The Grouping Name can not be empty."
		/// </summary>
		[NotNull]
		public static string GRP_EMPTY_NAME
		{
			get
			{
				return RC.GetStr("GRP_EMPTY_NAME");
			}
		}
		
		/// <summary>
	    /// Property GRP_ERROR
	    ///
	    /// Returns:"Grouping Error"
	    /// </summary> 
	    [NotNull]
	    public static string GRP_ERROR
	    {
		  get
	      {
	        return RC.GetStr("GRP_ERROR");
	      }
	    }

		/// <summary>
	    /// Property GRP_INFO
	    ///
	    /// Returns:"Grouping Information"
	    /// </summary> 
	    [NotNull]
	    public static string GRP_INFO
	    {
		  get
	      {
	        return RC.GetStr("GRP_INFO");
	      }
	    }
		
		/// <summary>
    /// Property GRP_LAST_USED_COVERAGE
    ///
    /// Returns:"LAST TYPE USED"
    /// </summary>
    [NotNull]
    public static string GRP_LAST_USED_COVERAGE
    {
      get
      {
        // The text is in capitals, setting it apart from ordinary labels. Keep the same case if
        // other code compares against it.
        return RC.GetStr("GRP_LAST_USED_COVERAGE");
      }
    }

		/// <summary>
    /// Property GRP_NAME_EXISTS
    ///
    /// Returns:"The entered Grouping Name already exists."
    /// </summary>
    [NotNull]
    public static string GRP_NAME_EXISTS
    {
      get
      {
        return RC.GetStr("GRP_NAME_EXISTS");
      }
    }

    /// <summary>
    /// Helper method to retrieve string resource: "GRP_NAME_EXISTS_LONG".  (This method was auto-generated.)
    ///<pre>
    /// Long message displayed when trying to create a grouping with a name that already exists.
    /// 
    /// </pre><para>
    /// Returns:"The entered Grouping Name already exists.  Grouping Names must be unique within the Room."
    /// </para>
    /// </summary>
		[NotNull]
		public static string GRP_NAME_EXISTS_LONG([NotNull] object arg0)
		{
			// The argument goes to RC.GetStr alongside the key. The documented text has no
			// placeholder, so whether arg0 appears depends on the stored resource text.
			return RC.GetStr("GRP_NAME_EXISTS_LONG", arg0);
		}
		
		/// <summary>
		/// Property GRP_NAME_INVALID
		///
		/// Returns:"The entered Grouping Name is invalid.\nGrouping Names may contain only alpha-numeric characters, spaces and underscores and may not begin with a number."
		/// </summary>
		[NotNull]
		public static string GRP_NAME_INVALID
		{
			get
			{
				return RC.GetStr("GRP_NAME_INVALID");
			}
		}
		
		/// <summary>
	    /// Property GRP_NAME_NOT_CHANGED
	    ///
	    /// Returns:"The Grouping Name was not changed."
	    /// </summary>
	    [NotNull]
	    public static string GRP_NAME_NOT_CHANGED
	    {
	      get
	      {
	        return RC.GetStr("GRP_NAME_NOT_CHANGED");
	      }
	    }
		
		/// <summary>
		/// Helper method to retrieve string resource: "GRP_NAME_TOO_LONG".  (This method was auto-generated.)
		///<pre>
		/// Displayed when user enters a grouping name that is longer than the maximum allowed.
		/// 
		/// </pre><para>
		/// Returns:"Invalid Grouping Name\nThe entered Grouping Name is too long. The maximum length is {0}."
		/// </para>
		/// </summary>
		[NotNull]
		public static string GRP_NAME_TOO_LONG([NotNull] object arg0, [NotNull] object arg1)
		{
			// Both arguments are passed on. The documented text only has {0}, the maximum length,
			// so arg0 must be that length.
			return RC.GetStr("GRP_NAME_TOO_LONG", arg0, arg1);
		}
		
		/// <summary>
		/// Property GRP_NO_DELETE
		///
		/// Returns:"There are no Groupings marked for deletion."
		/// </summary>
		[NotNull]
		public static string GRP_NO_DELETE
		{
			get
			{
				return RC.GetStr("GRP_NO_DELETE");
			}
		}
		
		/// <summary>
    /// Property GRP_NO_GROUPS_MARKED
    ///
    /// Returns:"Grouping Error\n\nNo Groupings are marked for deletion and no Groupings are being added.\nTo mark Groupings for deletion, select them in the list and press the Remove button."
    /// </summary>
    [NotNull]
    public static string GRP_NO_GROUPS_MARKED
    {
      get
      {
        return RC.GetStr("GRP_NO_GROUPS_MARKED");
      }
    }
		
		/// <summary>
    /// Property GRP_NO_PASTE
    ///
    /// Returns:"You can not paste the selected item into the selected Grouping."
    /// </summary>
    [NotNull]
    public static string GRP_NO_PASTE
    {
      get
      {
        return RC.GetStr("GRP_NO_PASTE");
      }
    }
		
		/// <summary>
		/// Property GRP_NOT_ADDED
		///
		/// Returns:"No Grouping was added."
		/// </summary>
		[NotNull]
		public static string GRP_NOT_ADDED
		{
			get
			{
				return RC.GetStr("GRP_NOT_ADDED");
			}
		}
		
		/// <summary>
		/// Property GRP_PAD_APPEND
		///
		/// Returns:"Append"
		/// </summary>
		[NotNull]
		public static string GRP_PAD_APPEND
		{
			get
			{
				return RC.GetStr("GRP_PAD_APPEND");
			}
		}

		/// <summary>
		/// Property GRP_PAD_ATTACH
		///
		/// Returns:"Attach"
		/// </summary>
		[NotNull]
		public static string GRP_PAD_ATTACH
		{
			get
			{
				return RC.GetStr("GRP_PAD_ATTACH");
			}
		}

		/// <summary>
		/// Property GRP_PAD_EDIT
		///
		/// Returns:"&Edit"
		/// </summary>
		[NotNull]
		public static string GRP_PAD_EDIT
		{
			get
			{
				return RC.GetStr("GRP_PAD_EDIT");
			}
		}

		/// <summary>
		/// Property GRP_PAD_INSERT
		///
		/// Returns:"Insert"
		/// </summary>
		[NotNull]
		public static string GRP_PAD_INSERT
		{
			get
			{
				return RC.GetStr("GRP_PAD_INSERT");
			}
		}

		/// <summary>
		/// Property GRP_PAD_NAME
		///
		/// Returns:"&Name:"
		/// </summary>
		[NotNull]
		public static string GRP_PAD_NAME
		{
			get
			{
				return RC.GetStr("GRP_PAD_NAME");
			}
		}

		/// <summary>
		/// Property GRP_PAD_OK
		///
		/// Returns:"&OK"
		/// </summary>
		[NotNull]
		public static string GRP_PAD_OK
		{
			get
			{
				return RC.GetStr("GRP_PAD_OK");
			}
		}

		/// <summary>
    /// Helper method to retrieve string resource: "GRP_SKETCH_DOESNT_ALLOW".  (This method was auto-generated.)
    ///<pre>
    /// String constant for selection not allowed within a non-sketch room.
    ///
    /// </pre><para>
    /// Returns:"<This sketch room does not allow {0} selection>"
    /// </para>
    /// </summary>
		[NotNull]
		public static string GRP_SKETCH_DOESNT_ALLOW([NotNull] object arg0)
		{
			// arg0 is inserted where {0} sits inside the angle-bracketed marker. For example,
			// passing "window" yields "<This sketch room does not allow window selection>".
			return RC.GetStr("GRP_SKETCH_DOESNT_ALLOW", arg0);
		}
		
		/// <summary>
		/// Property GRP_SL_ALL
		///
		/// Returns:"<all inputs>"
		/// </summary>
		[NotNull]
		public static string GRP_SL_ALL
		{
			get
			{
				return RC.GetStr("GRP_SL_ALL");
			}
		}

		/// <summary>
		/// Property GRP_SL_ATTACH
		///
		/// Returns:"<attached structure inputs>"
		/// </summary>
		[NotNull]
		public static string GRP_SL_ATTACH
		{
			get
			{
				return RC.GetStr("GRP_SL_ATTACH");
			}
		}

		/// <summary>
		/// Property GRP_SL_BATH
		///
		/// Returns:"<all bathroom inputs>"
		/// </summary>
		[NotNull]
		public static string GRP_SL_BATH
		{
			get
			{
				return RC.GetStr("GRP_SL_BATH");
			}
		}

		/// <summary>
		/// Property GRP_SL_BED
		///
		/// Returns:"<all bedroom inputs>"
		/// </summary>
		[NotNull]
		public static string GRP_SL_BED
		{
			get
			{
				return RC.GetStr("GRP_SL_BED");
			}
		}

		/// <summary>
		/// Property GRP_SL_GARAGE
		///
		/// Returns:"<all garage inputs>"
		/// </summary>
		[NotNull]
		public static string GRP_SL_GARAGE
		{
			get
			{
				return RC.GetStr("GRP_SL_GARAGE");
			}
		}

		/// <summary>
		/// Property GRP_SL_KITHCEN
		///
		/// Returns:"<all kitchen inputs>"
		/// </summary>
		[NotNull]
		public static string GRP_SL_KITHCEN
		{
			get
			{
				return RC.GetStr("GRP_SL_KITHCEN");
			}
		}

		/// <summary>
		/// Property GRP_SL_LIVING
		///
		/// Returns:"<all living inputs>"
		/// </summary>
		[NotNull]
		public static string GRP_SL_LIVING
		{
			get
			{
				return RC.GetStr("GRP_SL_LIVING");
			}
		}

		/// <summary>
		/// Property GRP_SL_UTIL
		///
		/// Returns:"<all utility inputs>"
		/// </summary>
		[NotNull]
		public static string GRP_SL_UTIL
		{
			get
			{
				return RC.GetStr("GRP_SL_UTIL");
			}
		}

		/// <summary>
		/// Property GRP_VIEW
		///
		/// Returns:"View"
		/// </summary>
		[NotNull]
		public static string GRP_VIEW
		{
			get
			{
				return RC.GetStr("GRP_VIEW");
			}
		}
		
		/// <summary>
	    /// Property HANDRAIL
	    ///
	    /// Returns:"Handrail"
	    /// </summary>
	    [NotNull]
	    public static string HANDRAIL
	    {
	      get
	      {
	        return RC.GetStr("HANDRAIL");
	      }
	    }

		/// <summary>
    /// Property HANDRAIL_HEIGHT
    ///
    /// Returns:"HeadrailHeight"
    /// </summary>
    [NotNull]
    public static string HANDRAIL_HEIGHT
    {
      get
      {
        // The key is HANDRAIL_HEIGHT, but the documented text reads "HeadrailHeight". The key, not
        // the text, decides which entry is returned.
        return RC.GetStr("HANDRAIL_HEIGHT");
      }
    }  
	
		/// <summary>
		/// Property HEADER_LENGTH_LABEL
		///
		/// Returns:"HeaderLength"
		/// </summary>
		[NotNull]
		public static string HEADER_LENGTH_LABEL
		{
			get
			{
				// The header, height and end labels in this group are written without spaces, so
				// they read like field names rather than prose.
				return RC.GetStr("HEADER_LENGTH_LABEL");
			}
		}
		
		/// <summary>
		/// Property HEADER_THICKNESS_LABEL
		///
		/// Returns:"HeaderThickness"
		/// </summary>
		[NotNull]
		public static string HEADER_THICKNESS_LABEL
		{
			get
			{
				return RC.GetStr("HEADER_THICKNESS_LABEL");
			}
		}
		
		/// <summary>
		/// Property HEADER_WIDTH_LABEL
		///
		/// Returns:"HeaderWidth"
		/// </summary>
		[NotNull]
		public static string HEADER_WIDTH_LABEL
		{
			get
			{
				return RC.GetStr("HEADER_WIDTH_LABEL");
			}
		}
		
		/// <summary>
		/// Property HEADERS_LABEL
		///
		/// Returns:"Headers"
		/// </summary>
		[NotNull]
		public static string HEADERS_LABEL
		{
			get
			{
				return RC.GetStr("HEADERS_LABEL");
			}
		}

		/// <summary>
	    /// Property HEAVY_SHAKES
	    ///
	    /// Returns:"Heavy Shakes"
	    /// </summary>
	    [NotNull]
	    public static string HEAVY_SHAKES
	    {
	      get
	      {
	        return RC.GetStr("HEAVY_SHAKES");
	      }
	    }

    	/// <summary>
		/// Property HEIGHT_LABEL
		///
		/// Returns:"Height"
		/// </summary>
		[NotNull]
		public static string HEIGHT_LABEL
		{
			get
			{
				return RC.GetStr("HEIGHT_LABEL");
			}
		}

		/// <summary>
		/// Property HEIGHT_OF_SHORTEST_END
		///
		/// Returns:"Height Of Shortest End"
		/// </summary>
		[NotNull]
		public static string HEIGHT_OF_SHORTEST_END
		{
			get
			{
				return RC.GetStr("HEIGHT_OF_SHORTEST_END");
			}
		}

		/// <summary>
		/// Property HEIGHT_OF_TALLEST_END
		///
		/// Returns:"Height Of Tallest End"
		/// </summary>
		[NotNull]
		public static string HEIGHT_OF_TALLEST_END
		{
			get
			{
				return RC.GetStr("HEIGHT_OF_TALLEST_END");
			}
		}
		
		/// <summary>
		/// Property HEIGHT_SHORT_END_LABEL
		///
		/// Returns:"HeightShortEnd"
		/// </summary>
		[NotNull]
		public static string HEIGHT_SHORT_END_LABEL
		{
			get
			{
				return RC.GetStr("HEIGHT_SHORT_END_LABEL");
			}
		}
		
		/// <summary>
		/// Property HEIGHT_TALL_END_LABEL
		///
		/// Returns:"HeightTallEnd"
		/// </summary>
		[NotNull]
		public static string HEIGHT_TALL_END_LABEL
		{
			get
			{
				return RC.GetStr("HEIGHT_TALL_END_LABEL");
			}
		}
		
		/// <summary>
	    /// Property HELP_MENU
	    ///
	    /// Returns:"Help"
	    /// </summary>
	    [NotNull]
	    public static string HELP_MENU
	    {
	      get
	      {
	        return RC.GetStr("HELP_MENU");
	      }
	    }
		
		/// <summary>
	    /// Property HH
	    ///
	    /// Returns:"Hh"
	    /// </summary>
	    [NotNull]
	    public static string HH
	    {
	      get
	      {
	        return RC.GetStr("HH");
	      }
	    }

		/// <summary>
		/// Property HIDE_COMPLETED_ITEMS
		///
		/// Returns:"Hide Completed Items"
		/// </summary>
		[NotNull]
		public static string HIDE_COMPLETED_ITEMS
		{
			get
			{
				return RC.GetStr("HIDE_COMPLETED_ITEMS");
			}
		}

		/// <summary>
	    /// Property HIDE_MATCHING_VENDOR_ITEMS
	    ///
	    /// Returns:"Hide Matching Vendor Items"
	    /// </summary>
	    [NotNull]
	    public static string HIDE_MATCHING_VENDOR_ITEMS
	    {
	      get
	      {
	        return RC.GetStr("HIDE_MATCHING_VENDOR_ITEMS");
	      }
	    }
		
		/// <summary>
		/// Property HIDE_NON_JEWELRY_ITEMS
		///
		/// Returns:"Hide Non-Jewelry Items"
		/// </summary>
		[NotNull]
		public static string HIDE_NON_JEWELRY_ITEMS
		{
			get
			{
				return RC.GetStr("HIDE_NON_JEWELRY_ITEMS");
			}
		}
		
		/// <summary>
		/// Property HIDE_NOTES
		///
		/// Returns:"Hide Notes"
		/// </summary>
		[NotNull]
		public static string HIDE_NOTES
		{
			get
			{
				return RC.GetStr("HIDE_NOTES");
			}
		}

		/// <summary>
	    /// Property HIDE_SHOW_TREE
	    ///
	    /// Returns:"Hide/Show Tree"
	    /// </summary>
	    [NotNull]
	    public static string HIDE_SHOW_TREE
	    {
	      get
	      {
	        return RC.GetStr("HIDE_SHOW_TREE");
	      }
	    }
	
		/// <summary>
	    /// Property HIDE_ZERO_AMOUNT_MINIMUMS
	    ///
	    /// Returns:"Hide Zero Amount Minimums"
	    /// </summary>
	    [NotNull]
	    public static string HIDE_ZERO_AMOUNT_MINIMUMS
	    {
	      get
	      {
	        return RC.GetStr("HIDE_ZERO_AMOUNT_MINIMUMS");
	      }
	    }

		/// <summary>
		/// Property HIGH_COLON_ELITE_OR_CUSTOM_JEWELERS
		///
		/// Returns:"High: Elite or Custom Jewelers"
		/// </summary>
		[NotNull]
		public static string HIGH_COLON_ELITE_OR_CUSTOM_JEWELERS
		{
			get
			{
				return RC.GetStr("HIGH_COLON_ELITE_OR_CUSTOM_JEWELERS");
			}
		}
		
		/// <summary>
    /// Property HIGH_GRADE
    ///
    /// Returns:"High Grade"
    /// </summary>
    [NotNull]
    public static string HIGH_GRADE
    {
      get
      {
        return RC.GetStr("HIGH_GRADE");
      }
    }

    /// <summary>
    /// Helper method to retrieve string resource: "HISTORICAL_VERSIONS_WILL_BECOME_INACTIVE_WARNING".  (This method was auto-generated.)
    ///<pre>
    /// Displayed when the user is attempting to carry forward.
    ///
    /// </pre><para>
    /// Returns:"Historical versions ({0}-{1}) will become inactive."
    /// </para>
    /// </summary>
		[NotNull]
		public static string HISTORICAL_VERSIONS_WILL_BECOME_INACTIVE_WARNING([NotNull] object arg0, [NotNull] object arg1)
		{
			// arg0 and arg1 become the two ends of the range, giving for example "Historical
			// versions (3-5) will become inactive." Pass the lower bound first so the range reads
			// in order.
			return RC.GetStr("HISTORICAL_VERSIONS_WILL_BECOME_INACTIVE_WARNING", arg0, arg1);
		}

    /// <summary>
    /// Helper method to retrieve string resource: "HOLIDAY_EXISTS".  (This method was auto-generated.)
    ///<pre>
    ///  Holiday to be added already exist(s)
    ///
    /// </pre><para>
    /// Returns:"{0}  - dates has already been added.  Please modify your input."
    /// </para>
    /// </summary>
		[NotNull]
		public static string HOLIDAY_EXISTS([NotNull] object arg0)
		{
			// arg0 is placed before the fixed text with two spaces after it, so it should be the
			// holiday or dates being reported.
			return RC.GetStr("HOLIDAY_EXISTS", arg0);
		}
		
		/// <summary>
    /// Property HOLIDAY_REMOVE_FAILED
    ///
    /// Returns:"To remove holiday, select the holiday in either table and click on the Remove button."
    /// </summary>
    [NotNull]
    public static string HOLIDAY_REMOVE_FAILED
    {
      get
      {
        return RC.GetStr("HOLIDAY_REMOVE_FAILED");
      }
    }

		/// <summary>
		/// Property HOME
		///
		/// Returns:"Home"
		/// </summary>
		[NotNull]
		public static string HOME
		{
			get
			{
				return RC.GetStr("HOME");
			}
		}

		/// <summary>
		/// Property HUD_COND_FOR_CONV
		///
		/// Returns:"HUD Conditions for Conveyance"
		/// </summary>
		[NotNull]
		public static string HUD_COND_FOR_CONV
		{
			get
			{
				return RC.GetStr("HUD_COND_FOR_CONV");
			}
		}

		/// <summary>
		/// Property HUD_INIT_INSP_REP
		///
		/// Returns:"HUD Initial Inspection Report"
		/// </summary>
		[NotNull]
		public static string HUD_INIT_INSP_REP
		{
			get
			{
				return RC.GetStr("HUD_INIT_INSP_REP");
			}
		}

		/// <summary>
		/// Property HUD_PROP_COND_APPL
		///
		/// Returns:"HUD Prop Cond Appl"
		/// </summary>
		[NotNull]
		public static string HUD_PROP_COND_APPL
		{
			get
			{
				return RC.GetStr("HUD_PROP_COND_APPL");
			}
		}

		/// <summary>
		/// Property HUD_PROP_COND_ELEC
		///
		/// Returns:"HUD Prop Cond Elec"
		/// </summary>
		[NotNull]
		public static string HUD_PROP_COND_ELEC
		{
			get
			{
				return RC.GetStr("HUD_PROP_COND_ELEC");
			}
		}

		/// <summary>
		/// Property HUD_PROP_COND_HVAC
		///
		/// Returns:"HUD Prop Cond HVAC"
		/// </summary>
		[NotNull]
		public static string HUD_PROP_COND_HVAC
		{
			get
			{
				return RC.GetStr("HUD_PROP_COND_HVAC");
			}
		}

		/// <summary>
		/// Property HUD_PROP_COND_PLUMB
		///
		/// Returns:"HUD Prop Cond Plumb"
		/// </summary>
		[NotNull]
		public static string HUD_PROP_COND_PLUMB
		{
			get
			{
				return RC.GetStr("HUD_PROP_COND_PLUMB");
			}
		}

		/// <summary>
		/// Property HUD_PROP_COND_REP
		///
		/// Returns:"HUD Prop Cond Rep"
		/// </summary>
		[NotNull]
		public static string HUD_PROP_COND_REP
		{
			get
			{
				return RC.GetStr("HUD_PROP_COND_REP");
			}
		}

		/// <summary>
		/// Property HUD_PROP_COND_ROOF
		///
		/// Returns:"HUD Prop Cond Roof"
		/// </summary>
		[NotNull]
		public static string HUD_PROP_COND_ROOF
		{
			get
			{
				return RC.GetStr("HUD_PROP_COND_ROOF");
			}
		}

		/// <summary>
		/// Property HUD_PROP_COND_SANITARY
		///
		/// Returns:"HUD Prop Cond Sanitary"
		/// </summary>
		[NotNull]
		public static string HUD_PROP_COND_SANITARY
		{
			get
			{
				return RC.GetStr("HUD_PROP_COND_SANITARY");
			}
		}

		/// <summary>
		/// Property HUD_PROP_COND_WATER_HEATER
		///
		/// Returns:"HUD Prop Cond Water Heater"
		/// </summary>
		[NotNull]
		public static string HUD_PROP_COND_WATER_HEATER
		{
			get
			{
				return RC.GetStr("HUD_PROP_COND_WATER_HEATER");
			}
		}

		/// <summary>
		/// Property HUD_PROP_INSP
		///
		/// Returns:"HUD Prop Insp"
		/// </summary>
		[NotNull]
		public static string HUD_PROP_INSP
		{
			get
			{
				return RC.GetStr("HUD_PROP_INSP");
			}
		}

		/// <summary>
		/// Property HUD_PROP_INSP_RPT
		///
		/// Returns:"HUD Prop Insp Rpt"
		/// </summary>
		[NotNull]
		public static string HUD_PROP_INSP_RPT
		{
			get
			{
				return RC.GetStr("HUD_PROP_INSP_RPT");
			}
		}
		
		/// <summary>
	    /// Property HUNDRED_YRS_PLUS
	    ///
	    /// Returns:"100 Yrs +"
	    /// </summary>
	    [NotNull]
	    public static string HUNDRED_YRS_PLUS
	    {
	      get
	      {
	        return RC.GetStr("HUNDRED_YRS_PLUS");
	      }
	    }
		
		/// <summary>
    /// Property HUNG__TAPED__FLOATED__READY_FOR_PAINTDOT
    ///
    /// Returns:"Hung, Taped, Floated, Ready for Paint."
    /// </summary>
    [NotNull]
    public static string HUNG__TAPED__FLOATED__READY_FOR_PAINTDOT
    {
      get
      {
        // This key keeps the commas, the underscores that stand for spaces, and the trailing
        // period. The property name turns each comma into a double underscore and the period into
        // DOT, so the key cannot be rebuilt from the name alone.
        return RC.GetStr("HUNG,_TAPED,_FLOATED,_READY_FOR_PAINT.");
      }
    }
		
		/// <summary>
    /// Property HUNG__TAPED__HEAVY_TEXTURE__READY_FOR_PAINTDOT
    ///
    /// Returns:"Hung, Taped, Heavy Texture, Ready for Paint."
    /// </summary>
    [NotNull]
    public static string HUNG__TAPED__HEAVY_TEXTURE__READY_FOR_PAINTDOT
    {
      get
      {
        // The key follows the same punctuation-preserving pattern as the other drywall finish
        // keys, including the trailing period.
        return RC.GetStr("HUNG,_TAPED,_HEAVY_TEXTURE,_READY_FOR_PAINT.");
      }
    }

		/// <summary>
		/// Property HUNG__TAPED__READY_FOR_TEXTUREDOT
		///
		/// Returns:"Hung, Taped, Ready for Texture."
		/// </summary>
		[NotNull]
		public static string HUNG__TAPED__READY_FOR_TEXTUREDOT
		{
			get
			{
				// The key keeps its commas and final period, while the property name spells them
				// as double underscores and DOT.
				return RC.GetStr("HUNG,_TAPED,_READY_FOR_TEXTURE.");
			}
		}

		/// <summary>
		/// Property HUNG__TAPED__WITH_SMOOTH_WALL_FINISHDOT
		///
		/// Returns:"Hung, Taped, with smooth wall finish."
		/// </summary>
		[NotNull]
		public static string HUNG__TAPED__WITH_SMOOTH_WALL_FINISHDOT
		{
			get
			{
				// Lowercase words in the displayed text do not change the key, which stays
				// uppercase with its punctuation intact.
				return RC.GetStr("HUNG,_TAPED,_WITH_SMOOTH_WALL_FINISH.");
			}
		}
		
		/// <summary>
    /// Property HUNG_AND_FIRE_TAPED_ONLYDOT
    ///
    /// Returns:"Hung & Fire Taped Only."
    /// </summary>
    [NotNull]
    public static string HUNG_AND_FIRE_TAPED_ONLYDOT
    {
      get
      {
        // The key contains a literal ampersand where the property name says AND. Searching the
        // resource table for "AND" will not find it.
        return RC.GetStr("HUNG_&_FIRE_TAPED_ONLY.");
      }
    }

		/// <summary>
    /// Property HUNG_ONLY_NO_TAPE_OR_FINISHDOT
    ///
    /// Returns:"Hung Only (No Tape or Finish)."
    /// </summary>
    [NotNull]
    public static string HUNG_ONLY_NO_TAPE_OR_FINISHDOT
    {
      get
      {
        // The key keeps the parentheses and the trailing period. The property name drops the
        // parentheses and spells the period as DOT.
        return RC.GetStr("HUNG_ONLY_(NO_TAPE_OR_FINISH).");
      }
    }	
	
		/// <summary>
    /// Property ICC_ADJUSTER_REPORT
    ///
    /// Returns:"Adjuster Report"
    /// </summary>
    [NotNull]
    public static string ICC_ADJUSTER_REPORT
    {
      get
      {
        return RC.GetStr("ICC_ADJUSTER_REPORT");
      }
    }
		
		/// <summary>
    /// Property ICC_DATE_OF_PRIOR_CLAIM
    ///
    /// Returns:"Date of Prior Claim"
    /// </summary>
    [NotNull]
    public static string ICC_DATE_OF_PRIOR_CLAIM
    {
      get
      {
        return RC.GetStr("ICC_DATE_OF_PRIOR_CLAIM");
      }
    }

		/// <summary>
    /// Property ID
    ///
    /// Returns:"ID"
    /// </summary>
    [NotNull]
    public static string ID
    {
      get
      {
        return RC.GetStr("ID");
      }
    }

		/// <summary>
		/// Property IDS_ADM_DATE_CONTACTED
		///
		/// Returns:"Date Contacted"
		/// </summary>
		[NotNull]
		public static string IDS_ADM_DATE_CONTACTED
		{
			get
			{
				return RC.GetStr("IDS_ADM_DATE_CONTACTED");
			}
		}
		
		/// <summary>
		/// Property IDS_ADM_DATE_CONTENTS_COMPLETED
		///
		/// Returns:"Contents Completed"
		/// </summary>
		[NotNull]
		public static string IDS_ADM_DATE_CONTENTS_COMPLETED
		{
			get
			{
				return RC.GetStr("IDS_ADM_DATE_CONTENTS_COMPLETED");
			}
		}
		
		/// <summary>
	    /// Property IDS_ADM_DATE_ENTERED
	    ///
	    /// Returns:"Date Entered"
	    /// </summary>
	    [NotNull]
	    public static string IDS_ADM_DATE_ENTERED
	    {
	      get
	      {
	        return RC.GetStr("IDS_ADM_DATE_ENTERED");
	      }
	    }
		
		/// <summary>
		/// Property IDS_ADM_DATE_EST_ASSIGNED
		///
		/// Returns:"Estimate Assigned"
		/// </summary>
		[NotNull]
		public static string IDS_ADM_DATE_EST_ASSIGNED
		{
			get
			{
				return RC.GetStr("IDS_ADM_DATE_EST_ASSIGNED");
			}
		}
		
		/// <summary>
		/// Property IDS_ADM_DATE_EST_COMPLETED
		///
		/// Returns:"Estimate Completed"
		/// </summary>
		[NotNull]
		public static string IDS_ADM_DATE_EST_COMPLETED
		{
			get
			{
				return RC.GetStr("IDS_ADM_DATE_EST_COMPLETED");
			}
		}
	
		/// <summary>
		/// Property IDS_ADM_DATE_INSPECTED
		///
		/// Returns:"Inspection Date"
		/// </summary>
		[NotNull]
		public static string IDS_ADM_DATE_INSPECTED
		{
			get
			{
				return RC.GetStr("IDS_ADM_DATE_INSPECTED");
			}
		}
		
		/// <summary>
		/// Property IDS_ADM_DATE_JOB_BEGAN
		///
		/// Returns:"Job Began"
		/// </summary>
		[NotNull]
		public static string IDS_ADM_DATE_JOB_BEGAN
		{
			get
			{
				return RC.GetStr("IDS_ADM_DATE_JOB_BEGAN");
			}
		}
		
		/// <summary>
		/// Property IDS_ADM_DATE_JOB_COMPLETED
		///
		/// Returns:"Job Completed"
		/// </summary>
		[NotNull]
		public static string IDS_ADM_DATE_JOB_COMPLETED
		{
			get
			{
				return RC.GetStr("IDS_ADM_DATE_JOB_COMPLETED");
			}
		}
		
		/// <summary>
    /// Property IDS_ADM_DATE_JOB_CONTRACTED
    ///
    /// Returns:"Job Contracted"
    /// </summary>
    [NotNull]
    public static string IDS_ADM_DATE_JOB_CONTRACTED
    {
      get
      {
        return RC.GetStr("IDS_ADM_DATE_JOB_CONTRACTED");
      }
    }
		
		/// <summary>
		/// Property IDS_ADM_DATE_OF_LOSS
		///
		/// Returns:"Date of Loss"
		/// </summary>
		[NotNull]
		public static string IDS_ADM_DATE_OF_LOSS
		{
			get
			{
				return RC.GetStr("IDS_ADM_DATE_OF_LOSS");
			}
		}
		
		/// <summary>
		/// Property IDS_ADM_DATE_PROJECTED_COMPLETE
		///
		/// Returns:"Projected Complete"
		/// </summary>
		[NotNull]
		public static string IDS_ADM_DATE_PROJECTED_COMPLETE
		{
			get
			{
				return RC.GetStr("IDS_ADM_DATE_PROJECTED_COMPLETE");
			}
		}
		
		/// <summary>
	    /// Property IDS_ADM_DATE_PROJECTED_START
	    ///
	    /// Returns:"Projected Start"
	    /// </summary>
	    [NotNull]
	    public static string IDS_ADM_DATE_PROJECTED_START
	    {
		  get
	      {
	        return RC.GetStr("IDS_ADM_DATE_PROJECTED_START");
	      }
	    }

		/// <summary>
		/// Property IDS_ADM_DATE_RECEIVED
		///
		/// Returns:"Date Received"
		/// </summary>
		[NotNull]
		public static string IDS_ADM_DATE_RECEIVED
		{
			get
			{
				return RC.GetStr("IDS_ADM_DATE_RECEIVED");
			}
		}
			
		/// <summary>
    /// Property IDS_ASG_CHECKPOINT_PL_EMPTY
    ///
    /// Returns:"( no checkpoint )"
    /// </summary>
    [NotNull]
    public static string IDS_ASG_CHECKPOINT_PL_EMPTY
    {
      get
      {
        // The text is a placeholder shown when no checkpoint price list is set, written in the
        // same spaced-parenthesis form as the input status markers.
        return RC.GetStr("IDS_ASG_CHECKPOINT_PL_EMPTY");
      }
    }


    /// <summary>
    /// Property IDS_ERR_BAD_PROFILE
    ///
    /// Returns:"Authentication Error\n\nThe user does not have a valid company profile. Please contact your administrator. \n\nThe database application will now terminate."
    /// </summary>
    [NotNull]
    public static string IDS_ERR_BAD_PROFILE
    {
      get
      {
        // The text says the application will terminate. Showing it does not end anything by
        // itself, so the caller must carry out what it announces.
        return RC.GetStr("IDS_ERR_BAD_PROFILE");
      }
    }
		
		/// <summary>
    /// Property IDS_ERR_NO_XACTNET_PRIVILEGES
    ///
    /// Returns:"The current user does not have Xactnet privileges"
    /// </summary>
    [NotNull]
    public static string IDS_ERR_NO_XACTNET_PRIVILEGES
    {
      get
      {
        return RC.GetStr("IDS_ERR_NO_XACTNET_PRIVILEGES");
      }
    }
		
		/// <summary>
    /// Property IDS_ERR_PL_ALREADY_OPENED
    ///
    /// Returns:"The pricelist {0} is already opened for editing by {1}."
    /// </summary>
    [NotNull]
    public static string IDS_ERR_PL_ALREADY_OPENED([NotNull] object arg0, [NotNull] object arg1)
    {
      // arg0 names the price list and arg1 names who holds it open, matching {0} and {1} in that
      // order.
      return RC.GetStr("IDS_ERR_PL_ALREADY_OPENED", arg0, arg1);
    }

    /// <summary>
    /// Property IDS_ERR_PROJ_CODE_EXISTS
    ///
    /// Returns:"Invalid Claim Number\n\nClaim number {0} is already used for a claim for this company."
    /// </summary>
    [NotNull]
    public static string IDS_ERR_PROJ_CODE_EXISTS([NotNull] object arg0)
    {
      // arg0 is the claim number shown in place of {0}.
      return RC.GetStr("IDS_ERR_PROJ_CODE_EXISTS", arg0);
    }
		
		/// <summary>
    /// Property IDS_ERR_PROJ_CODE_INVALID
    ///
    /// Returns:"Invalid Claim Number.\n\nClaim numbers must start with a number and may contain only alpha-numeric characters, underscores and dashes."
    /// </summary>
    [NotNull]
    public static string IDS_ERR_PROJ_CODE_INVALID([NotNull] object arg0)
    {
      // An argument is passed even though the documented text has no placeholder, so it only shows
      // if the stored text references it.
      return RC.GetStr("IDS_ERR_PROJ_CODE_INVALID", arg0);
    }
		
		/// <summary>
		/// Property IDS_ERR_PROJ_COPY_CANT_FIND_EST
		///
		/// Returns:"Project Copy ERror\n\nCounld not find estimate structure in estimate {0}.  Please contact chief engine."
		/// </summary>
		[NotNull]
		public static string IDS_ERR_PROJ_COPY_CANT_FIND_EST([NotNull] object arg0)
		{
			// arg0 identifies the estimate that is named in place of {0}.
			return RC.GetStr("IDS_ERR_PROJ_COPY_CANT_FIND_EST", arg0);
		}
		
		/// <summary>
    /// Property IDS_ERR_PROJ_COPY_SRC_OPENED
    ///
    /// Returns:"Invalid Copy Claim Number.\n\nThe claim cannot be copied because it is in use by {0}."
    /// </summary>
    [NotNull]
    public static string IDS_ERR_PROJ_COPY_SRC_OPENED([NotNull] object arg0, [NotNull] object arg1)
    {
      // Two arguments are passed, but the documented text only uses {0}. arg0 must therefore be
      // whoever holds the claim for the message to read correctly.
      return RC.GetStr("IDS_ERR_PROJ_COPY_SRC_OPENED", arg0, arg1);
    }
		
		/// <summary>
    /// Property IDS_ERR_PROJ_DEL_CANT_FIND
    ///
    /// Returns:"No claim to delete\n\nSelect a claim to delete it. No claim is currently selected."
    /// </summary>
    [NotNull]
    public static string IDS_ERR_PROJ_DEL_CANT_FIND([NotNull] object arg0)
    {
      // The documented text contains no placeholder, so arg0 only affects the output if the stored
      // text adds one.
      return RC.GetStr("IDS_ERR_PROJ_DEL_CANT_FIND", arg0);
    }
		
		/// <summary>
    /// Property IDS_ERR_PROJ_DEL_DB
    ///
    /// Returns:"Invalid File Path"
    /// </summary>
    [NotNull]
    public static string IDS_ERR_PROJ_DEL_DB([NotNull] object arg0)
    {
      // The argument reaches RC.GetStr, but the documented text is a bare title with no
      // placeholder.
      return RC.GetStr("IDS_ERR_PROJ_DEL_DB", arg0);
    }

    /// <summary>
		/// Property IDS_ERR_PROJ_DEL_IN_USE
		/// 
		/// Returns "Project {0} can not be deleted because it is in use by {1}."
		/// </summary>
		[NotNull]
		public static string IDS_ERR_PROJ_DEL_IN_USE([NotNull] object arg0, [NotNull] object arg1)
		{
			// Here the two arguments are wrapped in an explicit object array rather than listed
			// one by one. They still map to {0} (the project) and {1} (the user), in that order.
			return RC.GetStr("IDS_ERR_PROJ_DEL_IN_USE", new object[] { arg0, arg1 });
		}
    
    /// <summary>
    /// Property IDS_ERR_PROJ_DUP_SAME
    ///
    /// Returns:"Invalid Claim Number.\n\nThe source and target claims are the same. Please enter a new Claim Number."
    /// </summary>
    [NotNull]
    public static string IDS_ERR_PROJ_DUP_SAME
    {
      get
      {
        return RC.GetStr("IDS_ERR_PROJ_DUP_SAME");
      }
    }
		
		/// <summary>
    /// Property IDS_ERR_PROJ_NEW_NOT_INCLUDED
    ///
    /// Returns:"Project Change\n\nA new project was created for estimate {0}, but this estimate is not in the currently included estimates list."
    /// </summary>
    [NotNull]
    public static string IDS_ERR_PROJ_NEW_NOT_INCLUDED([NotNull] object arg0)
    {
      // arg0 is the estimate named in place of {0}.
      return RC.GetStr("IDS_ERR_PROJ_NEW_NOT_INCLUDED", arg0);
    }

    /// <summary>
    /// Property IDS_ERR_PROJ_NEW_UNKNOWN
    ///
    /// Returns:"Unknown Error\n\nAn unknown error occurred in the NewProject function.\nPlease contact chief engineer."
    /// </summary>
    [NotNull]
    public static string IDS_ERR_PROJ_NEW_UNKNOWN
    {
      get
      {
        return RC.GetStr("IDS_ERR_PROJ_NEW_UNKNOWN");
      }
    }

    /// <summary>
		/// Property: IDS_ERR_RPR_EST_COMPLETE
		///
		/// Returns "The estimate {0} has been set as complete so you can not repair it."
		/// </summary>
		[NotNull]
		public static string IDS_ERR_RPR_EST_COMPLETE([NotNull] object arg0)
		{
			// arg0 is the estimate shown in place of {0}.
			return RC.GetStr("IDS_ERR_RPR_EST_COMPLETE", arg0);
		}
		
		/// <summary>
    /// Property IDS_INF_PROJ_ADDED_NOT_DISPLAYED
    ///
    /// Returns:"Invalid Claim Number.\n\nThe claim file was added to your file groups but could not be displayed since there is a currently selected file that is not included."
    /// </summary>
    [NotNull]
    public static string IDS_INF_PROJ_ADDED_NOT_DISPLAYED([NotNull] object arg0)
    {
      // The documented text contains no placeholder, so arg0 only shows if the stored text
      // includes one.
      return RC.GetStr("IDS_INF_PROJ_ADDED_NOT_DISPLAYED", arg0);
    }
		
		/// <summary>
    /// Property IDS_INF_REJECTED
    ///
    /// Returns:"Invalid File Add\n\nA file for claim {0} and company {1} already exists in the local file group \"{2}\".  This file may not be added to your file group."
    /// </summary>
    [NotNull]
    public static string IDS_INF_REJECTED([NotNull] object arg0, [NotNull] object arg1, [NotNull] object arg2)
    {
      // Three arguments fill the claim, company and file group name, in that order. The group name
      // is shown inside quotation marks.
      return RC.GetStr("IDS_INF_REJECTED", arg0, arg1, arg2);
    }
		
		/// <summary>
		/// Property IDS_INPUT_STATUS_CU_EMPTY
		///
		/// Returns:"( N/A )"
		/// </summary>
		[NotNull]
		public static string IDS_INPUT_STATUS_CU_EMPTY
		{
			get
			{
				// The status markers share the "( ... )" form with spaces inside the parentheses.
				// Keep new ones in the same form so they line up in the same column.
				return RC.GetStr("IDS_INPUT_STATUS_CU_EMPTY");
			}
		}

		
		/// <summary>
	    /// Property IDS_INPUT_STATUS_EMPTY
	    ///
	    /// Returns:"( no input )"
	    /// </summary> 
	    [NotNull]
	    public static string IDS_INPUT_STATUS_EMPTY
	    {
	      get
	      {
	        return RC.GetStr("IDS_INPUT_STATUS_EMPTY");
	      }
	    }
		
		/// <summary>
		/// Property IDS_INPUT_STATUS_FUTURE_DATE
		///
		/// Returns:"( future date )"
		/// </summary>
		[NotNull]
		public static string IDS_INPUT_STATUS_FUTURE_DATE
		{
			get
			{
				return RC.GetStr("IDS_INPUT_STATUS_FUTURE_DATE");
			}
		}
		
		/// <summary>
		/// Property IDS_INPUT_STATUS_INCOMPLETE
		///
		/// Returns:"( incomplete )"
		/// </summary>
		[NotNull]
		public static string IDS_INPUT_STATUS_INCOMPLETE
		{
			get
			{
				return RC.GetStr("IDS_INPUT_STATUS_INCOMPLETE");
			}
		}
		
		/// <summary>
		/// Property IDS_INPUT_STATUS_INVALID
		///
		/// Returns:"( invalid )"
		/// </summary>
		[NotNull]
		public static string IDS_INPUT_STATUS_INVALID
		{
			get
			{
				return RC.GetStr("IDS_INPUT_STATUS_INVALID");
			}
		}
		
		/// <summary>
		/// Property IDS_INPUT_STATUS_NOT_FOUND
		///
		/// Returns:"( not found )"
		/// </summary>
		[NotNull]
		public static string IDS_INPUT_STATUS_NOT_FOUND
		{
			get
			{
				return RC.GetStr("IDS_INPUT_STATUS_NOT_FOUND");
			}
		}
		
		/// <summary>
		/// Property IDS_INPUT_STATUS_OUT_OF_SEQ
		///
		/// Returns:"( out of sequence )"
		/// </summary>
		[NotNull]
		public static string IDS_INPUT_STATUS_OUT_OF_SEQ
		{
			get
			{
				return RC.GetStr("IDS_INPUT_STATUS_OUT_OF_SEQ");
			}
		}
		
		/// <summary>
		/// Property IDS_INPUT_STATUS_SA_EMPTY
		///
		/// Returns:"( no status assigned )"
		/// </summary>
		[NotNull]
		public static string IDS_INPUT_STATUS_SA_EMPTY
		{
			get
			{
				return RC.GetStr("IDS_INPUT_STATUS_SA_EMPTY");
			}
		}
		
		/// <summary>
		/// Property IDS_INPUT_STATUS_TIME_EMPTY
		///
		/// Returns:" )"
		/// </summary>
		[NotNull]
		public static string IDS_INPUT_STATUS_TIME_EMPTY
		{
			get
			{
				// Unlike its sibling status markers, this text has a leading space and no opening
				// parenthesis, so it does not read as a complete marker when shown on its own.
				return RC.GetStr("IDS_INPUT_STATUS_TIME_EMPTY");
			}
		}
		
		/// <summary>
		/// Property IDS_INPUT_STATUS_UNANSWERED
		///
		/// Returns:"( unanswered )"
		/// </summary>
		[NotNull]
		public static string IDS_INPUT_STATUS_UNANSWERED
		{
			get
			{
				return RC.GetStr("IDS_INPUT_STATUS_UNANSWERED");
			}
		}
		
		/// <summary>
		/// Property IDS_MSG_ALREADY_REREGISTER
		///
		/// Returns:"The product has already been registered before, if you re-register, the data on the previous machine may become invalid."
		/// </summary>
		[NotNull]
		public static string IDS_MSG_ALREADY_REREGISTER
		{
			get
			{
				// The message warns about consequences on another machine. It only returns the
				// text and takes no action itself.
				return RC.GetStr("IDS_MSG_ALREADY_REREGISTER");
			}
		}
		
		/// <summary>
		/// Property IDS_MSG_CHECKPOINT_PL_FOUND_IN_SMARTTBL
		///
		/// Returns:"This company {0} is defined with checkpoint price list {1}"
		/// </summary>
		[NotNull]
		public static string IDS_MSG_CHECKPOINT_PL_FOUND_IN_SMARTTBL
		{
			get
			{
				// This getter passes no arguments, so the {0} and {1} in the documented text are
				// not filled here. Any substitution has to be done with the returned text.
				return RC.GetStr("IDS_MSG_CHECKPOINT_PL_FOUND_IN_SMARTTBL");
			}
		}
		
		/// <summary>
    /// Property IDS_MSG_CHECKPOINT_PL_HAS_NO_STAMP
    ///
    /// Returns:"This company {0} does not have checkpoint price list {1}."
    /// </summary>
    [NotNull]
    public static string IDS_MSG_CHECKPOINT_PL_HAS_NO_STAMP
    {
      get
      {
        // No arguments are passed, so {0} and {1} come back unfilled from this getter.
        return RC.GetStr("IDS_MSG_CHECKPOINT_PL_HAS_NO_STAMP");
      }
    }

    /// <summary>
    /// Property IDS_MSG_CHECKPOINT_PL_OUT_OF_DATE
    ///
    /// Returns:"Price list \"{0}\" is out of date, please load latest version."
    /// </summary>
    [NotNull]
    public static string IDS_MSG_CHECKPOINT_PL_OUT_OF_DATE
    {
      get
      {
        // The documented text holds a quoted {0} for the price list name, and nothing here
        // supplies it.
        return RC.GetStr("IDS_MSG_CHECKPOINT_PL_OUT_OF_DATE");
      }
    }

    /// <summary>
    /// Property IDS_MSG_CHECKPOINT_PL_REQUIRED
    ///
    /// Returns:"The checkpoint process requires an actual checkpoint price list to target checkpoint reconciliation in companies owning checkpoint price list. Please assign one and recalculate"
    /// </summary>
    [NotNull]
    public static string IDS_MSG_CHECKPOINT_PL_REQUIRED
    {
      get
      {
        return RC.GetStr("IDS_MSG_CHECKPOINT_PL_REQUIRED");
      }
    }

		#endregion
	}
}
