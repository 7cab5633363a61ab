/*
 * Chooses the inspector behind each new InspectionManager: a RulesEngineInspector when
 * InspectionManager.ShouldUseRulesEngine accepts the given edpl, otherwise a LegacyInspector, both
 * built from the same project inspection data.
 */
using Newtonsoft.Json;
using RulesEngine.Interfaces;
using RulesEngine.Shared.AntiCorruption;
using RulesEngine.Shared.Evaluation;
using Shared.Networking.Api;
using Jalterel.Rules.EvaluationObjects.Conversions;
using Ixrerio.Busi;
using Ixrerio.Busi.EDPL;
using Ixrerio.Data.NetworkingModels.RulesEngine;

namespace RulesEngine.Remote.Evaluation
{
   public class InspectionManagerFactory : IInspectionManagerFactory
   {
      public IInspectionManager CreateInspectionManager(EDPL edpl, IProjMasterInspectDataNew projMasterInspectDataNew)
      {
         bool useRulesEngine = InspectionManager.ShouldUseRulesEngine(edpl);

         IInspector inspector;
         if (useRulesEngine)
         {
            inspector = new RulesEngineInspector(projMasterInspectDataNew);
         }
         else
         {
            // This is the same true flag that RulesEngineInspector's constructor passes to its own
            // internal LegacyInspector, so both paths configure the legacy inspector alike.
            bool workaround = true;
            inspector = new LegacyInspector(projMasterInspectDataNew, workaround);
         }

         return new InspectionManager(inspector);
      }
   }
}
