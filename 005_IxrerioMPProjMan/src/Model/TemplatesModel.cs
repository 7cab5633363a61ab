/*
 * Builds a ResourcesBaseModel whose Xm8State is the one passed to the constructor.
 */
using Core.Interface.ITables;
using Core.Sys;

using Ixrerio.Data;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.ProjMan.Model {
	public class TemplatesModel : ResourcesBaseModel {

		public TemplatesModel ( [NotNull]IXm8State xm8State ) {
			base.Xm8State = xm8State;	
		}
	}
}
