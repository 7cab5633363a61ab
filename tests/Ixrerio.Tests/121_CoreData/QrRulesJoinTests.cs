/*
 * Loads a QrRulesDoc from inline XML and reads the questions for one carrier through the
 * IQrRulesDoc interface.
 */
using System.Text;
using Core.Data;
using Jalterel.Core.Project.Extensions.Rules;
using Jalterel.Core.Project.Rules;
using Xunit;

namespace Ixrerio.Tests
{
    public class QrRulesJoinTests
    {
        [Fact]
        public void QrRulesReadFromXml_GiveTheCarriersActiveQuestionsThroughTheInterface()
        {
            const string xml =
                "<QR_RULES>" +
                "<QUESTION_GROUP_REFS><QUESTION_GROUP_REF idNum=\"7\" order=\"3\"/></QUESTION_GROUP_REFS>" +
                "<CARRIER_QUESTIONS>" +
                "<QUESTIONS carrier=\"0,0\"><QUESTION idNum=\"1\" en-us=\"Default?\"/></QUESTIONS>" +
                "<QUESTIONS carrier=\"5,3|6,1\">" +
                "<QUESTION idNum=\"2\" grp=\"7\" order=\"4\" opt1=\"Yes\" default=\"1\" commentsReq=\"opt1\" en-us=\"Roof checked?\"/>" +
                "<QUESTION idNum=\"3\" inactive=\"1\" en-us=\"Old\"/>" +
                "</QUESTIONS></CARRIER_QUESTIONS></QR_RULES>";
            var doc = new QrRulesDoc();
            Assert.True(doc.Load(Encoding.UTF8.GetBytes(xml), false));
            IQrRulesDoc rules = doc;

            // Carrier 6,1 appears only in the second QUESTIONS list, whose carrier attribute holds
            // pairs separated by "|". Neither the 0,0 list nor the inactive question adds a row,
            // so only one row comes back.
            var row = Assert.Single(rules.QrQuestions("6", "1"));

            // The row's last value, 3, matches the order given to group 7 in QUESTION_GROUP_REFS;
            // the unset option texts come back as empty strings.
            Assert.Equal(new object[] { 2, 7, 4, "Yes", "", "", "", "", Jalterel.Core.Project.QRQuestionSelection.Opt1, "Roof checked?", "opt1", 3 }, row);
        }
    }
}
