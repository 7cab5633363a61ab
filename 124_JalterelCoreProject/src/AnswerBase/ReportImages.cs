/*
 * Collects an estimate's images for reports and caches each result for the life of the instance,
 * because nothing in the class clears the fields once they are built. GetAllImagesInOrder walks
 * the estimate grouping tree and then the personal grouping tree to fix a folder order. It drops
 * each project image into the folder whose full ID equals its FilterID, and flattens the folders
 * into one ordered list that ProjImages and GetIDIndexedImages reuse. FillCachedImages, run by the
 * first read of CachedImages or EstimateImages, merges item images accepted by the injected filter
 * with non-excluded project images, and buckets the latter by grouping path. Both builders hand
 * the image file names to EstData for bulk download.
 */
#region Using Statements

using System;
using System.Collections.Generic;
using Jalterel.Core.Pricelist;
using IItemDoc = Jalterel.Core.Project.ProjDoc.IItemDoc;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Extensions.EstimateDoc;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.ProjDoc;

#endregion // Using Statements

namespace Jalterel.Core.Project.AnswerBase
{
    internal class ReportImages
    {
        /// <summary>
        /// Cap on images kept per grouping path in EstimateImages; images past the sixth for a path
        /// are dropped there but stay in CachedImages.
        /// </summary>
        private const int ESTIMATE_IMAGES_PATH_MAX = 6;
        /// <summary>
        /// FilterID prefixes checked by IsPersonalGrouping and IsEstimateGrouping; the text after
        /// the prefix must parse as the integer ID of the grouping.
        /// </summary>
        private const string PERSONAL_GROUPING_FILTER_PREFIX = "UIG";
        private const string ESTIMATE_GROUPING_FILTER_PREFIX = "GRP";

        private IProjImagesDoc _orderedImages = null;
        private Dictionary<int, IProjImageDoc> _idIndexedImages = null;
        private Dictionary<string, List<IProjImageDoc>> _estimateImages = null;
        private List<IImageDoc> _cachedImages = null;
        /// <summary>
        /// Item filter from the constructor; FillCachedImages calls it as (item, group, 0, null,
        /// false) and keeps the item's image when it returns true.
        /// </summary>
        private Func<IItemDoc, IGroupingDoc, int, string, bool, bool> _isItemInFilter = null;

        private EstDataBase _estData;

        public ReportImages(EstDataBase estData, Func<IItemDoc, IGroupingDoc, int, string, bool, bool> IsItemInFilter)
        {
            _estData = estData;
            _isItemInFilter = IsItemInFilter;
        }

        #region Properties
        /// <summary>
        /// The first read of either this or EstimateImages builds both caches in one pass.
        /// </summary>
        public List<IImageDoc> CachedImages
        {
            get
            {
                if (_cachedImages == null)
                {
                    FillCachedImages();
                }
                return _cachedImages;
            }
        }

        public Dictionary<string, List<IProjImageDoc>> EstimateImages
        {
            get
            {
                if (_estimateImages == null)
                {
                    FillCachedImages();
                }
                return _estimateImages;
            }
        }

        public EstDataBase EstData
        {
            get { return _estData; }
        }
        #endregion

