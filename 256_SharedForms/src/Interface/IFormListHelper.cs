/*
 * Declares operations to load, create, delete and save forms through selection items; only
 * creation is asynchronous.
 */
using System.Threading.Tasks;

namespace Shared.Forms.Interface
{
    public interface IFormListHelper
    {
        IFormModel LoadForm(IAddedFormSelectionItem addedItem, FormsPhotoResponseHelper photoResponseHelper);
        /// <summary>
        /// Returns the added item that stands for the newly created form.
        /// </summary>
        Task<IAddedFormSelectionItem> CreateFormAsync(IAvailableFormSelectionItem availableItem, string title, FormsPhotoResponseHelper photoResponseHelper);
        void DeleteForm(IAddedFormSelectionItem addedItem);
        void SaveForm(IAddedFormSelectionItem item);
    }
}
