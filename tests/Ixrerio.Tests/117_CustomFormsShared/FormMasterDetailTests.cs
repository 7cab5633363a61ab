/*
 * Checks the master and detail view models over one form parsed from an inline XML string. The
 * form has one section that allows duplicated question groups, and that section holds one group
 * with a string question and an integer question. The master model answers the first group, and
 * its detail model then adds a second group. The test checks that the new group starts blank, that
 * the first group keeps its answers, and that the forms XML gains a second QUESTIONS element.
 */
using System.Linq;
using CustomForms.Shared;
using Ixrerio.Data.CustomForms;
using Jalterel.Core.Project.CustomForms;
using Xunit;

namespace Ixrerio.Tests
{
    public class FormMasterDetailTests
    {
        /// <summary>
        /// Group id 1 and question ids 1 and 2 are the ids that FormQuestionForMaster and
        /// FormQuestionForDetail take below.
        /// </summary>
        private const string FormsXml =
            "<FORMS><FORM id=\"1\" title=\"Rooms\" dbCode=\"ROOMS\">" +
            "<SECTION id=\"1\" desc=\"Rooms\" canDuplicateQuestions=\"true\">" +
            "<QUESTIONS id=\"1\" desc=\"Room 1\">" +
            "<QUESTION id=\"1\" type=\"String\" text=\"Name\"><ANSWER /></QUESTION>" +
            "<QUESTION id=\"2\" type=\"Int\" text=\"Windows\"><ANSWER /></QUESTION>" +
            "</QUESTIONS></SECTION></FORM></FORMS>";

        [Fact]
        public void SingleSectionFormShowsItsGroupsAndARepeatedGroupStartsBlank()
        {
            var formsData = new FormsData(FormsXml, null, null);
            IForm form = formsData.Forms.Values.Single();
            var master = new FormMasterViewModel(form);

            Assert.True(master.ShouldShowFullSectionOnFirstScreen);
            Assert.Equal(1, master.MasterQuestionGroupCount);
            Assert.Equal(2, master.MasterQuestionOrSectionCount(1));
            master.FormQuestionForMaster(1, 1).SetAnswer("Kitchen");
            master.FormQuestionForMaster(1, 2).SetAnswer(3);

            var detail = master.DetailViewModel;
            // The returned index counts groups from zero: the original group sits at 0, so the
            // added one is 1, and QuestionGroupIdForIndex turns that index into the group id used
            // for lookups.
            int index = detail.AddDetailQuestionGroup();

            Assert.Equal(1, index);
            Assert.Equal(2, detail.DetailQuestionGroupCount);
            int newGroup = detail.QuestionGroupIdForIndex(index);
            Assert.Equal(string.Empty, detail.FormQuestionForDetail(newGroup, 1).GetStringAnswer());
            Assert.Equal(0, detail.FormQuestionForDetail(newGroup, 2).ParseToInt());
            Assert.Equal("Kitchen", detail.FormQuestionForDetail(1, 1).GetStringAnswer());
            Assert.Equal(3, detail.FormQuestionForDetail(1, 2).ParseToInt());
            // The added group is written into the same XDocument that FormsData parsed, so that
            // document now holds two QUESTIONS elements.
            Assert.Equal(2, formsData.XDocument.Descendants("QUESTIONS").Count());
            // SyncDetail on a group that was just added and never answered is expected to return
            // nothing.
            Assert.Empty(detail.SyncDetail(newGroup));
        }
    }
}
