using System.Linq;
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.SystemDoc;
using Jalterel.Core.ResourceStrings;
using Jalterel.Core.ResourceStrings.Data;
using Jalterel.Core.ResourceStrings.Locations;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// An estimate image. ID is the database row ID while ImageNumber is the number shown to the
    /// user, so the two must not be mixed up. IPTReceiptDoc.ImageID refers to an image's position
    /// in the list of project images.
    /// </summary>
    public interface IProjImageDoc : IImageDoc
    {
        /// <summary>
        /// THe living breathing number assigned to the photo, i.e 1..20. Unlike the id, this number is unique.
        /// </summary>
        int ImageNumber { get; set; }
        
        /// <summary>
        /// The SQL table ID in Project_Images. It's not the image number anymore.
        /// </summary>
        int ID { get; set; }
        
        /// <summary>
        /// A comma separated list of ids, where each are ID value, that this photo was associated with from Modifier Tool.
        /// </summary>
        string FilterID { get; set; }
        
        /// <summary>
        /// Internal flag. Not displayed nor used by anything currently.
        /// </summary>
        bool IsGeneric { get; set; }
        
        /// <summary>
        /// Set to true in the import xml WinUpdateThread() if the current photo being added came in with its IsPhoto flag set, which is no longer used.
        /// </summary>
        bool FromPhotoReport { get; set; }
        
        /// <summary>
        /// General estimate image - e.g. photo of property
        /// </summary>
        ProjImageType ImageType { get; set; }

        /// <summary>
        /// Additional Metadata for inspection images
        /// </summary>
        string InspectionImageMetaData { get; set; }
    }
}
