using System;
using System.Collections.Generic;
using Core.Data;
using Core.Sys.ScaledXML;
using Core.Sys;
using Core.Rpt.Data;

namespace Core.Rpt.Print
{
	/// <summary>
	/// This class encapsulates all of the logic for removing extraneous data from a case
	/// for printing.
	/// </summary>
	public class DataCleaner
	{
		#region constants
		/// <summary>
		/// Compared with a token's DataPath by exact string equality; a graphic token whose
		/// DataPath is exactly this string marks the report as carrying a signature.
		/// </summary>
		private const string SIGNATURE_DATA_PATH = "(112,85)(2031)";
		#endregion

		#region privateMembers
		/// <summary>raw report source</summary>
		private ReportDocExt _repDoc;
		/// <summary>culture used for cleaning</summary>
		private string _cultureName;
		/// <summary>current report</summary>
		private Report _report = new Report();
		#endregion privateMembers

		#region publicMethods

		/// <summary>
		/// Only sets the culture; nothing is loaded until RunDataCleanerFromFile or
		/// RunDataCleanerFromDoc is called, which lets a derived class hook events on ReportSection
		/// first.
		/// </summary>
		public DataCleaner(string culture)
		{
			_cultureName = culture;
		}

		/// <summary>
		/// constructor
		/// </summary>
		public DataCleaner(string XMLFile, string cultureName)
		{
			_cultureName = cultureName;
			// Loading and cleaning run inside the constructor, so any load failure surfaces from
			// construction.
			RunDataCleanerFromFile(XMLFile);
		}

		/// <summary>
		/// constructor with ReportDocExt
		/// </summary>
		public DataCleaner(ReportDocExt repDocExt, string cultureName)
		{
			_cultureName = cultureName;
			// The passed document is kept by reference, not copied, and populated in place by the
			// cleaning steps.
			RunDataCleanerFromDoc(repDocExt);
		}

