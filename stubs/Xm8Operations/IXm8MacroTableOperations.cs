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

        // What Shared.Project's macro models, Shared's conversions and Shared.SyncQueue's macro queue items call.

        int InstanceId { get; }

        string UserCode { get; }

        bool MacroExists(int instance, long xid, string macroCode);

        /// <summary>A timestamp code no macro of the user has.</summary>
        string GenerateUniqueMacroCode();

        /// <summary>The macro's document; null when it is missing.</summary>
        Ixrerio.Data.ProjDoc.MacroDoc GetMacroDoc(int instance, long xid, string macCode);

        /// <summary>Copies a system or user macro to a new user macro; its code, null when it could not.</summary>
        string DuplicateMacro(bool fromSystemMacro, string macroCode, string newMacroDescription, out string reason);

        Ixrerio.Data.ProjDoc.MacroDoc GetUserMacroDoc(string macCode);

        bool AddUserMacro(Ixrerio.Data.ProjDoc.MacroDoc macro, out string reason);

        bool InsertUserMacroItems(string macroCode, System.Collections.Generic.IEnumerable<Ixrerio.Data.ProjDoc.MacroLineItemDoc> macroLineItems);

        bool ReplaceUserMacroItems(string macroCode, System.Collections.Generic.IEnumerable<Ixrerio.Data.ProjDoc.MacroLineItemDoc> macroLineItems);

        System.Collections.Generic.IEnumerable<Ixrerio.Interface.ITables.MacroSelectionItem> GetMacroSelectionItems(int instance, long xid, Core.Data.LabelFilters labelFilter);

        bool UserMacroExists(string macroCode);

        bool DeleteUserMacro(string macroCode);

        bool AddUserMacroDoc(string macroCode, string description, System.Collections.Generic.IEnumerable<Ixrerio.Data.ProjDoc.MacroLineItemDoc> macroLineItems, ref string reason);

        void UpdateUserMacroDescription(string macroCode, string macroDescription);

        /// <summary>Stores the user macro under a new unique code; the new code, null when it could not.</summary>
        string RenameUserMacro(string oldMacroCode);
    }
}
