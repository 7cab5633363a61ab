// Stand-in for IXm8EstDataOperations of the Xm8Operations library (not in the tree, served by no registry), implemented by Shared's Xm8EstDataOperations.
// Members are added as their callers name them.
namespace Xm8Operations
{
    public interface IXm8EstDataOperations
    {
        // What Shared.Project's models call, in the forms Shared's Xm8EstDataOperations has.

        /// <summary>The estimate's parameters document.</summary>
        Ixrerio.Data.ProjDoc.PrmDoc PrmDoc { get; }

        /// <summary>Adds an entry to the estimate's audit trail.</summary>
        void ProjectAuditTrail(Ixrerio.Data.ProjDoc.AuditType auditType, string note);
    }
}
