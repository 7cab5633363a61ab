/*
 * Picks one of three templates for each drop-down item of the selector combo box: NoCatorSel for
 * no-match rows, non-selector items and rows with neither category nor selector, NoCat for rows
 * with no category or with the MIL category code, and Normal for the rest.
 */
using System.Windows;
using System.Windows.Controls;
using Core.Sys;
using Ixrerio.Busi.EDPL;
using Ixrerio.Data;

namespace Ixrerio.UI.EWD.XactContents
{
	public class SelectorColumnComboBoxTemplateSelector : DataTemplateSelector
	{
		#region Public Properties
		[NotNull]
		public DataTemplate NoCatorSel { get; set; }

		[NotNull]
		public DataTemplate NoCat { get; set; }

		[NotNull]
		public DataTemplate Normal { get; set; }
		#endregion

		#region Public Methods
		[NotNull]
		public override DataTemplate SelectTemplate([CanBeNull] object item, [NotNull] DependencyObject container)
		{
			// The no-match type is tested first, so those rows get NoCatorSel whatever their
			// category or selector hold.
			var empty = item as EmptySelectorInfo;
			if (empty != null)
				return NoCatorSel;

			var selector = item as SelectorInfo;
		    if (selector == null)
		        return NoCatorSel;

		    bool noCat = string.IsNullOrWhiteSpace(selector.Category);
		    if ((noCat) && (string.IsNullOrWhiteSpace(selector.DisplaySelector)))
		        return NoCatorSel;

		    if ((noCat || selector.Category == MiscStrings.MILCategoryCode))
		        return NoCat;
		        
		    return Normal;
		}
		#endregion
	}
}
