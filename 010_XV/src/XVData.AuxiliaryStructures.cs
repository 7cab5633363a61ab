using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Core.Data;

using Ixrerio.Data.ProjDoc;
using Core.Sys;
using Ixrerio.Data.XV;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Data.XVRes;

namespace XV
{
	/// <summary>
	/// This class is used to load all the initial data for XV. Some initial data used to be read from c:\xv*.dat files.
	/// This class is created in order to read item hierarchy to retrieve. All loaded initial data are set as as member
	/// fields. 
	/// </summary>
	public abstract partial class XVData
	{
		#region Methods for item hierarchy

		/// <summary>
		/// This method reads the item hierarchy file and rebuilds the item hierarchy.
		/// </summary>
		public void RetrieveItemHierarchy()
		{
			StreamReader sr;
			string itemPath;
			string itemData;
			bool getDataBlockNow;
			int lineNumber;
			Dictionary<string, IHBaseDoc> parentDocs;
			
			sr = new StreamReader(File.Open(@"c:\ih.log", FileMode.Open));

			ItemHierarchy ih = ItemHierarchy.OpenCurrentProfileDatabase(ProfileCode);
			IHMainEldaVioDoc doc = ih.EldaVioDoc;

			// The six branches are emptied before any record is read, so the file fully replaces
			// their contents rather than merging with them.
			doc.AgriculturalDoc.RemoveAll();	// This clears the child set
			doc.AuxiliaryStructuresDoc.RemoveAll();
			doc.CommercialDoc.RemoveAll();
			doc.AsBuiltDoc.RemoveAll();
			doc.ManufacturedHomeDoc.RemoveAll();
			doc.ResidentialDoc.RemoveAll();

			itemData = string.Empty;
			itemPath = string.Empty;
			getDataBlockNow = false;
			lineNumber = 0;
			// Maps each accumulated path prefix, such as "A\B\", to the node already built for it,
			// so that records sharing a prefix attach under the same header and a node is never
			// added twice.
			parentDocs = new Dictionary<string, IHBaseDoc>();

			//------------------------------

			string readLine = sr.ReadLine();

			while (readLine != null)
			{
				lineNumber += 1;
				readLine = readLine.Trim();

				// A line opens a new record when its first four characters match "PATH" without
				// regard to case; any other line, including a blank one, is data for the current
				// record.
				if (string.Compare(readLine, 0, "PATH", 0, 4, true) == 0)
				{
					// The previous record is written only once its data is complete, which is when
					// the next PATH line is seen; the last record is flushed after the loop.
					if (getDataBlockNow)
					{
						WriteRecordToItemHierarchy(doc, parentDocs, itemPath, ref itemData);
						itemData = "";
					}
					int s1 = readLine.IndexOf('=');
					if (s1 == -1)
					{
						if (!BuildType.IsEldaVio)
						{
                            OnShowErrorBox(XVRS.PATH_NOT_FOLLOWED_BY_EQ_SIGN_IN_LINE_0(lineNumber.ToString()));
						}
						// Stops on the first malformed PATH line without saving and without
						// closing the reader, so records written before it are not saved by this
						// call.
						return;
					}
					// The path ends before the last backslash, so the final segment of the PATH
					// value is dropped; the search for '=' must succeed first or the scan below
					// has no start.
					int l = readLine.LastIndexOf('\\');
					// Skips spaces after '='; a line ending in '=' followed only by spaces would
					// run past the end and throw.
					for (s1 = s1 + 1; readLine.Substring(s1, 1) == " "; s1 += 1)
					{
					}

					itemPath = readLine.Substring(s1, l - s1);

					getDataBlockNow = true;
					// The line after each PATH line is read and discarded without being added to
					// the data block, so the counter is advanced to keep error line numbers in
					// step with the file.
					lineNumber += 1;
					sr.ReadLine();

				}
				else
				{
					itemData = itemData + readLine + "\n";
				}

				readLine = sr.ReadLine();
			}

			if (getDataBlockNow)
			{
				WriteRecordToItemHierarchy(doc, parentDocs, itemPath, ref itemData);
			}

			sr.Close();

			if (!BuildType.IsEldaVio)
			{
                OnShowErrorBox(XVRS.ITEM_HIERARCHY_RETRIEVED);
			}
			// Saving comes last so the hierarchy is written only after every record has been
			// attached.
			ih.Save();
		}

		//---------------------------------

