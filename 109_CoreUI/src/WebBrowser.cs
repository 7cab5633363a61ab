/*
 * Opens a URL either in a separate Internet Explorer instance driven through COM, or in the
 * application's own TextViewer form.
 */
using System;
using System.Windows.Forms;
using System.Windows.Input;

namespace Core.UI
{
 static   public class WebBrowser
    {
        public static bool ShowWebBrowser(string url, bool menuBar, bool toolBar, System.Drawing.Rectangle rect, ref string failure)
        {
            bool ret = true;

            try
            {
                Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
                SHDocVw.InternetExplorerClass ii = new SHDocVw.InternetExplorerClass();
                SHDocVw.IWebBrowser2 wb = ((SHDocVw.IWebBrowser2)ii);
                wb.MenuBar = menuBar;
                wb.ToolBar = toolBar ? 1 : 0;


                // An empty Rectangle means no position was given, so the browser keeps its default
                // placement.
                if (!rect.Equals(new System.Drawing.Rectangle()))
                {
                    //set up position
                    wb.Top = rect.Top;
                    wb.Left = rect.Left;
                    wb.Height = rect.Height;
                    wb.Width = rect.Width;
                }

                wb.Visible = true;
                object flags = null;
                object targetFrameName = null;
                object postData = null;
                object headers = null;
                object u = url;
                wb.Navigate2(ref u, ref flags, ref targetFrameName, ref postData, ref headers);
                // Releases this method's COM reference once navigation has been requested.
                System.Runtime.InteropServices.Marshal.ReleaseComObject(ii);
            }
            catch (Exception e)
            {
                // Any failure is reported through failure and a false result; the finally block
                // always clears the wait cursor.
                failure = e.Message;
                ret = false;
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }

            return ret;
        }

        public static bool ShowWebBrowser(System.Windows.Forms.IWin32Window owner, string url, ref string failure)
        {
            TextViewer tv = new TextViewer();
            tv.Initialize(false);
            tv.LoadURL(url, "");
            // Without an owner the viewer is modeless and made topmost; with one it is modal. This
            // overload always returns true and never sets failure.
            if (owner == null)
            {
                tv.Show();
                tv.TopMost = true;
            }
            else
                tv.ShowDialog(owner);

            return true;
        }

        public static bool ShowWebBrowser(string url, ref string failure)
        {
            // Passes a null owner, so the viewer opens modeless and topmost.
            return ShowWebBrowser(null, url, ref failure);
        }
    }
}
