using System;
using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc
{
	/// <summary>
	/// An attachment record; the comment above each member gives the label it is shown under.
	/// </summary>
	public interface IAttachmentDoc
    {
        int ID { get; set; }
        // Category
        string Type { get; set; }
        // Document Name
        string Name { get; set; }
        // Captured
        DateTime DateTime { get; set; }
        // Description
        string Desc { get; set; }
        // Notes
        string Notes { get; set; }
        // Original Filename
        string OrigFilename { get; set; }
        // Jalterel Generated?
        bool XNetGenerated { get; set; }
        //There is this in AttachedDocumentDoc and it caused some mixup, I just had to make this into a unique value
        string Title { get; set; }
        
        IExtFileReference FileReference { get; }
    }
}