		private static void WriteRecordToItemHierarchy(IHMainEldaVioDoc pEldaVioDoc, Dictionary<string, IHBaseDoc> parentDocs, string path, ref string data)
		{
			// An empty separator array makes TrimEnd remove trailing white space, which takes away
			// the final "\n" added per line.
			data = data.TrimEnd(new char[]{});

			string tmpStr = "";
			// The name passed by reference receives the last path segment, but the caller discards
			// it.
			GetPathLocalKey(pEldaVioDoc, parentDocs, path, ref tmpStr, data);	// Craft the new key
		}

		//---------------------------------

		private static void GetPathLocalKey(IHMainEldaVioDoc pEldaVioDoc, Dictionary<string, IHBaseDoc> parentDocs, string path, ref string name, string data)
		{

			int pos = 0;
			bool pastRoot = false;
			string localPos = "";

			while (pos < path.Length)
			{
				int nextEsc = path.IndexOf('\\', pos);

				string parentPos = localPos;

				if (nextEsc == -1)
				{
					// A record with no data after trimming creates only its header nodes and no
					// data node.
					if (data.Length == 0)
					{
						break;
					}

					name = path.Substring(pos);
					IHDataDoc thatData = new IHDataDoc();
					thatData.Data = data;
					thatData.Description = name;

					IHBaseDoc parentDoc;
					if (parentDocs.TryGetValue(parentPos, out parentDoc))
					{
						parentDoc.Attach(thatData);
						return;
					}
					else
					{
						// The data node is dropped when its parent prefix was never registered,
						// which happens when no branch name appears in the path.
						break;
					}
				}
				else
				{
					string name1 = path.Substring(pos, nextEsc - pos);

					localPos += name1 + "\\";

					IHBaseDoc hDoc;

					if (pastRoot)
					{
						IHHeaderDoc hHeaderDoc = new IHHeaderDoc();
						hHeaderDoc.Description = name1;
						IHBaseDoc parentDoc;
						IHBaseDoc testDoc;

						// A header is attached only the first time its prefix is seen, so repeated
						// prefixes in later records reuse the existing node.
						if (parentDocs.TryGetValue(parentPos, out parentDoc) && !parentDocs.TryGetValue(localPos, out testDoc))
						{
							parentDoc.Attach(hHeaderDoc);
						}

						hDoc = hHeaderDoc;
						if (!parentDocs.ContainsKey(localPos))
						{
							parentDocs.Add(localPos, hDoc);
						}
					}

					// Branch segments are checked after the header step, so a branch name
					// appearing after the root is still mapped to its fixed root node, and the
					// header just built for that prefix stays registered instead.
					if (name1 == AGRICULTURAL_ITEM_HIER_BRANCH)
					{
						hDoc = pEldaVioDoc.AgriculturalDoc;
						pastRoot = true;
						if (!parentDocs.ContainsKey(localPos))
						{
							parentDocs.Add(localPos, hDoc);
						}
					}
					else if (name1 == AUXILIARY_STRUCTURES_ITEM_HIER_BRANCH)
					{
						hDoc = pEldaVioDoc.AuxiliaryStructuresDoc;
						pastRoot = true;
						if (!parentDocs.ContainsKey(localPos))
						{
							parentDocs.Add(localPos, hDoc);
						}
					}
					else if (name1 == COMMERCIAL_ITEM_HIER_BRANCH)
					{
						hDoc = pEldaVioDoc.CommercialDoc;
						pastRoot = true;
						if (!parentDocs.ContainsKey(localPos))
						{
							parentDocs.Add(localPos, hDoc);
						}
					}
					else if (name1 == AB_ITEM_HIER_BRANCH)
					{
						hDoc = pEldaVioDoc.AsBuiltDoc;
						pastRoot = true;
						if (!parentDocs.ContainsKey(localPos))
						{
							parentDocs.Add(localPos, hDoc);
						}
					}
					else if (name1 == MH_ITEM_HIER_BRANCH)
					{
						hDoc = pEldaVioDoc.ManufacturedHomeDoc;
						pastRoot = true;
						if (!parentDocs.ContainsKey(localPos))
						{
							parentDocs.Add(localPos, hDoc);
						}
					}
					else if (name1 == RES_ITEM_HIER_BRANCH)
					{
						hDoc = pEldaVioDoc.ResidentialDoc;
						pastRoot = true;
						if (!parentDocs.ContainsKey(localPos))
						{
							parentDocs.Add(localPos, hDoc);
						}
					}
				}
				// When the last segment is reached with data, the loop exits through return or
				// break above, so this line only advances past a backslash.
				pos = nextEsc + 1;
			}
		}

		#endregion

		#region methods for auxiliary structures

		/// <summary>
		/// This function sets functions to use.
		/// </summary>
		protected virtual void SetFunctions()
		{ 
		    
		 }


