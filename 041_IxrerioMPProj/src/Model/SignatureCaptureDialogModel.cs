/*
 * Only passes the shared IXm8State along to a signature capture dialog.
 */
using Core.Sys;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Proj.Model
{
	public class SignatureCaptureDialogModel : IModel
	{

		public IXm8State Xm8State { get; private set; }

		public SignatureCaptureDialogModel(IXm8State xm8State)
		{
			Xm8State = xm8State;
		}
	}
}
