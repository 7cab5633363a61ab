/*
 * Pairs the id of an attached image with the id of its thumbnail, and ResponseAnswer keeps a list
 * of these for image-attachment answers.
 */
using Jalterel.Core.Project.CustomForms.Json;

namespace Ixrerio.Data.CustomForms.Json
{
    public class ResponseImageAnswer : IResponseImageAnswer
    {
        #region Constructors (2) 

        public ResponseImageAnswer(){}

        public ResponseImageAnswer(string imageId, string thumbnailId)
        {
            ImageId = imageId;
            ThumbnailId = thumbnailId;
        }

        #endregion Constructors 

        #region Properties (2) 

        public string ImageId { get; set; }

        public string ThumbnailId { get; set; }

        #endregion Properties 
    }
}
