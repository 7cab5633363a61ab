/*
 * Checks ClaimDoc documents through their XML. Xml saves a document and returns the bytes as UTF-8
 * text, so two documents can be compared as strings. The tests cover a copy keeping its element
 * tag after reset, living-expense loss totalled on a reloaded document, and the loss-of-use line
 * counted in homeowner and commercial totals.
 */
using System.Text;
using Core.Sys;
using Ixrerio.Data.ClaimDoc;
using Xunit;

namespace Ixrerio.Tests
{
    public class ClaimDocMendsTests
    {
        /// <summary>
        /// Save is asserted to succeed first, so a failed save fails the test instead of comparing
        /// empty text.
        /// </summary>
        private static string Xml(XactDoc doc)
        {
            byte[] xml;
            Assert.True(doc.Save(out xml, false));
            return Encoding.UTF8.GetString(xml);
        }

        // A copy keeps its element tag, so resetting it rebuilds the same (empty) element as a new document.
        [Fact]
        public void CopiesKeepTheirElementTag()
        {
            // Each entry is made with the copy constructor from a fresh instance of the same type;
            // fresh holds a plain new instance of each at the same index.
            XactDoc[] copies = { new BSDrvTimeDoc(new BSDrvTimeDoc()), new BSMilesDoc(new BSMilesDoc()),
                                 new NOLBuildingDoc(new NOLBuildingDoc()), new BuildingWksItemDoc(new BuildingWksItemDoc()) };
            XactDoc[] fresh = { new BSDrvTimeDoc(), new BSMilesDoc(), new NOLBuildingDoc(), new BuildingWksItemDoc() };
            for (int i = 0; i < copies.Length; i++)
            {
                // After ResetDoc the copy must serialise exactly like a new instance of its type.
                copies[i].ResetDoc();
                Assert.Equal(Xml(fresh[i]), Xml(copies[i]));
            }
        }

        [Fact]
        public void AdditionalLivingExpenseLossIsTotalledOnALoadedDocument()
        {
            // Only incurred housing and normal food are set; the expected loss is 900 - 600 = 300.
            var doc = new AddlLivingExpDoc();
            doc.Housing.Incurred = 900;
            doc.Food.Normal = 600;
            byte[] xml;
            Assert.True(doc.Save(out xml, false));

            // Loss is read from a freshly loaded document, so it must be derived from the loaded
            // values.
            var loaded = new AddlLivingExpDoc();
            Assert.True(loaded.Load(xml, false));
            Assert.Equal(300, loaded.Loss);
        }

        [Fact]
        public void LossDataTotalsIncludeTheLossOfUseLine()
        {
            var homeowner = new HomeownerLossDataDoc();
            homeowner.BldgInfo.ACVLoss = 1000;
            homeowner.LossOfUse.ACVLoss = 120;
            homeowner.LossOfUse.PotentialSupp = 30;
            // Building 1000 plus loss of use 120 gives an ACV loss of 1120; adding the 30
            // potential supplement gives 1150.
            Assert.Equal(1120, homeowner.TotalACVLoss);
            Assert.Equal(1150, homeowner.APP_TotalTotal);

            var commercial = new CommercialLossDataDoc();
            // The commercial document puts the building amount on Item1, and its totals are
            // expected to match the homeowner's.
            commercial.Item1.ACVLoss = 1000;
            commercial.LossOfUse.ACVLoss = 120;
            commercial.LossOfUse.PotentialSupp = 30;
            Assert.Equal(1120, commercial.TotalACVLoss);
            Assert.Equal(1150, commercial.APP_TotalTotal);
        }
    }
}