		/// <summary>
		/// This function loads inputs for auxiliary structures
		/// </summary>
		/// <returns></returns>
		protected bool LoadAuxiliaryStructuresInput()
		{
			string path = INPUT_ITEM_HIER_BRANCH + @"\" + VERSION_IXRERIO_ITEM_HIER_BRANCH + @"\" + @"AUX";

			List<string> pathList = new List<string>();
			pathList.Add(path);
			IHBlockArray blocks = new IHBlockArray();

			// The flag is set for the duration of the lookup and restored only when it succeeds;
			// on failure it is left true.
			bool backUpIsAuxiliaryStructure = IsAuxiliaryStructures;
			IsAuxiliaryStructures = true;

			// Read inputs for auxiliary structures from item hierarchy
			if (GetConditionalDataBlocks(pathList, blocks) == true)
			{
				IsAuxiliaryStructures = backUpIsAuxiliaryStructure;
				AuxiliaryStructureInputs structInputs = new AuxiliaryStructureInputs();
				AuxiliaryStructureInput structInput = new AuxiliaryStructureInput();

				// This gets all the descrition and tag blocks from the Item Hierarchy
				foreach (IHBlock iBlock in blocks)
				{
					int cmdEnd;
					string command,commandData;
					bool commandIsClosing;
					string data = iBlock.Data;
					bool bTagFound = false;

					cmdEnd = 0;

					// Each block may hold several inputs. An input is closed when a later TAG
					// follows a description, so a TAG without a description in between overwrites
					// the pending tag instead of starting a new entry.
					while (ParseCommand(out command, out commandData, ref cmdEnd, out commandIsClosing, data, "", ""))
					{
						if (command == "TAG")
						{
							if (bTagFound == true)
							{
								// Finish the previous input
								structInputs.Add(structInput);
								// Get ready to add a new input
								structInput = new AuxiliaryStructureInput();
								bTagFound = false;
							}
							structInput.Tag = commandData;
						}
						else if (command == TAG_DESC)
						{
							structInput.Desc = commandData;
							bTagFound = true;
						}
						else if (command == "QUESTIONS")
						{
							structInput.QuestionsString = commandData; 
						}
						else if (command == "AF")
						{
							bool archFees;
							// The value is lowered before parsing; text that is not true or false
							// leaves the flag at its default.
							if (bool.TryParse(commandData.ToLower(), out archFees) == true)
							{
								structInput.AF = archFees;
							}
						}
						else if (command == "PERMIT")
						{
							bool permit;
							if (bool.TryParse(commandData.ToLower(), out permit) == true)
							{
								structInput.Permit = permit;
							}
						}
					}

					// Finish the input.
					if (bTagFound == true)
					{
						structInputs.Add(structInput);
						structInput = new AuxiliaryStructureInput();
					}
				}

				// The field is replaced only when the blocks were found, so a failed load leaves
				// it null and the property will try again on the next access.
				_auxStructInputs = structInputs;
				return true;
			}
			return false;
		}

		//------------------------

		/// <summary>
		///  Load Auxiliary Structure Questions
		/// </summary>
		/// <returns></returns>
		protected bool LoadAuxiliaryStructureQuestions()
		{
			string path = INPUT_ITEM_HIER_BRANCH + @"\" + @"QUESTIONS";

			List<string> pathList = new List<string>();
			pathList.Add(path);
			IHBlockArray blocks = new IHBlockArray();

			bool backUpIsAuxiliaryStructure = IsAuxiliaryStructures;
			IsAuxiliaryStructures = true;

			// Read questions for auxiliary structures from item hierarchy
			if (GetConditionalDataBlocks(pathList, blocks) == true)
			{
				IsAuxiliaryStructures = backUpIsAuxiliaryStructure;
				AuxiliaryStructureQuestion structQuestion = new AuxiliaryStructureQuestion();
				AuxiliaryStructureQuestions structQuestions = new AuxiliaryStructureQuestions();

				// This gets all the descrition and tag blocks from the Item Hierarchy
				foreach (IHBlock iBlock in blocks)
				{
					int cmdEnd;
					string command, commandData;
					bool commandIsClosing;
					string data = iBlock.Data;
					bool bTagFound = false;

					cmdEnd = 0;

					while (ParseCommand(out command, out commandData, ref cmdEnd, out commandIsClosing, data, "", ""))
					{
						if (command == "TAG")
						{
							if (bTagFound == true)
							{
								// Finish the previous input
								structQuestions.Add(structQuestion.Tag, structQuestion);
								// Get ready to add a new input
								structQuestion = new AuxiliaryStructureQuestion();
								bTagFound = false;
							}
							structQuestion.Tag = commandData;
						}
						else if (command == TAG_DESC)
						{
							structQuestion.Desc = commandData;
							bTagFound = true;
						}
						else if (command == "TYPE")
						{
							structQuestion.Type = structQuestion.StringToAuxiliaryStructureQuestionType(commandData);
						}
						else if (command == "ATTR")
						{
							structQuestion.SetQuestionAttribute(commandData);
						}
					}
					// Finish the question
					if (bTagFound == true)
					{
						structQuestions.Add(structQuestion.Tag, structQuestion);
						structQuestion = new AuxiliaryStructureQuestion();
					}
				}

				_auxStructQuestions = structQuestions;
				return true;
			}
			return false;
		}

