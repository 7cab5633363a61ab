/*
 * Exposes the shared supplement correction model as a Core.Sys.IModel, passing the state to the
 * shared base unchanged.
 */
using Shared;
using Shared.Models;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Proj.Model.PaymentTracker
{
	public class SupplementCorrectionModel : global::Shared.Models.SupplementCorrectionModel, Core.Sys.IModel
	{
		public SupplementCorrectionModel(IXm8State xm8Sate)
			: base(xm8Sate) { }
	}
}
