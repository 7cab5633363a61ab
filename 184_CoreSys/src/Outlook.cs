/*
 * IsOutlookInstalled checks the registry for an Outlook COM registration, with no instance state
 * involved. A send starts with AddRecip and Attach filling the lists. SendOutlookEMail then reads
 * the Outlook version, editor format and profile signature name from the registry and loads the
 * signature file. Each VML picture in the signature is rewritten into an img tag that points to a
 * cid attachment. The body is built in the chosen format and the draft form is shown through
 * NetMAPI.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using MAPIEx;

namespace Core.Sys
{
    /// <summary>
    /// Collects recipients and attachments, then opens a new Outlook draft through NetMAPI with the
    /// default signature merged into the body. Version, signature path and format are cached in
    /// fields and reused by later calls. Reset clears the version, the signature path, the
    /// recipient and attachment lists and the image lists; _format and _imgCnt keep their values.
    /// </summary>
    public class Outlook
    {
        /// <summary>
        /// Registry value name looked up in each subkey of the profile key; the first subkey that
        /// holds it supplies the signature name.
        /// </summary>
        private const string NewSignature = "New Signature";
        private const string Signatures = "Signatures";
        private const string ItemLogFile = "Item Log File";
        private const string EditorPreference = "EditorPreference";

        /// <summary>
        /// {0} receives the MAPI profile name; the key is opened under HKEY_CURRENT_USER.
        /// </summary>
        private const string ProfileKeyName = @"Software\Microsoft\Windows NT\CurrentVersion\Windows Messaging Subsystem\Profiles\{0}\9375CFF0413111d3B88A00104B2A6676";

        private const string FORMAT_HTM = "htm";
        private const string FORMAT_TXT = "txt";

        /// <summary>
        /// Chunk size for reading the signature file, and initial capacity of the StringBuilders
        /// that receive the profile name and address.
        /// </summary>
        public const int OneK = 1024;

        /// <summary>
        /// Empty means not looked up yet; GetOutlookVersion and GetOutlookDefaultSignatureFullName
        /// treat a non-empty value as a cached result.
        /// </summary>
        private string _version = string.Empty;
        private string _signatureFileName = string.Empty;
        /// <summary>
        /// Holds "htm" or "txt" once GetOutlookDefaultFormat has run; it picks both the signature
        /// file extension and how the body is built.
        /// </summary>
        private string _format = string.Empty;

        private List<string> _toRecpts = new List<string>();
        private List<string> _ccRecpts = new List<string>();
        private List<string> _attachs  = new List<string>();
        /// <summary>
        /// _imgAttachs and _cidAttachs are appended together, so index i in one matches index i in
        /// the other: an image file and its content ID.
        /// </summary>
        private List<string> _imgAttachs = new List<string>();
        private List<string> _cidAttachs = new List<string>();

        /// <summary>
        /// True when a COM type is registered for the plain ProgID, or else for the ProgID suffixed
        /// with the highest numeric subkey name under HKLM\Software\Microsoft\Office.
        /// </summary>
        public static bool IsOutlookInstalled()
        {
            // verify if Outlook is installed
            Type outlook = Type.GetTypeFromProgID("Outlook.Application", false);

            if (outlook == null)
            {
                double maxVer = 0;

                // Example: subkeys "12.0", "14.0" and "Common" parse to 12 and 14, and "Common" is
                // skipped by the catch, so maxVer is 14 and "Outlook.Application.14" is tried.
                string[] subKeyNames = Registry.GetSubKeyNames(RegistryRootEnum.LocalMachine, @"Software\Microsoft\Office");
                foreach (string s in subKeyNames)
                {
                    double version;

                    try
                    {
                        // en-US parsing reads "14.0" as 14 whatever the current culture is.
                        System.Globalization.NumberFormatInfo numFormatInfo = System.Globalization.CultureInfo.CreateSpecificCulture("en-US").NumberFormat;
                        version = Convert.ToDouble(s, numFormatInfo);
                    }
                    catch
                    {
                        continue; //Not a number, not a version directory
                    }

                    if (version > maxVer)
                        maxVer = version;
                }

                // maxVer.ToString uses the current culture, so 12.5 can print as "12,5"; the
                // Replace turns it back into "12.5".
                if (maxVer != 0)
                    outlook = Type.GetTypeFromProgID("Outlook.Application." + maxVer.ToString().Replace(',', '.'), false);
            }

            return (outlook != null);
        }

        public void Reset()
        {
            _version = string.Empty;
            _signatureFileName = string.Empty;

            _toRecpts.Clear();
            _ccRecpts.Clear();
            _attachs.Clear();
            _imgAttachs.Clear();
            _cidAttachs.Clear();
        }

        /// <summary>
        /// Returns true only when the draft form was shown and returned 1 or 2. Once login and the
        /// profile name lookup succeed, the method logs out and calls Reset before returning, so
        /// recipients, attachments and images must be added again for the next send.
        /// </summary>
        public bool SendOutlookEMail(string subject, string txt)
        {
            bool ret = false;

            _version = GetOutlookVersion();

            // Example: a CurVer of "Outlook.Application.14" yields "14.0", which passes; no
            // version, or "15.0" and above, ends here with false before MAPI is touched.
            if (string.IsNullOrEmpty(_version) || (Convert.ToDouble(_version, System.Globalization.CultureInfo.InvariantCulture) >= 15))
                return ret;

            if (!NetMAPI.Init())
                return ret;

            using (NetMAPI nm = new NetMAPI())
            {
                if (nm.Login())
                {
                    StringBuilder profileBuf = new StringBuilder(OneK);

                    if (!nm.GetProfileName(profileBuf))
                        return ret;

                    // This call fills _format, through GetOutlookDefaultFormat, and
                    // _signatureFileName; AddImageIfNeeded reads both, so this order matters.
                    string signature = GetOutlookSignature(GetOutlookDefaultSignatureFullName(_version, profileBuf.ToString()));
                    AddImageIfNeeded(ref signature);

                    StringBuilder emailBuf = new StringBuilder(OneK);

                    // The profile's own address becomes the sender; both it and the message store
                    // must be available before the drafts folder is opened.
                    ret = ((nm.GetProfileEmail(emailBuf)) && (nm.OpenMessageStore()));

                    if (ret)
                    {
                        ret = nm.OpenDrafts();

                        if (ret)
                        {
                            using (MAPIMessage mm = new MAPIMessage())
                            {
                                ret = mm.Create(nm, MAPIMessage.Importance.NormalImportance);

                                if (ret)
                                {
                                    mm.SetSender("", emailBuf.ToString());
                                    mm.SetSubject(subject);

                                    // Null or empty entries are skipped here rather than when they
                                    // are added.
                                    foreach (string toRecpt in _toRecpts)
                                    {
                                        if (!string.IsNullOrEmpty(toRecpt))
                                            mm.AddRecipient(toRecpt, MAPIMessage.RecipientType.TO_RECIPIENT);
                                    }

                                    foreach (string ccRecpt in _ccRecpts)
                                    {
                                        if (!string.IsNullOrEmpty(ccRecpt))
                                            mm.AddRecipient(ccRecpt, MAPIMessage.RecipientType.CC_RECIPIENT);
                                    }

                                    foreach (string attach in _attachs)
                                    {
                                        if (!string.IsNullOrEmpty(attach))
                                            mm.AddAttachment(attach);
                                    }

                                    if (_format == FORMAT_TXT)
                                    {
                                        // Plain text: the signature follows the body after a blank
                                        // line, unchanged.
                                        string fullText = txt;

                                        if (!string.IsNullOrEmpty(signature))
                                        {
                                            fullText += "\n\n";
                                            fullText += signature;
                                        }
                                        mm.SetBody(fullText);
                                    }
                                    else if (_format == FORMAT_HTM)
                                    {
                                        string fullText;

                                        // Every "\n" in this string is later turned into "<br>".
                                        string htmlstr = "<p class=MsoNormal><span style='font-family:\"Arial\",\"sans-serif\"'>";
                                        // A non-empty body goes through RtfParser.PlainTextFromRtf
                                        // before being placed in the Arial paragraph; an empty
                                        // body leaves only the paragraph with its non-breaking
                                        // space.
                                        if (txt.Length != 0)
                                            htmlstr += RtfParser.PlainTextFromRtf(txt);

                                        htmlstr += "<o:p>&nbsp;</o:p></span></p>";

                                        if (!string.IsNullOrEmpty(signature))
                                        {
                                            htmlstr  += "<br><br>";
                                            // MergeIntoSignature places the text at the start of
                                            // the signature's WordSection1 or Section1 div.
                                            fullText = MergeIntoSignature(signature, htmlstr);
                                        }
                                        else
                                            fullText = string.Format("<html><body><div class=WordSection1>{0}</div></body></html>", htmlstr.Replace("\n", "<br>"));

                                        mm.SetHTML(fullText);
                                    }

                                    int i;

                                    // Each inline image is attached under its content ID, so the
                                    // "cid:" src written into the HTML refers to it.
                                    int countOfCid = _cidAttachs.Count;
                                    for (i = 0; i < countOfCid; ++i)
                                        mm.AddAttachment(_imgAttachs[i], "", _cidAttachs[i]);

                                    int showFormCd = mm.ShowForm(nm);

                                    // Only return codes 1 and 2 count as success.
                                    ret = ((showFormCd == 1) || (showFormCd == 2));

                                    mm.Dispose();
                                }
                            }
                        }
                    }

                    nm.Logout();

                    Reset();
                }
            }

            NetMAPI.Term();

            return ret;
        }

        /// <summary>
        /// No filtering here; null or empty addresses are dropped only when the message is built.
        /// </summary>
        public void AddRecip(string addr, bool cc)
        {
            if (cc)
                _ccRecpts.Add(addr);
            else
                _toRecpts.Add(addr);
        }

        /// <summary>
        /// Paths that are empty or that don't exist at call time are ignored without notice.
        /// </summary>
        public void Attach(string filepath)
        {
            if ((!string.IsNullOrEmpty(filepath)) && (File.Exists(filepath)))
                _attachs.Add(filepath);
        }
                       
        /// <summary>
        /// Reads the whole file as UTF-8 in 1 KB chunks through one Decoder, which keeps its state
        /// between calls so that a multi-byte character split across two chunks still decodes.
        /// Returns empty for an empty or nonexistent path.
        /// </summary>
        private static string GetOutlookSignature(string signatureFile)
        {
            if ((string.IsNullOrEmpty(signatureFile)) || (!File.Exists(signatureFile)))
                return string.Empty;

            string signature = string.Empty;

            using (WaitIndicator busyWaitDialog = new WaitIndicator())
            {
                FileStream fs = new FileStream(signatureFile, FileMode.Open, FileAccess.Read);

                // One byte larger than a chunk, so the terminator written at index readSize stays
                // in range after a full 1024-byte read; that byte is never passed to the decoder.
                byte[] ansiPerNumber = new byte[OneK + 1];
                int readedCount = 0;
                int delta, readSize;
                Decoder utf8Decoder = Encoding.UTF8.GetDecoder();

                long fileSize = fs.Length;
                // Example: a 2500-byte file is read as 1024, 1024 and 452 bytes, and the short
                // last chunk ends the loop. An empty file reads 0 bytes and leaves through the
                // break.
                do
                {
                    delta = (Convert.ToInt32(fileSize - readedCount));
                    readSize = delta > OneK ? OneK : delta;
                    readedCount += fs.Read(ansiPerNumber, 0, readSize);

                    if (readedCount == 0)
                        break;

                    ansiPerNumber[readSize] = 0; // end symbol

                    char[] decodedChars = new char[utf8Decoder.GetCharCount(ansiPerNumber, 0, readSize)];
                    utf8Decoder.GetChars(ansiPerNumber, 0, readSize, decodedChars, 0);
                    string tmpSignature = new string(decodedChars);

                    signature += tmpSignature;
                } while (readSize == OneK);

                fs.Close();

                // Carriage returns and NUL characters are removed, so lines end with "\n" only.
                signature = signature.Replace("\r", "");
                signature = signature.Replace("\0", "");

                return signature;
            }
        }


        /// <summary>
        /// The result is cached in _version. Example: CurVer "Outlook.Application.16" becomes
        /// "16.0"; a value with no dot is kept as it is.
        /// </summary>
        private string GetOutlookVersion()
        {
            if (_version.Length != 0)
                return _version;

            _version = Registry.GetValue(RegistryRootEnum.ClassesRoot, "Outlook.Application\\CurVer", "");
            if (_version != null)
            {
                int pos = _version.LastIndexOf('.');
                if (pos != -1)
                    _version = _version.Substring(pos + 1) + ".0";
            }

            return _version;
        }

        /// <summary>
        /// With no EditorPreference value the result is "htm". The values 0x00010000 and 0x00010001
        /// give "txt", the four listed 0x0002/0x0003 values give "htm", and any other value gives
        /// "txt". The result is cached, so later calls ignore their version argument.
        /// </summary>
        private string GetOutlookDefaultFormat(string version)
        {
            if (_format.Length != 0)
                return _format;

            // {0} is the version string, such as "14.0".
            string outlookOptionsMailSubKey = String.Format(@"Software\Microsoft\Office\{0}\Outlook\Options\Mail", version);

            _format = FORMAT_HTM;

            object editorPreference = Registry.GetObject(RegistryRootEnum.LocalMachine, outlookOptionsMailSubKey, EditorPreference);
            if (editorPreference != null)
            {
                // The stored value must be a boxed int for this cast to succeed.
                int iEditorPreference = (int)editorPreference;

                switch (iEditorPreference)
                {
                    case 0x00010000:
                    case 0x00010001:
                        _format = FORMAT_TXT;
                        break;
                    case 0x00020000:
                    case 0x00020001:
                    case 0x00030001:
                    case 0x00030002:
                        _format = FORMAT_HTM;
                        break;
                    default:
                        _format = FORMAT_TXT;
                        break;
                }
            }

            return _format;
        }

        /// <summary>
        /// Returns null when the HKCU Profiles key is absent or has no subkeys, and otherwise
        /// whatever the per-profile lookup returns.
        /// </summary>
        private Object GetOutLookSignatureName(String profileName)
        {
            Microsoft.Win32.RegistryKey profilesKey = null;

            String profilesRoot = String.Format(@"Software\Microsoft\Windows NT\CurrentVersion\Windows Messaging Subsystem\Profiles");

            profilesKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(profilesRoot);

            if (profilesKey != null)
            {
                if (profilesKey.SubKeyCount == 0)
                    return null;

                return GetOutLookProfileSignatureName(profileName);
            }
            return null;
        }
        
        /// <summary>
        /// Opens the profile's key read-only and returns the first "New Signature" value found
        /// among its subkeys, in GetSubKeyNames order, as the raw registry object. Returns null if
        /// the profile key or the value is absent. Each key opened here is closed.
        /// </summary>
        static private Object GetOutLookProfileSignatureName([NotNull] String profileName)
        {
            if (profileName == null)
                return null;

            Microsoft.Win32.RegistryKey currentUser = Microsoft.Win32.Registry.CurrentUser;

            Microsoft.Win32.RegistryKey mainKey = currentUser.OpenSubKey(String.Format(ProfileKeyName, profileName), false);
            if (mainKey == null)
                return null;

            Object valueData = null;

            foreach (String profileKeyName in mainKey.GetSubKeyNames())
            {
                if (profileKeyName == null)
                    continue;

                Microsoft.Win32.RegistryKey profileKey = mainKey.OpenSubKey(profileKeyName, false);
                if (profileKey == null)
                    continue;

                valueData = profileKey.GetValue(NewSignature);
                profileKey.Close();
                if (valueData != null)
                    break;
            }

            mainKey.Close();

            return valueData;
        }

        /// <summary>
        /// Builds "&lt;data folder&gt;\Signatures\&lt;name&gt;.&lt;htm|txt&gt;" and caches it in
        /// _signatureFileName. Returns empty when a lookup fails or throws; a missing Item Log File
        /// value leaves the cache empty.
        /// </summary>
        private string GetOutlookDefaultSignatureFullName(string version, string profileName)
        {
            if (_signatureFileName.Length != 0)
               return _signatureFileName;

            // The format doubles as the file extension, and this call also sets _format for the
            // rest of the send.
            string htmExt = GetOutlookDefaultFormat(version);

            if (string.IsNullOrEmpty(htmExt))
                return string.Empty;

            try
            {
                Object signatureName = GetOutLookSignatureName(profileName);

                if (signatureName != null)
                {
                    // Example: version "14.0" gives
                    // Software\Microsoft\Office\14.0\Outlook\Journal.
                    string journalRoot = $@"Software\Microsoft\Office\{version}\Outlook\Journal";
                    string fullPath = Registry.GetValue(RegistryRootEnum.LocalMachine, journalRoot, ItemLogFile);

                    if (fullPath != null)
                    {
                        // C:\Users\{username}\AppData\Local\Microsoft\Outlook\Extend.dat 
                        int pos = fullPath.LastIndexOf('\\');

                        if (pos == -1)
                            return string.Empty;

                        // The path is cut back two levels: "...\Microsoft\Outlook\Extend.dat"
                        // becomes "...\Microsoft\Outlook" and then "...\Microsoft", the folder
                        // expected to hold Signatures.
                        fullPath = fullPath.Substring(0, pos);

                        pos = fullPath.LastIndexOf('\\');
                        if (pos == -1)
                            return string.Empty;

                        fullPath = fullPath.Substring(0, pos);

                        // The stored name is cast to a byte array and read as two-byte characters.
                        // Zero characters, such as the terminator, are dropped.
                        string sigName = System.Text.Encoding.Unicode.GetString((byte[])signatureName);
                        String[] separate = sigName.Split(new Char[] { '\0' });

                        sigName = "";

                        foreach (String sb in separate)
                            sigName += sb;

                        // Example: the name "Work" with format "htm" gives
                        // "...\Microsoft\Signatures\Work.htm".
                        _signatureFileName = (string.Format(@"{0}\Signatures\{1}.{2}", fullPath, sigName, htmExt));
                    }
                }
            }

            catch
            {
                // A value that isn't a byte array makes the cast above throw and ends up here.
                return string.Empty;
            }
            return _signatureFileName;
        }

        /// <summary>
        /// Expects _format to be set already; any other _format value leaves the signature
        /// unchanged.
        /// </summary>
        private void AddImageIfNeeded(ref string signature)
        {
            switch (_format)
            {
                case FORMAT_HTM:
                    ProcessHtmlImageIfNeeded(ref signature);
                    break;

                case FORMAT_TXT:
                    signature = signature.Replace("І", ""); // hack for some specific signatures
                    break;
            }
        }

        /// <summary>
        /// Returns the span from the first occurrence of begin up to and including the first end
        /// found from begin's start, and sets foundPos to its index; gives empty and -1 when either
        /// string is missing. Example: "a&lt;img x&gt;b" with "&lt;img" and "&gt;" gives "&lt;img
        /// x&gt;" and 1. Because the search for end starts at begin's start, an end string
        /// contained in begin can match inside begin itself.
        /// </summary>
        private static string GetSubString(string str, string begin, string end, ref int foundPos)
        {
            string subStr = string.Empty;
            foundPos = -1;

            int pos1;

            if ((pos1 = str.IndexOf(begin)) != -1)
            {
                int pos2 = str.IndexOf(end, pos1);

                if (pos2 != -1)
                {
                    subStr = str.Substring(pos1, pos2 - pos1 + end.Length);
                    foundPos = pos1;
                }
            }

            return subStr;
        }

        /// <summary>
        /// Returns the value after the first "name=", without quotes. The value stops at a space,
        /// newline or '&gt;' outside quotes, or at the second quote. Examples: "width=120 height=40" gives
        /// "120", and "alt=\"My logo\"" gives "My logo". The value must be followed by one of those
        /// stop characters before the end of str.
        /// </summary>
        private static string GetAttribute(string str, string name)
        {
            string attr = string.Empty;

            // A blank or whitespace-only name yields an empty value.
            if (name.Trim().Length == 0)
                return attr;

            string findStr = name + "=";


            int findPos;

            if ((findPos = str.IndexOf(findStr)) != -1)
            {
                bool finish = false;

                int quotCnt = 0;

                int strPos = findPos + findStr.Length;
                do 
                {
                    switch (str[strPos])
                    {
                        case ' ':
                        case '\n':
                            if (quotCnt == 0)
                                finish = true;
                            break;

                        case '"':
                            ++quotCnt;
                            if (quotCnt > 1)
                                finish = true;
                            break;

                        case '>':
                            if (quotCnt == 0)
                                finish = true;
                            else
                                attr += str[strPos];
                            break;

                        default:
                            attr += str[strPos];
                            break;
                    }

                    ++strPos;

                } while (!finish);
            }

            return attr;
        }
        /// <summary>
        /// Counter for content IDs. Reset does not clear it, so IDs keep rising across sends on the
        /// same instance: "image00001", then "image00002".
        /// </summary>
        private int _imgCnt = 0;

        /// <summary>
        /// Turns one VML picture block into a plain paragraph with an img tag. The alt text comes
        /// from the &lt;v:shape&gt; tag, width and height from the &lt;img&gt; fallback tag, and
        /// the image file from the img's src. The src and closing "&lt;/p&gt;" are appended only
        /// when a &lt;v:imagedata .../&gt; tag is present and the file exists relative to the
        /// signature's folder.
        /// </summary>
        private string GetImageInfoHtmlString(string vmlStr)
        {
            string imgTxt;

            string alt = string.Empty;
            string html = string.Empty;
            int foundPos = -1;

            {
                String vmlShapeStr = GetSubString(vmlStr, "<v:shape ", ">", ref foundPos);

                if (vmlShapeStr.Length != 0) 
                    alt = GetAttribute(vmlShapeStr, "alt");
            }

            string imgStr = GetSubString(vmlStr, "<img", ">", ref foundPos);

            if (imgStr.Length != 0)
            {
                string width  = GetAttribute(imgStr, "width");
                string height = GetAttribute(imgStr, "height");

                if (alt.Length == 0)
                    html = string.Format("<p class=MsoNormal><img width={0} height={1}", width, height);
                else
                    html = string.Format("<p class=MsoNormal><img width={0} height={1} alt={2}", width, height, alt);
                
            }

            string imgData = GetSubString(vmlStr, "<v:imagedata", "/>", ref foundPos);

            if ((imgStr.Length != 0) && (imgData.Length != 0))
            {
                imgTxt = GetAttribute(imgStr, "src");

                if (imgTxt.Length != 0)
                {                    
                    // Example: "Work_files/image%20001.png" becomes "Work_files\image 001.png" and
                    // is combined with the signature file's folder.
                    imgTxt = imgTxt.Replace("%20", " ");
                    imgTxt = imgTxt.Replace('/', '\\');

                    // Uses the path cached by GetOutlookDefaultSignatureFullName, which must have
                    // run first.
                    FileInfo fi = new FileInfo(_signatureFileName);

                    string locFPath = System.IO.Path.Combine(fi.DirectoryName, imgTxt);

                    if (File.Exists(locFPath))
                    {
                       _imgAttachs.Add(locFPath);
                       ++this._imgCnt;

                       // D5 pads to five digits; the same ID goes into _cidAttachs and into the
                       // src as "cid:image00001".
                       string cidStr = string.Format("image{0:D5}", this._imgCnt);
                       _cidAttachs.Add(cidStr);
                       html += string.Format(" src=\"cid:{0}\"></p>", cidStr);
                    }
                }
            }

            return html;
        }

        /// <summary>
        /// Replaces the first VML picture paragraph in signature with the output of
        /// GetImageInfoHtmlString and returns true; returns false when the signature is empty or no
        /// such paragraph is found.
        /// </summary>
        private bool ProccessOneHtmlImage(ref string signature)
        {
            if (string.IsNullOrEmpty(signature))
                return false;

            bool foundVml = false;

            int posIncSignature = -1;

            // Fast path: the paragraph opens directly with the VML conditional comment.
            string incSignatureStr = GetSubString(signature, "<p class=MsoNormal><!--[if gte vml", "</p>", ref posIncSignature);

            if (incSignatureStr.Length == 0)
            {
                int beginPos = -1;

                if (GetSubString(signature, "<!--[if gte vml", "</p>", ref beginPos).Length == 0)
                    return foundVml;

                // Otherwise the paragraph start is the last "<p class=MsoNormal" before the
                // marker, since its attributes may differ. The literal text from there through the
                // marker is then searched for again to take the whole paragraph up to its "</p>".
                posIncSignature = signature.Substring(0, beginPos).LastIndexOf("<p class=MsoNormal");
                if (posIncSignature == -1)
                    return foundVml;
                string imgSignatureStr = signature.Substring(posIncSignature, (beginPos - posIncSignature) + "<!--[if gte vml".Length);

                incSignatureStr = GetSubString(signature, imgSignatureStr, "</p>", ref posIncSignature);
            }


            if (incSignatureStr.Length != 0)
            {
                string imgStr = GetImageInfoHtmlString(incSignatureStr);
                
                // The character just before the paragraph is dropped along with the paragraph
                // itself.
                string begStr = signature.Substring(0, posIncSignature - 1);     // without '\n'
                string endStr = signature.Substring(posIncSignature + incSignatureStr.Length);
                signature = begStr + imgStr + endStr;
                foundVml = true;
            }

            return foundVml;
        }

        private void ProcessHtmlImageIfNeeded(ref string signature)
        {            
            bool foundVml;

            do
            {
                // Each pass replaces the paragraph holding the first remaining marker; the loop
                // stops at the first pass that finds none.
                foundVml = ProccessOneHtmlImage(ref signature);               
            } while (foundVml);
        }

        /// <summary>
        /// If the signature is empty or has neither anchor, the text is wrapped in a minimal html
        /// body instead.
        /// </summary>
        private static string MergeIntoSignature(string  signature, string txtStr)
        {
            if (!string.IsNullOrEmpty(txtStr))
                txtStr = txtStr.Replace("\n", "<br>");

            string txtStartAnchor = "<div class=WordSection1>";

            if (!string.IsNullOrEmpty(signature))
            {
                int pos = signature.IndexOf(txtStartAnchor);

                if (pos == -1)
                {
                    txtStartAnchor = "<div class=Section1>";
                    pos = signature.IndexOf(txtStartAnchor);
                }

				// Example: "<div class=WordSection1>Regards" merged with "Hi\n" gives "<div
				// class=WordSection1>Hi<br>Regards", so the text comes before the signature's own
				// content.
				if (pos != -1)
					return signature.Substring(0, pos + txtStartAnchor.Length) + txtStr + signature.Substring(txtStartAnchor.Length + pos);
            } 

            return string.Format("<html><body><div class=WordSection1>{0}</div></body></html>", txtStr);
        }
    }
}
