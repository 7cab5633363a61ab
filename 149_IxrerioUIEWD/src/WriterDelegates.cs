/*
 * Holds public delegate fields and sets none of them, so each one stays null until something
 * assigns it; UpdateXNet and UpdatePLSL share the VoidDelegate type.
 */
using Core.Sys;
namespace Ixrerio.UI.EWD
{
    public class WriterDelegates
    {
        public StatusMsgDelegate StatusMsg;
        public UpdateModifiedDateDelegate UpdateModified;
        public PriceListChangedDelegate PriceListChanged;
        public SaveExitDelegate SaveExit;
        public SetChangesDelegate SetChanges;
        public GetAccessDelegate GetAccess;
        public VoidDelegate UpdateXNet;
        public VoidDelegate UpdatePLSL;
        public BeginUpdateDelegate BeginUpdate;
        public EndUpdateDelegate EndUpdate;
        public ChangeCurrencyDelegate ChangeCurrency;
    }
}
