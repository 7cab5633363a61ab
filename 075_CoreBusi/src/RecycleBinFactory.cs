using System;
using Core.Data;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.Sys;

namespace Core.Busi
{
    /// <summary>
    /// Interface for a factory that creates an IRecycleBin instance.
    /// </summary>
    public interface IRecycleBinFactory
    {
        /// <summary>
        /// Creates an IRecycleBin instance based on the COCO_ROOT_RECYLE_BIN document.
        /// </summary>
        /// <param name="impersonation">An impersonation context to open on the users network (needed to
        /// access the recycle bin files).</param>
        /// <param name="coreTables">An instance of a CoreTables document.</param>
        /// <returns>The IRecycleBin instance, or null if there is no recycle bin document.</returns>
        IRecycleBin CreateRecycleBin(Func<ImpersonationContext> impersonation, ICoreTables coreTables);
    }

    /// <summary>
    /// Singleton RecycleBinFactory.
    /// </summary>
    public class RecycleBinFactory : IRecycleBinFactory
    {
        /// <summary>
        /// The current singleton instance of this class.
        /// </summary>
        [NotNull]
        public static IRecycleBinFactory Current { get; private set; }

        /// <summary>
        /// Sets the default singleton instance.
        /// </summary>
        static RecycleBinFactory()
        {
            // Runs once, before first use of the type, so Current is set before any caller can
            // read it.
            SetSingletonInstance(new RecycleBinFactory());
        }

        /// <summary>
        /// Modifies the singleton member instance so subsequent uses of <see cref="Current"/>
        /// return the given factory.  This is primarily for unit testing.
        /// </summary>
        /// <param name="factory">The factory instance to use.</param>
        public static void SetSingletonInstance([NotNull] IRecycleBinFactory factory)
        {
            // Replaces the instance for all later callers process-wide; no locking is done here.
            Current = factory;
        }

        /// <inheritdoc/>
        public IRecycleBin CreateRecycleBin(Func<ImpersonationContext> impersonation, ICoreTables coreTables)
        {
            // Null is returned when configuration holds no recycle bin document, so callers must
            // handle a missing bin.
            IRecycleBin recycleBin = null;
            RecycleBinDoc recycleBinDoc;
            if (Utils.GetRecycleBinDoc(coreTables, out recycleBinDoc))
            {
                // The impersonation factory is passed on unevaluated, so a context is only opened
                // when the helper impersonates.
                var helper = new RecycleBinHelper(impersonation);
                // A plain RecycleBin is built here, never an OnlineRecycleBin, so the estimate
                // folder layout is not used by this factory.
                recycleBin = new RecycleBin(helper, recycleBinDoc.Path, recycleBinDoc.NumDays);
            }
            return recycleBin;
        }
    }
}
