// Stand-in for IXm8MacroTableOperations of the Xm8Operations library (not in the tree, served by no registry), implemented by Shared's Xm8MacroTableOperations.
// Members are added as their callers name them.
namespace Xm8Operations
{
    public interface IXm8MacroTableOperations
    {
        // What Shared.Project's macro lists call, in the forms Shared's Xm8MacroTableOperations has.

        /// <summary>The instance the user's own macros are stored under.</summary>
        int UserMacroInstance { get; }

        /// <summary>The user's id.</summary>
        long Xid { get; }

        /// <summary>The macros of the instance and user that hold line items, for the label filter.</summary>
        System.Collections.Generic.IEnumerable<Ixrerio.Interface.ITables.MacroSelectionItem> GetLineItemsMacroSelectionItems(int instance, long xid, Core.Data.LabelFilters labelFilter);
    }
}
