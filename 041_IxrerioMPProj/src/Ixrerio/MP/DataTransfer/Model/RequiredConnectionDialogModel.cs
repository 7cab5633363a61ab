/*
 * Holds the state, style and connection results for a required-connection dialog, plus the strings
 * and visibility flags it shows; the constructor fixes the state objects and starts every bound
 * string empty, so the NotNull markers hold from the start.
 */
using Core.Busi.XactNet;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Proj.Presenter.DataTransfer;

namespace Ixrerio.MP.DataTransfer.Model
{
    public class RequiredConnectionDialogModel : IModel
    {
        [NotNull]
        public ICoreState CoreState { get; set; }
        [NotNull]
        public IXm8State Xm8State { get; private set; }
        [NotNull]
        public XnetConnectResults XnetConnectResults { get; private set; }
        public RequiredConnectionStyleEnum Style { get; set; }

        [NotNull]
        public string WindowTitle { get; set; }
        [NotNull]
        public string Instructions { get; set; }
        [NotNull]
        public string CDKeyText { get; set; }
        [NotNull]
        public string XactNetAddressText { get; set; }
        [NotNull]
        public string VersionText { get; set; }
        public bool RegisterVisible { get; set; }
        public bool AddLicensesVisible { get; set; }

        public RequiredConnectionDialogModel(
            [NotNull] IXm8State xm8State, 
            RequiredConnectionStyleEnum style, 
            [NotNull]XnetConnectResults xnetConnectResults)
		{
			// The chained assignment stores one object in both properties, which requires
			// IXm8State to be assignable to ICoreState; CoreState keeps a public setter, so it can
			// later be repointed while Xm8State stays fixed.
			CoreState = Xm8State = xm8State;
        	Style = style;
            XnetConnectResults = xnetConnectResults;
            WindowTitle = "";
            Instructions = "";
            CDKeyText = "";
            XactNetAddressText = "";
            VersionText = "";            
		}
    }
}