		//------------------------

		/// <summary>
		/// Load Auxiliary Structures List Questions
		/// </summary>
		/// <returns></returns>
		protected bool LoadAuxiliaryStructureLists()
		{
			string path = INPUT_ITEM_HIER_BRANCH + @"\" + @"LISTS";

			List<string> pathList = new List<string>();
			pathList.Add(path);
			IHBlockArray blocks = new IHBlockArray();

			bool backUpIsAuxiliaryStructure = IsAuxiliaryStructures;
			IsAuxiliaryStructures = true;

			// Read questions for auxiliary structures from item hierarchy
			if (GetConditionalDataBlocks(pathList, blocks) == true)
			{
				IsAuxiliaryStructures = backUpIsAuxiliaryStructure;
				AuxiliaryStructureListQuestions listStructQuestions = new AuxiliaryStructureListQuestions();

				// This gets all the descrition and tag blocks from the Item Hierarchy
				foreach (IHBlock iBlock in blocks)
				{
					int cmdEnd;
					string command, commandData;
					bool commandIsClosing;
					string data = iBlock.Data;
					bool bTagFound = false;

					
					cmdEnd = 0;
					AuxiliaryStructureQuestionLists listStructQuestionLists = new AuxiliaryStructureQuestionLists();
					AuxiliaryStructureListQuestion listStructQuestion = new AuxiliaryStructureListQuestion();

					// The last element of the block path is the list tag
					string listTag = iBlock.Path;
					char[] charSeparators = new char[] { '\\' };
					string[] path1 = listTag.Split(charSeparators, StringSplitOptions.RemoveEmptyEntries);
					string pathTag = path1[path1.Length - 1];

					while (ParseCommand(out command, out commandData, ref cmdEnd, out commandIsClosing, data, "", ""))
					{
						if (command == "TAG")
						{
							if (bTagFound == true)
							{
								listStructQuestionLists.Add(listStructQuestion);
								listStructQuestion = new AuxiliaryStructureListQuestion();
								bTagFound = false;
							}
							listStructQuestion.Tag = commandData;
						}
						else if (command == TAG_DESC)
						{
							listStructQuestion.Desc = commandData;
							bTagFound = true;
						}
					}

					if (bTagFound == true)
					{
						listStructQuestionLists.Add(listStructQuestion);
					}

					listStructQuestions.Add(pathTag, listStructQuestionLists);
				}

				_auxStructListQuestions = listStructQuestions;
				return true;
			}
			return false;
		}

		#endregion

		#region auxiliary Structures aug. 2010

		/// <summary>
		/// Inputs list object for Auxiliary Structures
		/// </summary>
		public AuxiliaryStructureInputs AuxStructInputs
		{
			get
			{
				if (_auxStructInputs == null)
				{
					// Loads once on first use. A failed load is reported each time and the
					// property returns null until a later load succeeds.
					if (LoadAuxiliaryStructuresInput() == false)
					{
						string path = ELDAVIO_ITEM_HIER_BRANCH + @"\" + AUXILIARY_STRUCTURES_ITEM_HIER_BRANCH + @"\" + INPUT_ITEM_HIER_BRANCH + @"\" + @"AUX";
						string text = XVRS._0_IS_MISSING_FROM_THE_ITEM_HIERARCHY(path);
						if (!BuildType.IsEldaVio)
						{
							OnShowErrorBox(text);
						}
						LogCalcResult(text);
					}
				}
				return _auxStructInputs;
			}
		}

		//----------------------------

