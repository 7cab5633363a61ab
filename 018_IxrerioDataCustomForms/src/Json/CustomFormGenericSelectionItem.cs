/*
 * Builds one list entry for a selectable custom form from a JSON selection item, a table selection
 * item or raw values, and tags each entry with its source type. Entries sort by Name with ordinal
 * comparison, so sorting is case-sensitive and does not depend on culture.
 */
using System;
using Core.Sys;
using Ixrerio.Data.CustomForms.Json.Enums;

namespace Ixrerio.Data.CustomForms.Json
{
    public class CustomFormGenericSelectionItem : IComparable<CustomFormGenericSelectionItem>
    {
        #region CTor

        /// <summary>
        /// Name and Description are rendered in the given culture, and PublishedOn is not copied
        /// from the JSON item.
        /// </summary>
        public CustomFormGenericSelectionItem(CustomFormJsonSelectionItem item, string cultureCode)
        {
            TemplateId = item.TemplateId;
            VersionId = item.VersionId;
            Name = item.Name.ToString (cultureCode);
            // A missing description becomes an empty string rather than null.
            Description = item.Description?.ToString (cultureCode) ?? "";
            SourceType = CustomFormSourceType.Json;
            JsonMetaData = item.Metadata;
        }

        /// <summary>
        /// The table item's Name becomes TemplateId and its Description becomes Name, while
        /// VersionId stays null.
        /// </summary>
        public CustomFormGenericSelectionItem(Ixrerio.Interface.ITables.CustomFormSelectionItem item)
        {
            TemplateId = item.Name;
            Name = item.Description;
            PublishedOn = item.LastModified;
            SourceType = CustomFormSourceType.Xml;
        }

        public CustomFormGenericSelectionItem(
            string templateId, 
            string versionId, 
            string title, 
            CustomFormSourceType sourceType)
        {
            TemplateId = templateId;
            VersionId = versionId;
            Name = title;
            SourceType = sourceType;
        }

        #endregion //CTor

        #region Properties

        public string TemplateId { get; set; }
        public string VersionId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public CustomFormSourceType SourceType { get; set; }
        public JsonFormMetaData JsonMetaData { get; set; }
        public XWDateTime PublishedOn { get; set; }
        public bool CanAddToEstimate { get; set; }

        #endregion //properties

        /// <summary>
        /// A null item sorts before this one, and ordinal order puts "Apple" before "apple" because
        /// 'A' is 65 and 'a' is 97.
        /// </summary>
        public int CompareTo(CustomFormGenericSelectionItem compareItem)
        {
            if (compareItem == null)
            {
                return 1;
            }

            return string.Compare(Name, compareItem.Name, StringComparison.Ordinal);
        }
    }
}
