/*
 * Holds one property of an item: its id, group, type, label and a value kept as a string, along
 * with range limits, a default unit and edit flags. The table-driven SetFromDef overloads take the
 * id, group, type, label and flags from PropertyDefDepr. The Set overloads take them from the
 * caller. In every case a numeric value is stored as text, and GetValueS32 turns that text back
 * into an integer.
 */
using System;
using RES = Sketch.Data.Res.RC;
using Sketch.Utils;

namespace Sketch.Busi {
	/// <summary>
	/// Base class for item properties. Item properties comprise the persistent
	/// identity of a product or object.
	/// </summary>
	public class PropertyDepr {
		private SKT_PROPID_DEPR_NEW _propID;
		private SKT_PROPGROUPID_DEPR_NEW _propGroupID;
		private SKT_PROP_TYPE_DEPR_NEW _type;		
		private string _label;
		private string _value;
		private double _min;
		private double _max;
		private double _incr;
		private double _decr;
		SKT_DIM_UNIT _defaultUnits;
		private SktTextValidator _validator;
		private bool _allowMultiEdit;
		private bool _isReadOnly;
		private bool _requiresItems; 

		public PropertyDepr() {
			Initialize();
		}

		/// <summary>
		/// Defaults: type YESNO, group GENERAL, multi-edit allowed, not read-only, and an empty
		/// label and value. The range values are all zero.
		/// </summary>
		private void Initialize() {
			_propID			= SKT_PROPID_DEPR_NEW.PROPID_NONE;
			_propGroupID	= SKT_PROPGROUPID_DEPR_NEW.PROPGROUPID_GENERAL;
			_type			= SKT_PROP_TYPE_DEPR_NEW.SKPROP_YESNO;
			_min			= 0.0;
			_max			= 0.0;
			_incr			= 0.0;
			_decr			= 0.0; 			
			_defaultUnits	= SKT_DIM_UNIT.SKT_DIM_METER;
			_allowMultiEdit = true;
			_isReadOnly		= false;
			_requiresItems  = false;
			_label			= "";
			_value			= "";
			_validator	= new SktTextValidator();
		}

		/// <summary>
		/// When the id has no table row, the method returns before changing anything, including the
		/// value. The label is the resolved UI name that Lookup produced.
		/// </summary>
		public void SetFromDef( SKT_PROPID_DEPR_NEW id, string value ) {
			PropertyDefDepr pdd = new PropertyDefDepr();
			if ( !pdd.Lookup( id ) ) {
				return;
            }

			_propID			= pdd._id;
			_propGroupID	= pdd._grpID;
			_type			= pdd._type;
			_label			= pdd._uiName;
			_value			= value;
			_allowMultiEdit	= pdd._allowMulti;
			_requiresItems  = pdd._requiresItems;
		}

		/// <summary>
		/// Same as the string overload, except the number is stored through value.ToString(). That
		/// call formats with the current culture, so the decimal separator depends on the culture
		/// in effect.
		/// </summary>
		public void SetFromDef( SKT_PROPID_DEPR_NEW id, double value ) {
			PropertyDefDepr pdd = new PropertyDefDepr();
			if ( !pdd.Lookup( id ) ) { return;
            }

			_propID 		= pdd._id;
			_propGroupID	= pdd._grpID;
			_type			= pdd._type;
			_label			= pdd._uiName;
			_value			= value.ToString();
			_allowMultiEdit	= pdd._allowMulti;
			_requiresItems  = pdd._requiresItems;
		}

		/// <summary>
		/// Forwards to the full overload with requiresItems set to false.
		/// </summary>
		public void Set(SKT_PROPID_DEPR_NEW id, SKT_PROP_TYPE_DEPR_NEW type, string label, double value, bool allowMulti) {
			Set( id, type, label, value, allowMulti, false);
		}

		/// <summary>
		/// Unlike SetFromDef, this does not touch _propGroupID, so the group keeps whatever value
		/// it had before.
		/// </summary>
		public void Set( SKT_PROPID_DEPR_NEW id, SKT_PROP_TYPE_DEPR_NEW type, string label, double value, bool allowMulti, bool requiresItems) {
			_propID			= id;
			_type			= type;
			_label			= label;
			_value			= value.ToString();
			_allowMultiEdit	= allowMulti;
			_requiresItems  = requiresItems;
		}

		public void SetPropID( SKT_PROPID_DEPR_NEW id ) {
			_propID = id;
		}

		public void SetPropGroupID( SKT_PROPGROUPID_DEPR_NEW id ) {
			_propGroupID = id;
		}

		public SKT_PROP_TYPE_DEPR_NEW GetPropType() {
			return _type;
        }

		public void SetLabel( string pLabel ) {
			_label = pLabel;
		}

		public string GetValue() {
			return _value;
		}

		/// <summary>
		/// Parses the text before the first space as a double, then truncates it toward zero. For
		/// example, "250 mm" gives 250, "2.9" gives 2 and "-2.9" gives -2. Empty or unparsable text
		/// gives 0.
		/// </summary>
		public int GetValueS32() {
			string str;
			string strTmp = _value;
			int ix = strTmp.IndexOf(' ');
			if ( ix >= 0 ) {
				str = strTmp.Substring( 0, ix );
			} else {
				str = strTmp;
            }

			if ( str.Length == 0) {
				return 0;
            }

			if ( double.TryParse( str, out double val ) ) {
				return ( (int) val );
            }

			return 0;
		}

		public void AllowMultiEdit( bool allow ) {
			_allowMultiEdit = allow;
		}

		public void SetReadOnly( bool readOnly ) {
			_isReadOnly = readOnly;
		}

		/// <summary>
		/// Stores the four values as given, without checking that min is at most max.
		/// </summary>
		public void SetRange( double min, double max, double incr, double decr ) {
			_min = min;
			_max = max;
			_incr = incr;
			_decr = decr;
		}

		public void SetDefaultUnits( SKT_DIM_UNIT defaultUnits ) {
			_defaultUnits = defaultUnits;
		}
	}
}
