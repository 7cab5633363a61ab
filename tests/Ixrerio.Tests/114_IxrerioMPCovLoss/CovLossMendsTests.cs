using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using Core.Data;
using Core.Interface.ITables;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.CovLoss.Model;
using Ixrerio.MP.CovLoss.Presenter;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// The coverage and loss dialogs of Ixrerio.MP.CovLoss: saving edits of additional coverages and
    /// sublimits, the coverages offered for a removed sublimit, the cause-of-loss cache and the type-of-loss picker.
    /// </summary>
    public class CovLossMendsTests
    {
        // The callback a table call ends with.
        static Delegate Callback(object[] args) => (Delegate)args[args.Length - 1];

        /// <summary>
        /// A profile list holding the given names: existence checks answer from them, and adds and
        /// updates succeed. Calls land in <paramref name="calls"/>.
        /// </summary>
        static IProfileLists ProfileList(List<KeyValuePair<string, object[]>> calls, params string[] names)
        {
            var on = new Dictionary<string, Func<object[], object>>
            {
                ["ItemExistsAsync"] = a => { Callback(a).DynamicInvoke(names.Contains((string)a[0], StringComparer.OrdinalIgnoreCase)); return null; },
                ["AddItemAsync"] = a => { Callback(a).DynamicInvoke(true); return null; },
                ["UpdateItemAsync"] = a => { Callback(a).DynamicInvoke(true); return null; },
            };
            return CoverageLimitsTests.StateFake.Make<IProfileLists>(on, calls);
        }

        static string[] Writes(List<KeyValuePair<string, object[]>> calls)
            => calls.Where(c => c.Key == "AddItemAsync" || c.Key == "UpdateItemAsync")
                    .Select(c => c.Key + ":" + string.Join("|", c.Value.Take(c.Key == "AddItemAsync" ? 2 : 3)))
                    .ToArray();

        /// <summary>
        /// Changing only the type of an additional coverage saves it under the same name.
        /// </summary>
        [Fact]
        public void AnAdditionalCoverageWhoseTypeAloneChangesIsSaved()
        {
            var calls = new List<KeyValuePair<string, object[]>>();
            var model = new AddCovFormModel(CoverageLimitsTests.StateFake.Make<IXm8State>(), ProfileList(calls, "Roof"), ProfileListType.AddlCoverageStructural,
                "Roof", AdditionalCovType.CodeUpgrade, false, false);
            model.NewCov = Coverage.GetDescriptionFromType(AdditionalCovType.Upgrade);
            var closes = new List<bool>();
            model.OkPressed(closes.Add);

            Assert.Equal(new[] { "UpdateItemAsync:Roof|Roof|3" }, Writes(calls));
            Assert.Equal(new[] { true }, closes);
        }

        /// <summary>
        /// A duplicate of an additional coverage under a new name is added, and the original stays.
        /// </summary>
        [Fact]
        public void ADuplicatedAdditionalCoverageIsAddedAndTheOriginalKept()
        {
            var calls = new List<KeyValuePair<string, object[]>>();
            var model = new AddCovFormModel(CoverageLimitsTests.StateFake.Make<IXm8State>(), ProfileList(calls, "Roof"), ProfileListType.AddlCoverageStructural,
                "Roof", AdditionalCovType.CodeUpgrade, true, false);
            model.AddlCovName = "Roof 2";
            model.OkPressed(_ => { });

            Assert.Equal(new[] { "AddItemAsync:Roof 2|1" }, Writes(calls));
        }

        /// <summary>
        /// Renaming a sublimit to other letter case saves the new name.
        /// </summary>
        [Fact]
        public void ASublimitRenamedInAnotherCaseIsSaved()
        {
            var calls = new List<KeyValuePair<string, object[]>>();
            var model = new SublimitFormModel(CoverageLimitsTests.StateFake.Make<IXm8State>(), ProfileList(calls, "mold"), ProfileListType.SubCoverageHome, "mold", false, false);
            model.SublimitName = "Mold";
            var closes = new List<bool>();
            typeof(SublimitFormModel).GetMethod("OkPressed", BindingFlags.Instance | BindingFlags.NonPublic)
                                     .Invoke(model, new object[] { (Action<bool>)closes.Add });

            Assert.Equal(new[] { "UpdateItemAsync:mold|Mold|" + ProfileListTypes.EnumToString(ProfileListType.SubCoverageHome) }, Writes(calls));
            Assert.Equal(new[] { true }, closes);
            Assert.True(model.DialogAccepted);
        }

        /// <summary>
        /// Two coverages with a sublimit of the same name each keep their own entry in the list of
        /// coverages that can take over a removed sublimit.
        /// </summary>
        [Fact]
        public void SublimitsOfTheSameNameUnderTwoCoveragesAreBothOffered()
        {
            var ed = new EstData(CoverageLimitsTests.StateFake.Make<IXm8State>());
            var coverages = ed.Adm.CoverageLossInfo.Coverages;
            var dwelling = new CoverageDoc { Type = CovBaseType.Structural, Name = "Dwelling", PolicyLimit = 100000 };
            var dwellingMold = dwelling.SubLimits.Add(new SubLimitDoc { Feature = "Mold" });
            var contents = new CoverageDoc { Type = CovBaseType.Contents, Name = "Contents", PolicyLimit = 50000 };
            var contentsMold = contents.SubLimits.Add(new SubLimitDoc { Feature = "Mold" });
            int dwellingID = coverages.AddCoverage(null, dwelling);
            int contentsID = coverages.AddCoverage(null, contents);

            var model = new UpdateSublimitCoverageModel(ed, dwellingID, 0);

            Assert.Equal(4, model.Coverages.Count);
            Assert.Equal(4, model.Coverages.Distinct().Count());
            int covID, subID;
            model.NewSubCoverage(model.Coverages[1], out covID, out subID);
            Assert.Equal(new[] { dwellingID, dwellingMold }, new[] { covID, subID });
            model.NewSubCoverage(model.Coverages[3], out covID, out subID);
            Assert.Equal(new[] { contentsID, contentsMold }, new[] { covID, subID });
        }

        /// <summary>
        /// The document as the profile data stores it: its XML zipped as XACTDOC.XML.
        /// </summary>
        static byte[] Zipped(Core.Sys.XactDoc doc)
        {
            byte[] xml;
            Assert.True(doc.Save(out xml, false));
            var zipped = new MemoryStream();
            using (var zip = new ZipArchive(zipped, ZipArchiveMode.Create, true))
            using (var entry = zip.CreateEntry("XACTDOC.XML").Open())
                entry.Write(xml, 0, xml.Length);
            return zipped.ToArray();
        }

        /// <summary>
        /// Two requests for the causes of one type of loss, both answered after they were made, give
        /// each cause once, and so does the cached list afterwards.
        /// </summary>
        [Fact]
        public void CausesOfLossRequestedTwiceBeforeLoadingAreListedOnce()
        {
            var causes = new CauseOfLossesDoc();
            causes.Add(new CauseOfLossDoc { Desc = "Hail" });
            causes.Add(new CauseOfLossDoc { Desc = "Wind" });
            byte[] bytes = Zipped(causes);

            var pending = new List<Delegate>();
            var on = new Dictionary<string, Func<object[], object>> { ["GetByCodeAsync"] = a => { pending.Add(Callback(a)); return null; } };
            var model = new DefaultsCauseOfLossModel(new LossDefaultsDoc(), CoverageLimitsTests.StateFake.Make<IXm8State>(on));

            var lists = new List<IList<CauseOfLoss>>();
            model.GetLossCausesAsync("STORM", null, lists.Add);
            model.GetLossCausesAsync("STORM", null, lists.Add);
            foreach (var answer in pending.ToArray())
                answer.DynamicInvoke(true, "Storm", bytes);
            model.GetLossCausesAsync("STORM", null, lists.Add);

            Assert.Equal(3, lists.Count);
            foreach (var list in lists)
            {
                Assert.Single(list, c => c.Desc == "Hail");
                Assert.Single(list, c => c.Desc == "Wind");
            }
        }

        /// <summary>The type-of-loss picker's model: the list, the selection and the program's state.</summary>
        sealed class TypeOfLossControlModel : ITypeOfLossControlModel
        {
            public ObservableCollection<TypeOfLossInfo> LossTypes { get; } = new ObservableCollection<TypeOfLossInfo>();
            public bool DialogAccepted { get; set; }
            public TypeOfLossInfo SelectedTypeOfLoss { get; set; }
            public IXm8State Xm8State { get; set; }
        }

        /// <summary>
        /// A type-of-loss picker whose profile holds FIRE and WIND; each load of the list waits in
        /// <paramref name="pending"/> until the test answers it.
        /// </summary>
        static TOLControlPresenter Picker(CovLossInfoDoc claim, List<Action> pending)
        {
            var items = new ObservableCollection<ProfileDataSelectionItem>
            {
                new ProfileDataSelectionItem(null, null, "FIRE", "Fire"),
                new ProfileDataSelectionItem(null, null, "WIND", "Wind"),
            };
            var on = new Dictionary<string, Func<object[], object>>
            {
                ["GetSelectionItemsAsync"] = a => { var answer = Callback(a); pending.Add(() => answer.DynamicInvoke(items)); return null; }
            };
            var state = CoverageLimitsTests.StateFake.Make<IXm8State>(on);
            return new TOLControlPresenter(new TypeOfLossControlModel { Xm8State = state }, claim, state, false);
        }

        static void Answer(List<Action> pending)
        {
            var answers = pending.ToArray();
            pending.Clear();
            foreach (var answer in answers)
                answer();
        }

        static CovLossInfoDoc Claim(string code, string desc)
        {
            var claim = new CovLossInfoDoc();
            claim.TOL.Code = code;
            claim.TOL.Desc = desc;
            return claim;
        }

        /// <summary>
        /// Reloading the claim's type of loss before the list has loaded keeps the claim's code and
        /// selects it once the list arrives.
        /// </summary>
        [Fact]
        public void TheTypeOfLossReloadedBeforeTheListLoadsIsSelectedWhenItArrives()
        {
            var pending = new List<Action>();
            var picker = Picker(Claim("WIND", "Wind"), pending);

            Assert.Null(picker.SelectedTypeOfLoss);
            Assert.True(picker.ReloadData());
            Answer(pending);

            Assert.Equal("WIND", picker.SelectedTypeOfLoss.Code);
        }

        /// <summary>
        /// A claim whose type of loss the profile no longer lists keeps it: the list gets it back
        /// with its description, and it stays selected.
        /// </summary>
        [Fact]
        public void AClaimsTypeOfLossMissingFromTheProfileStaysSelected()
        {
            var pending = new List<Action>();
            var picker = Picker(Claim("HAIL", "Hail storm"), pending);
            Answer(pending);
            Assert.Equal("", picker.SelectedTypeOfLoss.Code);

            Assert.True(picker.ReloadData());
            Answer(pending);

            var selected = picker.SelectedTypeOfLoss;
            Assert.NotNull(selected);
            Assert.Equal("HAIL", selected.Code);
            Assert.Equal("Hail storm", selected.DescToDisplay);
            Assert.Single(picker.LossTypes, t => t.Code == "HAIL");
        }
    }
}
