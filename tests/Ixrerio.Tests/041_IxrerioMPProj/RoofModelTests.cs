/*
 * Checks that a roof's depreciation rows enable their remove command only while more than one row
 * exists; the row list and add command are non-public, so they are reached through reflection.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Windows.Input;
using Ixrerio.Data.ProjDoc;
using Ixrerio.MP.Proj.Model.VendorInvoice;
using Ixrerio.MP.Proj.Presenter.VendorInvoice;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// The roof evaluation's roof: a depreciation row can be removed only while another is left.
    /// </summary>
    public class RoofModelTests
    {
        private const BindingFlags Internal = BindingFlags.Instance | BindingFlags.NonPublic;

        [Fact]
        public void RemovingARowIsEnabledOnlyWhileAnotherIsLeft()
        {
            // A new roof gets one empty row.
            var roof = new RoofModel(new VIRoofDoc(), "CLAIM-1");
            // The list is read once, so the later add and remove must change this same collection
            // for the checks to see them.
            var rows = (ObservableCollection<ItemDepreciationListPresenter>)typeof(RoofModel).GetProperty("ItemDepreciationListPresenters", Internal).GetValue(roof);
            // With the single starting row, removing is disabled.
            Assert.False(((Core.Sys.RelayCommandBase)rows.Single().RemoveCommand).IsEnabled);

            ((ICommand)typeof(RoofModel).GetProperty("AddItemCommand", Internal).GetValue(roof)).Execute(null);
            // After one add there are two rows, and each can be removed.
            Assert.All(rows, row => Assert.True(((Core.Sys.RelayCommandBase)row.RemoveCommand).IsEnabled));

            rows[0].RemoveCommand.Execute(null);
            // Removing the first leaves one row, whose command turns off again.
            Assert.False(((Core.Sys.RelayCommandBase)rows.Single().RemoveCommand).IsEnabled);
        }
    }
}
