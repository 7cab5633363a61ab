/*
 * Holds a report template as an XML-serializable tree of sections and tokens under a TEMPLATE or
 * DESIGNER root, and answers lookups against that tree. Lookups use a small path language of the
 * form /Type[@Key="value"]/Type..., which GetXpathPieces splits one step at a time and the
 * recursive SelectSingleNode matches against each node's XML type name and its Desc, Name, Text or
 * K values. Reading goes through FromXmlString and then AfterDeserialize; writing calls
 * BeforeSerialize before XmlSerializer runs. ReportDoc2List keeps each child's Parent set to the
 * owner of the list, and GetDataPath relies on those links when it walks upward. Report-level
 * attributes can be copied in full or merged only where they are set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.Report
{
	/// <summary>
	/// Root of a report definition, written as a TEMPLATE element; the derived ReportDoc2Designer
	/// is written as DESIGNER, and FromXmlString accepts either.
	/// </summary>
	[XmlRoot("TEMPLATE")]
	public class ReportDoc2 : ReportDoc2Section, IReportDoc
	{
		/// <summary>
		/// Backing fields for string attributes; their properties return an empty string while the
		/// field is null, so callers and the DefaultValue("") check never see null.
		/// </summary>
		private string _orientation;
		private string _letterHead;
		private string _pdfPageEventHelper;
		private string _fontFileName;
		private string _imagesTemplate;
		private string _includeImagesWhenPackaged;

		public ReportDoc2() { }

		/// <summary>
		/// Copies the report attributes first and then the child tree from peer; what
		/// CloneChildrenTo copies is decided by the base class.
		/// </summary>
		public ReportDoc2(ReportDoc2 peer)
		{
			peer.CloneReportAttributesTo(this);
			peer.CloneChildrenTo(this);
		}

		/// <summary>
		/// Tries the TEMPLATE root first and falls back to the DESIGNER root, so the runtime type
		/// of the result shows which one the text used; returns null when neither parses, and
		/// AfterDeserialize runs only after a successful parse.
		/// </summary>
		public static ReportDoc2 FromXmlString(string input)
		{
			var reportDoc = ReportUtils.TryFromXmlString<ReportDoc2>(input) ?? ReportUtils.TryFromXmlString<ReportDoc2Designer>(input);
			if (reportDoc != null)
				reportDoc.AfterDeserialize();
			return reportDoc;
		}
		public string ToXmlString()
		{
			// BeforeSerialize runs first so the base class can prepare its state before anything
			// is written.
			BeforeSerialize();

			// Built for the runtime type, so a ReportDoc2Designer is written with its DESIGNER
			// root.
			var serializer = new XmlSerializer(GetType());

			var stringBuilder = new StringBuilder();
			// The XML declaration is left out, so the result is a bare element string.
			var xmlWriterSettings = new XmlWriterSettings()
			{
				OmitXmlDeclaration = true
			};
			using (XmlWriter xmlWriter = XmlWriter.Create(stringBuilder, xmlWriterSettings))
			{
				serializer.Serialize(xmlWriter, this);
			}

			return stringBuilder.ToString();
		}

		#region Request(s) from Viewer
		/// <summary>
		/// Copies the four margin attributes into the out parameters and returns true; a margin the
		/// XML omitted reads as 0.
		/// </summary>
		public bool GetMargins(out float right, out float left, out float top, out float bottom)
		{
			if (this != null)
			{
				right = RightMargin;
				left = LeftMargin;
				top = TopMargin;
				bottom = BottomMargin;
				return true;
			}
			right = left = top = bottom = 0;
			return false;
		}

		/// <summary>
		/// Searches only the direct children for the first one named BODY and casts it to a
		/// section.
		/// </summary>
		public bool GetReportDocBody(out ReportDoc2Section body)
		{
			foreach (ReportDoc2TokenBase temp in Children)
			{
				if (temp.Name == "BODY")
				{
					body = (ReportDoc2Section)temp;
					return true;
				}
			}
			body = null;
			return false;
		}

		/// <summary>
		/// True when the BODY section or any section nested under it has TableContent set; false
		/// when there is no BODY.
		/// </summary>
		public bool HasTableOfContentsEntry()
		{
			ReportDoc2Section body;
			if (!GetReportDocBody(out body))
				return false;
			return HasTableOfContentsEntry(body);
		}

		/// <summary>
		/// Depth-first search that stops at the first section with TableContent; children that are
		/// not sections are skipped, since only sections carry the flag.
		/// </summary>
		private static bool HasTableOfContentsEntry(ReportDoc2Section sec)
		{
			if (sec.TableContent)
				return true;

			foreach (ReportDoc2TokenBase child in sec.Children)
			{
				var childSec = child as ReportDoc2Section;
				if ((childSec != null) && HasTableOfContentsEntry(childSec))
					return true;
			}
			return false;
		}

		public ReportDoc2TokenBase SelectSingleNode(string xPath)
		{
			string eleType;
			SortedDictionary<string, string> attribs;
			string remainder;
			if (!GetXpathPieces(xPath, out eleType, out attribs, out remainder))
				return null;
			return SelectSingleNode(this, eleType, attribs, remainder);
		}

		/// <summary>
		/// Matches ele against one path step. A step matches when the node's XML type name equals
		/// eleType and every listed condition equals the node's value. If the node matches and
		/// steps remain, the next step is parsed and each child is tried in order, and the first
		/// hit is returned.
		/// </summary>
		private static ReportDoc2TokenBase SelectSingleNode(ReportDoc2TokenBase ele, string eleType, SortedDictionary<string, string> attribs, string remainder)
		{
			var eleEleType = ele.GetTypeXmlName();

			if (eleType == eleEleType)
			{
				var match = true;
				if (attribs != null)
				{
					foreach (var attrib in attribs)
					{
						switch (attrib.Key)
						{
							case "Desc":
								if (ele.Description != attrib.Value)
									match = false;
								break;
							case "Name":
								if (ele.Name != attrib.Value)
									match = false;
								break;
							// Text applies only to leaf tokens; a node that is not a
							// ReportDoc2Token is not rejected by a Text condition.
							case "Text":
								var eleAsLeaf = ele as ReportDoc2Token;
								if ((eleAsLeaf != null) && (eleAsLeaf.Text != attrib.Value))
									match = false;
								break;
							case "K":
								// K is compared against the string form of Key.
								if (ele.Key.ToString() != attrib.Value)
									match = false;
								break;
							default:
								match = false;
								// Should not happen - partial xpath can only have one of the tags above
								break;
						}
						if (!match)
							break;
					}
				}
				if (match)
				{
					// No steps left means this node is the one the full path addresses.
					if (remainder == null)
						return ele;
					// Get next expected element information from Xpath string
					string nextElePath;
					SortedDictionary<string, string> nextEleAttribs;
					string newRemainder;
					if (!GetXpathPieces(remainder, out nextElePath, out nextEleAttribs, out newRemainder))
						return null;

					foreach (ReportDoc2TokenBase child in ele.Children)
					{
						var retVal = SelectSingleNode(child, nextElePath, nextEleAttribs, newRemainder);
						if (retVal != null) // break from recursion
							return retVal;
					}
				}
			}
			return null;
		}

		public static string AddPathAttrib(string path, string attribTag, string attribVal)
		{
			RemoveAttribOnPath(ref path);
			return path + "[@" + attribTag + "=\"" + attribVal + "\"]";
		}

		/// <summary>
		/// Compares the middle of the child path, from its second '/' up to its last '/', with the
		/// parent path from its second '/' to the end. For example, child /T/S/S/X gives /S/S and
		/// parent /T/S/S gives /S/S, so the result is true. Empty paths, or paths without these
		/// slashes, give false.
		/// </summary>
		public static bool IsMainSectionNode(string parentNodePath, string childNodePath)
		{
			if (childNodePath.Length == 0 || parentNodePath.Length == 0)
				return false;

			// main section is what is in between the second and the last "/"
			int beginIdx = childNodePath.IndexOf('/', 1);
			int endIdx = childNodePath.LastIndexOf('/');
			int parentNodeStart = parentNodePath.IndexOf('/', 1);

			if (beginIdx == -1 || endIdx == -1 || parentNodeStart == -1)
				return false;

			var srchSection = childNodePath.Substring(beginIdx, endIdx - beginIdx);
			var parentSection = parentNodePath.Substring(parentNodeStart);

			if (srchSection == parentSection)
				return true;

			return false;
		}

		/// <summary>
		/// Strips a trailing condition from srchPath only when both tag and value are non-empty,
		/// then appends the new condition and resolves the path with SelectSingleNode.
		/// </summary>
		public ReportDoc2TokenBase GetSingleNodeByAttribute(string srchPath, string attribTag, string attribVal)
		{
			if ((attribTag.Length != 0) && (attribVal.Length != 0))
				RemoveAttribOnPath(ref srchPath);

			var path = srchPath + "[@" + attribTag + "=\"" + attribVal + "\"]";
			return SelectSingleNode(path);
		}

		/// <summary>
		/// Removes the last bracketed group only when the path ends with ']'; a bracket group in an
		/// earlier step is left in place.
		/// </summary>
		private static void RemoveAttribOnPath(ref string srchPath)
		{
			int end = srchPath.LastIndexOf(']');
			if (end == -1 || (end + 1) != srchPath.Length)
				return;
			int start = srchPath.LastIndexOf('[');
			srchPath = srchPath.Remove(start, (end - start) + 1);
		}
		#endregion Request(s) from Viewer

		/// <summary>
		/// Splits the first step of a path into its element name and its conditions. The rest of
		/// the path, starting with '/', goes to remainder, or null when this was the last step.
		/// </summary>
		private static bool GetXpathPieces(string xPath, out string eleName, out SortedDictionary<string, string> attribs, out string remainder)
		{
			string elePiece;
			if (!GetXPathElement(xPath, out elePiece, out remainder))
			{
				eleName = null;
				attribs = null;
				return false;
			}
			SplitXpathElementPieceIntoEleNameAndAttribs(elePiece, out eleName, out attribs);
			return true;
		}
		private static bool GetXPathElement(string xPath, out string element, out string remainder)
		{
			int start = xPath.IndexOf('/');
			if (start < 0 || start == xPath.Length - 1)
			{
				element = null;
				remainder = null;
				return false;
			}
			int end = xPath.IndexOf('/', start + 1);
			if (end < 0)
			{
				element = xPath.Substring(start + 1);
				remainder = null;
			}
			else
			{
				element = xPath.Substring(start + 1, end - start - 1);
				remainder = xPath.Substring(end);
			}
			return true;
		}
		/// <summary>
		/// The name is everything before '['. The text between '[' and the first ']', or to the end
		/// when there is no ']', goes to SplitXpathAttribs. With no '[' the map is null, which
		/// SelectSingleNode treats as no conditions.
		/// </summary>
		private static void SplitXpathElementPieceIntoEleNameAndAttribs(string elePiece, out string eleName, out SortedDictionary<string, string> attribs)
		{
			var attribstart = elePiece.IndexOf('[');
			if (attribstart < 0)
			{
				eleName = elePiece;
				attribs = null;
				return;
			}
			eleName = elePiece.Substring(0, attribstart);
			int attribend = elePiece.IndexOf(']', attribstart + 1);
			SplitXpathAttribs(attribend > 0 ? elePiece.Substring(attribstart + 1, attribend - attribstart - 1) : elePiece.Substring(attribstart + 1), out attribs);
		}
		private static void SplitXpathAttribs(string attribStr, out SortedDictionary<string, string> attribs)
		{
			attribs = null;
			int end = 0;
			while (true)
			{
				var attribIdentifierStart = attribStr.IndexOf('@', end);
				if (attribIdentifierStart < 0)
					return;
				var attribEquals = attribStr.IndexOf('=', attribIdentifierStart + 1);
				if (attribEquals < 0)
					return;
				var attribName = attribStr.Substring(attribIdentifierStart + 1, attribEquals - attribIdentifierStart - 1);
				var attribvalStart = attribStr.IndexOf('"', attribEquals + 1);
				if (attribvalStart < 0)
					return;
				var attribValEnd = attribStr.IndexOf('"', attribvalStart + 1);
				if (attribValEnd < 0)
					return;
				var attribVal = attribStr.Substring(attribvalStart + 1, attribValEnd - attribvalStart - 1);
				if (attribs == null)
					attribs = new SortedDictionary<string, string> { { attribName, attribVal } };
				else
					attribs[attribName] = attribVal;
				// Resumes after the closing quote so the next search cannot reuse this pair.
				end = attribValEnd + 1;
			}
		}

		/// <summary>
		/// Returns only the section children of BODY and skips leaf tokens; returns null, not an
		/// empty sequence, when there is no BODY.
		/// </summary>
		public IEnumerable<ReportDoc2Section> GetBodySections()
		{
			ReportDoc2Section body;
			var found = GetReportDocBody(out body);
			return found ? body.Children.OfType<ReportDoc2Section>() : null;
		}

		/// <summary>
		/// Builds a three-step path: the root whose Name is reportName, its BODY section, then the
		/// child section whose Desc is sectionFullDesc. Returns null if the node is missing or is
		/// not a section.
		/// </summary>
		public ReportDoc2Section GetTopLevelSection(string reportName, string sectionFullDesc)
		{
			return SelectSingleNode(string.Format("/{0}[@Name=\"{1}\"]/S[@Name=\"{2}\"]/S[@Desc=\"{3}\"]", "TEMPLATE", reportName, "BODY", sectionFullDesc)) as ReportDoc2Section;
		}

		/// <summary>
		/// Reads the first EXT_NOTES child; returns an empty MultiLangString when the document has
		/// none.
		/// </summary>
		public MultiLangString GetNotes()
		{
			var doc = this;
			MultiLangString notes = new MultiLangString();
			ReportDoc2Notes docNotes = doc.Children.FirstOrDefault(n => n is ReportDoc2Notes) as ReportDoc2Notes;
			if (docNotes != null)
				notes = new MultiLangString(docNotes.NotesContent);
			return notes;
		}

		/// <summary>
		/// Creates and attaches an EXT_NOTES child on first use, so repeated calls update one node
		/// instead of adding more.
		/// </summary>
		public void SetNotes(MultiLangString notes)
		{
			var doc = this;
			ReportDoc2Notes docNotes = doc.Children.FirstOrDefault(n => n is ReportDoc2Notes) as ReportDoc2Notes;
			if (docNotes == null)
			{
				docNotes = new ReportDoc2Notes();
				doc.Children.Add(docNotes);
			}
			docNotes.NotesContent = notes.ToString();
		}

		#region Profile Copy methods

		/// <summary>
		/// Walks the subtree under node, but not node itself. Each child with a non-empty Profile
		/// goes through UpdateProfileSetting, so a child listing the source profile also gains the
		/// target. A child listing the target without the source has the target removed. Only
		/// sections are descended into.
		/// </summary>
		public static void CopyProfileSetting(ReportDoc2TokenBase node, string srcProfileCode, string trgProfileCode)
		{
			if (node != null)
			{
				foreach (ReportDoc2TokenBase child in node.Children)
				{
					var profileSetting = child.Profile;
					if (!string.IsNullOrEmpty(profileSetting))
					{
						var profile = profileSetting;
						UpdateProfileSetting(ref profile, srcProfileCode, trgProfileCode);
						child.Profile = profile;
					}
					if (child is ReportDoc2Section)
						CopyProfileSetting(child, srcProfileCode, trgProfileCode);
				}
			}
		}

		/// <summary>
		/// The profile is a comma-separated list of codes; only src and trg are upper-cased, and if
		/// the list contains '!' both get a '!' prefix. Matching is by substring. For example,
		/// "A,B" with src b and trg C becomes "A,B,C".
		/// </summary>
		private static void UpdateProfileSetting(ref string updateStr, string src, string trg)
		{
			if (updateStr.Length == 0)
				return;

			// make string to uppercase for all concerned
			src = src.ToUpper();
			trg = trg.ToUpper();

			if (updateStr.IndexOf('!') != -1)
			{
				src = "!" + src;
				trg = "!" + trg;
			}

			var indexSrc = updateStr.IndexOf(src);
			var indexTrg = updateStr.IndexOf(trg);
			if (indexSrc != -1 && indexTrg == -1)
				updateStr = updateStr + "," + trg;
			else if (indexSrc == -1 && indexTrg != -1)
			{
				// At the start of the list, the code is removed with its following comma unless it
				// is the whole string; elsewhere the preceding comma goes with it. For example,
				// "C,A" becomes "A" and "A,C" becomes "A".
				if (indexTrg == 0)
				{
					if (updateStr.Length > trg.Length)
						updateStr = updateStr.Remove(indexTrg, trg.Length + 1);
					else
						updateStr = updateStr.Remove(indexTrg, trg.Length);
				}
				else
					updateStr = updateStr.Remove(indexTrg - 1, trg.Length + 1);
			}
		}
		#endregion Profile Copy methods

		/// <summary>
		/// Returns an empty string unless nodePath contains DATAPATH_BUILDER. Otherwise it walks
		/// Parent links up from the addressed node to the DATAPATH_BUILDER ancestor, prepending one
		/// "(,opt)" group per ancestor. Here opt is the part of the ancestor's DataOptions before
		/// the first comma, or '?' when it has none, and placeholder sections add nothing. For
		/// example, field F under a section with DataOptions "X,Y" under DATAPATH_BUILDER gives
		/// "(,X)F".
		/// </summary>
		public string GetDataPath(string nodePath)
		{
			var dataPath = new StringBuilder();
			if (nodePath.IndexOf("DATAPATH_BUILDER") == -1)
				return dataPath.ToString();

			ReportDoc2TokenBase node;
			node = SelectSingleNode(nodePath);
			string tokenOrFieldName = node.Name;

			// Relies on the Parent links that ReportDoc2List sets on Add and Insert.
			while (node.Parent != null)
			{
				node = node.Parent;
				if (node is ReportDoc2Section && ((ReportDoc2Section)node).Placeholder)
					continue;
				if (node.Name == "DATAPATH_BUILDER")
					break;
				string str = "";
				str += "(";
				str += ",";
				var secDataOptions = (node is ReportDoc2Section) ? ((ReportDoc2Section)node).DataOptions : "";
				if (string.IsNullOrEmpty(secDataOptions))
					str += '?';
				else
				{
					var commaIndex = secDataOptions.IndexOf(',');
					if (commaIndex != -1)
						str += secDataOptions.Substring(0, commaIndex);
					else
						str += secDataOptions;
				}
				str += ")";
				dataPath.Insert(0, str);
			}
			dataPath.Append(tokenOrFieldName);
			return dataPath.ToString();
		}

		public ReportDoc2TokenBase FindNodeByDescriptionPath(string xmlPath, string descPath)
		{
			int newBegPath = xmlPath.IndexOf("/S[@") + "/S[@".Length;
			string newXmlPath = xmlPath.Substring(0, newBegPath);
			int firstBackSlash = descPath.IndexOf('\\');

			do
			{
				// trim off from prev "/" at beginning of new search
				xmlPath = xmlPath.Substring(newBegPath, xmlPath.Length - newBegPath);
				newBegPath = xmlPath.IndexOf("/S[@") + "/S[@".Length;

				newXmlPath += "Desc=\"";
				string subDescPath = ((firstBackSlash == -1) && (descPath.Length != 0)) ? descPath : descPath.Substring(0, firstBackSlash);
				newXmlPath = newXmlPath + subDescPath + "\"]";

				if (firstBackSlash == -1) // no more descs
					break;

				newXmlPath += "/S[@";
				descPath = descPath.Substring(firstBackSlash + 1, descPath.Length - firstBackSlash - 1);
				firstBackSlash = descPath.IndexOf('\\');
			} while (firstBackSlash != 0);

			return SelectSingleNode(newXmlPath);
		}

		/// <summary>
		/// Images are included when the IncludeImages attribute is on or when an images template is
		/// named.
		/// </summary>
		public bool IncludeImages()
		{
			return IncludeImagesProperty || !string.IsNullOrEmpty(ImagesTemplate);
		}

		/// <summary>
		/// Maps a definition type to the Name and Description used for its root. Valuation shares
		/// ESTIMATE here, while CreateDefinitionDoc gives it VALUATION, and unlisted values give
		/// empty strings.
		/// </summary>
		public static void GetDefinitionAttributes(DefinitionTypeEnum defType, out string name, out string desc)
		{
			switch (defType)
			{
				case DefinitionTypeEnum.None:
					name = "NONE";
					desc = "NONE";
					break;
				case DefinitionTypeEnum.Estimate:
				case DefinitionTypeEnum.Valuation:
					name = "ESTIMATE";
					desc = "Estimate Definition";
					break;
				case DefinitionTypeEnum.PriceList:
					name = "PRICELIST";
					desc = "PriceList Definition";
					break;
				case DefinitionTypeEnum.Sketch:
					name = "SKETCH";
					desc = "Sketch Definition";
					break;
				case DefinitionTypeEnum.Image:
					name = "IMAGE";
					desc = "Image Definition";
					break;
				case DefinitionTypeEnum.WorkOrder:
					name = "WORKORDER";
					desc = "Work Order Definition";
					break;
				case DefinitionTypeEnum.BidComparison:
					name = "BIDCOMPARISON";
					desc = "Work Order Bid Comparison Definition";
					break;
				case DefinitionTypeEnum.MergedEstimateClaimManager:
					name = "MERGED ESTIMATE/CLAIMMANAGER";
					desc = "Merged Estimate/ClaimManager Definition";
					break;
				default:
					name = string.Empty;
					desc = string.Empty;
					break;
			}
		}

		/// <summary>
		/// Picks the root Name and Description for defType; an unlisted value leaves both empty.
		/// </summary>
		public static ReportDoc2 CreateDefinitionDoc(DefinitionTypeEnum defType)
		{
			string templateName = "";
			string templateDesc = "";
			switch (defType)
			{
				case DefinitionTypeEnum.None:
					templateName = "NONE";
					templateDesc = "NONE";
					break;
				case DefinitionTypeEnum.Estimate:
					templateName = "ESTIMATE";
					templateDesc = "Estimate Definition";
					break;
				case DefinitionTypeEnum.Valuation:
					templateName = "VALUATION";
					templateDesc = "Valuation Definition";
					break;
				case DefinitionTypeEnum.PriceList:
					templateName = "PRICELIST";
					templateDesc = "PriceList Definition";
					break;
				case DefinitionTypeEnum.Sketch:
					templateName = "SKETCH";
					templateDesc = "Sketch Definition";
					break;
				case DefinitionTypeEnum.Image:
					templateName = "IMAGE";
					templateDesc = "Image Definition";
					break;
				case DefinitionTypeEnum.WorkOrder:
					templateName = "WORKORDER";
					templateDesc = "Work Order Definition";
					break;
				case DefinitionTypeEnum.BidComparison:
					templateName = "BIDCOMPARISON";
					templateDesc = "Work Order Bid Comparison Definition";
					break;
				case DefinitionTypeEnum.MergedEstimateClaimManager:
					templateName = "MERGED ESTIMATE/CLAIMMANAGER";
					templateDesc = "Merged Estimate/ClaimManager Definition";
					break;
			}
			return CreateDefinitionDoc(templateName, templateDesc);
		}

		/// <summary>
		/// Builds a designer document, written with a DESIGNER root, holding HEADER, FOOTER and
		/// BODY sections in that order; the collection initializer adds them through Children.Add.
		/// </summary>
		private static ReportDoc2 CreateDefinitionDoc(string templateName, string templateDesc)
		{
			var header = new ReportDoc2Section { Name = "HEADER", Description = "Header" };
			var footer = new ReportDoc2Section { Name = "FOOTER", Description = "Footer" };
			var body = new ReportDoc2Section { Name = "BODY", Description = "ReportBody" };
			return new ReportDoc2Designer
			{
				Name = templateName,
				Description = templateDesc,
				Children = { header, footer, body }
			};
		}

		/// <summary>
		/// Margins are written as attributes and left out of the XML while they are 0, as
		/// DefaultValue says.
		/// </summary>
		[XmlAttribute("RightMargin")]
		[DefaultValue(0)]
		public float RightMargin { get; set; }

		[XmlAttribute("LeftMargin")]
		[DefaultValue(0)]
		public float LeftMargin { get; set; }

		[XmlAttribute("TopMargin")]
		[DefaultValue(0)]
		public float TopMargin { get; set; }

		[XmlAttribute("BottomMargin")]
		[DefaultValue(0)]
		public float BottomMargin { get; set; }

		[XmlAttribute("Orientation")]
		[DefaultValue("")]
		public string Orientation { get { return _orientation ?? ""; } set { _orientation = value; } }

		[XmlAttribute("LetterHead")]
		[DefaultValue("")]
		public string LetterHead { get { return _letterHead ?? ""; } set { _letterHead = value; } }

		[XmlAttribute("PdfPageEventHelper")]
		[DefaultValue("")]
		public string PdfPageEventHelper { get { return _pdfPageEventHelper ?? ""; } set { _pdfPageEventHelper = value; } }

		/// <summary>
		/// Each flag pairs a bool used in code with a string shadow that XmlSerializer reads and
		/// writes. The shadow writes "1" or "0" and is left out while "0". On read it is
		/// lower-cased and parsed by XmlConvert.ToBoolean, so "1", "0", "true" and "False" are
		/// accepted and other text throws.
		/// </summary>
		[XmlIgnore]
		public bool IncludbrimeRel { get; set; }
		[XmlAttribute("IncludbrimeRel")]
		[DefaultValue("0")]
		public string XmlIncludbrimeRel
		{
			get { return (IncludbrimeRel) ? "1" : "0"; }
			set { IncludbrimeRel = XmlConvert.ToBoolean(value.ToLower()); }
		}

		[XmlIgnore]
		public bool IncludeImagesProperty { get; set; }
		[XmlAttribute("IncludeImages")]
		[DefaultValue("0")]
		public string XmlIncludeImages
		{
			get { return (IncludeImagesProperty) ? "1" : "0"; }
			set { IncludeImagesProperty = XmlConvert.ToBoolean(value.ToLower()); }
		}

		[XmlIgnore]
		public bool IncludeLandscape { get; set; }
		[XmlAttribute("IncludeLandscape")]
		[DefaultValue("0")]
		public string XmlIncludeLandscape
		{
			get { return (IncludeLandscape) ? "1" : "0"; }
			set { IncludeLandscape = XmlConvert.ToBoolean(value.ToLower()); }
		}

		[XmlIgnore]
		public bool IncludeSplitRR { get; set; }
		[XmlAttribute("IncludeSplitRR")]
		[DefaultValue("0")]
		public string XmlIncludeSplitRR
		{
			get { return (IncludeSplitRR) ? "1" : "0"; }
			set { IncludeSplitRR = XmlConvert.ToBoolean(value.ToLower()); }
		}

		/// <summary>
		/// These flags use an int shadow instead: any non-zero value reads as true, and the value
		/// is written as 1 or 0.
		/// </summary>
		[XmlIgnore]
		public bool UIShowActivityFilter { get; set; }
		[XmlAttribute("ShowActivityFilter")]
		[DefaultValue(0)]
		public int XmlUIShowActivityFilter
		{
			get { return (UIShowActivityFilter) ? 1 : 0; }
			set { UIShowActivityFilter = (value != 0); }
		}

		[XmlIgnore]
		public bool UICategoryNoShow { get; set; }
		[XmlAttribute("UICategoryNoShow")]
		[DefaultValue(0)]
		public int XmlUICategoryNoShow
		{
			get { return (UICategoryNoShow) ? 1 : 0; }
			set { UICategoryNoShow = (value != 0); }
		}

		[XmlIgnore]
		public bool UICoverageNoShow { get; set; }
		[XmlAttribute("UICoverageNoShow")]
		[DefaultValue(0)]
		public int XmlUICoverageNoShow
		{
			get { return (UICoverageNoShow) ? 1 : 0; }
			set { UICoverageNoShow = (value != 0); }
		}

		[XmlIgnore]
		public bool UIAdditionOptNoShow { get; set; }
		[XmlAttribute("UIAdditionOptNoShow")]
		[DefaultValue(0)]
		public int XmlUIAdditionOptNoShow
		{
			get { return (UIAdditionOptNoShow) ? 1 : 0; }
			set { UIAdditionOptNoShow = (value != 0); }
		}

		[XmlAttribute("version")]
		[DefaultValue(0)]
		public int Version { get; set; }

		/// <summary>
		/// LastModified travels as text through DateTimeToDbFormat and DateTimeFromDbFormat, and
		/// those helpers set the format.
		/// </summary>
		[XmlAttribute("LastModified")]
		[DefaultValue("")]
		public string XmlLastModified
		{
			get { return LastModified.DateTimeToDbFormat(false); }
			set { LastModified = default(DateTime).DateTimeFromDbFormat(value); }
		}
		[XmlIgnore]
		public DateTime LastModified { get; set; }

		[XmlAttribute("FontFileName")]
		[DefaultValue("")]
		public string FontFileName { get { return _fontFileName ?? ""; } set { _fontFileName = value; } }

		[XmlAttribute("ImagesTemplate")]
		[DefaultValue("")]
		public string ImagesTemplate { get { return _imagesTemplate ?? ""; } set { _imagesTemplate = value; } }

		[XmlAttribute("IncludeImagesWhenPackaged")]
		[DefaultValue("")]
		public string IncludeImagesWhenPackaged { get { return _includeImagesWhenPackaged ?? ""; } set { _includeImagesWhenPackaged = value; } }

		/// <summary>
		/// True unless IncludeImagesWhenPackaged is blank, "0" or "false" in any case, so any other
		/// text, such as "yes", counts as on.
		/// </summary>
		[XmlIgnore]
		public bool ImagesIncludedWhenPackaged
		{
			get
			{
				return !string.IsNullOrWhiteSpace(this.IncludeImagesWhenPackaged) && this.IncludeImagesWhenPackaged != "0" && string.Compare(this.IncludeImagesWhenPackaged, "false", StringComparison.CurrentCultureIgnoreCase) != 0;
			}
		}

		/// <summary>
		/// Copies every report-level attribute, blank ones included, and then the section-level
		/// ones through CloneSectionAttributesTo; children are not copied here.
		/// </summary>
		public void CloneReportAttributesTo(ReportDoc2 target)
		{
			target.RightMargin = RightMargin;
			target.LeftMargin = LeftMargin;
			target.TopMargin = TopMargin;
			target.BottomMargin = BottomMargin;
			target.Orientation = Orientation;
			target.LetterHead = LetterHead;
			target.PdfPageEventHelper = PdfPageEventHelper;
			target.IncludbrimeRel = IncludbrimeRel;
			target.IncludeImagesProperty = IncludeImagesProperty;
			target.IncludeLandscape = IncludeLandscape;
			target.IncludeSplitRR = IncludeSplitRR;
			target.UIShowActivityFilter = UIShowActivityFilter;
			target.UICategoryNoShow = UICategoryNoShow;
			target.UICoverageNoShow = UICoverageNoShow;
			target.UIAdditionOptNoShow = UIAdditionOptNoShow;
			target.ExcludeFromParentSelectionList = ExcludeFromParentSelectionList;
			target.Version = Version;
			target.LastModified = LastModified;
			target.FontFileName = FontFileName;
			target.ImagesTemplate = ImagesTemplate;
			target.IncludeImagesWhenPackaged = IncludeImagesWhenPackaged;
			CloneSectionAttributesTo(target);
		}

		/// <summary>
		/// Merges attributes: only values that differ from their defaults overwrite the target,
		/// meaning non-zero margins and version, non-empty strings, true flags and a set
		/// LastModified. A false flag here never clears a true one on the target.
		/// </summary>
		public void AddReportAttributesTo(ReportDoc2 target)
		{
			if (RightMargin != 0)
				target.RightMargin = RightMargin;
			if (LeftMargin != 0)
				target.LeftMargin = LeftMargin;
			if (TopMargin != 0)
				target.TopMargin = TopMargin;
			if (BottomMargin != 0)
				target.BottomMargin = BottomMargin;
			if (!string.IsNullOrEmpty(Orientation))
				target.Orientation = Orientation;
			if (!string.IsNullOrEmpty(LetterHead))
				target.LetterHead = LetterHead;
			if (!string.IsNullOrEmpty(PdfPageEventHelper))
				target.PdfPageEventHelper = PdfPageEventHelper;
			if (IncludbrimeRel)
				target.IncludbrimeRel = IncludbrimeRel;
			if (IncludeImagesProperty)
				target.IncludeImagesProperty = IncludeImagesProperty;
			if (IncludeLandscape)
				target.IncludeLandscape = IncludeLandscape;
			if (IncludeSplitRR)
				target.IncludeSplitRR = IncludeSplitRR;
			if (UIShowActivityFilter)
				target.UIShowActivityFilter = UIShowActivityFilter;
			if (UICategoryNoShow)
				target.UICategoryNoShow = UICategoryNoShow;
			if (UICoverageNoShow)
				target.UICoverageNoShow = UICoverageNoShow;
			if (UIAdditionOptNoShow)
				target.UIAdditionOptNoShow = UIAdditionOptNoShow;
			if (ExcludeFromParentSelectionList)
				target.ExcludeFromParentSelectionList = ExcludeFromParentSelectionList;
			if (Version != 0)
				target.Version = Version;
			if (LastModified != DateTime.MinValue)
				target.LastModified = LastModified;
			if (!string.IsNullOrEmpty(FontFileName))
				target.FontFileName = FontFileName;
			if (!string.IsNullOrEmpty(ImagesTemplate))
				target.ImagesTemplate = ImagesTemplate;
			if (!string.IsNullOrEmpty(IncludeImagesWhenPackaged))
				target.IncludeImagesWhenPackaged = IncludeImagesWhenPackaged;
			AddSectionAttributesTo(target);
		}

		/// <summary>
		/// A blank name clears the flag and sets ShowIfFeatureFlagIsAvailable to false; otherwise
		/// the given nullable value is stored as is, null included.
		/// </summary>
		public void SetFeatureFlagAttributes(string featureFlagName, bool? showIfFlagIsAvailable)
        {
			if (!string.IsNullOrWhiteSpace(featureFlagName))
            {
				FeatureFlag = featureFlagName;
				ShowIfFeatureFlagIsAvailable = showIfFlagIsAvailable;
            }
			else
            {
				FeatureFlag = "";
				ShowIfFeatureFlagIsAvailable = false;
            }
        }

		public override ReportDoc2Type ObjectType { get { return ReportDoc2Type.ReportTemplate; } }
    }

	/// <summary>
	/// Same content as ReportDoc2, but written with a DESIGNER root and reporting ReportDesigner as
	/// its object type.
	/// </summary>
	[XmlRoot("DESIGNER")]
	public class ReportDoc2Designer : ReportDoc2
	{
		public override ReportDoc2Type ObjectType { get { return ReportDoc2Type.ReportDesigner; } }
	}

	/// <summary>
	/// List wrapper that keeps each member's Parent set to the owner passed in: additions set it,
	/// and removals and Clear reset it to null. Tree walks such as GetDataPath depend on this to
	/// climb from a node to its ancestors.
	/// </summary>
	public class ReportDoc2List<T> : IList<T> where T : ReportDoc2TokenBase
	{
		private IList<T> _listImplementation;
		private ReportDoc2TokenBase _parent;

		public ReportDoc2List(ReportDoc2TokenBase parent)
		{
			_parent = parent;
			_listImplementation = new List<T>();
		}
		#region Mandatory Methods

		public IEnumerator<T> GetEnumerator()
		{
			return _listImplementation.GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return _listImplementation.GetEnumerator();
		}

		public void Add(T item)
		{
			item.Parent = _parent;
			_listImplementation.Add(item);
		}

		public void Clear()
		{
			// Parents are cleared before the items are dropped, while the items can still be
			// enumerated.
			foreach (var child in this)
				child.Parent = null;
			_listImplementation.Clear();
		}

		public bool Contains(T item)
		{
			return _listImplementation.Contains(item);
		}

		public void CopyTo(T[] array, int arrayIndex)
		{
			_listImplementation.CopyTo(array, arrayIndex);
		}

		public bool Remove(T item)
		{
			// Parent is cleared only when the item was actually in the list.
			var retVal = _listImplementation.Remove(item);
			if (retVal)
				item.Parent = null;
			return retVal;
		}

		public int Count
		{
			get { return _listImplementation.Count; }
		}

		public bool IsReadOnly
		{
			get { return _listImplementation.IsReadOnly; }
		}
		#endregion // Mandatory Methods

		public int IndexOf(T item)
		{
			return _listImplementation.IndexOf(item);
		}

		public void Insert(int index, T item)
		{
			item.Parent = _parent;
			_listImplementation.Insert(index, item);
		}

		public void RemoveAt(int index)
		{
			// An index at or past Count skips the Parent reset and lets the inner list throw.
			if (index < Count)
				_listImplementation[index].Parent = null;                       // remove our reference to the parent
			_listImplementation.RemoveAt(index);
		}

		public T this[int index]
		{
			get
			{
				return _listImplementation[index];
			}
			set
			{
				// The replaced item loses its Parent and the new one gains the owner; an
				// out-of-range index throws here, before anything changes.
				_listImplementation[index].Parent = null;
				_listImplementation[index] = value;
				value.Parent = _parent;
			}
		}
	}

	/// <summary>
	/// Notes element, written as EXT_NOTES, whose content is stored as the element's text rather
	/// than as an attribute.
	/// </summary>
	[XmlType(TypeName = "EXT_NOTES")]
	public class ReportDoc2Notes : ReportDoc2TokenBase
	{
		[XmlText]
		public string NotesContent { get; set; }

		/// <summary>
		/// Copies the notes text and then the base attributes.
		/// </summary>
		public void CloneNotesAttributesTo(ReportDoc2Notes target)
		{
			target.NotesContent = NotesContent;
			CloneBaseAttributesTo(target);
		}

		/// <summary>
		/// Merges: the notes text overwrites the target's only when it is non-empty, and the base
		/// attributes are merged afterwards.
		/// </summary>
		public void AddNotesAttributesTo(ReportDoc2Notes target)
		{
			if (!string.IsNullOrEmpty(NotesContent))
				target.NotesContent = NotesContent;
			AddBaseAttributesTo(target);
		}

		public override ReportDoc2Type ObjectType { get { return ReportDoc2Type.Notes; } }
	}
}
