/*
 * Holds the spacing constants for laying out a checkbox section, and a nested item record that
 * pairs a fixed tag and description with a changeable checked state.
 */
using Core.Sys;

namespace Ixrerio.Data.XV {
	public class CheckboxSectionData {
		#region Constants

		public const int CHK_VERTICAL_SPACING = 20;
		public const int CHECKBOX_LEFT = 30;
		public const int GROUP_LEFT = 10;
		public const int GROUP_SPACING = 10;
		
		#endregion

		/// <summary>
		/// Tag and Desc can be set only through the constructor; IsChecked can change afterwards.
		/// </summary>
		public class ItemInfo {
			#region Properties

			public string Tag { get; private set; }

			public string Desc { get; private set; }

			public bool IsChecked { get; set; }

			#endregion ............................ Properties

			public ItemInfo([NotNull] string tag, [NotNull] string desc, bool isChecked) {
				Tag = tag;
				Desc = desc;
				IsChecked = isChecked;
			}
		}
	}

}