        public IProjImagesDoc GetAllImagesInOrder()
        {
            if (_orderedImages != null)
            {
                return _orderedImages;
            }

            // Keyed by grouping full ID; folderOrder keeps first-seen order, which the dictionary
            // does not.
            Dictionary<string, List<IProjImageDoc>> folderImages = new Dictionary<string, List<IProjImageDoc>>();
            List<string> folderOrder = new List<string>();

            // Estimate folders come before personal folders, and each walk adds a parent before
            // its children, so the output is grouped in tree preorder.
            SetEstimateFolderOrder(EstData.Estimate.RootGroup.ID, folderImages, folderOrder);
            SetPersonalGroupingOrder(EstData.Estimate.PersonalRootGroup.ID, folderImages, folderOrder);

            //Folder -1 is for the images that dont have  a valid filter ID.
            folderImages.Add("-1", new List<IProjImageDoc>());
            folderOrder.Add("-1");

            List<string> imagesInDownload = new List<string>();
            // Every image goes to the ordered list and to the download list, including ones marked
            // ExcludeFromReports; within a folder, images keep the estimate's order.
            foreach (IProjImageDoc image in EstData.Estimate.Images.Items)
            {
                string xssFileName = image.ImageReference.XssFileName;
                imagesInDownload.Add(xssFileName);
                // A null FilterID, or one naming no visited grouping, falls into the catch-all
                // folder.
                string guid = image.FilterID != null && folderImages.ContainsKey(image.FilterID) ? image.FilterID : "-1";
                folderImages[guid].Add(image);
            }

            _orderedImages = _estData.CreateNewProjImagesDoc();
            foreach (string guid in folderOrder)
            {
                foreach (IProjImageDoc item in folderImages[guid])
                {
                    _orderedImages.Items.Add(item);
                }
            }
            
            // Registration happens only on the first build, since later calls return the cached
            // list at the top.
            EstData.AddFilesForBulkDownload(imagesInDownload);
            return _orderedImages;
        }

        private void SetEstimateFolderOrder(int groupID, Dictionary<string, List<IProjImageDoc>> folderImagesDictionary, List<string> folderOrder)
        {
            IGroupingDoc group = null;
            // A groupID of -1 means no root and ends the walk; a failed lookup also stops
            // recursion down that branch.
            if (groupID != -1 && EstData.Estimate.Get(groupID, out group))
            {
                if (!folderImagesDictionary.ContainsKey(group.GetFullID()))
                {
                    //Not found, First time seeing this folder, fill the dictionary and order.
                    folderOrder.Add(group.GetFullID());
                    folderImagesDictionary.Add(group.GetFullID(), new List<IProjImageDoc>());
                }

                foreach (IGroupingDoc child in group.GroupingItems)
                {
                    SetEstimateFolderOrder(child.ID, folderImagesDictionary, folderOrder);
                }
            }
        }

        /// <summary>
        /// Same walk over personal groupings; unlike the estimate walk there is no -1 check, so a
        /// missing root relies on Get failing.
        /// </summary>
        private void SetPersonalGroupingOrder(int groupID, Dictionary<string, List<IProjImageDoc>> folderImagesDictionary, List<string> folderOrder)
        {
            IPersonalGroupingDoc group = null;
            if (EstData.Estimate.Get(groupID, out group))
            {
                if (!folderImagesDictionary.ContainsKey(group.GetFullID()))
                {
                    //Not found, First time seeing this folder, fill the dictionary and order.
                    folderOrder.Add(group.GetFullID());
                    folderImagesDictionary.Add(group.GetFullID(), new List<IProjImageDoc>());
                }

                foreach (IPersonalGroupingDoc child in group.Items)
                {
                    SetPersonalGroupingOrder(child.ID, folderImagesDictionary, folderOrder);
                }
            }
        }

        /// <summary>
        /// Built from the ordered list, so on duplicate IDs the image in the earlier folder wins;
        /// e.g. ID 7 in a root-group folder and in the catch-all folder keeps the root-group one.
        /// </summary>
        public Dictionary<int, IProjImageDoc> GetIDIndexedImages()
        {
            if (_idIndexedImages != null)
            {
                return _idIndexedImages;
            }

            _idIndexedImages = new Dictionary<int, IProjImageDoc>();
            foreach (IProjImageDoc image in ProjImages.Items)
            {
                if (!_idIndexedImages.ContainsKey(image.ID))
                {
                    _idIndexedImages.Add(image.ID, image);
                }
            }

            return _idIndexedImages;
        }

        public IProjImagesDoc ProjImages
        {
            get
            {
                return GetAllImagesInOrder();
            }
        }

