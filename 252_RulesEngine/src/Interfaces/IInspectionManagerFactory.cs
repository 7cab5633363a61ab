using Ixrerio.Busi;
using Ixrerio.Busi.EDPL;

namespace RulesEngine.Interfaces
{
    /// <summary>
    /// <para>A service for creating <see cref="IInspectionManager"/> instances.</para>
    /// </summary>
    public interface IInspectionManagerFactory
    {
        /// <summary>
        /// Returns a custom inspector with the given EDPL
        /// </summary>
        /// <param name="edpl">The EDPL that the inspector should use to run inspections.</param>
        /// <param name="projMasterInspectDataNew">The configured ProjMasterInspectData</param>
        /// <returns>An <see cref="IInspectionManager"/> instance.</returns>
        IInspectionManager CreateInspectionManager(EDPL edpl, IProjMasterInspectDataNew projMasterInspectDataNew);
    }
}
