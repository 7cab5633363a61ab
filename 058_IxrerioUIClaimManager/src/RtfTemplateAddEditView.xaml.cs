/*
 * Fixes WindowBase to the RTF template add/edit presenter and model types as a non-generic base.
 */
using System.Windows;
using Ixrerio.MP.ClaimManager.Model;
using Ixrerio.MP.ClaimManager.Presenter;

namespace Ixrerio.UI.ClaimManager {
	public class RtfTemplateAddEditViewWrapper : Core.UI.WindowBase<RtfTemplateAddEditPresenter, RtfTemplateAddEditModel> {}
}
