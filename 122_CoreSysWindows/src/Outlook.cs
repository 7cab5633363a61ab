/*
 * Builds an email draft through an Extended MAPI wrapper, shows it to the user, and can merge in
 * the user's default signature file. Callers queue recipients and attachments with AddRecip and
 * Attach, then call SendOutlookEMail. That call reads the installed version from the registry,
 * works out the preferred body format and the signature file path, and loads the signature. For
 * HTML it rewrites VML image blocks into plain img tags that refer to inline content IDs. The
 * version, format and signature path are cached in fields after their first lookup and are shared
 * by the helpers.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Core.Sys.NoRes;
using MAPIEx;

namespace Core.Sys.Windows
{
	public class Outlook
	{
		#region Public members
		/// <summary>
		/// Clears the cached version, the signature path and every queued list, so the next send
		/// looks them up again. _format and _imgCnt keep their values, so the format lookup returns
		/// its first result and content IDs keep counting up.
		/// </summary>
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
		#endregion

		#region Public methods
		/// <summary>
		/// Returns true only when ShowForm returns 1 or 2. It returns false when no version is
		/// found, when the version number is 15 or more, or when MAPI init, login, profile name,
		/// email, store or drafts fail.
		/// </summary>
		public bool SendOutlookEMail(string subject, string txt)
		{
			var status = false;
			_version = GetOutlookVersion();
			if (string.IsNullOrEmpty(_version))
			{
				return status;
			}
			// Parsed with the invariant culture, so "16.0" becomes 16 and the method returns false
			// here.
			if (Convert.ToDouble(_version, CultureInfo.InvariantCulture) >= 15)
			{
				return status; //Outlook 2013 at least
			}

			if (NetMAPI.Init() == true)
			{
				using (var mapi = new NetMAPI())
				{
					if (mapi.Login())
					{
						// Each buffer holds OneK characters for the wrapper to fill.
						var profileName = new StringBuilder(OneK);
						if (!mapi.GetProfileName(profileName))
						{
							return status;
						}
						// Resolving the signature path also sets _format through
						// GetOutlookDefaultFormat. This must run before AddImageIfNeeded and the
						// body branch below, because both switch on _format.
						var signature = GetOutlookSignature(GetOutlookDefaultSignatureFullName(_version, profileName.ToString()));
						// For HTML signatures this fills _imgAttachs and _cidAttachs. They are
						// attached only after the body is set.
						AddImageIfNeeded(ref signature);
						var name = new StringBuilder(OneK);
						status = mapi.GetProfileEmail(name) && mapi.OpenMessageStore();
						if (status)
						{
							status = mapi.OpenDrafts();
							if (status)
							{
								using (var mapiMsg = new MAPIMessage())
								{
									status = mapiMsg.Create(mapi, MAPIMessage.Importance.NormalImportance);
									if (status)
									{
										// The display name is left empty and the address comes
										// from the profile email read above.
										mapiMsg.SetSender("", name.ToString());
										mapiMsg.SetSubject(subject);
										foreach (var addr in _toRecpts)
										{
											if (string.IsNullOrEmpty(addr) == false)
											{
												mapiMsg.AddRecipient(addr, MAPIMessage.RecipientType.TO_RECIPIENT);
											}
										}
										foreach (var addr in _ccRecpts)
										{
											if (string.IsNullOrEmpty(addr) == false)
											{
												mapiMsg.AddRecipient(addr, MAPIMessage.RecipientType.CC_RECIPIENT);
											}
										}
										foreach (var fname in _attachs)
										{
											if (string.IsNullOrEmpty(fname) == false)
											{
												mapiMsg.AddAttachment(fname);
											}
										}
										// Plain text body: the caller's text, then two newlines,
										// then the signature when there is one.
										if (_format == FORMAT_TXT)
										{
											var content = txt;
											if (string.IsNullOrEmpty(signature) == false)
											{
												content += '\n';
												content += '\n';
												content += signature;
											}
											mapiMsg.SetBody(content);
										}
										else if (_format == FORMAT_HTM)
										{
											string mainText = "<p class=MsoNormal><span style='font-family:\"Arial\",\"sans-serif\"'>";
											if (txt.Length != 0)
											{
												// The caller's text is treated as RTF and reduced to
												// plain text inside one Arial paragraph.
												mainText += Jalterel.Core.Calculations.RtfParser.PlainTextFromRtf(txt);
											}
											mainText += "<o:p>&nbsp;</o:p></span></p>";
											string htmlContent;
											if (string.IsNullOrEmpty(signature) == false)
											{
												mainText += "<br><br>";
												// The main text goes straight after the signature's
												// section div, so it appears above the signature.
												htmlContent = MergeIntoSignature(signature, mainText);
											}
											else
											{
												htmlContent = string.Format("<html><body><div class=WordSection1>{0}</div></body></html>", mainText.Replace("\n", "<br>"));
											}
											mapiMsg.SetHTML(htmlContent);
										}
										// The two image lists are appended in pairs, so index i
										// gives an image path and its matching content ID.
										var count = _cidAttachs.Count;
										for (var i = 0; i < count; i++)
										{
											mapiMsg.AddAttachment(_imgAttachs[i], "", _cidAttachs[i]);
										}
										// Only results 1 and 2 count as success; any other value
										// makes the method return false.
										var result = mapiMsg.ShowForm(mapi);
										status = ((result == 1) || (result == 2));
										mapiMsg.Dispose();
									}
								}
							}
						}
						// Reached only after a successful login. Reset then clears recipients and
						// attachments for the next message.
						mapi.Logout();
						Reset();
					}
				}
				NetMAPI.Term();
			}

			return status;
		}

		/// <summary>
		/// Addresses are stored as given; null or empty entries are skipped when the message is
		/// built.
		/// </summary>
		public void AddRecip(string addr, bool cc)
		{
			if (cc)
			{
				_ccRecpts.Add(addr);
			}
			else
			{
				_toRecpts.Add(addr);
			}
		}

		/// <summary>
		/// Only paths of files that exist at call time are queued.
		/// </summary>
		public void Attach(string filepath)
		{
			if ((string.IsNullOrEmpty(filepath) == false) && (System.IO.File.Exists(filepath)))
			{
				_attachs.Add(filepath);
			}
		}
		#endregion

		#region Private helpers
		/// <summary>
		/// Reads the file in chunks of up to OneK bytes and decodes each chunk with one UTF-8
		/// decoder. The loop stops after a chunk shorter than OneK. For a 2500-byte file it reads
		/// 1024, 1024 and 452 bytes, then stops. For a file of exactly 2048 bytes, the third pass
		/// reads 0 bytes, decodes nothing and ends the loop.
		/// </summary>
		private static string GetOutlookSignature(string signatureFile)
		{
			if ((string.IsNullOrEmpty(signatureFile)) || (System.IO.File.Exists(signatureFile) == false))
			{
				return string.Empty;
			}
			var signature = string.Empty;
			using (new WaitIndicator())
			{
				var fs = new System.IO.FileStream(signatureFile, System.IO.FileMode.Open, System.IO.FileAccess.Read);
				var buf = new byte[OneK + 1];
				var readTot = 0;
				var size = fs.Length;
				int read;
				var readsize = 0;
				var utf8Decoder = Encoding.UTF8.GetDecoder();
				do
				{
					// Bytes still left in the file: its length minus the bytes read so far.
					read = Convert.ToInt32(size - readTot);
					readsize = (read > OneK) ? OneK : read;
					readTot += fs.Read(buf, 0, readsize);
					// readTot is 0 only when the first read returns nothing, as with an empty
					// file.
					if (readTot == 0)
					{
						break;
					}
					buf[readsize] = 0; //nullterminator
					// Only the bytes of this chunk are decoded; the decoder keeps a character split
					// at the chunk edge for the next chunk.
					var chars = new char[utf8Decoder.GetCharCount(buf, 0, readsize)];
					utf8Decoder.GetChars(buf, 0, readsize, chars, 0);
					signature += new string(chars);
				} while (readsize == OneK);

				fs.Close();
				// Carriage returns are removed so line breaks are '\n' only, matching the '\n'
				// joins and the '\n' to <br> replacements.
				signature = signature.Replace("\r", ""); //remove carriage return
				signature = signature.Replace("\0", ""); //remove null terminator
				return signature;
			}
		}

		/// <summary>
		/// Cached after the first call. The CurVer default value such as "Outlook.Application.16"
		/// is cut after its last dot and given ".0", which yields "16.0".
		/// </summary>
		private string GetOutlookVersion()
		{
			if (_version.Length > 0)
			{
				return _version;
			}
			_version = Registry.GetValue(RegistryRootEnum.ClassesRoot, "Outlook.Application\\CurVer", "");
			if (_version != null)
			{
				var foundPos = _version.LastIndexOf('.');
				if (foundPos != -1)
				{
					_version = _version.Substring(foundPos + 1);
					_version += ".0";
				}
			}
			return _version;
		}

		/// <summary>
		/// Cached after the first call. With no EditorPreference value the format stays "htm".
		/// Listed values map as shown, for example 131072 gives "htm" and 65536 gives "txt". Any
		/// other value gives "txt".
		/// </summary>
		private string GetOutlookDefaultFormat(string version)
		{
			if (_format.Length > 0)
			{
				return _format;
			}
			var keyName = string.Format(@"Software\Microsoft\Office\{0}\Outlook\Options\Mail", version);
			_format = FORMAT_HTM;
			var value = Registry.GetObject(RegistryRootEnum.CurrentUser, keyName, EditorPreference);
			if (value != null)
			{
				switch ((int)value)
				{
					case 65536:
					case 65537:
						_format = FORMAT_TXT;
						break;
					case 131072:
					case 131073:
					case 196609:
					case 196610:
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
		/// Returns null when the profiles key is missing or has no subkeys; otherwise it delegates
		/// to the per-profile lookup.
		/// </summary>
		private object GetOutLookSignatureName(string profileName)
		{
			var key = @"Software\Microsoft\Windows NT\CurrentVersion\Windows Messaging Subsystem\Profiles";
			var sKey = string.Format(key);
			var profilesKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(sKey, false);
			if (profilesKey != null)
			{
				var subKeyCount = profilesKey.SubKeyCount;
				if (subKeyCount == 0)
				{
					return null;
				}
				return GetOutLookProfileSignatureName(profileName);
			}
			return null;
		}

		/// <summary>
		/// Opens the fixed subkey under the named profile and scans its subkeys in the order
		/// returned. It returns the first "New Signature" value found, or null, and closes every
		/// key it opens.
		/// </summary>
		private static object GetOutLookProfileSignatureName([NotNull] string profileName)
		{
			if (profileName == null)
			{
				return null;
			}
			var key = string.Format(ProfileKeyName, profileName);
			var profileKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(key, false);
			if (profileKey == null)
			{
				return null;
			}
			object value = null;
			var keyNames = profileKey.GetSubKeyNames();
			foreach (var keyName in keyNames)
			{
				if (keyName == null)
				{
					continue;
				}
				var serviceKey = profileKey.OpenSubKey(keyName, false);
				if (serviceKey == null)
				{
					continue;
				}
				value = serviceKey.GetValue(NewSignature);
				serviceKey.Close();
				if (value != null)
				{
					break;
				}
			}
			profileKey.Close();
			return value;
		}

		/// <summary>
		/// Takes the "Item Log File" path and drops its last two components. It then appends
		/// Signatures, the signature name and the format as extension. For example, "X\Y\Z\log"
		/// becomes "X\Y\Signatures\Name.htm". The result is cached only on success, and any
		/// exception yields an empty string.
		/// </summary>
		private string GetOutlookDefaultSignatureFullName(string version, string profileName)
		{
			if (_signatureFileName.Length > 0)
			{
				return _signatureFileName;
			}
			var format = GetOutlookDefaultFormat(version);
			if (string.IsNullOrEmpty(format))
			{
				return string.Empty;
			}
			try
			{
				Object o = GetOutLookSignatureName(profileName);
				if (o != null)
				{
					var keyName = string.Format(@"Software\Microsoft\Office\{0}\Outlook\Journal", version);
					var value = Registry.GetValue(RegistryRootEnum.CurrentUser, keyName, ItemLogFile);
					if (value != null)
					{
						var foundPos = value.LastIndexOf('\\');
						if (foundPos == -1)
						{
							return string.Empty;
						}
						value = value.Substring(0, foundPos);
						foundPos = value.LastIndexOf('\\');
						if (foundPos == -1)
						{
							return string.Empty;
						}
						value = value.Substring(0, foundPos);
						// The registry value is a byte array of two-byte characters. Every
						// embedded '\0' is removed by splitting and rejoining the pieces.
						var sname = Encoding.Unicode.GetString((byte[])o);
						// Joining the pieces without a separator removes every '\0', including the
						// terminator.
						var sarr = sname.Split('\0'); //remove null terminator
						sname = "";

						foreach (var s in sarr)
						{
							sname += s;
						}

						_signatureFileName = value + "\\Signatures\\" + sname + "." + format;
						return _signatureFileName;
					}
				}
				return string.Empty;
			}
			catch
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// Plain text drops U+FFFD replacement characters left by decoding; HTML has its VML image
		/// blocks rewritten.
		/// </summary>
		private void AddImageIfNeeded(ref string signature)
		{
			switch (_format)
			{
				case FORMAT_TXT:
					signature = signature.Replace("\uFFFD", ""); //removing invalid UTF16 codes.
					break;
				case FORMAT_HTM:
					ProcessHtmlImageIfNeeded(ref signature);
					break;
			}
		}

		/// <summary>
		/// Returns the text from the first begin through the first end found at or after it, end
		/// included, and sets foundPos to the begin index. Otherwise it returns an empty string and
		/// sets -1. For example, "a&lt;img x&gt;b" with "&lt;img" and "&gt;" gives "&lt;img x&gt;"
		/// and foundPos 1.
		/// </summary>
		private static string GetSubString(string str, string begin, string end, ref int foundPos)
		{
			var subString = string.Empty;
			foundPos = -1;
			var beginPos = str.IndexOf(begin);
			if (beginPos != -1)
			{
				var endPos = str.IndexOf(end, beginPos);
				if (endPos != -1)
				{
					subString = str.Substring(beginPos, endPos - beginPos + end.Length);
					foundPos = beginPos;
				}
			}
			return subString;
		}

		/// <summary>
		/// Reads the value after the first "name=". An unquoted value stops at a space, a newline
		/// or '&gt;'. A quoted value is read up to the closing quote, without the quotes. For
		/// example, width=120 gives "120" and alt="My logo" gives "My logo".
		/// </summary>
		private static string GetAttribute(string str, string name)
		{
			var value = string.Empty;
			if (name.Trim().Length == 0)
			{
				return value;
			}
			var fullName = name + @"=";
			var i = str.IndexOf(fullName);
			if (i != -1)
			{
				var done = false;
				var quote = 0;
				for (var j = i + fullName.Length; done == false; j = j + 1)
				{
					switch (str[j])
					{
						case ' ':
						case '\n':
							if (quote == 0)
							{
								done = true;
							}
							break;
						case '"':
							if (quote > 0)
							{
								done = true;
							}
							quote++;
							break;
						case '>':
							if (quote == 0)
							{
								done = true;
							}
							else
							{
								value += str[j];
							}
							break;
						default:
							value += str[j];
							break;
					}
				}
			}
			return value;
		}

		/// <summary>
		/// Builds one replacement paragraph with an img tag. Width and height come from the img tag
		/// and alt from the v:shape tag. A cid src is added only when both the img and the
		/// v:imagedata tags are found and the src file exists. For example, "Sig_files/a%20b.png"
		/// is resolved as "Sig_files\a b.png" in the signature's folder.
		/// </summary>
		private string GetImageInfoHtmlString(string vmlStr)
		{
			string imgPath;

			var alt = string.Empty;
			var imgStr = string.Empty;
			var pos = -1;
			var vmlShapeStr = GetSubString(vmlStr, "<v:shape ", ">", ref pos);
			if (vmlShapeStr.Length != 0)
			{
				alt = GetAttribute(vmlShapeStr, "alt");
			}
			var imgTagStr = GetSubString(vmlStr, "<img", ">", ref pos);
			if (imgTagStr.Length != 0)
			{
				var width = GetAttribute(imgTagStr, "width");
				var height = GetAttribute(imgTagStr, "height");
				if (alt.Length == 0)
				{
					imgStr = string.Format("<p class=MsoNormal><img width={0} height={1}", width, height);
				}
				else
				{
					imgStr = string.Format("<p class=MsoNormal><img width={0} height={1} alt={2}", width, height, alt);
				}
			}

			var imagedataStr = GetSubString(vmlStr, "<v:imagedata", "/>", ref pos);
			if ((imgTagStr.Length != 0) && (imagedataStr.Length != 0))
			{
				imgPath = GetAttribute(imgTagStr, "src");
				if (imgPath.Length != 0)
				{
					imgPath = imgPath.Replace("%20", " ");
					imgPath = imgPath.Replace('/', '\\');
					var file = new System.IO.FileInfo(_signatureFileName);
					var fname = System.IO.Path.Combine(file.DirectoryName, imgPath);
					if (System.IO.File.Exists(fname))
					{
						_imgAttachs.Add(fname);
						_imgCnt++;
						// D5 pads the counter, so the first image gets "image00001".
						var cid = string.Format("image{0:D5}", _imgCnt);
						_cidAttachs.Add(cid);
						imgStr += string.Format(" src=\"cid:{0}\"></p>", cid);
					}
				}
			}

			return imgStr;
		}

		/// <summary>
		/// Replaces the first paragraph that holds a VML comment and returns true. The replacement
		/// holds no VML comment, so each pass removes one block and the calling loop ends when none
		/// remain.
		/// </summary>
		private bool ProccessOneHtmlImage(ref string signature)
		{
			if (string.IsNullOrEmpty(signature))
			{
				return false;
			}
			var processed = false;
			var pos = -1;
			var vmlStr = GetSubString(signature, @"<p class=MsoNormal><!--[if gte vml", "</p>", ref pos);
			if (vmlStr.Length == 0)
			{
				var pos2 = -1;
				var vmlStr2 = GetSubString(signature, @"<!--[if gte vml", "</p>", ref pos2);
				if (vmlStr2.Length == 0)
				{
					return processed;
				}
				// When the VML comment is not directly after the paragraph tag, the search steps
				// back to the nearest preceding "<p class=MsoNormal" opening (which may carry more
				// attributes) and uses the text from there through the comment opener as the new
				// begin marker.
				pos = signature.Substring(0, pos2).LastIndexOf("<p class=MsoNormal");
				if (pos == -1)
				{
					return processed;
				}
				var str = signature.Substring(pos, pos2 - pos + "<!--[if gte vml".Length);
				vmlStr = GetSubString(signature, str, "</p>", ref pos);
			}
			if (vmlStr.Length != 0)
			{
				var newVmlStr = GetImageInfoHtmlString(vmlStr);
				var leftSignature = signature.Substring(0, pos - 1);
				var rightSignature = signature.Substring(pos + vmlStr.Length);
				signature = leftSignature + newVmlStr + rightSignature;
				processed = true;
			}
			return processed;
		}

		/// <summary>
		/// Repeats single replacements until no VML block is left.
		/// </summary>
		private void ProcessHtmlImageIfNeeded(ref string signature)
		{
			var processed = false;
			do
			{
				processed = ProccessOneHtmlImage(ref signature);
			} while (processed);
		}

		/// <summary>
		/// Inserts the text after the first "WordSection1" div, or the first "Section1" div as a
		/// fallback. For example, "...&lt;div class=WordSection1&gt;&lt;p&gt;Sig" becomes
		/// "...&lt;div class=WordSection1&gt;TEXT&lt;p&gt;Sig". Without either div, the text is
		/// wrapped in a new HTML page.
		/// </summary>
		private static string MergeIntoSignature(string signature, string txtStr)
		{
			// just insert this page in the top of signature page.
			if (string.IsNullOrEmpty(txtStr) == false)
			{
				txtStr = txtStr.Replace("\n", "<br>");
			}
			var tag = "<div class=WordSection1>";
			if (string.IsNullOrEmpty(signature) == false)
			{
				var divPos = signature.IndexOf(tag);
				if (divPos == -1)
				{
					tag = "<div class=Section1>";
					divPos = signature.IndexOf(tag);
				}
				if (divPos != -1)
				{
					return signature.Substring(0, divPos + tag.Length) + txtStr + signature.Substring(divPos + tag.Length);
				}
			}

			return string.Format("<html><body><div class=WordSection1>{0}</div></body></html>", txtStr);
		}

		/// <summary>
		/// Tries the version-free ProgID first. If it is not registered, the Office subkey names
		/// are parsed as numbers and the highest is used. For example, "14.0", "16.0" and "Common"
		/// yield 16 and "Outlook.Application.16". Names that fail to parse are skipped, and a comma
		/// decimal separator is turned into a dot.
		/// </summary>
		public static bool IsOutlookInstalled()
		{
			var type = Type.GetTypeFromProgID("Outlook.Application", false);
			if (type == null)
			{
				double maxVersion = 0;
				var versions = Registry.GetSubKeyNames(RegistryRootEnum.CurrentUser, @"Software\Microsoft\Office");
				foreach (var keyName in versions)
				{
					double version;
					try
					{
						version = Convert.ToDouble(keyName, CultureInfo.CreateSpecificCulture("en-US").NumberFormat);
					}
					catch
					{
						continue;
					}
					if (version > maxVersion)
					{
						maxVersion = version;
					}
				}
				if (maxVersion != 0)
				{
					type = Type.GetTypeFromProgID("Outlook.Application." + maxVersion.ToString().Replace(',', '.'), false);
				}
			}
			return (type != null);
		}
		#endregion

		#region Constants
		/// <summary>
		/// Used both as a character capacity for profile strings and as the byte chunk size for
		/// signature reads.
		/// </summary>
		public const int OneK = 1024;
		private const string NewSignature = "New Signature";
		private const string Signatures = "Signatures";
		private const string ItemLogFile = "Item Log File";
		private const string EditorPreference = "EditorPreference";
		private const string FORMAT_HTM = "htm";
		private const string FORMAT_TXT = "txt";
		/// <summary>
		/// {0} is filled with the profile name.
		/// </summary>
		private const string ProfileKeyName = @"Software\Microsoft\Windows NT\CurrentVersion\Windows Messaging Subsystem\Profiles\{0}\9375CFF0413111d3B88A00104B2A6676";
		#endregion

		#region Private members
		/// <summary>
		/// Holds the version as "N.0" once looked up.
		/// </summary>
		private string _version = string.Empty;
		private string _signatureFileName = string.Empty;
		/// <summary>
		/// "htm" or "txt" once looked up; Reset does not clear it.
		/// </summary>
		private string _format = string.Empty;
		/// <summary>
		/// Numbers inline image content IDs across messages, since Reset does not clear it.
		/// </summary>
		private int _imgCnt;
		private readonly List<string> _toRecpts = new List<string>();
		private readonly List<string> _ccRecpts = new List<string>();
		private readonly List<string> _attachs = new List<string>();
		/// <summary>
		/// Parallel to _cidAttachs: the entries at the same index belong together.
		/// </summary>
		private readonly List<string> _imgAttachs = new List<string>();
		private readonly List<string> _cidAttachs = new List<string>();
		#endregion
	}
}
