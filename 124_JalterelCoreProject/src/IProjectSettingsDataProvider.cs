/*
 * Supplies profile-level project settings asynchronously: discounted items, profile names and
 * codes, coverage options, availability checks, cash settlement rates, tags, project defaults,
 * underwriting checklists and generic MIL text.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.ChecklistDoc;
using Jalterel.Core.Project.CoverageOptions;
using Jalterel.Core.Project.ProjectDefaultsDoc;

namespace Jalterel.Core.Project
{
    public interface IProjectSettingsDataProvider
    {
        Task<IDiscountedItems> GetDiscountedItemsAsync();

        Task<string> GetProfileNameAsync(string profileCode);

        Task<string> GetProfileCodeAsync();

        Task<Failable<ICoverageOptionsDoc>> GetCoverageOptionsDocAsync();

        Task<bool> IsAvailableAsync(AvailableEnum avail);

        /// <summary>
        /// Despite the method name, the return type is the cash settlement rates document.
        /// </summary>
        Task<ICashSettlementRatesDoc> GetMideViaRatesAsync();

        Task<IList<Tag>> GetTagsAsync();

        Task<IProjectDefaultsDoc> GetProjectDefaultsDocAsync();

        Task<IUnderwritingChecklistDoc> GetUnderwritingChecklistDocAsync(ProjectType projType);

        Task<string> GetTranslatedProfileNameAsync(string profileName);

        /// <summary>
        /// The only synchronous member; unlike the async checklist getter above, it takes no
        /// project type.
        /// </summary>
        IUnderwritingChecklistDoc GetNewUnderwritingChecklistDoc();

        Task<string> GetGenericMILTextAsync();
    }
}
