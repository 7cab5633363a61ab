/*
 * A UserControl base with no-op language replacement hooks for subclasses to override, plus
 * helpers that run a delegate on the control's UI thread.
 */
using System;
using System.Windows.Forms;
using Core.Sys;

namespace Core.UI
{
    public class XactUserControl : UserControl
    {
        #region Language replacement
        public virtual void ReplaceLanguage(LangReplControlDoc doc)
        {
        }

        public virtual bool GenerateLanguageXML(LangReplControlDoc doc)
        {
            return false;
        }
        #endregion

        #region Thread safety
        
        public void InvokeIfNeeded(VoidDelegate function)
        {
            InvokeIfNeeded(this, function);
        }
        
        // Utility function to simplify invoking or direct executing on the control's UI thread
        public static void InvokeIfNeeded(Control control, VoidDelegate function)
        {
            // A null or disposed control makes the call a silent no-op; otherwise Invoke blocks
            // until the UI thread has run the delegate.
            if (control == null || control.IsDisposed)
                return;

            if (control.InvokeRequired)
                control.Invoke(function);
            else
                function();
		}
		
		public void BeginInvokeIfNeeded(bool endInvoke, VoidDelegate function)
		{
			BeginInvokeIfNeeded(endInvoke, this, function);
		}

		//pass true if you want to wait for UI to continue
		public static void BeginInvokeIfNeeded(bool endInvoke, Control control, VoidDelegate function)
		{
			if (control == null || control.IsDisposed)
				return;

			if (control.InvokeRequired)
			{
				// With endInvoke true the caller waits on EndInvoke, but only while the control is
				// undisposed and has a handle; otherwise it returns without waiting.
				if (endInvoke)
				{
					IAsyncResult res = control.BeginInvoke(function);
					if (!control.IsDisposed && control.IsHandleCreated)
						control.EndInvoke(res);
				}
				else
					control.BeginInvoke(function);
			}
			else
				function();
		}
	    #endregion
    }
}
