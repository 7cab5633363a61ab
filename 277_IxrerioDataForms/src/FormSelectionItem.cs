/*
 * Wraps a form template's metadata as a selectable entry, copying its ids, name and description
 * and turning the optional last-published time into an XWDateTime.
 */
using Claims.Services.FormBuilder.Data;
using Core.Sys;

namespace Ixrerio.Data.Forms
{
    public class FormSelectionItem
    {
        public FormSelectionItem()
        {
        }

        public FormSelectionItem(FormMetaData metadata)
        {
            TemplateId = metadata.Id;
            VersionId = metadata.ActiveVersionId;
            Name = metadata.Name;
            Description = metadata.Description;
            // A missing LastPublishedOn gives an XWDateTime built with the bool constructor, so
            // this constructor never leaves PublishedOn null.
            PublishedOn = metadata.LastPublishedOn == null ? new XWDateTime(true) : new XWDateTime(metadata.LastPublishedOn.Value, SaveFormat.DateTime);
        }
        public string TemplateId { get; set; }
        public string VersionId { get; set; }
        public TranslatableTextDTO Name { get; set; }
        public TranslatableTextDTO Description { get; set; }
        public XWDateTime PublishedOn { get; set; }
    }
}
