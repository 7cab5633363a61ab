/*
 * Asks answer bases with a pair path and a question, then checks the returned status and answer.
 * One test reads a contact's quick notes through ContactBaseDocAB. The other asks the report
 * ClaimAB for activity expenses the claim lacks, and expects NoAnswer rather than a value or an
 * exception.
 */
using Ixrerio.Data.Contact;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.AnswerBase.ContactAB;
using Xunit;
using ABID = Jalterel.Core.Project.AnswerBase.ABID;
using ProjABPair = Jalterel.Core.Project.ABSymbolTree3Doc.ABPair;
using ProjABQuestion = Jalterel.Core.Project.ABSymbolTree3Doc.ABQuestion;
using ProjABStatus = Jalterel.Core.Project.AnswerBase.ABStatus;

namespace Ixrerio.Tests
{
    /// <summary>
    /// Answer bases of Jalterel.Core.Project (and the report copy in Ixrerio.Rpt.ProjAB) asked the
    /// way the reports ask them.
    /// </summary>
    public class AnswerBaseMendsTests
    {
        [Fact]
        public void A_contacts_quick_notes_are_answered()
        {
            var contact = new ContactDoc { Name = "Ann Lee" };
            contact.Notes.Notes = "Call after 5";
            var ab = new ContactBaseDocAB(contact, null, false, BuildProductEnum.Unknown);

            // The path is a single CONTACT pair at index 0 and the question is QUICK_NOTES; the
            // answer comes back as the notes string.
            Assert.Equal(ProjABStatus.OK, ab.GetValue(new ProjABPair((int)ABID.CONTACT, 0), new ProjABQuestion((int)ABID.QUICK_NOTES), out var answer));
            Assert.Equal("Call after 5", answer);
        }

        [Fact]
        public void Expenses_of_an_activity_the_claim_does_not_have_are_not_found()
        {
            var ab = new Ixrerio.Rpt.ProjAB.ClaimAB(EstimateBuilder.Estimate("P"));
            // The filter is a chain linked through Next: pair 112, then two ClaimInfo_ActivityList
            // pairs, each at index 0. The estimate from EstimateBuilder is not given any activity
            // for this path.
            var filter = new Core.Sys.ABPair(112, 0)
            {
                Next = new Core.Sys.ABPair((int)ABID.ClaimInfo_ActivityList, 0)
                {
                    Next = new Core.Sys.ABPair((int)ABID.ClaimInfo_ActivityList, 0),
                },
            };

            var status = ab.GetNextValueFromClaimInfo(filter, new Core.Sys.ABQuestion((int)ABID.ClaimInfo_ActivityList_Expenses), new Core.Sys.ABEnum(), out _);

            Assert.Equal(Core.Sys.ABStatus.NoAnswer, status);
        }
    }
}
