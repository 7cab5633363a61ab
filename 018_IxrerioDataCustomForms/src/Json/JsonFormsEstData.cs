/*
 * Holds every form's response data keyed by Guid, and gathers image subfolder names for each form
 * that has attach-image controls.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Sys;
using Core.Sys.ScaledXML;
using Newtonsoft.Json;
using Jalterel.Core.Project.CustomForms.Json;

namespace Ixrerio.Data.CustomForms.Json
{
    public class JsonFormsEstData : IJsonFormsEstData
    {
        #region Properties (1) 

        [JsonConverter(typeof(ConcreteDictionaryTypeConverter<System.Guid, JsonFormEstData, IJsonFormEstData>))]
        public Dictionary<System.Guid, IJsonFormEstData> FormsEstData { get; set; }

        #endregion Properties 

        #region Constructors (1) 

        /// <summary>
        /// Marks this constructor for Newtonsoft, which then fills FormsEstData through its setter
        /// using the concrete dictionary converter.
        /// </summary>
        [JsonConstructor]
        public JsonFormsEstData() { }

        #endregion Constructors 

        #region Methods (1) 

        #region Public Methods (1) 

        public Dictionary<System.Guid, Dictionary<string, string>> GetFormsImageSubFoldersById(string cultureCode)
        {
            // Only forms with at least one subfolder appear in the result. Entries are keyed by
            // each form's own IdInEst rather than its dictionary key, so two forms sharing an
            // IdInEst make Add throw.
            Dictionary<System.Guid, Dictionary<string, string>> imageSubFoldersByFormId = new Dictionary<System.Guid, Dictionary<string, string>>();
              
            var attachImageFormsEstData = FormsEstData.Values.Where(f => f.HasAttachImageControls());
            foreach (var formEstData in attachImageFormsEstData)
            {
                var imageSubFolders = formEstData.GetImageSubFoldersById(cultureCode);
                if (imageSubFolders.Count > 0)
                {
                    imageSubFoldersByFormId.Add(formEstData.IdInEst, imageSubFolders);
                }
            }

            return imageSubFoldersByFormId;
        }
        #endregion Public Methods 

        #endregion Methods 
    }
}
