/*
 * Builds a variable tree inside an XactDoc through ABSymbolTree3Doc. It checks the tree after a
 * save and load to bytes, with plain and iterated variables interleaved, and after one tree is
 * assigned over another. Items are created by their owner but join the tree only once added to its
 * list.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Sys;
using Jalterel.Core.Project.ABSymbolTree3Doc;
using Xunit;
using ABSymbolTree3Doc = Core.Sys.AB.ABSymbolTree3Doc;
using XactDoc = Core.Sys.XactDocs.XactDoc;

namespace Ixrerio.Tests
{
    /// <summary>
    /// Core.Sys.AB's expert variable tree: plain and iterated variables under XPERT_VARS, iterated
    /// variables holding values that hold variables again, each with a name, an enum flag and a
    /// typed value, kept through a save and load of the document they stand in.
    /// </summary>
    public class CoreSysABTests
    {
        /// <summary>
        /// Tags are looked up by name once for the whole class.
        /// </summary>
        static readonly XMLTag TAG_ESTIMATE = XMLTagStrings.GetTag("AB_TEST_ESTIMATE");
        static readonly XMLTag TAG_LIN_VARS = XMLTagStrings.GetTag("LIN_XPERT_VARS");

        /// <summary>
        /// Sets the name and value before adding, so the item enters the list already filled in.
        /// </summary>
        static void AddVar(IList<IXpertVarDoc> items, IXpertVarDoc v, string name, object value)
        {
            v.Name = name;
            v.Value = value;
            items.Add(v);
        }

        [Fact]
        public void VariableTreeSavedAndLoadedKeepsNamesFlagsValuesAndNesting()
        {
            var estimate = new XactDoc(TAG_ESTIMATE);
            // The tree lives under the given tag inside the estimate document, which is what gets
            // saved.
            var vars = new ABSymbolTree3Doc(estimate, ABSymbolTree3Doc.TAG_NAME);
            AddVar(vars.XpertVarItems, vars.CreateXpertVarItem(), "WIDTH", 12.5);
            IIteratedXpertVarDoc costs = vars.CreateIteratedXpertVarItem();
            costs.Name = "COST_BD";
            costs.IsEnum = true;
            vars.IteratedXpertVarItems.Add(costs);
            // Each iterated value is created by its variable and added to its Items, and it can
            // hold plain variables of its own.
            IIXV_ValueDoc first = costs.CreateItem();
            first.Value = "C-100";
            costs.Items.Add(first);
            AddVar(first.XpertVarItems, first.CreateXpertVarItem(), "QTY", 3);
            IIXV_ValueDoc second = costs.CreateItem();
            second.Value = false;
            costs.Items.Add(second);

            Assert.True(estimate.Save(out byte[] bytes, false));
            var loaded = new XactDoc();
            Assert.True(loaded.Load(bytes, false));
            // A fresh view over the loaded document under the same tag reads the tree back.
            var read = new ABSymbolTree3Doc(loaded, ABSymbolTree3Doc.TAG_NAME);

            IXpertVarDoc width = read.XpertVarItems.Single();
            Assert.Equal("WIDTH", width.Name);
            Assert.False(width.IsEnum);
            // Value types survive the round trip: a double stays 12.5, an int stays 3 and a bool
            // stays false.
            Assert.Equal(12.5, width.Value);
            IIteratedXpertVarDoc readCosts = read.IteratedXpertVarItems.Single();
            Assert.Equal("COST_BD", readCosts.Name);
            Assert.True(readCosts.IsEnum);
            Assert.Equal(new object[] { "C-100", false }, readCosts.Items.Select(i => i.Value).ToArray());
            IXpertVarDoc qty = readCosts.Items[0].XpertVarItems.Single();
            Assert.Equal("QTY", qty.Name);
            Assert.Equal(3, qty.Value);
            Assert.Empty(readCosts.Items[1].XpertVarItems);
        }

        [Fact]
        public void EachListSeesOnlyItsOwnKindAmongMixedChildren()
        {
            var vars = new ABSymbolTree3Doc(new XactDoc(TAG_ESTIMATE), ABSymbolTree3Doc.TAG_NAME);
            AddVar(vars.XpertVarItems, vars.CreateXpertVarItem(), "A", 1);
            IIteratedXpertVarDoc iterated = vars.CreateIteratedXpertVarItem();
            iterated.Name = "I";
            vars.IteratedXpertVarItems.Add(iterated);
            AddVar(vars.XpertVarItems, vars.CreateXpertVarItem(), "B", 2);

            Assert.Equal(new[] { "A", "B" }, vars.XpertVarItems.Select(v => v.Name).ToArray());
            Assert.Equal("B", vars.XpertVarItems[1].Name);
            Assert.Equal("I", vars.IteratedXpertVarItems.Single().Name);
            // A newly created variable has no value until one is set.
            Assert.Null(vars.CreateXpertVarItem().Value);
        }

        [Fact]
        public void AssignCopiesTheVariablesAndKeepsItsOwnTag()
        {
            var source = new ABSymbolTree3Doc(new XactDoc(TAG_ESTIMATE), ABSymbolTree3Doc.TAG_NAME);
            AddVar(source.XpertVarItems, source.CreateXpertVarItem(), "HEIGHT", 8.0);
            var line = new XactDoc(TAG_ESTIMATE);
            var lineVars = new ABSymbolTree3Doc(line, TAG_LIN_VARS);
            AddVar(lineVars.XpertVarItems, lineVars.CreateXpertVarItem(), "OLD", 1);

            // Assign replaces OLD with the source's variables but keeps TAG_LIN_VARS as the tree's
            // own tag.
            lineVars.Assign(source);

            Assert.Equal(TAG_LIN_VARS, lineVars.DocTag);
            Assert.Equal("HEIGHT", lineVars.XpertVarItems.Single().Name);
            // A second view over the line document also sees HEIGHT, so the copy is written into
            // the document, not only into this object.
            Assert.Equal("HEIGHT", new ABSymbolTree3Doc(line, TAG_LIN_VARS).XpertVarItems.Single().Name);
        }
    }
}
