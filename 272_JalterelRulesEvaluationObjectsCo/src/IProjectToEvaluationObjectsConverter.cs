/*
 * Declares one asynchronous contract that turns an estimate document into an InspectableEstimate,
 * so callers can depend on the conversion without a concrete implementation.
 */
using System.Threading.Tasks;
using InspectionTags.Data;
using Jalterel.Core.Project;
using Jalterel.Core.Pricelist;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Jalterel.Core.Calculations;
using Jalterel.Core.Collections;

namespace Jalterel.Rules.EvaluationObjects.Conversions
{
	public interface IProjectToEvaluationObjectsConverter
	{
		/// <summary>
		/// Callers must await the returned Task to get the InspectableEstimate.
		/// </summary>
		Task<InspectableEstimate> ConvertProjectToInspectableEstimateAsync(IEstimateDoc project, string usrCategory, bool hasPurchasedZaldeRix, bool isZaldeRixInstance);
	}
}
