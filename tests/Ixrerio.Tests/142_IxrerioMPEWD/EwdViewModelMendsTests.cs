using System;
using System.IO;
using System.Linq;
using Core.Data;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.MP.EWD.Model.Search;
using Ixrerio.MP.EWD.ViewModel;
using Ixrerio.MP.EWD.ViewModel.Search;
using TagFilter = Ixrerio.Busi.EstimateData.TagFilter;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// Mends in 142's search pad and view filter view models: the breadcrumb of the price-range pages and
    /// a saved tag filter whose tag is gone.
    /// </summary>
    public class EwdViewModelMendsTests : IDisposable
    {
        private readonly string _dataPath = Path.Combine(Path.GetTempPath(), "EwdViewModelMendsTests-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(_dataPath))
                Directory.Delete(_dataPath, true);
        }

        private static string Trail(SearchBreadCrumbControlViewModel breadCrumbs)
        {
            return string.Join(" > ", breadCrumbs.Path.Select(link => link.SearchPath.ToString()));
        }

        [Fact]
        public void TheBreadcrumbFollowsOnePriceRangePageWithAnother()
        {
            // As SearchPadViewModel makes it and sets its path on each page it shows.
            var breadCrumbs = new SearchBreadCrumbControlViewModel(new SearchBreadCrumbControlModel(false), null, null, null);

            // Web results, then a price-range page, then another price-range page.
            breadCrumbs.SetPath(SearchPath.AutoSearchWebResultsSet, null, null);
            breadCrumbs.SetPath(SearchPath.AutoSearchWebResultsPriceRange, null, null);
            breadCrumbs.SetPath(SearchPath.AutoSearchWebResultsPriceRange, null, null);

            Assert.Equal("Home > AutoSearchResults > AutoSearchWebResultsSet > AutoSearchWebResultsPriceRange", Trail(breadCrumbs));
        }

        [Fact]
        public void TheViewFilterDialogOpensWithASavedFilterOnATagNoItemHasAnyMore()
        {
            EstData project = EstData.CreateNewEst("00", "SMITH-WATER", null, ProductDatabase.State(_dataPath, "ewdviewmodelmends97"));
            var edpl = new EDPL(project, null);
            // The estimate's view filter, saved while an item still had the tag.
            edpl.ItemViewFilterOptions.ActiveFilters.Add(FilterOptions.Filter.Tag);
            edpl.ItemViewFilterOptions.TagFilters.Add(new TagFilter("GONE", TagTypeEnum.Text) { Comparison = ComparisonEnum.Equals, FirstValue = "x" });

            var dialog = new ViewFiltersViewModel(edpl);

            Assert.DoesNotContain(dialog.Filters, filter => filter.Type == FilterOptions.Filter.Tag);
        }
    }
}