		/// <summary>
		/// Questions list object for Auxiliary Structures
		/// </summary>
		public AuxiliaryStructureQuestions AuxStructQuestions
		{
			get
			{
				if (_auxStructQuestions == null)
				{
					if (LoadAuxiliaryStructureQuestions() == false)
					{
						string path = ELDAVIO_ITEM_HIER_BRANCH + @"\" + AUXILIARY_STRUCTURES_ITEM_HIER_BRANCH + @"\" + INPUT_ITEM_HIER_BRANCH + @"\" + @"QUESTIONS";
						string text = XVRS._0_IS_MISSING_FROM_THE_ITEM_HIERARCHY(path);
						if (!BuildType.IsEldaVio)
						{
							OnShowErrorBox(text);
						}
						LogCalcResult(text);
					}
				}
				return _auxStructQuestions;
			}
		}

		//------------------------------


		/// <summary>
		/// List Questions list object for Auxiliary Structures
		/// </summary>
		public AuxiliaryStructureListQuestions AuxStructListQuestions
		{
			get
			{
				if (_auxStructListQuestions == null)
				{
					if (LoadAuxiliaryStructureLists() == false)
					{
						// Unlike the messages for inputs and questions, this one reports the path
						// without the leading branch names.
						string path = INPUT_ITEM_HIER_BRANCH + @"\" + @"LISTS";
						string text = XVRS._0_IS_MISSING_FROM_THE_ITEM_HIERARCHY(path);
						if (!BuildType.IsEldaVio)
						{
							OnShowErrorBox(text);
						}
						LogCalcResult(text);
					}
				}
				return _auxStructListQuestions;
			}
		}

		//---------------------
		/// <summary>
		/// This function gets auxiliary structure question from its tag.
		/// </summary>
		/// <param name="questionTag"></param>
		/// <returns></returns>
		public AuxiliaryStructureQuestion GetQuestionFromTag(string questionTag)
		{
			// Indexes by tag directly, so a tag absent from the questions is not handled here.
			return AuxStructQuestions[questionTag];
		}

		//----------------------------

		/// <summary>
		/// This function returns booelan value for arch fees.
		/// </summary>
		/// <param name="auxStructureTag"></param>
		/// <returns></returns>
		public bool AuxiliaryStructureArchFeesApply(string auxStructureTag)
		{
			bool archFeeApply = false;

			foreach (AuxiliaryStructureInput input in AuxStructInputs ?? new AuxiliaryStructureInputs())
			{
				string tag = input.Tag;

				if (string.CompareOrdinal(tag, auxStructureTag) == 0)
				{
					archFeeApply = input.AF;
					break;
				}
			}

			return archFeeApply;
		}

		//-----------------------

		/// <summary>
		/// This function returns boolean value for permits
		/// </summary>
		/// <param name="auxStructureTag"></param>
		/// <returns></returns>
		public bool AuxiliaryStructurePermitsApply(string auxStructureTag)
		{
			bool permitsApply = false;

			foreach (AuxiliaryStructureInput input in AuxStructInputs ?? new AuxiliaryStructureInputs())
			{
				string tag = input.Tag;

				if (string.CompareOrdinal(tag, auxStructureTag) == 0)
				{
					permitsApply = input.Permit;
					break;
				}
			}

			return permitsApply;
		}

		//---------------------

		/// <summary>
		/// This function saves count type question.
		/// </summary>
		/// <param name="attr"></param>
		/// <param name="countValue"></param>
		/// <param name="auxStructure"></param>
		public void SaveCountQuestion(AuxiliaryStructureQuestionAttribute attr, int countValue, XVAuxiliaryStructureDoc auxStructure)
		{
			switch (attr)
			{
				case AuxiliaryStructureQuestionAttribute.SF:
					auxStructure.SF = countValue;
					break;
				case AuxiliaryStructureQuestionAttribute.Length:
					auxStructure.Length = countValue;
					break;
				case AuxiliaryStructureQuestionAttribute.Watt:
					auxStructure.Watt = countValue;
					break;

				default:
					break;
			}
		}

		//---------------------

