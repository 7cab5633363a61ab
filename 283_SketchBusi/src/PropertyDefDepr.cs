/*
 * Holds a fixed table of property definitions. Each row pairs an id with a group, a value type, a
 * persistence name, a UI name key and two flags. Lookup copies the row for an id into the instance
 * it is called on, so callers create an empty instance and then call Lookup before reading its
 * fields. GetPropertyID goes the other way, from a persistence name to an id.
 */
using System.Collections.Generic;
using RES = Sketch.Data.Res.RC;

namespace Sketch.Busi {
	public class PropertyDefDepr {
		public SKT_PROPID_DEPR_NEW _id;
		public SKT_PROPGROUPID_DEPR_NEW _grpID;
		public SKT_PROP_TYPE_DEPR_NEW _type;
		public string _persistName;
		public string _uiName;
		public bool _allowMulti;
		public bool _requiresItems;

		/// <summary>
		/// Both searches scan this list from the start and stop at the first match, so a repeated
		/// id or persistence name would hide any later row that has it. The constructor arguments
		/// are, in order: id, group, type, persistence name, UI name key, allow-multi and
		/// requires-items.
		/// </summary>
		private static readonly List<PropertyDefDepr> propDefs = new List<PropertyDefDepr>(
			new PropertyDefDepr[] {
				new PropertyDefDepr( SKT_PROPID_DEPR_NEW.PROPID_ID, SKT_PROPGROUPID_DEPR_NEW.PROPGROUPID_NONE,
					SKT_PROP_TYPE_DEPR_NEW.SKPROP_TEXT, "id", "SKPROPDEF_ID", false, false ),
				new PropertyDefDepr( SKT_PROPID_DEPR_NEW.PROPID_GROUP, SKT_PROPGROUPID_DEPR_NEW.PROPGROUPID_NONE,
					SKT_PROP_TYPE_DEPR_NEW.SKPROP_TEXT, "group", "SKPROPDEF_GROUP", false, false ),
				new PropertyDefDepr( SKT_PROPID_DEPR_NEW.PROPID_MAIN_GROUP, SKT_PROPGROUPID_DEPR_NEW.PROPGROUPID_NONE,
					SKT_PROP_TYPE_DEPR_NEW.SKPROP_TEXT, "mainGroup", "SKPROPDEF_MAINGROUP", false, false ),
				new PropertyDefDepr( SKT_PROPID_DEPR_NEW.PROPID_TYPE,
					SKT_PROPGROUPID_DEPR_NEW.PROPGROUPID_GENERAL,
					SKT_PROP_TYPE_DEPR_NEW.SKPROP_TEXT, "type", "SKPROPDEF_OBJECT_TYPE", true, false ),
                new PropertyDefDepr( SKT_PROPID_DEPR_NEW.PROPID_LENGTH,
					SKT_PROPGROUPID_DEPR_NEW.PROPGROUPID_DIMENSIONS,
					SKT_PROP_TYPE_DEPR_NEW.SKPROP_INTEGER, "length", "LENGTH", true, false ),
				new PropertyDefDepr( SKT_PROPID_DEPR_NEW.PROPID_WIDTH,
					SKT_PROPGROUPID_DEPR_NEW.PROPGROUPID_DIMENSIONS,
					SKT_PROP_TYPE_DEPR_NEW.SKPROP_INTEGER, "width", "WIDTH", true, false ),
				new PropertyDefDepr( SKT_PROPID_DEPR_NEW.PROPID_HEIGHT,
					SKT_PROPGROUPID_DEPR_NEW.PROPGROUPID_DIMENSIONS,
					SKT_PROP_TYPE_DEPR_NEW.SKPROP_INTEGER, "height", "HEIGHT", true, false ),
				new PropertyDefDepr( SKT_PROPID_DEPR_NEW.PROPID_BASE_HEIGHT,
					SKT_PROPGROUPID_DEPR_NEW.PROPGROUPID_DIMENSIONS,
					SKT_PROP_TYPE_DEPR_NEW.SKPROP_INTEGER, "baseHeight", "SKPROPDEF_BASE_HEIGHT", true, false ),
				new PropertyDefDepr( SKT_PROPID_DEPR_NEW.PROPID_NAME,
					SKT_PROPGROUPID_DEPR_NEW.PROPGROUPID_GENERAL,
					SKT_PROP_TYPE_DEPR_NEW.SKPROP_TEXT, "name", "NAME", false, false ),
				new PropertyDefDepr( SKT_PROPID_DEPR_NEW.PROPID_CODE,
					SKT_PROPGROUPID_DEPR_NEW.PROPGROUPID_GENERAL,
					SKT_PROP_TYPE_DEPR_NEW.SKPROP_TEXT, "code", "SKPROPDEF_CODE", false, false ),
				new PropertyDefDepr( SKT_PROPID_DEPR_NEW.PROPID_DESCRIPTION,
					SKT_PROPGROUPID_DEPR_NEW.PROPGROUPID_GENERAL,
					SKT_PROP_TYPE_DEPR_NEW.SKPROP_TEXT, "description", "SKPROPDEF_DESCRIPTION", false, false ),
				new PropertyDefDepr( SKT_PROPID_DEPR_NEW.PROPID_ATTACH_TO,
					SKT_PROPGROUPID_DEPR_NEW.PROPGROUPID_GENERAL,
					SKT_PROP_TYPE_DEPR_NEW.SKPROP_OPTION, "attachTo", "SKPROPDEF_ATTACHED_TO", true, false ),
				new PropertyDefDepr( SKT_PROPID_DEPR_NEW.PROPID_SKU,
					SKT_PROPGROUPID_DEPR_NEW.PROPGROUPID_GENERAL,
					SKT_PROP_TYPE_DEPR_NEW.SKPROP_TEXT, "sku", "SKPROPDEF_SKU", true, false ),
				new PropertyDefDepr( SKT_PROPID_DEPR_NEW.PROPID_COLOR,
					SKT_PROPGROUPID_DEPR_NEW.PROPGROUPID_DISPLAY,
					SKT_PROP_TYPE_DEPR_NEW.SKPROP_COLOR,"color", "SKPROPDEF_MATERIAL_COLOR", true, false ),
				new PropertyDefDepr( SKT_PROPID_DEPR_NEW.PROPID_TEXTUREID,
					SKT_PROPGROUPID_DEPR_NEW.PROPGROUPID_DISPLAY,
					SKT_PROP_TYPE_DEPR_NEW.SKPROP_TEXTURE, "textureID", "SKPROPDEF_MATERIAL_TEXTURE", true, false ),
				new PropertyDefDepr( SKT_PROPID_DEPR_NEW.PROPID_ALGORITHM,
					SKT_PROPGROUPID_DEPR_NEW.PROPGROUPID_GENERAL,
					SKT_PROP_TYPE_DEPR_NEW.SKPROP_TEXT, "algorithm", "SKPROPDEF_ALGORITHM", true, false ),
				new PropertyDefDepr( SKT_PROPID_DEPR_NEW.PROPID_ALGORITHM_CALC_ONLY,
					SKT_PROPGROUPID_DEPR_NEW.PROPGROUPID_GENERAL,
					SKT_PROP_TYPE_DEPR_NEW.SKPROP_TEXT, "algorithmCalcOnly", "SKPROPDEF_ALGORITHM_CALC_ONLY", true, false ),
				new PropertyDefDepr( SKT_PROPID_DEPR_NEW.PROPID_LAST,
					SKT_PROPGROUPID_DEPR_NEW.PROPGROUPID_GENERAL,
					SKT_PROP_TYPE_DEPR_NEW.SKPROP_OPTION, "", "", false, false ),
			}
		);