		/// <summary>
		/// properties
		/// </summary>
		public Report ReportSection
		{
			get
			{
				return _report;
			}
		}
		/// <summary>
		/// read in a raw XML case, and populate the report section
		/// </summary>
		/// <param name="XMLFile">case</param>
		public void RunDataCleanerFromFile(string XMLFile)
		{
			// get the casename, without directory and extension
			int idx  = XMLFile.LastIndexOf(@"\");
			// Any earlier document is replaced, but _report is reused, so calling a Run method
			// twice copies sections into the same report again.
			_repDoc = new ReportDocExt();
			_repDoc.Doc.LoadFile(XMLFile);
			Element root = _repDoc.Doc.HeadElement;
			_report.NodePath = ReportDocExt.GetNodePath(root);
			// copy all objects from the node path
			_report.Name = XMLFile.Substring(idx+1, XMLFile.Substring(idx+1).Length-4).ToUpper();
			// don't do merge for clean
			_repDoc.GetSectionDeepCopy(_report, "",false, true);
			// do the cleaning
			RunDataCleaner();
		}


		/// <summary>
		/// read in the case from doc 
		/// </summary>
		/// <param name="repDocExt"></param>
		public void RunDataCleanerFromDoc(ReportDocExt repDocExt)
		{
			_repDoc = repDocExt;
			Element root = _repDoc.Doc.HeadElement;
			_report.NodePath = ReportDocExt.GetNodePath(root);
			string name;
			MultiLangString desc;
			_repDoc.Doc.GetNameAndDesc(out name, out desc);
			_report.ReportName = name;
			_report.ReportDesc = desc;
			// copy all objects from the node path
			// don't do merge for clean
			_repDoc.GetSectionDeepCopy(_report, "", false, true);
			// do the cleaning
			RunDataCleaner();
		}
		/// <summary>
		/// do the actual cleaning. 
		/// 1. populates variables 
		/// 2. remove empty objects
		/// 3. fix up the layout
		/// </summary>
		private void RunDataCleaner()
		{
			float leftMargin, rightMargin, topMargin, bottomMargin;
			// GetMargins takes right before left, so the out arguments are in that order here;
			// swapping them would mirror the page.
			_repDoc.Doc.GetMargins(out rightMargin, out leftMargin, out topMargin, out bottomMargin);
			_report.LeftMargin = leftMargin;
			_report.TopMargin = topMargin;
			_report.RightMargin = rightMargin;
			_report.BottomMargin = bottomMargin;
			_report.Orientation = _repDoc.GetOrientation();
			_report.LetterHeadOption = _repDoc.GetLetterHead();
			// populate iterative
			Section lkuptable = _report.GetLookupTable();
			// Without a lookup table no field is filled; sorting, preprocessing and repositioning
			// still run.
			if (lkuptable != null)
			{
				// lookup object found... we only do population if we have a lookup object
				// --> need a lookup table to populate iterative settings...
				PopulateIterativeProperties(_report, lkuptable);
			}
			// Clean it up ...
			Section.SortObjectsByYX(_report.Children);
			// pre process 
			Section.PreProcess(_report, _cultureName);
			// resize...  in code until design is finalized
			_report.RepositionChildren(true);
		}

		/// <summary>
		/// populate iterative members of Token and Section class
		/// </summary>
		/// <param name="s">report section to navigate</param>
		/// <param name="lookupSection">lookup section to serve as look-up table</param>
		public void PopulateIterativeProperties(Section s, Section lookupSection)
		{
			// populate the overall property
			if (s.Key > -1)
			{
				// The found child is cast to Section, so a lookup entry with a section's key must
				// be a Section or the cast throws.
				TokenBase tb = lookupSection.FindChildByKey(s.Key);
				Section sec = null;
				if(tb != null)
				{
					sec = (Section)tb;
				}
				if (sec != null)
				{
					s.PopulateFromLookup(sec);
				}
			}
			// The header is populated both before and after the children; the second pass repeats
			// the first, so PopulateFromLookup must tolerate being applied twice.
			if (s.SectionHeader != null)
			{
				PopulateIterativeProperties(s.SectionHeader, lookupSection);
			}
			
			for (int counter = 0; counter < s.ChildrenCount; counter++)
			{
				Token currentToken = s.Children[counter] as Token;
				if (currentToken != null)
				{
					int key = currentToken.Key;
					// they belong to a case object; apply properties from lookup table.
					if (key > -1)
					{
						// Cast assumes the lookup entry for a token key is a Token; each case
						// below further assumes it matches the current token's concrete type,
						// otherwise the cast throws.
						Token lookupToken = (Token)lookupSection.FindChildByKey(key);
						if (lookupToken == null)
						{
                            // A token with no lookup entry keeps its stored value.
                            continue;
						}
						//Populate the report document with case data			
						switch (currentToken.Type)
						{
							case TokenType.Check:
								((CheckToken)currentToken).PopulateFromLookup((CheckToken)lookupToken);
								break;
							case TokenType.Date:
								((DateToken)currentToken).PopulateFromLookup((DateToken)lookupToken);
								break;
							case TokenType.DateTime:
								((DateTimeToken)currentToken).PopulateFromLookup((DateTimeToken)lookupToken);
								break;
							case TokenType.Graphic:
                                GraphicToken imageTok = currentToken as GraphicToken;
                                GraphicToken glookupToken = lookupToken as GraphicToken;
                                if (imageTok == null || glookupToken == null)
                                {
                                    continue;
                                }
                                // Stored pixels only fill an empty image, so an image already
                                // present on the report token is not overwritten.
                                if (imageTok.ImageBytes == null && glookupToken.ImageBytes != null)
                                {
                                    imageTok.ImageBytes = glookupToken.ImageBytes; // insert preloaded pixels
                                }
                                imageTok.PopulateFromLookup(glookupToken);
                                // A graphic flagged DontPrint after population is blanked so the
                                // emptiness check can later drop it.
                                if (imageTok.DontPrint)
                                {
                                    imageTok.ImageBytes = null;
                                    imageTok.CurrentValue = string.Empty;
                                }
								break;
							case TokenType.Label:
                                LabelToken labelTok = (LabelToken)currentToken;
                                labelTok.PopulateFromLookup((LabelToken)lookupToken);
                                // Blanking both Text and CurrentValue makes the label count as
                                // empty in later checks.
                                if (labelTok.DontPrint)
                                {
                                    labelTok.Text = null;
                                    currentToken.CurrentValue = "";
                                }
								break;
							case TokenType.Line:
								((LineToken)currentToken).PopulateFromLookup((LineToken)lookupToken);
								break;
							case TokenType.Numeric:
								((NumericToken)currentToken).PopulateFromLookup((NumericToken)lookupToken);
								break;
							case TokenType.Text:
								((TextToken)currentToken).PopulateFromLookup((TextToken)lookupToken);
								break;
							case TokenType.Time:
								((TimeToken)currentToken).PopulateFromLookup((TimeToken)lookupToken);
								break;
							default:
								currentToken.PopulateFromLookup(lookupToken);
								break;
						}
					}
				}
				else // has to be a section
				{
					Section curSection = s.Children[counter] as Section;
					// don't handle grouping inside group...
					if (curSection != null)
						PopulateIterativeProperties(curSection, lookupSection);
				}
			}
			if (s.SectionHeader != null)
			{
				PopulateIterativeProperties(s.SectionHeader, lookupSection);
			}
		}

		/// <summary>
		/// report cleaner function
		/// does the following for body, header, and footer sections of the report
		/// 1. calls DeterminPrintOnAssoc()
		/// 2. calls CleanItUp()
		/// 3. calls RepositionChildren()
		/// finally removes all empty sections
		/// </summary>
		public void Clean()
		{
			// The body reference is kept so empty-section removal runs only when a body existed;
			// header and footer never get it.
			Section secToClean = _report.GetBody();
			Section body = secToClean;
			if (secToClean != null)
			{
				// Labels are hidden before CleanItUp so that hidden labels are removed along with
				// empty fields in the same pass.
				DeterminPrintOnAssoc(secToClean);
				CleanItUp(secToClean);
				secToClean.RepositionChildren(true);
			}
			secToClean = _report.GetHeader();
			if (secToClean != null)
			{
				DeterminPrintOnAssoc(secToClean);
				CleanItUp(secToClean);
				secToClean.RepositionChildren(true);
			}
			secToClean = _report.GetFooter();
			if (secToClean != null)
			{
				DeterminPrintOnAssoc(secToClean);
				CleanItUp(secToClean);
				secToClean.RepositionChildren(true);
			}
			if (body != null)
				RemoveEmptySections(_report.GetBody());

		}

		#region private members

		/// <summary>
		/// Clears the object's GroupID after reading it; the recursive CleanItUp after groups are
		/// rebuilt relies on this to treat the objects as ungrouped and not regroup them forever.
		/// </summary>
		private static void AddToGroup(List<ObjectGroup> groups, TokenBase o)
		{
			bool found = false;
			int groupID = 0;
			Token t = o as Token;

			if (t != null)
			{
				groupID = t.GroupID;
				// need to clear id so it prints next time...
				t.GroupID = 0;
			}
			else
			{
				Section sec = o as Section;

				if (sec != null)
				{
					groupID = sec.GroupID;
					// need to clear id so it prints next time...
					sec.GroupID = 0;
				}
			}

			// Objects sharing one GroupID land in the same group; a token and a section with equal
			// IDs are grouped together.
			foreach (ObjectGroup og in groups)
			{
				if (og.GroupID == groupID)
				{
					found = true;
					og.AddObject(o);
					break;
				}
			}

			if (!found)
			{
				ObjectGroup newGrp = new ObjectGroup();
				newGrp.GroupID = groupID;
				newGrp.AddObject(o);
				groups.Add(newGrp);
			}
		}

		/// <summary>
		/// do the actual cleaning for a section
		/// 1. recusevely clean all the child sections
		/// 2. group tokens together and make a togather table of all the tokens that belong to each group
		/// 3. check for any signature and mark the report
		/// 4. remove all of the empty tokens
		/// 5. hide all the labels for empty child tokens
		/// 6. remove numeric tokens
		/// 7. call "FixGroup()" for any of the found groups
		/// </summary>
		/// <param name="sec">the section that needs cleaning</param>
		private void CleanItUp(Section sec)
		{
			// The header is cleaned first, separately from the children of this section.
			if (sec.SectionHeader != null)
			{
				CleanItUp(sec.SectionHeader);
			}
			List<ObjectGroup> groups = new List<ObjectGroup>();
			for (int counter = 0; counter < sec.Children.Count; counter++)
			{
				TokenBase o = sec.Children[counter];
				Token t2 = o as Token;

				if (t2 != null)
				{
					// if they are a part of a group, add them to the group and remove it for now
					// the group will be added back in later 
					if (t2.GroupID > 0)
					{
						AddToGroup(groups, o);
						// Removing shifts later children down one index, so the counter steps back
						// to revisit the same index.
						sec.Remove(o);
						counter--;
					}
					else
					{
						// if a signature is found mark the report as having a signature
						CheckForSignature(t2);
						// remove if empty
						if (PrintHelper.IsTokenEmpty(t2, _cultureName))
						{
							sec.Remove(o);
							counter--;
						}
					}
				}
				else
				{
					Section s = o as Section;
					if (s != null)
					{
						// A child section is cleaned before being grouped so its contents are
						// final when group lines are judged empty.
						CleanItUp(s);
						// do the same for groups of sections
						if (s.GroupID > 0)
						{
							AddToGroup(groups, o);
							sec.Remove(o);
							counter--;
						}
					}
				}
			}

			// handle labels for fields that don't exist
			for (int counter = 0; counter < sec.Children.Count; counter++)
			{
				LabelToken lt = sec.Children[counter] as LabelToken;

				if (lt != null)
				{
					string tokenName = lt.AssociatedTokenName;

					// Labels with no associated name are kept regardless.
					if (tokenName.Length > 0)
					{
						if (!DoesTokenExist(tokenName, sec.Children))
						{
							sec.RemoveAt(counter);
							counter--;
						}
					}
				}
				else // remove numeric fields that don't exist
				{
					NumericToken nt = sec.Children[counter] as NumericToken;

					// Only zero values that parse as numbers are dropped, and only when printing a
					// zero is off and no print-only-if condition is set; a non-numeric value is
					// kept.
					if (nt != null && nt.PrintIfZero == false && nt.GetPrintOnlyIf(_cultureName).Length == 0)
					{
						double val;

						if (double.TryParse(nt.CurrentValue, out val) && SysMath.IsZero(val))
						{
							sec.RemoveAt(counter);
							counter--;
						}
					}
				}
			}
			
			// now deal with any group...
			bool foundGroup = false;

			foreach (ObjectGroup og in groups)
			{
				og.FixGroup();
				// Group objects are appended to the end of the list, not returned to their old
				// positions.
				sec.Children.AddRange(og.Objects);
				foundGroup = true;
			}

			// clean it up again if we took any groups apart...
			if (foundGroup)
				CleanItUp(sec);
		}

        private void CheckForSignature(Token t)
        {
            
            // determines if the report contains the signature token.
            // If it does, the report is marked as having a signature
            if (t.Type == TokenType.Graphic && !_report.HasSignature)
            {
                // Checked only on ungrouped tokens; a signature token inside a group does not set
                // the flag.
                if (t.DataPath == SIGNATURE_DATA_PATH)
                {
                    _report.HasSignature = true;
                }
            }
        }

		/// <summary>
		/// if any assoc tokens don't match the name of an object in the
		/// current section, and the label token is still not empty, change it so it'll be empty
		/// </summary>
		/// <param name="secToCheck">section to check</param>
		private void DeterminPrintOnAssoc(Section secToCheck)
		{
			foreach (TokenBase o in secToCheck.Children)
			{
				LabelToken lt = o as LabelToken;
				bool remove = false;
				if (lt != null)
				{
					if (lt.AssociatedTokenName.Length > 0)
					{
						// The lookup is limited to this section, so a label bound to a field in
						// another section is hidden.
						Token temp = secToCheck.GetToken(lt.AssociatedTokenName);

						// if the token doesn't exist in the section, or the associated token is empty,
						// set the label to hidden
						if (temp == null || PrintHelper.IsTokenEmpty(temp, _cultureName))
							remove = true;
					}
		
					if (remove == true)
					{
						lt.CurrentValue = "";
						lt.Text = null;
					}
	
				}
				else // do the same for sections
				{
					Section childSec = o as Section;

					if (childSec != null)
						DeterminPrintOnAssoc(childSec);
				}
			}
		}

		/// <summary>
		/// runs recursevly through all of the report sections and removes empty sections
		/// </summary>
		/// <param name="s"></param>
		private void RemoveEmptySections(Section s)
		{
			// Children are sorted by Y first; iter is fixed before the loop, which is valid
			// because nothing is removed from s.Children here.
			Section.SortObjectsByY(s.Children, true);
			int iter = s.Children.Count;
			for (int i = 0; i < iter; i++)
			{
				Section childSection = s.Children[i] as Section;
				if (childSection != null)
				{
					RemoveEmptySections(childSection);
					// Empty sections are not removed; SizeToContents is set so they collapse when
					// laid out.
					if (childSection.Children.Count < 1 && childSection.SuppressIfEmpty)
						// if section has 0 valid children
						childSection.SizeToContents = true;
					else if (childSection.SuppressIfEmpty)
					{
						// check if it really is empty
						bool emptySection = true;
						for(int c = 0; c < childSection.Children.Count; c++)
						{
							Token t = childSection.Children[c] as Token;
							// if it has a non empty token
							if(t != null)
							{
								if(! PrintHelper.IsTokenEmpty(t, _cultureName))
								{
									emptySection = false;
									break;
								}								
							}
							else if(childSection.Children[c] is Section)
							{
								emptySection = false;
								break;
							}
						}
						if(emptySection)
						{
							childSection.Children.Clear();
							childSection.SizeToContents = true;
						}

					}
				}
			}
		}

		private static bool DoesTokenExist(string tokenName, TokenBaseList tokens)
		{
			bool returnVal = false;

			// Counts down from the end; the order does not change the result, only where the
			// search stops.
			for (int counter = tokens.Count;counter-- > 0;)
			{
				Token current = tokens[counter] as Token;
				if (current != null && current.Name == tokenName)
				{
					returnVal = true;
					break;
				}
			}
			return returnVal;
		}
		#endregion
		
		/// <summary>
		/// returns the report
		/// </summary>
		/// <returns></returns>
		public Report GetReport()
		{
			return _report;
		}

		#endregion publicMethods

		#region privateClASses
		/// <summary>
		/// Holds the objects sharing one GroupID while their lines are rebuilt; empty lines are
		/// removed and lower lines shifted up.
		/// </summary>
		private class ObjectGroup
		{
			private TokenBaseList _objects = new TokenBaseList(0);

			public ObjectGroup()
			{
			}

			private int _groupID;
			public int GroupID
			{
				get
				{
					return _groupID;
				}
				set
				{
					_groupID = value;
				}
			}

			public TokenBaseList Objects
			{
				get
				{
					return _objects;
				}
			}

			public void AddObject(TokenBase t)
			{
				_objects.Add(t);
			}

			public void FixGroup()
			{
				// sort by y...
				Section.SortObjectsByY(_objects, true);

				List<TokenBaseList> lines = new List<TokenBaseList>();
				TokenBaseList line = new TokenBaseList(0);

				for (int counter = 0; counter < _objects.Count; counter++)
				{
					// collect all the objects into lines so we can remove empty lines
					// handle labels here

					LabelToken lt = _objects[counter] as LabelToken;

					if (lt != null && lt.AssociatedTokenName.Length > 0)
					{
						if (!ContainsValidToken(lt.AssociatedTokenName))
						{
							lt.CurrentValue = "";
							lt.Text = null;
						}
					}

					if (line.Count == 0)
					{
						line.Add(_objects[counter]);
					}
					else
					{
						Token t = line[line.Count - 1] as Token;
						
						if (t != null)
						{
							float height = line[line.Count - 1].Height;
							float top = line[line.Count - 1].Top;
							float objectTop = _objects[counter].Top;

							// An object joins the current line if its top falls within the last
							// object's vertical span, so with last top 10 and height 5, tops from
							// 10 to 15 join.
							if (objectTop >= top && objectTop <= top + height)
							{
								line.Add(_objects[counter]);
							}
							else
							{
								lines.Add(line);
								line = new TokenBaseList(0);
								line.Add(_objects[counter]);
							}
						}
						else if (line[line.Count - 1] is Section)
						{
							float height = line[line.Count - 1].Height;
							float top = line[line.Count - 1].Top;
							float objectTop = _objects[counter].Top;

							if (objectTop >= top && objectTop <= top + height)
							{
								line.Add(_objects[counter]);
							}
							else
							{
								lines.Add(line);
								line = new TokenBaseList(0);
								line.Add(_objects[counter]);
							}
						}
					}
				}

				// add in the last line
				lines.Add(line);

				// now, loop through all of the lines, and remove empty lines
				for (int counter = 0; counter < lines.Count; counter++)
				{
					TokenBaseList currentLine = lines[counter];

					if (IsLineEmpty(currentLine))
					{
						// if not last element...
						if (counter < lines.Count - 1)
						{
							// get the change in the line below us
							float changeAmount = GetLineTop(lines[counter + 1]) - GetLineTop(currentLine);

							// move all lines up one...
							int moveCounter = counter + 1;
							// Lines below are moved only when the gap is positive, so overlapping
							// or out-of-order lines stay put.
							while (moveCounter < lines.Count && changeAmount > 0)
							{
								MoveObjectsUp(lines[moveCounter], changeAmount);
								moveCounter++;
							}
						}

						// remove the empty line from the group...
						for (int counterForLine = currentLine.Count; counterForLine-- > 0;)
						{
							_objects.Remove(currentLine[counterForLine]);
						}
					}
				}
			}

			/// <summary>
			/// is line a blank line
			/// </summary>
			/// <param name="line"></param>
			/// <returns></returns>
			static private bool IsLineEmpty(TokenBaseList line)
			{
				Section.SortObjectsByY(line, true);

				bool returnVal = true;

				for (int counter = 0; counter < line.Count; counter++)
				{
					Token t = line[counter] as Token;
					if (t != null)
					{
						// An empty culture is passed here rather than the cleaner's culture, since
						// this nested class holds no reference to it.
						if (PrintHelper.IsTokenEmpty(t, ""))
							continue;
						else
						{
							returnVal = false;
							break;
						}
					}
					else if (line[counter] is Section)
					{
						returnVal = false;
						break;
					}
				}

				return returnVal;
			}

			/// <summary>
			/// get the top of the line
			/// </summary>
			/// <param name="line"></param>
			/// <returns></returns>
			static private float GetLineTop(TokenBaseList line)
			{
				float retVal = 0;

				if (line.Count > 0)
				{
					retVal = line[0].Top;
				}

				return retVal;
			}

			/// <summary>
			/// moves all the objects up by a certain amount
			/// </summary>
			/// <param name="objects"></param>
			/// <param name="changeAmount"></param>
			static private void MoveObjectsUp(TokenBaseList objects, float changeAmount)
			{
				for (int counter = 0; counter < objects.Count; counter++)
				{
					objects[counter].Top = objects[counter].Top - changeAmount;
				}
			}

			/// <summary>
			/// does a token exist in the group, with non null data in it...
			/// </summary>
			/// <param name="tokenName"></param>
			/// <returns></returns>
			private bool ContainsValidToken(string tokenName)
			{
				bool returnVal = false;

				foreach (TokenBase o in _objects)
				{
					Token current = o as Token;

					if (current != null)
					{
						if (current.Name == tokenName)
						{
							// Only the first token with that name is judged; if it is empty the
							// search stops, so a later same-named token with data is ignored.
							if (current.CurrentValue.Length > 0)
							{
								returnVal = true;
								break;
							}
							else
							{
								// needed to remove line below duplicate labels...
								break;
							}
						}
					}
					else if (o is Section)
					{
						// Reaching a section before a matching token counts as valid, keeping the
						// label.
						returnVal = true;
						break;
					}
				}
				return returnVal;
			}
		}
		#endregion
 
	} // end class
}
