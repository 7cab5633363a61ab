/*
 * Keeps one sorted list of forms added to an estimate and one of forms that can be added, each
 * merged from an XML-form helper and a template-based helper. The added list is filled before the
 * constructor returns, while the available list is filled by a task started there. Each per-form
 * call routes to a helper by the item's concrete type. Template caching, download and
 * compatibility checks apply only to template-based items; other items pass them unconditionally.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Shared.Forms.Interface;
using Shared.Forms.Xml;
using Shared.IoC;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Forms;
using Jalterel.Core.Project.ProjDoc;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.Forms;

namespace Shared.Forms
{
    /// <summary>
    /// This is a FormList that manages EstDoc forms and XML forms... combining them into the same list (as best it can).
    ///
    /// It is up to whoever is using this to create one of these.
    /// </summary>
    public class CombinedFormList : IFormList
    {
        private readonly XmlFormListHelper _xmlHelper;
        private readonly FormListHelper _helper;
        private readonly IFormTemplateLoader _templateLoader;

        /// <summary>
        /// Started once in the constructor and returned unchanged by
        /// LoadAvailableFormsIfNeededAsync, so awaiting it again never reloads.
        /// </summary>
        private readonly Task _availableFormsTask;
        private readonly FormsPhotoResponseHelper _photoResponseHelper;
        /// <summary>
        /// The highest compatibility number this platform handles; items above it are reported as
        /// unsupported.
        /// </summary>
        private readonly int _currentCompatibilityNumber;

        public List<IAddedFormSelectionItem> AddedForms { get; } = new List<IAddedFormSelectionItem>();

        public List<IAvailableFormSelectionItem> AvailableForms { get; } = new List<IAvailableFormSelectionItem>();

        public bool IsJsonTemplateDatabaseCorrupt => _templateLoader.NeedToRedownloadTemplates;

        public CombinedFormList(EstData estData, Platform platform)
        {
            _xmlHelper = new XmlFormListHelper(estData, platform);
            _helper = new FormListHelper(estData, platform);
            _templateLoader = IoCContainer.Instance.Resolve<IFormTemplateLoader>();

            // AddedForms is complete when construction ends, but AvailableForms stays empty until
            // the task finishes.
            InitAddedForms();
            _availableFormsTask = InitAvailableFormsAsync();
            // This helper reads the XML helper's data, so it must come after _xmlHelper; every
            // load and create call shares this instance.
            _photoResponseHelper = new FormsPhotoResponseHelper(estData, _xmlHelper.XmlFormsData);
	        _currentCompatibilityNumber = Ixrerio.Data.Forms.FormUtils.GetCurrentCompatibilityNumber(platform);
        }

        public Task LoadAvailableFormsIfNeededAsync()
        {
            return _availableFormsTask;
        }

        /// <summary>
        /// Items that are not template-based count as cached; otherwise the loader checks the
        /// template version id.
        /// </summary>
        public bool IsFormTemplateCached(IAddedFormSelectionItem selectionItem)
        {
            return !(selectionItem is AddedFormSelectionItem addedItem) || _templateLoader.IsTemplateVersionCached(addedItem.FormTemplateVersionId);
        }

        public async Task<bool> DownloadFormTemplate(IAddedFormSelectionItem selectionItem)
        {
            return !(selectionItem is AddedFormSelectionItem addedItem) || await _templateLoader.DownloadFormTemplate(addedItem.FormTemplateVersionId);
        }

	    /// <summary>
	    /// A stored number of 3 against a current 2 gives false; 2 against 2 gives true.
	    /// </summary>
	    public bool CanHandleFormCompatibilityNumber(IAddedFormSelectionItem addedItem)
	    {
		    return !(addedItem is AddedFormSelectionItem addedFormItem) || addedFormItem.CompatibilityNumber <= _currentCompatibilityNumber;
	    }

	    /// <summary>
	    /// Here the number comes from the template helper, not from the item.
	    /// </summary>
	    public bool CanHandleFormCompatibilityNumber(IAvailableFormSelectionItem availableItem)
	    {
		    return !(availableItem is AvailableFormSelectionItem availableFormItem) ||
			    _helper.GetFormCompatibilityNumber(availableFormItem) <= _currentCompatibilityNumber;
	    }

        public IFormModel LoadForm(IAddedFormSelectionItem addedItem)
        {
            var helper = HelperForSelectionItem(addedItem);
            return helper.LoadForm(addedItem, _photoResponseHelper);
        }

        /// <summary>
        /// Returns null, leaving AddedForms unchanged, when the copy limit is reached or the helper
        /// creates nothing.
        /// </summary>
        public async Task<IAddedFormSelectionItem> AddFormAsync(IAvailableFormSelectionItem availableItem, string title)
        {
            if (HasReachedMaxAllowedLimit(availableItem))
            {
                return null;
            }

            title = FindUnusedTitle(availableItem, title);

            var helper = HelperForSelectionItem(availableItem);
            var addedItem = await helper.CreateFormAsync(availableItem, title, _photoResponseHelper);
            if (addedItem == null)
            {
                return null;
            }

            // The binary search needs AddedForms sorted by this same comparer; a negative result
            // is the complement of the insertion point. If an equal item is found, nothing is
            // inserted, but the new item is still returned.
            var index = AddedForms.BinarySearch(addedItem, new AddedFormSelectionItemComparer());
            if (index < 0)
            {
                AddedForms.Insert(~index, addedItem);
            }

            return addedItem;
        }

        /// <summary>
        /// The form is deleted through its helper before it leaves the list; an unknown item type
        /// throws before either step runs.
        /// </summary>
        public void RemoveForm(IAddedFormSelectionItem addedItem)
        {
            var helper = HelperForSelectionItem(addedItem);
            helper.DeleteForm(addedItem);
            AddedForms.Remove(addedItem);
        }

        public void SaveForm(IAddedFormSelectionItem item)
        {
            var helper = HelperForSelectionItem(item);
            helper.SaveForm(item);
        }

        /// <summary>
        /// With MaxAllowed 2 and two added forms of that template id this returns true; 0 never
        /// limits.
        /// </summary>
        public bool HasReachedMaxAllowedLimit(IAvailableFormSelectionItem availableItem)
        {
            return availableItem.MaxAllowed != 0 && AddedForms.Count(form => form.TemplateId == availableItem.TemplateId) >= availableItem.MaxAllowed;
        }

        public bool IsTitleInUse(string title)
        {
            return AddedForms.Any(form => form.Title == title);
        }

        private string FindUnusedTitle(IAvailableFormSelectionItem availableItem, string userProvidedTitle)
        {
            // A null, empty or whitespace-only title falls back to the template's name.
            var baseTitle = string.IsNullOrWhiteSpace(userProvidedTitle)
                ? availableItem.Name
                : userProvidedTitle;

            if (!IsTitleInUse(baseTitle))
            {
                return baseTitle;
            }

            // If "Survey" and "Survey (1)" are taken, "Survey (2)" is returned; each attempt
            // rescans AddedForms.
            for (var i = 1; ; i++)
            {
                var candidate = $"{baseTitle} ({i})";
                if (!IsTitleInUse(candidate))
                {
                    return candidate;
                }
            }
        }

        /// <summary>
        /// XML types are matched first; any other implementation throws ArgumentException.
        /// </summary>
        private IFormListHelper HelperForSelectionItem(IAvailableFormSelectionItem availableItem)
        {
            switch (availableItem)
            {
                case AvailableXmlFormSelectionItem _:
                    return _xmlHelper;
                case AvailableFormSelectionItem _:
                    return _helper;
                default:
                    throw new ArgumentException($"Unexpected available form selection item: {availableItem}");
            }
        }

        private IFormListHelper HelperForSelectionItem(IAddedFormSelectionItem addedItem)
        {
            switch (addedItem)
            {
                case AddedXmlFormSelectionItem _:
                    return _xmlHelper;
                case AddedFormSelectionItem _:
                    return _helper;
                default:
                    throw new ArgumentException($"Unexpected added form selection item: {addedItem}");
            }
        }

        private void InitAddedForms()
        {
            var xmlForms = _xmlHelper.GetAddedForms();
            var formsNonForEstateStatistics = _helper.GetAddedForms();

            var all = xmlForms.Concat(formsNonForEstateStatistics).ToList();
            all.Sort(new AddedFormSelectionItemComparer());

            AddedForms.Clear();
            AddedForms.AddRange(all);
        }

        private async Task InitAvailableFormsAsync()
        {
            // Both requests start before either is awaited, so they run concurrently; a failure in
            // either faults the stored task.
            var xmlFormsTask = _xmlHelper.GetAvailableFormsAsync();
            var formsTask = _helper.GetAvailableFormsAsync();
            var xmlItems = await xmlFormsTask;
            var items = await formsTask;

            var all = xmlItems.Concat(items).ToList();
            all.Sort(new AvailableFormSelectionItemComparer());
            
            AvailableForms.Clear();
            AvailableForms.AddRange(all);
        }
    }
}
