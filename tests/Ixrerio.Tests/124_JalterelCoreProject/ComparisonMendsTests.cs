/*
 * Checks item scoring for credit amounts, value equality of CoverageData, keeping a single primary
 * address when adding one, and grouping indexed expert answers under one question. Every object is
 * built in memory and one member is called.
 */
using System.Collections.Generic;
using System.Linq;
using Ixrerio.Data.Contact;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.ABSymbolTree3Doc;
using Jalterel.Core.Project.Comparison;
using Jalterel.Core.Project.Contact;
using Jalterel.Core.Project.Extensions.ABSymbolTree3Doc;
using Jalterel.Core.Project.Extensions.Contact;
using Xunit;
using ProjABPair = Jalterel.Core.Project.ABSymbolTree3Doc.ABPair;

namespace Ixrerio.Tests
{
    /// <summary>
    /// Jalterel.Core.Project's estimate comparison scores and keys, and its extensions on the
    /// address list and the expert variable tree.
    /// </summary>
    public class ComparisonMendsTests
    {
        [Fact]
        public void Credit_unit_prices_score_the_smaller_magnitude_over_the_larger()
        {
            // With the third argument true, two negative amounts score 8 / 10 = 0.8 whichever
            // order they are given in.
            Assert.Equal(0.8, ItemComparison.CompareAmounts(-8, -10, true), 9);
            Assert.Equal(0.8, ItemComparison.CompareAmounts(-10, -8, true), 9);
        }

        [Fact]
        public void Equal_coverages_are_found_in_a_hash_set()
        {
            // HashSet.Contains uses GetHashCode and Equals, so a separate instance with the same
            // fields is found only if CoverageData overrides both consistently.
            var coverages = new HashSet<CoverageData> { new CoverageData(3, "Dwelling", CovBaseType.Structural, false) };

            Assert.Contains(new CoverageData(3, "Dwelling", CovBaseType.Structural, false), coverages);
        }

        [Fact]
        public void Adding_an_address_keeps_the_one_primary_address()
        {
            IAddressesDoc addresses = new AddressesDoc();
            // Before the Add, the property address is the only primary one; after adding a
            // business address, it must still be the only primary one.
            addresses.Items.Add(new AddressDoc { Type = AddressDoc.HomeType });
            addresses.Items.Add(new AddressDoc { Type = AddressDoc.PropertyType, Primary = true });

            addresses.Add(new AddressDoc { Type = AddressDoc.BusinessType });

            Assert.Equal(new[] { AddressDoc.PropertyType }, addresses.Items.Where(a => a.Primary).Select(a => a.Type).ToArray());
        }

        [Fact]
        public void Indexed_answers_added_to_one_question_go_into_one_list()
        {
            IABSymbolTree3Doc vars = new Core.Sys.ABSymbolTree3Doc();

            // Both answers are for ROOM under a null parent, so they land in one
            // IteratedXpertVarItems entry in the order added.
            Assert.True(vars.AddIndexedAnswer((ProjABPair)null, new ProjABPair("ROOM", "Kitchen")));
            Assert.True(vars.AddIndexedAnswer((ProjABPair)null, new ProjABPair("ROOM", "Bath")));

            Assert.Equal(new object[] { "Kitchen", "Bath" }, vars.IteratedXpertVarItems.Single().Items.Select(i => i.Value).ToArray());
            var second = new ProjABPair("ROOM", null);
            // Index 1 returns the second answer added, so the index starts at 0; the answer is
            // written into the passed pair.
            Assert.True(vars.GetIndexedAnswer((ProjABPair)null, 1, second));
            Assert.Equal("Bath", second.Answer.Answer);
        }
    }
}
