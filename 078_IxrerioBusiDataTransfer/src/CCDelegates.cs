/*
 * Bundle of public delegate fields that callers fill in to hook their own actions into the
 * transfer code, with CleanUp to drop them all at once.
 */
using Core.Sys;
using System.Reflection;

namespace Ixrerio.Busi.DataTransfer
{
    public class CCDelegates
    {
        public UpdateSLDelegate UpdateSL;

        public VoidDelegate UpdatePLSL;

        public ReopenProjectDelegate ReopenProject;

        public CodeNotInSmartlistDelegate CodeNotInSmartlist;

        public VoidDelegate GoOutbox;

        public VoidDelegate RefreshXactnet;

        public VoidDelegate UpdateXNet;

        public VoidDelegate ConnectXactNet;

        public ConnectXactNetAdminOnlyDelegate ConnectXactNetAdminOnly;

        public VoidDelegate RegisterOnXactNet;

        public GetAdminInfoDelegate GetAdminInfo;

        public void CleanUp()
        {
            // Reflection picks up every public instance field, so a field added later is cleared
            // too without editing this method; nulling them releases the objects the delegates
            // point at.
            var fields = this.GetType().GetFields(BindingFlags.Public | BindingFlags.
                Instance);
            foreach (var field in fields)
            {
                field.SetValue(this, null);
            }
        }
    }
}