		/// <summary>
		/// This function saves list type questions.
		/// </summary>
		/// <param name="attr"></param>
		/// <param name="listQuestionTag"></param>
		/// <param name="listQuestionDesc"></param>
		/// <param name="auxStructure"></param>
		public void SaveListQuestion(AuxiliaryStructureQuestionAttribute attr, string listQuestionTag, string listQuestionDesc, XVAuxiliaryStructureDoc auxStructure)
		{
			switch (attr)
			{
				case AuxiliaryStructureQuestionAttribute.Enclosure:
					auxStructure.Enclosure = listQuestionTag;
					auxStructure.EnclosureDesc = listQuestionDesc;
					break;
				case AuxiliaryStructureQuestionAttribute.ExteriorWallFinish:
					auxStructure.ExteriorWallFinish = listQuestionTag;
					auxStructure.ExteriorWallFinishDesc = listQuestionDesc;
					break;
				case AuxiliaryStructureQuestionAttribute.FloorMaterial:
					auxStructure.FloorMaterial = listQuestionTag;
					auxStructure.FloorMaterialDesc = listQuestionDesc;
					break;
				case AuxiliaryStructureQuestionAttribute.Height:
					auxStructure.Height = listQuestionTag;
					auxStructure.HeightDesc = listQuestionDesc;
					break;
				case AuxiliaryStructureQuestionAttribute.Illumination:
					auxStructure.Illumination = listQuestionTag;
					auxStructure.IlluminationDesc = listQuestionDesc;
					break;
				case AuxiliaryStructureQuestionAttribute.Material:
					auxStructure.Material = listQuestionTag;
					auxStructure.MaterialDesc = listQuestionDesc;
					break;
				case AuxiliaryStructureQuestionAttribute.NumberOfStalls:
					auxStructure.NumberOfStalls = listQuestionTag;
					auxStructure.NumberOfStallsDesc = listQuestionDesc;
					break;
				case AuxiliaryStructureQuestionAttribute.PostType:
					auxStructure.PostType = listQuestionTag;
					auxStructure.PostTypeDesc = listQuestionDesc;
					break;
				case AuxiliaryStructureQuestionAttribute.OverPool:
					auxStructure.OverPool = listQuestionTag;
					auxStructure.OverPoolDesc = listQuestionDesc;
					break;

				case AuxiliaryStructureQuestionAttribute.RoofCovering:
					auxStructure.RoofCovering = listQuestionTag;
					auxStructure.RoofCoveringDesc = listQuestionDesc;
					break;

				case AuxiliaryStructureQuestionAttribute.RoofType:
					auxStructure.RoofType = listQuestionTag;
					auxStructure.RoofTypeDesc = listQuestionDesc;
					break;
				case AuxiliaryStructureQuestionAttribute.Size:
					auxStructure.Size = listQuestionTag;
					auxStructure.SizeDesc = listQuestionDesc;
					break;
				case AuxiliaryStructureQuestionAttribute.Type:
					auxStructure.Type = listQuestionTag;
					auxStructure.TypeDesc = listQuestionDesc;
					break;
				case AuxiliaryStructureQuestionAttribute.Width:
					auxStructure.Width = listQuestionTag;
					auxStructure.WidthDesc = listQuestionDesc;
					break;

				default:
					break;
			}
		}

		//---------------------
		/// <summary>
		/// This function checks to see if any auxiliary structure inputs are not answered yet.
		/// </summary>
		/// <returns></returns>
		public bool GetAuxiliaryStructuresAreValid()
		{
			XVAuxiliaryStructuresDoc xvxAuxStructAugDoc = NewXVDoc.AuxiliaryStructures;
			if (xvxAuxStructAugDoc.Count == 0)
			{
				return true;
			}

			XVAuxiliaryStructureDoc auxStructDoc;

			if (xvxAuxStructAugDoc.GetFirst(out auxStructDoc))
			{
				do
				{
					// Get selected aux aux structure's tag
					string structTag = auxStructDoc.Tag;
					List<string> questionTags = GetAuxiliaryStructureQuestionList(structTag);
					AuxiliaryStructureQuestions questions = AuxStructQuestions;
					// Go through its questions
					foreach (string question in questionTags)
					{
						// Every tag in a structure's question list must exist among the loaded
						// questions for this lookup to find it.
						AuxiliaryStructureQuestion questionObject = questions[question];
						AuxiliaryStructureQuestionType questionType = questionObject.Type;
						AuxiliaryStructureQuestionAttribute questionAttribute = questionObject.Attr;

						switch (questionType)
						{
						case AuxiliaryStructureQuestionType.Count:
							int countValue = GetCountAnswerValue(questionAttribute, auxStructDoc);
							if (countValue <= 0)
							{
								return false;
							}
							break;
						case AuxiliaryStructureQuestionType.List:
							string listTag = GetListAnswerTag(questionAttribute, auxStructDoc);
							if (string.IsNullOrEmpty(listTag))
							{
								return false;
							}
							break;

						default:
							break;
						}
					}

				}
				while (xvxAuxStructAugDoc.GetNext(ref auxStructDoc));
			}
			return true;
		}

		//---------------------

		public List<string> GetAuxiliaryStructureQuestionList(string structureTag)
		{
			List<string> questionList = new List<string>();
			AuxiliaryStructureInputs auxiliaryStructInputs = AuxStructInputs;

			if (auxiliaryStructInputs == null)
			{
				return questionList;
			}

			foreach (AuxiliaryStructureInput input in auxiliaryStructInputs)
			{
				// An unknown tag, or null inputs after a failed load, yields an empty list, so
				// that structure's questions are not checked at all.
				if (string.Equals(structureTag, input.Tag))
				{
					questionList = input.Questions;
					break;
				}
			}

			return questionList;
		}