		/// <summary>
		/// Leaves every field at its default value; Lookup fills them in afterwards.
		/// </summary>
		public PropertyDefDepr() {
		}

		/// <summary>
		/// Stores the seven arguments as given, with no checks, in the order they appear in the
		/// table rows.
		/// </summary>
		public PropertyDefDepr( SKT_PROPID_DEPR_NEW i, SKT_PROPGROUPID_DEPR_NEW gid, SKT_PROP_TYPE_DEPR_NEW pt,
			string pn, string un, bool am, bool ri) {
			_id = i;
			_grpID = gid;
			_type = pt;
			_persistName = pn;
			_uiName = un;
			_allowMulti = am;
			_requiresItems = ri;
		}
		/// <summary>
		/// Scans the table for the first row with this id and copies all seven fields into this
		/// instance. When a row matches it returns true. When no row matches it returns false and
		/// leaves the fields exactly as they were.
		/// </summary>
		public bool Lookup( SKT_PROPID_DEPR_NEW id ) {
			for ( int i = 0; i < propDefs.Count; i++ ) {
				if ( id == propDefs[ i ]._id ) {
					_id = propDefs[ i ]._id;
					_grpID = propDefs[ i ]._grpID;
					_type = propDefs[ i ]._type;
					_persistName = propDefs[ i ]._persistName;
					_uiName = propDefs[ i ]._uiName;
					_allowMulti = propDefs[ i ]._allowMulti;
					_requiresItems = propDefs[ i ]._requiresItems;

					// A row with a null or empty UI name key, such as the PROPID_LAST row, keeps
					// that value and skips the call below.
					if ( string.IsNullOrEmpty(_uiName)) {
						return true;
                    }

					// The key copied from the row is replaced by whatever RES.GetStr returns for
					// it, so _uiName holds the key only until this line runs.
					_uiName = RES.GetStr( _uiName );
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Matches persistName against each row using string.Compare with ignoreCase set to true.
		/// For example, "BaseHeight" and "BASEHEIGHT" both return PROPID_BASE_HEIGHT.
		/// </summary>
		public static SKT_PROPID_DEPR_NEW GetPropertyID( string persistName ) {
			for ( int i = 0; i < propDefs.Count; i++ ) {
				if ( string.Compare( persistName, propDefs[ i ]._persistName, true ) == 0 ) {
					return propDefs[ i ]._id;
				}
			}

			// This value is returned for a name that matches no row, including a null name.
			return SKT_PROPID_DEPR_NEW.PROPID_NONE;
		}
	}
}
