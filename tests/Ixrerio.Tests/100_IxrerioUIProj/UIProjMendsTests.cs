using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.MP.Global.Enums;
using Ixrerio.UI.PLCompareMerge;
using Ixrerio.UI.Proj;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// The project screens' WinForms dialogs and helpers (100 Ixrerio.UI.Proj) and the price-list compare wizard's
    /// pages (102 Ixrerio.UI.PLCompareMerge): the provider order of the photo groups, the labor info dialog, the
    /// category add-ons grid, the wizard's preferences page and its manual merge list.
    /// </summary>
    public class UIProjMendsTests
    {
        private const BindingFlags Internal = BindingFlags.Instance | BindingFlags.NonPublic;

        [Fact]
        public void ProviderIdsOutsideTheFixedListSortInOneOrder()
        {
            var comparer = new ProviderIDComparer();

            Assert.True(comparer.Compare("2000", "3000") < 0);
            Assert.True(comparer.Compare("3000", "2000") > 0);
            // Listed providers still come first.
            Assert.True(comparer.Compare("", "1002") > 0);
        }

        [Fact]
        public void ClosingTheLaborInfoUneditedKeepsTheStoredValues()
        {
            var doc = new TransferItemActivityDoc { LabBase = 18.274, LabBurden = 7.913, LabMarkup = 23.516 };
            using (var form = new LabInfoForm())
            {
                form.Initialize(false, doc);
                // The user closes the dialog with the Close button without typing anything.
                typeof(LabInfoForm).GetMethod("OnCloseClicked", Internal).Invoke(form, new object[] { null, EventArgs.Empty });
            }

            Assert.Equal(18.274, doc.LabBase, 9);
            Assert.Equal(7.913, doc.LabBurden, 9);
            Assert.Equal(23.516, doc.LabMarkup, 9);
        }

        [Fact]
        public void AddingPriceListCategoriesKeepsTheGridEdits()
        {
            var addons = new CategoryAddonsDoc();
            addons.Add(new CategoryAddonDoc { CatCode = "ACC", UseDefault1 = true, UseDefault2 = true });
            using (var form = new CatAddonsForm())
            {
                form.Initialize(addons, AddonTypeEnum.MARKUP, true, null, PriceListCategories("ACC", "Acoustical"), null);
                MethodInfo loadData = typeof(CatAddonsForm).GetMethod("LoadData", Internal);
                loadData.Invoke(form, null);

                // The user types a markup for the existing category in the grid...
                var rows = (List<CatAddonRowData>)typeof(CatAddonsForm).GetField("_displayData", Internal).GetValue(form);
                rows.Find(r => r.CatCode == "ACC").AddonValue = "12.5" + NumberFormatInfo.CurrentInfo.PercentSymbol;

                // ...then clicks Add Categories and picks another price list.
                typeof(CatAddonsForm).GetField("_plCatsDoc", Internal).SetValue(form, PriceListCategories("DRY", "Drywall"));
                loadData.Invoke(form, null);

                CategoryAddonDoc acc;
                Assert.True(form.ModifiedDoc.Get("ACC", out acc));
                Assert.False(acc.UseDefault2);
                Assert.Equal(12.5, acc.Addon2, 9);

                rows = (List<CatAddonRowData>)typeof(CatAddonsForm).GetField("_displayData", Internal).GetValue(form);
                Assert.Equal("Acoustical", rows.Find(r => r.CatCode == "ACC").CatDescription);
                Assert.Contains(rows, r => r.CatCode == "DRY");
            }
        }

        private static Ixrerio.Data.PLDoc.CategoriesDoc PriceListCategories(string code, string desc)
        {
            var categories = new Ixrerio.Data.PLDoc.CategoriesDoc();
            var category = new Ixrerio.Data.PLDoc.CategoryDoc { Desc = desc };
            category.SetCodeRaw(code);
            categories.Add(category);
            return categories;
        }

        [Fact]
        public void SavingTheWizardPreferencesKeepsTheAutomaticMerges()
        {
            var info = new PLCompareMergeInfo
            {
                AutoMergeBurden = true,
                AutoMergeComponents = true,
                AutoMergeSupportingEvents = true,
                AutoMergeLaborMinimums = true,
            };
            using (var control = new PreferencesControl())
            {
                control.Initialize(info);
                control.Save();
            }

            Assert.True(info.AutoMergeBurden);
            Assert.True(info.AutoMergeComponents);
            Assert.True(info.AutoMergeSupportingEvents);
            Assert.True(info.AutoMergeLaborMinimums);
        }

        [Fact]
        public void TheInfoButtonWithNoSelectedRowOpensNothing()
        {
            using (var control = new ManualMergeControl())
            {
                // Every row has been merged, so none is selected when the user clicks the info button.
                typeof(ManualMergeControl).GetMethod("OnInfoButtonClick", Internal).Invoke(control, new object[] { null, EventArgs.Empty });
            }
        }
    }
}