		//--------------------------

		/// <summary>
		/// This function gets count type answer value.
		/// </summary>
		/// <param name="attr"></param>
		/// <param name="auxStructure"></param>
		/// <returns></returns>
		public int GetCountAnswerValue(AuxiliaryStructureQuestionAttribute attr, XVAuxiliaryStructureDoc auxStructure)
		{
			int returnValue = 0;
			switch (attr)
			{
				case AuxiliaryStructureQuestionAttribute.SF:
					returnValue = auxStructure.SF;
					break;
				case AuxiliaryStructureQuestionAttribute.Length:
					returnValue = auxStructure.Length;
					break;
				case AuxiliaryStructureQuestionAttribute.Watt:
					returnValue = auxStructure.Watt;
					break;
				default:
					break;
			}

			return returnValue;
		}

		//----------------------

		/// <summary>
		/// This function gets List type answer tag.
		/// </summary>
		/// <param name="attr"></param>
		/// <param name="auxStructure"></param>
		/// <returns></returns>
		public string  GetListAnswerTag(AuxiliaryStructureQuestionAttribute attr, [NotNull]XVAuxiliaryStructureDoc auxStructure)
		{
			string returnValue = "";
			switch (attr)
			{
				case AuxiliaryStructureQuestionAttribute.Type:
					returnValue = auxStructure.Type;
					break;

				case AuxiliaryStructureQuestionAttribute.Size:
					returnValue = auxStructure.Size;
					break;

				case AuxiliaryStructureQuestionAttribute.RoofCovering:
					returnValue = auxStructure.RoofCovering;
					break;

				case AuxiliaryStructureQuestionAttribute.ExteriorWallFinish:
					returnValue = auxStructure.ExteriorWallFinish;
					break;

				case AuxiliaryStructureQuestionAttribute.Height:
					returnValue = auxStructure.Height;
					break;

				case AuxiliaryStructureQuestionAttribute.PostType:
					returnValue = auxStructure.PostType;
					break;

				case AuxiliaryStructureQuestionAttribute.Enclosure:
					returnValue = auxStructure.Enclosure;
					break;

				case AuxiliaryStructureQuestionAttribute.FloorMaterial:
					returnValue = auxStructure.FloorMaterial;
					break;

				case AuxiliaryStructureQuestionAttribute.Illumination:
					returnValue = auxStructure.Illumination;
					break;

				case AuxiliaryStructureQuestionAttribute.Material:
					returnValue = auxStructure.Material;
					break;

				case AuxiliaryStructureQuestionAttribute.NumberOfStalls:
					returnValue = auxStructure.NumberOfStalls;
					break;

				case AuxiliaryStructureQuestionAttribute.RoofType:
					returnValue = auxStructure.RoofType;
					break;

				case AuxiliaryStructureQuestionAttribute.Width:
					returnValue = auxStructure.Width;
					break;

				case AuxiliaryStructureQuestionAttribute.OverPool:
					returnValue = auxStructure.OverPool;
					break;

				default:
					break;
			}

			return returnValue;
		}

		//------------

		public bool IsValidAuxiliaryStructureTag(string structTag)
		{
			AuxiliaryStructureInputs inputStructs = AuxStructInputs;

			if (inputStructs == null || inputStructs.Count == 0)
			{
				return false;
			}

			// This is not the main building

			string mainStructTag = inputStructs[0].Tag;
			foreach (AuxiliaryStructureInput input in inputStructs)
			{
				// The main-building test does not depend on the loop item; it is repeated on each
				// pass but can only end the loop on the first pass.
				if (string.Equals(structTag, mainStructTag))
				{
					return false;
				}

				string inputTag = input.Tag;
				if (string.Equals(structTag, inputTag))
				{
					return true;
				}
			}

			return false;
		}
		#endregion

		#region Sq Ft Det Functions

