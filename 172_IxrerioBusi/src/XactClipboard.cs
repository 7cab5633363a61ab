/*
 * Moves XactDoc contents to and from the clipboard as raw byte arrays, and checks whether the
 * currency and labor minimum settings allow a paste. Load and save catch exceptions from clipboard
 * access and return false instead.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using Core.Data;
using Core.Data.Res;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;

namespace Ixrerio.Busi
{
    public class XactClipboard
    {
        public static bool LoadXactDocFromClipboard([NotNull]XactDoc xactdoc, bool compressed)
        {
            // load the bytes and reconstitute
            try
            {
                IDataObject dataObject = Clipboard.GetDataObject();
                if (dataObject != null)
                {
                    // Looks up the data under the byte array type's name; if there is no entry the
                    // result is null, and the method returns false.
                    var bytes = (byte[])dataObject.GetData("System.Byte[]");
                    if (bytes == null || !xactdoc.Load(bytes, compressed))
                    {
                        return false;
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        public static bool SaveXactDocToClipboard([NotNull]XactDoc xactdoc, bool compressed, Dispatcher dispatcher = null)
        {
            xactdoc.SetDoubleZip();
            byte[] bytes;
            if (!xactdoc.Save(out bytes, compressed))
                return false;
            try
            {
                // Clipboard access must run on the dispatcher's thread. From another thread the
                // set is queued with BeginInvoke, so true then only means it was queued, and a
                // failure inside the queued call isn't caught here.
                if (dispatcher == null || dispatcher.CheckAccess())
                {
                    // Passing true keeps the data on the clipboard after the application exits.
                    Clipboard.SetDataObject(bytes, true);
                }
                else
                {
                    dispatcher.BeginInvoke(
                        (Action)(() => Clipboard.SetDataObject(bytes, true)));
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        public static bool IsCurrencyValidForPaste(CurrenciesDoc currencies, int srcCurr, int destCurr, out string error)
        {
            if (!CurrencyDoc.IsValidForPaste(srcCurr, destCurr))
            {
                CurrencyDoc src, dest;
                // The error names both currencies only when both IDs are found; otherwise the
                // generic message is used.
                if (currencies.Get(srcCurr, out src) && currencies.Get(destCurr, out dest))
                    error = RS.CURRENCY_PASTE_MATCH_PARAMS(src.ToString(), dest.ToString());
                else
                    error = RS.CURRENCY_PASTE_MATCH;
                return false;
            }
            error = string.Empty;
            return true;
        }
        /// <summary>
        /// Follows the currency check: error is empty on success, and the message naming both
        /// choices is used only when src and dest are both non-empty.
        /// </summary>
        public static bool IsLaborMinimumValidForPaste(LCMChoice srcLCM, LCMChoice destLCM, [NotNull]out string error, [CanBeNull]string src, [CanBeNull]string dest)
        {
            if (!EstData.IsLaborMinimumValidForPaste(srcLCM, destLCM))
            {
                if (string.IsNullOrEmpty(src) || string.IsNullOrEmpty(dest))
                    error = RS.LCM_DIFFERENT;
                else
                    error = RS.LCM_DIFFERENT_PARAMS(src, dest);
                return false;
            }
            error = string.Empty;
            return true;
        }
    }
}
