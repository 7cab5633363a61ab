/*
 * Picks the template for each entry of a mixed list: ContentControl entries get the header
 * template, and PhotoObject or SymbolObject entries share the photo template.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Ixrerio.Busi;

namespace Ixrerio.UI.Proj
{
	public class FilteredImagesTemplateSelector : DataTemplateSelector
	{
		public DataTemplate HeaderTemplate { get; set; }
		public DataTemplate PhotoObjectTemplate { get; set; }


		public override DataTemplate SelectTemplate(object item, DependencyObject container)
		{
            if (item is ContentControl)
			    return HeaderTemplate;
            if (item is PhotoObject)
                return PhotoObjectTemplate;
            if (item is SymbolObject)
                return PhotoObjectTemplate;
            // Any other type, including null, throws instead of falling back to a default
            // template.
            throw new ArgumentException("This TemplateSelector only takes items that are of the ContentControl or PhotoObject type.");
		}
	}
}