		/// <summary>
		/// Gets the detail item corresponding to the ground level from the xm8xvprojsfdetails.xml file.
		/// </summary>
		/// <param name="sfDetailsDoc"></param>
		/// <param name="groundItemsList">This list will contain the ground level items.</param>
		/// <returns>True if there was one and only one ground level item in the sfDetailsDoc.</returns>
		public static bool GetGroundLevelDetailItem([NotNull] XVSqFtDetailsDoc sfDetailsDoc, out List<XVSqFtDetailDoc> groundItemsList)
		{
			int iGrade;
			groundItemsList = new List<XVSqFtDetailDoc>();

			iGrade = XVSqFtUtil.GradeTypeToInt(XVSqFtUtil.GradeType.Ground);

			// Find the detail with Grade = GroundLevel.
			foreach (XVSqFtDetailDoc doc in sfDetailsDoc)
			{
				if (doc.GradeType == iGrade)
				{
					groundItemsList.Add(doc);
				}
			}

			// Every ground-level item is still returned in the list, even when the count is not
			// exactly one and the result is false.
			return (groundItemsList.Count == 1);
		}

		/// <summary>
		/// Gets the detail items of the grade (Level) from sqFtDoc.
		/// </summary>
		/// <param name="sfDetailsDoc">Xml doc file containing square foot details.</param>
		/// <param name="gradeType">Type of grade</param>
		/// <returns>List of detail items.</returns>
		public static List<XVSqFtDetailDoc> GetSFDetailItems(XVSqFtDetailsDoc sfDetailsDoc, XVSqFtUtil.GradeType gradeType)
		{
			List<XVSqFtDetailDoc> retVal = new List<XVSqFtDetailDoc>();
			int iGrade = XVSqFtUtil.GradeTypeToInt(gradeType);

			foreach (XVSqFtDetailDoc sqFtDoc in sfDetailsDoc)
			{
				if (sqFtDoc.GradeType == iGrade)
				{
					retVal.Add(sqFtDoc);
				}
			}

			return retVal;
		}

		/// <summary>
		/// Gets the total square foot from xm8xvprojsfdetails.xml file.
		/// </summary>
		/// <param name="sfDetailsDoc">Xml doc file containing square foot details.</param>
		/// <returns>Returns the total square foot.</returns>
		public static int GetTotalSquareFootageFromSFDetail(XVSqFtDetailsDoc sfDetailsDoc)
		{
			int totalSF = 0;

			foreach (XVSqFtDetailDoc sfDetail in sfDetailsDoc)
			{
				totalSF += sfDetail.TotalSF;
			}

			return totalSF;
		}

		/// <summary>
		/// Gets the square foot of a particular grade from xm8xvprojsfdetails.xml file.
		/// </summary>
		/// <param name="sfDetailsDoc">Xml doc file containing square foot details.</param>
		/// <param name="gradeType">Type of grade.</param>
		/// <param name="includeGroundLevel">If True, include ground level item.</param>
		/// <returns>Returns the square foot of the given grade.</returns>
		public static int GetSquareFootageByGradeFromSFDetail(XVSqFtDetailsDoc sfDetailsDoc, XVSqFtUtil.GradeType gradeType, bool includeGroundLevel)
		{
			int totalSF = 0;

			int iGrade = XVSqFtUtil.GradeTypeToInt(gradeType);
			int iGroundLevel = XVSqFtUtil.GradeTypeToInt(XVSqFtUtil.GradeType.Ground);
			int currentGrade;
			foreach (XVSqFtDetailDoc sfDetail in sfDetailsDoc)
			{
				currentGrade = sfDetail.GradeType;
				// Ground-level area is counted once at most, even when the requested grade is
				// itself ground level, because both conditions share a single test.
				if ( currentGrade == iGrade ||
					(includeGroundLevel == true && currentGrade == iGroundLevel))
				{
					totalSF += sfDetail.TotalSF;
				}
			}

			return totalSF;
		}

		//--------------------------------

		/// <summary>
		/// Assigns data from one sq ft detail to another.
		/// </summary>
		/// <param name="copyTo"></param>
		/// <param name="copyFrom"></param>
		public static void CopySquareFootageDetail(XVSqFtDetailsDoc copyTo, XVSqFtDetailsDoc copyFrom)
		{
			copyTo.Assign(copyFrom);
		}

		//-------------------------------
		/// <summary>
		/// Calculates the profile (Level) given an XV doc.
		/// 1 for single level.
		/// 2 for 2 level.
		/// 3 for 3 level.
		/// 4 for 4 level.
		/// </summary>
		/// <param name="sfDetails"></param>
		/// <returns></returns>
		protected static int GetProfileFromSFDetail(XVSqFtDetailsDoc sfDetails)
		{
			List<XVSqFtDetailDoc> sfDocs;

			if (GetGroundLevelDetailItem(sfDetails, out sfDocs) == false)
			{
				return 0;
			}
			int profile = 1;	// One for main floor.

			sfDocs = GetSFDetailItems(sfDetails, XVSqFtUtil.GradeType.Above);
			profile += sfDocs.Count;

			return profile;
		}
		#endregion
	}
}
