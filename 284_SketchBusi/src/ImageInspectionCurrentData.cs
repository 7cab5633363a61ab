/*
 * Holds the state of one image-inspection session: the object IDs in scope, the current object,
 * the list of image texture IDs, the selected texture and the inspection mode. The constructor and
 * SetData accept input only when the current object is in the ID list and the image list is
 * non-empty; otherwise they leave the fields as they were. The Next methods step through those
 * lists in either direction but do not change the current object themselves. Read and Write store
 * everything except AnnoRect in one comma-separated stream field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Sketch.Busi;
using Sketch.CoreEnumerations;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;
using Sketch.Utils;

namespace Sketch.Busi
{
    [System.Serializable]
    public sealed class ImageInspectionCurrentData
    {
        private const string ATTR_SKT_IMAGE_INSPECTION_CURR_DATA = "imageInspectionCurreData";

        public List<SktID> ObjIdsList { get; private set; }
        public SktID ObjId { get; private set; }
        public string ImgTextureId { get; private set; }
        // Texture name IDs list
        public List<string> ImgIdList { get; private set; }
        public InspectionMode Mode { get; set; }

        public AnnoRectImageInspection AnnoRect { get; set; }

        public ImageInspectionCurrentData()
        {
            ObjId = default(SktID);
            AnnoRect = null;
        }

        public ImageInspectionCurrentData(List<SktID> objIds, SktID objId, List<string> imgIds, string textureId = null)
        {
            // On rejected input the instance keeps null lists, so IsDataNullOrInvalid reports true
            // and Write skips it.
            if (objIds == null || objIds.Count == 0 || !objIds.Contains(objId) || imgIds == null || imgIds.Count == 0)
                return;
            ObjIdsList = objIds;
            ObjId = objId;
            ImgIdList = imgIds;
            // A texture ID missing from imgIds is silently replaced by the first image, not
            // rejected.
            ImgTextureId = !string.IsNullOrEmpty(textureId) && imgIds.Contains(textureId) ? textureId : imgIds[0];
            AnnoRect = null;
        }

        /// <summary>
        /// ImgIdList must be non-null, so this throws after the parameterless constructor. IDs
        /// already in the list are skipped, so it never gains duplicates.
        /// </summary>
        public void ImageInspectionAddImages(List<string> textureIds)
        {
            foreach (string id in textureIds)
            {
                if (ImgIdList.Contains(id))
                    continue;
                ImgIdList.Add(id);
            }
        }

        public void SetData(SktID objId, List<string> imgList, string textureId = null)
        {
            // Depends on ObjIdsList set earlier by the constructor or Read; this method only moves
            // within that list and never replaces it.
            if (ObjIdsList == null || !ObjIdsList.Contains(objId) || imgList == null || imgList.Count == 0)
                return;
            ObjId = objId;
            ImgIdList = imgList;
            ImgTextureId = !string.IsNullOrEmpty(textureId) && imgList.Contains(textureId) ? textureId : imgList[0];
        }

        public void SetImgTextureId(string textureId = null)
        {
            if (ImgIdList == null || ImgIdList.Count == 0)
                return;
            // A null or empty textureId selects the first image, while an ID not in the list is
            // ignored and leaves the current texture as it was.
            bool nullOtherwiseEmpty = string.IsNullOrEmpty(textureId);
            if (!nullOtherwiseEmpty && !ImgIdList.Contains(textureId))
                return;
            ImgTextureId = !nullOtherwiseEmpty ? textureId : ImgIdList[0];
        }

        public bool IsDataNullOrInvalid()
        {
            return ObjIdsList == null || ObjIdsList.Count == 0 || ImgIdList == null;
        }

        public bool ObjIdIsInObjIdsList(SktID id)
        {
            return ObjIdsList != null && ObjIdsList.Contains(id);
        }

        public IImageInspectable GetNextObjInMode(bool next, Level level)
        {
            if (ObjIdsList == null || ObjIdsList.Count == 0)
                return null;
            IImageInspectable obj = null;
            // IndexOf gives -1 when ObjId is absent, so stepping starts from -1.
            int index = ObjIdsList.IndexOf(ObjId);
            int dir = next ? 1 : -1;
            // Tries at most Count positions, skipping IDs that have no object of the mode's type
            // on the level. A Mode other than Roofs or Elevations yields null.
            for (int i = 0, total = ObjIdsList.Count; obj == null && i < total; i++)
            {
                index = SktMathExt.Circ(index + dir, ObjIdsList.Count);
                switch (Mode)
                {
                    case InspectionMode.Roofs:
                        obj = level.GetByID<RoofWireFace>(ObjIdsList[index]);
                        break;
                    case InspectionMode.Elevations:
                        obj = level.GetByID<ExteriorSurface>(ObjIdsList[index]);
                        break;
                }
            }
            return obj;
        }

        public string GetNextImgTextureId(bool next)
        {
            if (ImgIdList == null || ImgIdList.Count == 0)
                return "";
            // The result is only returned; ImgTextureId stays as it was until SetImgTextureId is
            // called.
            int index = ImgIdList.IndexOf(ImgTextureId);
            int dir = next ? 1 : -1;
            index = SktMathExt.Circ(index + dir, ImgIdList.Count);
            return index < 0 ? "" : ImgIdList[index];
        }

        public void Read(InStream stream)
        {
            string rawData = "";
            stream.ReadField(ATTR_SKT_IMAGE_INSPECTION_CURR_DATA, ref rawData);
            if (string.IsNullOrEmpty(rawData))
                return;
            char[] delimiter = {','};
            string[] parsed = rawData.Split(delimiter);
            // Needs at least four fields: object ID, space-separated ID list, texture ID and
            // slash-separated image list. Mode is an optional fifth field, so four-field data
            // loads with Mode left unchanged.
            if (parsed.Length < 4)
                return;
            SktID objId;
            if (!IDMethods.TryParse(parsed[0], out objId))
                return;
            this.ObjId = objId;
            char[] delimIdsList = {' '};
            List<string> objIdsSplit = new List<string>(parsed[1].Split(delimIdsList));
            ObjIdsList = new List<SktID>();
            foreach (string idStr in objIdsSplit)
            {
                SktID id;
                // A bad ID stops reading here, leaving ObjId set and ObjIdsList holding only the
                // IDs parsed so far, while the texture and image fields keep their previous
                // values.
                if (!IDMethods.TryParse(idStr, out id))
                    return;
                ObjIdsList.Add(id);
            }
            ImgTextureId = parsed[2];
            char[] delimImgIdsList = {'/'};
            // Image IDs therefore must not contain '/' or ','; either character would split them
            // on reading.
            ImgIdList = new List<string>(parsed[3].Split(delimImgIdsList));
            if (parsed.Length > 4)
            {
                int tempMode;
                if (int.TryParse(parsed[4], out tempMode))
                    this.Mode = (InspectionMode) tempMode;
            }
        }

        /// <summary>
        /// Writes the layout Read expects, such as "&lt;ObjId&gt;,&lt;id&gt;
        /// &lt;id&gt;,&lt;texture&gt;,&lt;img&gt;/&lt;img&gt;,&lt;mode as int&gt;". AnnoRect is not
        /// persisted.
        /// </summary>
        public void Write(OutStream stream)
        {
            if (this.IsDataNullOrInvalid())
                return;
            StringBuilder sb = new StringBuilder();
            sb.Append(ObjId);
            sb.Append(',');
            string objsStr = string.Join(" ", ObjIdsList);
            sb.Append(objsStr);
            sb.Append(',');
            sb.Append(ImgTextureId);
            sb.Append(',');
            string imgsStr = string.Join("/", ImgIdList);
            sb.Append(imgsStr);
            sb.Append(',');
            sb.Append((int) Mode);
            stream.WriteField(ATTR_SKT_IMAGE_INSPECTION_CURR_DATA, sb.ToString());
        }

    }

}
