/*
 * Moves documents and raw byte arrays to and from the Windows clipboard under the "System.Byte[]"
 * format. It also answers two paste questions: whether two currencies match, and whether the
 * clipboard holds plain text only. Raw byte arrays pass through a Trailer, with Start on the way
 * in and End on the way out, each given the current tick count. Clipboard failures are reported as
 * false rather than thrown.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Core.Data;
using Core.Data.Res;
using Core.Sys;
using Core.Trail;

namespace Core.UI
{
    public class ClipBoardUtils
    {
        #region Key Maps

        public static bool LoadXactDocFromClipboard(XactDoc xactdoc, bool compressed)
        {
            try
            {
                // If no data object is returned, nothing is loaded yet the method still returns
                // true. A null byte payload, a failed Load or any exception returns false.
                IDataObject ido = Clipboard.GetDataObject();
                if (ido != null)
                {
                    byte[] data = (byte[])ido.GetData("System.Byte[]");
                    if (data == null || !xactdoc.Load(data, compressed)) return false;
                }
            }
            catch { return false; }
            return true;
        }

        public static bool SaveXactDocToClipboard(XactDoc xactdoc, bool compressed)
        {
            // SetDoubleZip is called on the caller's document before it is saved.
            xactdoc.SetDoubleZip();
            byte[] data;
            if (!xactdoc.Save(out data, compressed)) return false;
            // Passing true asks Windows to keep the data on the clipboard after this process
            // exits.
            try { Clipboard.SetDataObject(data, true); }
            catch { return false; }
            return true;
        }

        public static bool SaveToClipboard(byte[] bArray)
        {
            MemoryStream streamIn = new MemoryStream(bArray);
            streamIn.Seek(0, SeekOrigin.Begin);
            Trailer trailer = new Trailer();
            MemoryStream streamOut = new MemoryStream();
            // Only the bytes produced by the Trailer reach the clipboard. Exceptions from the
            // Trailer are not caught here, unlike those from the clipboard call.
            trailer.Start(DateTime.Now.Ticks, streamIn, streamOut);
            streamIn.Close();
            bArray = streamOut.ToArray();
            streamOut.Close();
            try { Clipboard.SetDataObject(bArray, true); }
            catch { return false; }
            return true;
        }

        public static bool LoadFromClipboard(out byte[] bArray)
        {
            bArray = null;
            try
            {
                IDataObject ido = Clipboard.GetDataObject();
                // Any failure, including an empty clipboard or a payload of another type, ends in
                // false. bArray then holds null or the raw bytes read before the failure.
                bArray = (byte[])ido.GetData("System.Byte[]");
                MemoryStream streamIn = new MemoryStream(bArray);
                MemoryStream streamOut = new MemoryStream();
                Trailer trailer = new Trailer();
                streamIn.Seek(0, SeekOrigin.Begin);
                trailer.End(DateTime.Now.Ticks, streamIn, streamOut);
                streamIn.Close();
                bArray = streamOut.ToArray();
                streamOut.Close();
            }
            catch { return false; }
            return true;
        }


        public static bool IsCurrencyValidForPaste(IWin32Window parent,
                                            CurrenciesDoc currencies,
                                            int srcCurr, int destCurr)
        {
            // The user is warned only when the currencies cannot be pasted across. The message
            // names both currencies when both are found, otherwise it is generic.
            if (!CurrencyDoc.IsValidForPaste(srcCurr, destCurr))
            {
                CurrencyDoc srcCurrency, destCurrency;
                string sMsg = "";
                if (currencies.Get(srcCurr, out srcCurrency)
                 && currencies.Get(destCurr, out destCurrency))
                {
                    sMsg = RS.CURRENCY_PASTE_MATCH_PARAMS(srcCurrency.ToString(), destCurrency.ToString());
                }
                else
                {
                    sMsg = RS.CURRENCY_PASTE_MATCH;
                }
                MessageBoxOld.Warning(parent, sMsg);
                return false;
            }
            return true;
        }
        #endregion

        public static bool ClipboardIsOnlyText()
        {
            try
            {
                IDataObject ido = Clipboard.GetDataObject();
                if (ido != null && ido.GetDataPresent("Text"))
                {
                    // Bitmap data rules out text-only. RTF is also rejected when it contains
                    // \pict, the RTF keyword for an embedded picture.
                    if (!ido.GetDataPresent("Bitmap"))
                    {
                        if (ido.GetDataPresent("Rtf"))
                        {
                            string rtf = (string)ido.GetData("Rtf");
                            if (rtf.IndexOf(@"\pict") >= 0) // it must have pure text
                                return false;
                        }
                        return true; // must have now
                    }
                }
            }
            catch (System.Runtime.InteropServices.ExternalException)
            {
                return false; // Clipboard busy (another application)
            }
            catch (NullReferenceException)
            {
                return false; // empty/no text
            }
            return false;
        }

    }
}
