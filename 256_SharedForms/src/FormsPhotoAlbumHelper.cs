using System;
using System.Collections.Generic;
using System.Linq;
using Core.Sys.XactDocs;
using Shared.Res;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.Forms.Old;
using Jalterel.Core.Project.ProjDoc;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.Forms;
using Ixrerio.Data.Forms.Xml;
using Ixrerio.Data.ProjDoc;

namespace Shared.Forms {
    /// <summary>
    /// One photo album a form defines: display name, the image filter id it groups by, and whether
    /// its form is completed.
    /// </summary>
    public struct FormsPhotoAlbum {
        public FormsPhotoAlbum(string name, string filterId, bool isFormCompleted) {
            Name = name;
            FilterId = filterId;
            IsFormCompleted = isFormCompleted;
        }

        public string Name { get; set; }
        public string FilterId { get; set; }
        public bool IsFormCompleted { get; set; }
    }

    public class FormsPhotoAlbumHelper {
        private readonly EstData _estData;
        private readonly XmlFormsData _xmlData;
        private readonly FormsData _data;
        private readonly bool _isFemaFlood;

        public static Int32 PreliminaryGroupingDocId {
            get {
                var groupingFullId = EstData.PrelimGroupingFullID;
                var start = PersonalGroupingDoc.IDPrefix.Length;
                // The preliminary grouping id is the numeric suffix of the full id after the
                // personal grouping prefix; a non-numeric suffix throws FormatException.
                return Convert.ToInt32(groupingFullId.Substring(start));
            }
        }

        public FormsPhotoAlbumHelper(EstData estData, XmlFormsData xmlData) {
            _estData = estData;
            _xmlData = xmlData;
            _data = estData.FormsData;

#if false // Shared's FormActionUtil, the handler that queues form actions, is out of Shared.dll (the built queue
          // task builder has no form-action task); without a handler FormsData drops the actions.
            estData.InitializeFormsData(formAction => FormActionUtil.HandleFormAction(formAction, estData));
#endif

            _isFemaFlood = _estData.EstimateDoc.Info.IsFemaFlood;
        }

        public void CreatePreliminaryGroupingDocIfNeeded() {
            // Returns early if the document already exists, so repeated calls add no duplicate
            // grouping.
            if(_estData.EstimateDoc.Get(PreliminaryGroupingDocId, out PersonalGroupingDoc _)) {
                return;
            }

            var prelimDoc = new PersonalGroupingDoc { ID = PreliminaryGroupingDocId, Desc = RS.PRELIMINARY_REPORT_ALBUM_NAME };
            _estData.EstimateDoc.PersonalRootGroup.Add(prelimDoc);
        }

        public IEnumerable<string> GetFilterIdsOfIncompatibleFormAlbums() {
            // Keys are the ids in the estimate of forms whose templates are incompatible.
            var incompatibleFormIds = _data.IncompatibleFormTitlesByIdInEst.Keys;

            // Check if the estimate has any forms. If not, we can exit, because there are no incompatible form albums.
            if(!incompatibleFormIds.Any()) {
                return new List<string>();
            } 
            
            // If the estimate has forms, try and find albums that don't exist on compatible forms.
            return _estData.EstimateDoc.Images.Items
                .Select(doc => doc.FilterID)
                .Distinct()
                .Where(filterId => DoesFilterIdBelongToAnyFormInList(filterId, incompatibleFormIds));
        }

        private static bool DoesFilterIdBelongToAnyFormInList(string filterId, IEnumerable<string> formIds) {
            return formIds.Any(formId => AttachmentUtils.DoesImageFilterIdBelongToFormWithId(filterId, formId));
        }

        public IOrderedEnumerable<FormsPhotoAlbum> GetAddedFormAlbums() {
            var oldForms = GetAddedXmlFormAlbums();

            var newForms = GetAddedCurrentFormAlbums();

            // combine the results and return them as a convenient enumerable
            return oldForms.Concat(newForms).OrderBy(album => album.Name);
        }

        private IEnumerable<FormsPhotoAlbum> GetAddedXmlFormAlbums() {
            // Flood claims need the preliminary grouping document to exist before their album is
            // listed.
            if (_isFemaFlood) {
                // This checks to see if we need to create a base elem.
                CreatePreliminaryGroupingDocIfNeeded();
            }

            var albums = _xmlData.Forms.Values.SelectMany(form => form.FindAllQuestionsOfType(QuestionType.Image))
                .Where(question => !string.IsNullOrEmpty(question.ImageFolderId))
                .Select(question => new FormsPhotoAlbum(question.ImageFolderName, question.ImageFolderId, false) )
                .ToList();

            if (_isFemaFlood) {
                // Checks by filter id so a form question that already supplies the preliminary
                // album is not listed twice.
                var isPrelimAlbumMissing = albums.All(album => album.FilterId != EstData.PrelimGroupingFullID);
                if (isPrelimAlbumMissing) {
                    // Add the preliminary report album when no form question already provides it
                    albums.Add( new FormsPhotoAlbum(RS.PRELIMINARY_REPORT_ALBUM_NAME, EstData.PrelimGroupingFullID, false));
                }
            }

            return albums;
        }

        private IEnumerable<FormsPhotoAlbum> GetAddedCurrentFormAlbums() {
            return _data.GetImageSubFolderNamesById(_estData.Xm8State.CultureCode).SelectMany(kvp => {
                var formId = kvp.Key;
                var filterIdToNamePairs = kvp.Value;
                // Throws KeyNotFoundException if a form with image subfolders has no entry in
                // CompatibleFormRecords.
                var isFormCompleted = _data.CompatibleFormRecords[formId].Doc.IsCompleted;
                return filterIdToNamePairs.Select(albumPair => new FormsPhotoAlbum(albumPair.Value, albumPair.Key, isFormCompleted));
            });
        }
    }
}
