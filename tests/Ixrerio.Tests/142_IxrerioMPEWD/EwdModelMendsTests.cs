/*
 * Builds an estimate on its own SQLite product database in a fresh temp folder, holding a Kitchen
 * with one drywall line and an empty Bath, and drives estimate writer models against it. The tests
 * cover the duplicate-line check's remembered answers, the dimension list's Delete button and
 * marks, grouping rows recounting when the filters change, and the personnel model saving a
 * cleared claim rep code. Each test calls Project first, because Project sets _coverage, which
 * later drywall lines use. xUnit makes a new instance per test, so Dispose removes each test's
 * folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Core.Data;
using Core.MP.Model;
using Ixrerio.Busi;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Model.AdminInfo;
using Ixrerio.MP.EWD.Model.LinHelpers;
using Ixrerio.MP.EWD.Presenter;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// Mends in 142's estimate writer models, on an estimate over a SQLite product database: the
    /// duplicate-line memories, the room dimension list, the grouping counts and the personnel contacts.
    /// </summary>
    public class EwdModelMendsTests : IDisposable
    {
        /// <summary>
        /// The GUID gives every test instance its own folder and database, so no two tests share
        /// files.
        /// </summary>
        private readonly string _dataPath = Path.Combine(Path.GetTempPath(), "EwdModelMendsTests-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            // The delete is recursive, so the database files inside the folder go with it.
            if (Directory.Exists(_dataPath))
                Directory.Delete(_dataPath, true);
        }

        /// <summary>
        /// Set by Project from AddCoverage's return value and reused whenever a test builds another
        /// drywall line, so the Bath's line and the duplicate checks use the same coverage as the
        /// Kitchen's line.
        /// </summary>
        private int _coverage;

        /// <summary>An estimate with a Kitchen holding 100 SF of drywall and an empty Bath.</summary>
        private EstData Project(out GroupingDoc kitchen, out GroupingDoc bath)
        {
            EstData project = EstData.CreateNewEst("00", "SMITH-WATER", null, ProductDatabase.State(_dataPath, "ewdmodelmends"));
            _coverage = project.Adm.CoverageLossInfo.Coverages.AddCoverage(null, new CoverageDoc { Type = CovBaseType.Structural, Name = "Dwelling" });
            // NextAvailGrpID is read just before each AddNewGroup, so each group takes the next id
            // at that moment.
            kitchen = new GroupingDoc { Code = "KITCHEN", Desc = "Kitchen", ID = project.NextAvailGrpID };
            Assert.True(project.AddNewGroup(project.RootGroup, null, kitchen));
            bath = new GroupingDoc { Code = "BATH", Desc = "Bath", ID = project.NextAvailGrpID };
            Assert.True(project.AddNewGroup(project.RootGroup, null, bath));
            // This single Kitchen line is what makes a later AllowItem on the Kitchen a duplicate,
            // and it gives the Kitchen row a count of 1.
            Assert.True(project.LIN_AppendItem(kitchen.ID, project.NextAvailLinID, EstimateLines.Drywall(_coverage), 0, LinInsertSource.Standard, true));
            return project;
        }

        [Fact]
        public void AnAllAnswerToTheQuantityQuestionDoesNotAnswerLaterDuplicateItemQuestions()
        {
            EstData project = Project(out GroupingDoc kitchen, out _);
            var asked = new List<string>();
            // The ShowLinDupView lambda captures this variable, so reassigning it between calls
            // changes what the simulated user picks in the next dialog.
            Options answer = Options.LIN_DC_ALLOW_ALL_DUPES;
            // The dialog as the view runs it: the user ticks one option, presses OK and the window closes.
            var check = new LinDuplicateCheck(IntPtr.Zero, new EDPL(project, null), Options.LIN_DC_LIN_OPTIONS)
            {
                ShowLinDupView = p =>
                {
                    asked.Add(p.Title);
                    // Every single-item option is cleared, then only the all-option that matches
                    // answer is ticked; OK and then DialogClosed run in the view's order.
                    p.BypassChecked = p.AllowItemChecked = p.ModifyItemChecked = p.SkipItemChecked = false;
                    p.SkipAllChecked = answer == Options.LIN_DC_SKIP_ALL_DUPES;
                    p.AllowAllChecked = answer == Options.LIN_DC_ALLOW_ALL_DUPES;
                    p.OkCommand.Execute(null);
                    p.DialogClosed();
                }
            };
            var answers = new List<Options>();

            // Allow all duplicate items, then skip all items whose quantity has undefined variables.
            check.AllowItem(kitchen.ID, EstimateLines.Drywall(_coverage), answers.Add);
            answer = Options.LIN_DC_SKIP_ALL_DUPES;
            // The Kitchen's line already counts as a duplicate, and allow-all has been chosen; the
            // quantity question must still be asked, and the user now answers skip-all.
            check.AllowQuantity(kitchen.ID, "DRY", "1/2", answers.Add);
            check.AllowItem(kitchen.ID, EstimateLines.Drywall(_coverage), answers.Add);

            Assert.Equal(2, asked.Count);    // the quantity question is asked; the second duplicate is not
            // Trace: the first AllowItem asks and reports allow-all; AllowQuantity asks and
            // reports skip-all; the second AllowItem is not asked and reports a single allowed
            // item, so the skip-all given to the quantity question has not replaced the earlier
            // allow-all.
            Assert.Equal(new[] { Options.LIN_DC_ALLOW_ALL_DUPES, Options.LIN_DC_SKIP_ALL_DUPES, Options.LIN_DC_ALLOW_ITEM }, answers.ToArray());
        }

        /// <summary>Kitchen's dimensions: subroom 0 with a missing wall opening into subroom 1.</summary>
        private static void DimensionKitchen(EstData project, GroupingDoc kitchen)
        {
            Assert.True(project.Get(kitchen.ID, out GroupingDoc room));
            var opening = new DimSubroomDoc();
            // OpensInto = 1 points at the second subroom, which is added next, so the opening
            // refers to a subroom that exists.
            opening.MissingWalls.Add(new DimMissingWallDoc { OpensInto = 1 });
            room.Dim.Add(null, opening);
            room.Dim.Add(null, new DimSubroomDoc());
        }

        private static DimControlModel DimList(EstData project, params int[] marked)
        {
            var edpl = new EDPL(project, null);
            // UIExchange is set on the estimate before the model is built over the same EDPL.
            project.UIExchange = new Shared.Project.MobileCSEstUIExchange(edpl, null);
            var model = new DimControlModel(edpl);
            var marks = new GroupMarks();
            foreach (int id in marked)
                marks.Mark(id);
            // The marks choose which group's subrooms ListData shows; with only the Kitchen
            // marked, it lists that room's two subrooms.
            model.Marks = marks;
            return model;
        }

        [Fact]
        public void TheDeleteButtonKeepsASubroomThatAnotherSubroomOpensInto()
        {
            EstData project = Project(out GroupingDoc kitchen, out _);
            DimensionKitchen(project, kitchen);
            DimControlModel model = DimList(project, kitchen.ID);
            Assert.Equal(2, model.ListData.Count);
            var questions = new List<string>();
            // The handler answers Yes at once, so any question would let the delete go ahead; the
            // test passes only if no question is raised and both subrooms remain.
            model.DeleteSubRoomsQuestion += (text, closed) => { questions.Add(text); closed(Result.Yes, null); };
            // Row 1 selected in the list, then the list's Delete button.
            model.GetSelectedRows = () => new List<SmartListRow> { model.ListData[1] };

            new DimControlPresenter(model).DeleteCommand.Execute(null);

            Assert.Empty(questions);
            Assert.True(project.Get(kitchen.ID, out GroupingDoc room));
            Assert.Equal(2, room.Dim.Count);
        }

        [Fact]
        public void MarkingASecondGroupEmptiesTheDimensionListOfTheFirst()
        {
            EstData project = Project(out GroupingDoc kitchen, out GroupingDoc bath);
            DimensionKitchen(project, kitchen);
            DimControlModel model = DimList(project, kitchen.ID);
            Assert.Equal(2, model.ListData.Count);

            var both = new GroupMarks();
            both.Mark(kitchen.ID);
            both.Mark(bath.ID);
            // With two groups marked there is no single room to show, so ListData must empty
            // rather than keep the Kitchen's rows.
            model.Marks = both;

            Assert.Empty(model.ListData);
        }

        [Fact]
        public void EveryGroupingRecountsItsItemsWhenTheFiltersChange()
        {
            EstData project = Project(out GroupingDoc kitchen, out GroupingDoc bath);
            var edpl = new EDPL(project, null);
            // The grouping tree's rows, as GroupingControlModel makes them: the Kitchen first, then the Bath.
            var kitchenRow = new GroupingFilterInfo("Room", "Kitchen", "Kitchen", GroupingControlModel.IconType.Folder, kitchen.ID, project.RootGrpID, 0, edpl, false, true);
            var bathRow = new GroupingFilterInfo("Room", "Bath", "Bath", GroupingControlModel.IconType.Folder, bath.ID, project.RootGrpID, 0, edpl, false, true);
            // DisplayCount is text: "1" for the Kitchen's one line and an empty string for a group
            // with no lines.
            Assert.Equal("1", kitchenRow.DisplayCount);
            Assert.Equal("", bathRow.DisplayCount);

            Assert.True(project.LIN_AppendItem(bath.ID, project.NextAvailLinID, EstimateLines.Drywall(_coverage), 0, LinInsertSource.Standard, true));
            // The Bath row was counted when it had no lines; after OnFiltersChanged it must show
            // the new line, which shows that the recount reaches rows after the first.
            edpl.OnFiltersChanged();

            Assert.Equal("1", bathRow.DisplayCount);
        }

        [Fact]
        public void ClearingTheClaimRepCodeMarksTheEstimateChanged()
        {
            EstData project = Project(out _, out _);
            project.Contacts.ClaimRep.QuickCode = "JSMITH";
            project.Contacts.ClaimRep.Name = "John Smith";
            var model = new AdminInfoPersonnelModel(new EDPL(project, null), false, null);
            // Changed is cleared after the model is built, so only SaveContact can set it again.
            project.Changed = false;

            // The user empties the claim rep's code box; its row saves as SaveItem does (no licence here shows the row).
            bool? saved = null;
            // An empty SmartEditorText clears the claim rep's code; the callback records whether
            // the save succeeded.
            model.SaveContact(new PersonnelItem { Type = AdminContactType.ClaimRep, SmartEditorText = "" }, true, s => saved = s);

            Assert.Equal("", project.Contacts.ClaimRep.QuickCode);
            Assert.True(saved);
            Assert.True(project.Changed);
        }
    }
}
