using System;
using System.IO;
using System.Resources;
using System.Reflection;
using Sketch.CoreEnumerations;
using Sketch.Data.Res.Extras;

namespace Sketch.Data.Res {
	/// <summary>
	/// Access to the string and stream resources of this assembly.
	/// </summary>
	public class RC {
		#region SketchCursors ------------------------------------
		public enum SketchCursors {
			CURRENT = -1,
			DEFAULT = 1,
			NO = 2,
			ARROW = 3,

			/// <summary>
			/// Marks where the sketch-specific cursors begin and shares its value with ZOOMOUT;
			/// later members count up from 101 in declaration order, so inserting or reordering
			/// members shifts every value after it.
			/// </summary>
			SKETCH_CURSORS_BEGIN = 101, 
				
			ZOOMOUT = 101,
			ADDVERT,
			CNMOVE,
			CROSSHAIR,
			DEL,
			DEMOLITION,

			DOORWAY,

			DORMER,

			EDMOVE,

			ELEV,

			HAND,

			LINK,

			MISSING,

			MOVING,

			MVHZ,

			MVVT,

			NOSTAIRS,

			ORIENTAREA,

			ORIENTFRAME,

			ORIENTNONE,
 
			ORIENTRIDGE,
 
			ORIENTROLL,
 
			ORIENTSLOPE,
 
			ORIENTSTAIRS,
 
			PASTE,
 
			RECT_ROO,
 
			RECTRM,
 
			RECTSECT,
 
			REFOBJ,
 
			ROOF,
 
			ROOFE,
 
			ROOFOP,
 
			ROTATE2,
 
			ROTATE,
 
			RTAB,
 
			SCOPE2,
 
			SCOPE,
 
			STAIRS,
 
			SYNCUNDER,
 
			ADDTEXT,
 
			UNDER,
 
			UNKNOWN,
 
			WINDOW_COLON,
 
			WSSEL,
 
			ZOOM,
 
			ZOOMEXT,
 
			ZOOMIN,
			
			PAINTBUCKET,

			ROTATE3D,

			WIRE,

			WIRELINE,

			WIREPOINT,

			NO_INTERSECTION,

			NO_MEASUREMENT,

			NO_OVERLAPPING,
			
			NO_ROOM_INSIDE_ROOM,

			CROSSHAIR_BLACK_WHITE,
		}
		#endregion

		// ------------------------------------------------------
		private static readonly SketchResourceBase _rb = new SketchResourceBase("Sketch.Data.Res", typeof(RC).Assembly);

		// --------------------------------
		public static string GetStr(string resourceName) {
			return _rb.GetStringResource(resourceName);
		}

		// --------------------------------
		/// <summary>
		/// Load the string resource and format the string.
		/// </summary>
		public static string GetStr(string resourceName, params object[] args) {
			string str = GetStr(resourceName);
			// Can be VERY hard to debug if the format and arguments do not match.
			if (args != null) {
				// A null args array skips formatting, so the raw resource text comes back with any
				// placeholders intact; a mismatched format throws FormatException.
				str = string.Format(str, args);
			}

			return str;
		}

		// --------------------------------
		/// <summary>
		/// Get non-string resources including fonts, images, etc... 
		/// This will throw on not found. No try/catch is needed when 
		/// using this function. If it does not throw, then it is found.
		/// 
		/// For example, to use icons, define the icons as a resource "Resources" (The defult)
		/// in the Sketch.Resources project. Then you can use this function to get the icon.
		/// </summary>
		public static Stream GetStreamResource(string resourceName) {
			// Throws when the manifest resource is missing instead of returning null; use
			// GetStreamResourceNoThrow when absence is expected.
			return _rb.GetResourceStream(resourceName);
		}

		// --------------------------------
		/// <summary>
		/// Get non-string resources including fonts, images, etc... Returns null if not found
		/// </summary>
		public static Stream GetStreamResourceNoThrow(string resourceName) {
			return _rb.GetResourceStreamNoThrow(resourceName);
		}
		// --------------------------------
		/// <summary>
		/// Remove all occurrences of the mnemonic character '&amp;'
		/// from string 's'.
		/// 
		/// If you dont call this test and your label will have an unpleasant underscore
		/// This wont cure all underscores. If the next character is like a p it will
		/// make the p an underscore character.
		/// </summary>
		/// <param name="s">string whose mnemonics will be removed</param>
		/// <returns>s without the mnemonic characters</returns>
		/// <example>Foo&amp;&amp; becomes Foo</example>
		public static string RemoveMnemonics(string s) {
			// Removes every ampersand, including doubled ones, so a literal ampersand cannot
			// survive this call.
			return string.IsNullOrEmpty(s) ? s : s.Replace("&", "");
		}
	} // class RC
} // ns
