/*
 * Gives form choices from three sources one comparable shape: a JSON selection item with text
 * translated for a culture, an ITables item marked as XML, or explicit values. CompareTo sorts the
 * items by Name.
 */
using System;
using Core.Sys;
using Jalterel.Core.Project.Forms;

namespace Ixrerio.Data.Forms
{
	/// <summary>
	/// Stuff in common with FormSelectionItems and ITables FormSelectionItems.
	/// </summary>
	public class FormGenericSelectionItem : IComparable<FormGenericSelectionItem>
	{
		public FormGenericSelectionItem( FormSelectionItem item, string cultureCode )
		{
			TemplateId = item.TemplateId;
			VersionId = item.VersionId;
			// Name and Description are turned into plain strings for the given culture here, once,
			// and are not looked up again later.
			Name = Jalterel.Core.Project.Forms.FormUtils.TranslatableText_ToString( item.Name, cultureCode );
			Description = Jalterel.Core.Project.Forms.FormUtils.TranslatableText_ToString( item.Description, cultureCode );
			SourceType = FormSourceType.Json;
		}

		/// <summary>
		/// The ITables item's Name becomes TemplateId and its Description becomes Name; VersionId
		/// and Description are left null.
		/// </summary>
		public FormGenericSelectionItem( Ixrerio.Interface.ITables.FormSelectionItem item )
		{
			TemplateId = item.Name;
			Name = item.Description;
			PublishedOn = item.LastModified;
			SourceType = FormSourceType.Xml;
		}

		public FormGenericSelectionItem( string templateId, string versionId, string title, FormSourceType sourceType )
		{
			TemplateId = templateId;
			VersionId = versionId;
			Name = title;
			SourceType = sourceType;
		}

		public string TemplateId { get; set; }
		public string VersionId { get; set; }
		public string Name { get; set; }
		public string Description { get; set; }
		public FormSourceType SourceType { get; set; }
		public XWDateTime PublishedOn { get; set; }
		public bool CanAddToEstimate { get; set; }

		public int CompareTo( FormGenericSelectionItem compareItem )
		{
			// A null value means that this object is greater.
			if ( compareItem == null )
				return 1;
			// The ordinal compare goes by character code, so it is case-sensitive: "Zebra" sorts
			// before "apple". A null Name sorts before any non-null Name.
			return string.Compare( Name, compareItem.Name, StringComparison.Ordinal );
		}
	}
}
