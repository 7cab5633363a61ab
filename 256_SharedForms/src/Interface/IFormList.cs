/*
 * Manages the forms added to a list and the templates available to add: loading the available
 * ones, adding one under a title, and loading, saving or removing added forms. It also checks the
 * max-allowed count and whether a title is in use, whether an added form's template is cached or
 * can be downloaded, and whether a compatibility number can be handled.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Shared.Forms.Interface
{
    public interface IFormList
    {
        bool IsJsonTemplateDatabaseCorrupt { get; }

        List<IAddedFormSelectionItem> AddedForms { get; }

        List<IAvailableFormSelectionItem> AvailableForms { get; }

        Task LoadAvailableFormsIfNeededAsync();

        IFormModel LoadForm(IAddedFormSelectionItem item);

        Task<IAddedFormSelectionItem> AddFormAsync(IAvailableFormSelectionItem item, string title);

        void RemoveForm(IAddedFormSelectionItem item);

        void SaveForm(IAddedFormSelectionItem item);

        bool HasReachedMaxAllowedLimit(IAvailableFormSelectionItem availableItem);

        bool IsTitleInUse(string title);

        bool IsFormTemplateCached(IAddedFormSelectionItem item);

        Task<bool> DownloadFormTemplate(IAddedFormSelectionItem item);

        bool CanHandleFormCompatibilityNumber(IAddedFormSelectionItem addedItem);

        bool CanHandleFormCompatibilityNumber(IAvailableFormSelectionItem availableItem);
    }
}