        /// <summary>
        /// Personal groupings are tried first; path stays "" when neither kind resolves and false
        /// is returned.
        /// </summary>
        public bool GetImageGroupingPath(IProjImageDoc image, out string path)
        {
            path = "";
            IPersonalGroupingDoc personalGrouping = null;
            if (IsPersonalGrouping(image, out personalGrouping))
            {
                path = personalGrouping.GetFullPath(_estData.Estimate);
                return true;
            }
            IGroupingDoc grouping = null;
            if (IsEstimateGrouping(image, out grouping))
            {
                ITranslator transLator = EstData.GetGeneralDataProvider().GetTranslator();
                // With an active translator the path uses translated grouping names; otherwise the
                // plain full path.
                if (transLator != null && transLator.TranslationActive)
                {
                    path = grouping.FullTranslatedPath(_estData.Estimate, transLator);
                }
                else
                {
                    path = grouping.GetFullPath(EstData.Estimate);
                }
                
                return true;
            }
            return false;
        }

        /// <summary>
        /// Example: FilterID "UIG42" matches the prefix, "42" parses, and grouping 42 is looked up;
        /// "UIG" fails the length check and "UIGx" fails the parse. The prefix comparison is
        /// case-sensitive.
        /// </summary>
        public bool IsPersonalGrouping(IProjImageDoc image, out IPersonalGroupingDoc groupingDoc)
        {
            int prefixLength = PERSONAL_GROUPING_FILTER_PREFIX.Length;
            groupingDoc = null;
            int parentMsgIDIndex = -1;
            return image != null && !string.IsNullOrEmpty(image.FilterID) &&
                    image.FilterID.Length > prefixLength &&
                    image.FilterID.Substring(0, prefixLength) == PERSONAL_GROUPING_FILTER_PREFIX &&
                    int.TryParse(image.FilterID.Substring(prefixLength), out parentMsgIDIndex) &&
                    EstData.Estimate.Get(parentMsgIDIndex, out groupingDoc);
        }

        public bool IsEstimateGrouping(IProjImageDoc image, out IGroupingDoc groupingDoc)
        {
            int prefixLength = ESTIMATE_GROUPING_FILTER_PREFIX.Length;
            groupingDoc = null;
            int parentMsgIDIndex = -1;
            return image != null && !string.IsNullOrEmpty(image.FilterID) &&
                    image.FilterID.Length > prefixLength &&
                    image.FilterID.Substring(0, prefixLength) == ESTIMATE_GROUPING_FILTER_PREFIX &&
                    int.TryParse(image.FilterID.Substring(prefixLength), out parentMsgIDIndex) &&
                    EstData.Estimate.Get(parentMsgIDIndex, out groupingDoc);
        }

        private void FillCachedImages()
        {
            // Both caches are replaced together, so whichever property is read first triggers the
            // only build.
            _cachedImages = new List<IImageDoc>();
            _estimateImages = new Dictionary<string, List<IProjImageDoc>>();

            List<string> imagesInDownload = new List<string>();
            foreach (Tuple<IItemDoc, IItemImageDoc> pair in EstData.Estimate.GetImageItems())
            {
                IItemDoc item = null;
                IGroupingDoc group = null;
                // An item image is kept when it has no item, when its item cannot be found, or
                // when the filter accepts it.
                if (pair.Item1 == null ||
                    !_estData.Estimate.Get(pair.Item1.ID, out item, out group) ||
                    _isItemInFilter(pair.Item1, group, 0, null, false))
                {
                    string xssFileName = pair.Item2.ImageReference.XssFileName;
                    imagesInDownload.Add(xssFileName);
                    _cachedImages.Add(pair.Item2);
                }
            }

            EstData.AddFilesForBulkDownload(imagesInDownload);

            // Project images follow the item images; excluded ones appear in neither cache.
            foreach (IProjImageDoc projImage in GetAllImagesInOrder().Items)
            {
                if (projImage.ExcludeFromReports)
                {
                    continue;
                }

                _cachedImages.Add(projImage);
                string path;
                // An image with no resolvable grouping stays in _cachedImages but gets no path
                // bucket.
                if (!GetImageGroupingPath(projImage, out path))
                {
                    continue;
                }
                else if (!_estimateImages.ContainsKey(path))
                {
                    _estimateImages.Add(path, new List<IProjImageDoc>());
                }

                // Example: eight images under one path keep the first six in folder order.
                if (_estimateImages[path].Count < ESTIMATE_IMAGES_PATH_MAX)
                {
                    _estimateImages[path].Add(projImage);
                }
            }
        }
    }
}
