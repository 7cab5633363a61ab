/*
 * Holds the residential and condo logic of the valuation data: settings sync, room creation and
 * lookups, and reads and writes of question-section answers. Most answer accessors follow one
 * pattern. They fetch the section's Questions, build a filter from xvDataQuestSectTags for that
 * section, then read or write through ABPair in the project's XpertVars symbol tree. Writers save
 * first and compare old and new values; only on a real change do they flag edits, call
 * CommunicationInstance.Changed and PutFinalNeedsRefresh. AddRooms expands a template room into
 * numbered rooms that AddRoom builds one by one. Several entry points refuse to run when
 * BuildType.IsEldaVio is set.
 */
using System;

using Core.Data;
using Core.Data.Estimation;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi.PL;
using Ixrerio.Data.Contact;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.Res;
using Ixrerio.Data.SystemDoc;

namespace XV
{
	public partial class XVDataRes : XVData
	{
		/// <summary>
		/// Copies the user's current settings into the estimate's XTSettings only when an existing
		/// valuation is reopened (newValuation false); a new valuation keeps whatever XTSettings
		/// already holds. Either way the residential and condo branches push the result through
		/// PutSettings and PutOrigSettings and raise a change notice. When the data is neither
		/// residential nor condo, nothing happens.
		/// </summary>
		public override void GetNewSettings(bool newValuation)
		{
			// Guard comes before any settings are read, so an IsEldaVio build leaves XTSettings
			// untouched.
			if (Core.Data.BuildType.IsEldaVio)
				throw new InvalidOperationException("");

			if (IsResidential)
			{
				bool resUseDefaults = Settings.ResUseDefaults;
				bool resStartupModeWorksheet = Settings.ResStartupModeWorksheet;
				XTSettingsDoc xvSettings = EstData.Xm8State.XTSettings;
				if (!newValuation)
				{
					xvSettings.ResUseDefaults = resUseDefaults;
					// Interview mode is stored as the negation of worksheet mode, so the two
					// residential flags are always opposite; worksheet true gives interview false.
					xvSettings.ResStartupModeInterview = !resStartupModeWorksheet;
					xvSettings.ResStartupModeWorksheet = resStartupModeWorksheet;
				}

				PutSettings(xvSettings);
				// PutOrigSettings re-reads EstData.Xm8State.XTSettings rather than using the
				// local, after PutSettings has stored the same settings as current.
				PutOrigSettings(EstData.Xm8State.XTSettings);
				CommunicationInstance.Changed();
			}
			else if (IsCondoBWI)
			{
				// Unlike the residential branch, the three condo flags are copied independently,
				// so interview and worksheet may both be true or both false.
				bool cndUseDefaults = Settings.CndUseDefaults;
				bool cndInterview = Settings.CndInterview;
				bool cndWorksheet = Settings.CndWorksheet;
				XTSettingsDoc xvSettings = EstData.Xm8State.XTSettings;
				if (!newValuation)
				{
					xvSettings.CndUseDefaults = cndUseDefaults;
					xvSettings.CndInterview = cndInterview;
					xvSettings.CndWorksheet = cndWorksheet;
				}

				PutSettings(xvSettings);
				PutOrigSettings(EstData.Xm8State.XTSettings);
				CommunicationInstance.Changed();
			}
		}

		/// <summary>
		/// Scans the section's questions in order and returns the Desc of the first whose Tag
		/// equals tag by ordinal, case-sensitive comparison. It returns an empty string when no
		/// question matches or the section has no questions.
		/// </summary>
		public string GetDescriptionFromQuestionSection(ResQuestSection questionSection, string tag)
		{
			string desc = "";

			// Get the sections array
			Questions questions = GetQuestions((int)questionSection);
			ABPairSet filter2 = new ABPairSet();
			CreateSectionFilter(filter2, xvDataQuestSectTags[(int)questionSection]);

			int count = questions.Count;
			for (int idx = 0; idx < count; ++idx)
			{
				Question question = questions[idx];

				// if the tags match, return the description
				if (String.Equals(tag, question.Tag))
				{
					desc = question.Desc;
					break;
				}
			}

			return desc;
		}

		public override void PutUserDefinedFeaturesSectionSeen(bool value)
		{
			// Records that the user-defined features UI section has been seen, by its
			// XDR_UI_SECTION index.
			PutUISectionSeen((int)XDR_UI_SECTION.XDR_UI_USER_FEATURES, value);
		}

		/// <summary>
		/// Lazily creates the rooms document on first call and reports true on every call. Later
		/// calls keep the existing instance and do not reapply the grouping root.
		/// </summary>
		public bool OpenXVRooms()
		{
			if (_pXVRooms != null)
				return true;

			_pXVRooms = new XVRoomsDoc(this);
			// The cast requires EstData to be a ProjectDoc; otherwise the language throws
			// InvalidCastException and _pXVRooms is left assigned without a grouping root.
			_pXVRooms.SetGroupingRoot(((ProjectDoc)EstData).RootGroup);
			return true;
		}

		/// <summary>
		/// Maps the residential room group types to their display names; every other type, and the
		/// isFamilyRoom flag, is handled by the base implementation.
		/// </summary>
		[NotNull]
		public override string GetGroupNameFromGroupType(GroupingType grpType, bool isFamilyRoom)
		{
			string name = "";
			switch (grpType)
			{
				case GroupingType.BathHalf:
					name = "Bathroom (half)";
					break;
				case GroupingType.Bath3Q:
					name = "Bathroom (3/4)";
					break;
				case GroupingType.Bath_1_5:
					name = "Bathroom (1 1/2)";
					break;
				case GroupingType.Bed:
					name = "Bedroom";
					break;
				case GroupingType.Dining:
					name = "Dining Room";
					break;
				case GroupingType.Laundry:
					name = "Laundry Room";
					break;
				case GroupingType.Util:
					name = "Utility Room";
					break;
				case GroupingType.Entry:
					name = "Entry/Foyer";
					break;
				case GroupingType.Hall:
					name = "Hallway";
					break;
				case GroupingType.Nook:
					name = "Nook";
					break;
				case GroupingType.WalkInCloset:
					name = "Walk-in Closet";
					break;
				case GroupingType.Recreation:
					name = "Recreation Room";
					break;
				case GroupingType.Office:
					name = "Office";
					break;
				case GroupingType.Library:
					name = "Library";
					break;
				case GroupingType.Pantry:
					name = "Pantry";
					break;
				case GroupingType.PoolArea:
					name = "Pool Area";
					break;
				default:
					name = base.GetGroupNameFromGroupType(grpType, isFamilyRoom);
					break;
			}

			return name;
		}

		public void DeleteRoom(int grpID)
		{
			// Removes the group from the estimate data by ID; this method raises no change notice
			// of its own.
			EstData.DeleteGroup(grpID);
		}

		/// <summary>
		/// Seeds a room's own answers from the project-level answers of one question section, for
		/// every question in that section. Nothing is copied until the matching UI section has been
		/// seen.
		/// </summary>
		public void AssignValue(XVRoomDoc room, ResQuestSection section, XDR_UI_SECTION uiSection)
		{
			if (GetUISectionSeen((int)uiSection))
			{
				Questions questions = GetQuestions((int)section);
				ABSymbolTree3Doc vars = ((ProjectDoc)EstData).Info.XpertVars;
				int count = questions.Count;
				ABPairSet filter2 = new ABPairSet();
				CreateSectionFilter(filter2, xvDataQuestSectTags[(int)section]);

				for (int idx = 0; idx < count; ++idx)
				{
					string tag = questions[idx].Tag;
					// The pair starts with answer 0, and the answer is read back as an int
					// whatever its stored type.
					ABPair varAndAns = new ABPair(tag, 0);

					vars.GetAnswer(filter2, varAndAns);
					int answer = varAndAns.Answer.GetInt();

					// Skips the copy when the room's answers for this section were edited, so user
					// edits on the room are not overwritten. The flag does not change inside the
					// loop, so either every tag is copied or none is.
					if (!room.GetQuestionSectionEdited((int)section))
					{
						ABPairSet roomFilter = new ABPairSet();
						ABPair vAndA = new ABPair(tag, answer);
						CreateSectionFilter(roomFilter, xvDataQuestSectTags[(int)section]);
						room.XpertVars.SaveAnswer(roomFilter, vAndA);
					}
				}
			}
		}

		/// <summary>
		/// For each size index of the template, adds roomSizeCounts[index] rooms. roomSizeCounts
		/// must hold at least as many entries as pTemp.RoomSizeValues. Example: counts {2, 0, 1}
		/// add two rooms of size 0 and one of size 2, all copying the template's type, description
		/// and below-grade flag.
		/// </summary>
		public void AddRooms(XVRoomDoc pTemp, int[] roomSizeCounts, bool fillInputDataBlocks)
		{
			if (Core.Data.BuildType.IsEldaVio)
				throw new InvalidOperationException("");

			int sizes = pTemp.RoomSizeValues.Count;
			// True only for the first AddRoom call in this batch and cleared after it, so the
			// cached room input data is reset once per AddRooms call, not once per room.
			bool resetCachedRoomInputData = true;
			for (int roomSizeIdx = 0; roomSizeIdx < sizes; ++roomSizeIdx)
			{
				int counter = roomSizeCounts[roomSizeIdx];
				for (int idx = 0; idx < counter; idx++)
				{
					int sf = 0;
					GroupingType grpType = pTemp.Type;
					// Only these area-based types copy the template's TotalSF; others pass 0.
					// AddRoom applies sf for the same set of types.
					if (grpType == GroupingType.Attached ||
					    grpType == GroupingType.BaseMent ||
					    grpType == GroupingType.Exterior ||
					    grpType == GroupingType.Greenhouse ||
					    grpType == GroupingType.Porch ||
					    grpType == GroupingType.PoolArea ||
					    grpType == GroupingType.Sunroom)
					{
						sf = pTemp.TotalSF;
					}

					bool isFamilyRoom = pTemp.IsFamilyRoom;

					int seqNum;
					if (isFamilyRoom)
					{
						// Family rooms share one counter per size index regardless of group type;
						// other rooms count per type and size. Pre-increment means a counter at 0
						// gives the first new room sequence number 1, and the next gets 2.
						seqNum = ++_familyRoomSizeSequenceNumbers[roomSizeIdx];
					}
					else
					{
						seqNum = ++_roomSizeSequenceNumbers[(int)grpType, roomSizeIdx];
					}

					string pDesc = pTemp.Desc;
					string name = GetGroupNameFromGroupType(grpType, isFamilyRoom);
					bool belowGrade = pTemp.BelowGrade;

					AddRoom(grpType, roomSizeIdx, seqNum, pDesc, sf, name, belowGrade, fillInputDataBlocks, resetCachedRoomInputData);
					resetCachedRoomInputData = false;
				}
			}
		}

		/// <summary>
		/// Builds one XVRoomDoc with the next free ID, a code and description set from name, square
		/// footage for area types, and the below-grade flag. It then initializes the room, assigns
		/// its summary group, size index and sequence number, and appends it to XVRooms with a
		/// change notice.
		/// </summary>
		public void AddRoom(GroupingType grpType, int rs, int seqNum, string pDesc, int sf, string name,
		                    bool belowGrade, bool fillInputDataBlocks, bool resetCachedRoomInputData)
		{
			if (Core.Data.BuildType.IsEldaVio)
				throw new InvalidOperationException("");

			XVRoomDoc newRoom = new XVRoomDoc();
			// The ID is read before the room is added to XVRooms.
			int id = XVRooms.NextAvailID;

			newRoom.XVRooms = XVRooms;
			newRoom.ID = id;
			newRoom.Type = grpType;

			newRoom.SetCodeAndDesc(name, Xm8Tables.GroupCode, id, Xm8State.Translator);

			switch (grpType)
			{
				case GroupingType.Attached:
				case GroupingType.BaseMent:
				case GroupingType.Exterior:
				case GroupingType.Greenhouse:
				case GroupingType.Porch:
				case GroupingType.PoolArea:
				case GroupingType.Sunroom:
					newRoom.TotalSF = sf;
					break;
			}

			newRoom.BelowGrade = belowGrade;

			XVRoomDoc pTemp = newRoom;
			// Initialization runs before the summary group is computed, and before RoomSize and
			// SequenceNum are assigned, so it sees the type, square footage and below-grade flag
			// but not the size or sequence.
			InitializeRoom(pTemp, true, fillInputDataBlocks, resetCachedRoomInputData);

			newRoom.RoomSummaryGroup = GetRoomSummaryGroup(newRoom);

			newRoom.RoomSize = rs;
			newRoom.SequenceNum = seqNum;

			XVRooms.Add(newRoom);
			CommunicationInstance.Changed();
		}

		public override bool ValuationIsLegalForCompletion(PriceList pl)
		{
			if (Core.Data.BuildType.IsEldaVio)
				throw new InvalidOperationException("");

			// Convenience overload: the prompt text filled in by the full check is discarded.
			string prompt = "";
			return ValuationIsLegalForCompletion(pl, ref prompt);
		}

		/// <summary>
		/// Before the final legality check, a valuation with no rooms whose rooms UI section was
		/// seen gets default room counts and default structure input when defaults apply. Defaults
		/// apply for residential with ResUseDefaults or for any condo. Example: residential without
		/// ResUseDefaults and no rooms goes straight to FinalValuationIsLegal. So this check can
		/// modify the valuation.
		/// </summary>
		public override bool ValuationIsLegalForCompletion(PriceList pl, ref string pInfoStr)
		{
			if (Core.Data.BuildType.IsEldaVio)
				throw new InvalidOperationException("");

			bool hasRooms = XVRooms.Count() > 0;

			if (!hasRooms && GetUISectionSeen((int)XDR_UI_SECTION.XDR_UI_ROOMS))
			{
				if ((IsResidential && Settings.ResUseDefaults) || IsCondoBWI)
				{
					PutRoomCountDefaults();
					FillStructureDefaultInputData(false);
				}
			}

			return FinalValuationIsLegal(pl, ref pInfoStr);
		}

		/// <summary>
		/// Sections 3 to 5, 7 to 18 and 20 must be seen; 0, 1, 2, 6, 19, negatives and anything
		/// above 20 need not be.
		/// </summary>
		protected override bool RequiredToSeeSection(int section)
		{
			bool result;

			switch (section)
			{
				case 3:
				case 4:
				case 5:
				case 7:
				case 8:
				case 9:
				case 10:
				case 11:
				case 12:
				case 13:
				case 14:
				case 15:
				case 16:
				case 17:
				case 18:
				case 20:
					result = true;
					break;
				default:
					result = false;
					break;
			}

			return result;
		}

		/// <summary>
		/// Starts from AverageWallHeightNotFromRooms, falling back to 8 when that is 0, then
		/// overrides it with the group's "HH" variable if present and parseable as a double.
		/// Example: average 0 and HH "9.5" gives 9.5; average 0 and HH empty gives 8.
		/// </summary>
		public override double GetRoomHeight(int grpID)
		{
			object answer;

			double result = AverageWallHeightNotFromRooms;
			if (result == 0)
				result = 8;

			if (EstData.GetVariableValueForGrp(grpID, 0, "HH", out answer, false))
			{
				string strHeight = answer.ToString();

				double h;
				if (!String.IsNullOrEmpty(strHeight) && SysConvert.StringToDouble(strHeight, out h))
					result = h;
			}

			return result;
		}

		/// <summary>
		/// Returns null when the file yields no estimate data; otherwise wraps it with the condo
		/// bare-walls-in flag and populates the object through ReadFromEstData before returning.
		/// </summary>
		public static XVDataRes CreateFromCompressedFile(string fileName, bool isCondoBareWallsIn,
		                                                 Ixrerio.Interface.ITables.IXm8State xm8State)
		{
			var data = XVData.CreateEstDataFromFile(fileName, xm8State);
			if (data == null)
				return null;

			var xv = new XVDataRes(data, isCondoBareWallsIn);
			xv.ReadFromEstData();

			return xv;
		}

		/// <summary>
		/// Returns "Group -- Desc" for the first question whose Tag equals t when its Group is
		/// non-empty, or just Desc otherwise. Example: group "Roof" and desc "Dormers" give "Roof
		/// -- Dormers". It returns an empty string when no tag matches.
		/// </summary>
		public string GetUINameFromQuestionSectionAndTag(ResQuestSection qs, string t)
		{
			// Get the questions array
			Questions questions = GetQuestions((int)qs);

			// Get the vars
			ABSymbolTree3Doc vars = ((ProjectDoc)EstData).Info.XpertVars;

			// Create the filter
			ABPairSet filter2 = new ABPairSet();

			// Get the count
			int count = questions.Count;

			// Create the filter
			CreateSectionFilter(filter2, xvDataQuestSectTags[(int)qs]);

			for (int i = 0; i < count; ++i)
			{
				if (questions[i].Tag == t)
				{
					string buf = "";
					string desc = questions[i].Desc;
					string grp = questions[i].Group;

					// See if there is a group
					if (grp.Length > 0)
					{
						buf = grp;
						buf += " -- ";
						buf += desc;
					}
					else
						buf = desc;

					return buf;
				}
			}

			return "";
		}

		/// <summary>
		/// Reads the Profile answer only for a tag that is one of the Profile questions, as an int;
		/// an unknown structType returns 0 without querying the symbol tree.
		/// </summary>
		public int GetPercentStructType(string structType)
		{
			Questions questions = GetQuestions((int)ResQuestSection.Profile);

			// Get the vars
			ABSymbolTree3Doc vars = ((ProjectDoc)EstData).Info.XpertVars;

			// Create the filter
			ABPairSet filter2 = new ABPairSet();

			// Get the count
			int count = questions.Count;

			// Create the filter
			CreateSectionFilter(filter2, xvDataQuestSectTags[(int)ResQuestSection.Profile]);

			for (int idx = 0; idx < count; ++idx)
			{
				string foundType = questions[idx].Tag;

				if (foundType == structType)
				{
					ABPair structTypeAndAnswer = new ABPair(foundType, 0);
					vars.GetAnswer(filter2, structTypeAndAnswer);

					int foundTypePercent = structTypeAndAnswer.Answer.GetInt();
					return foundTypePercent;
				}
			}

			return 0;
		}

		/// <summary>
		/// Returns the Profile question description for the matching tag, or an empty string when
		/// none matches.
		/// </summary>
		public string GetStructTypeDesc(string structType)
		{
			Questions questions = GetQuestions((int)ResQuestSection.Profile);

			// Get the vars
			ABSymbolTree3Doc vars = ((ProjectDoc)EstData).Info.XpertVars;

			// Create the filter
			ABPairSet filter2 = new ABPairSet();

			// Get the count
			int count = questions.Count;

			// Create the filter
			CreateSectionFilter(filter2, xvDataQuestSectTags[(int)ResQuestSection.Profile]);

			for (int idx = 0; idx < count; ++idx)
			{
				if (questions[idx].Tag == structType)
				{
					return questions[idx].Desc;
				}
			}

			return "";
		}

		/// <summary>
		/// Same lookup as GetStructTypeDesc, against the Quality section.
		/// </summary>
		public string GetQualityDesc(string quality)
		{
			Questions questions = GetQuestions((int)ResQuestSection.Quality);

			// Get the vars
			ABSymbolTree3Doc vars = ((ProjectDoc)EstData).Info.XpertVars;

			// Create the filter
			ABPairSet filter2 = new ABPairSet();

			// Get the count
			int count = questions.Count;

			// Create the filter
			CreateSectionFilter(filter2, xvDataQuestSectTags[(int)ResQuestSection.Quality]);

			for (int idx = 0; idx < count; ++idx)
			{
				if (questions[idx].Tag == quality)
				{
					return questions[idx].Desc;
				}
			}

			return "";
		}

		/// <summary>
		/// Same lookup against the Purpose section.
		/// </summary>
		public string GetStructPurposeDesc(string structPurpose)
		{
			Questions questions = GetQuestions((int)ResQuestSection.Purpose);

			// Get the vars
			ABSymbolTree3Doc vars = ((ProjectDoc)EstData).Info.XpertVars;

			// Create the filter
			ABPairSet filter2 = new ABPairSet();

			// Get the count
			int count = questions.Count;

			// Create the filter
			CreateSectionFilter(filter2, xvDataQuestSectTags[(int)ResQuestSection.Purpose]);

			for (int idx = 0; idx < count; ++idx)
			{
				if (questions[idx].Tag == structPurpose)
				{
					return questions[idx].Desc;
				}
			}

			return "";
		}

		/// <summary>
		/// Like GetPercentStructType but for the Foundation section: the answer is read only for a
		/// known tag, otherwise the result is 0.
		/// </summary>
		public int GetPercentFoundConstr(string foundConstr)
		{
			Questions questions = GetQuestions((int)ResQuestSection.Foundation);

			// Get the vars
			ABSymbolTree3Doc vars = ((ProjectDoc)EstData).Info.XpertVars;

			// Create the filter
			ABPairSet filter2 = new ABPairSet();

			// Get the count
			int count = questions.Count;

			// Create the filter
			CreateSectionFilter(filter2, xvDataQuestSectTags[(int)ResQuestSection.Foundation]);

			for (int idx = 0; idx < count; ++idx)
			{
				string foundType = questions[idx].Tag;

				if (foundType == foundConstr)
				{
					ABPair foundTypeAndAnswer = new ABPair(foundType, 0);
					vars.GetAnswer(filter2, foundTypeAndAnswer);

					int foundTypePercent = foundTypeAndAnswer.Answer.GetInt();
					return foundTypePercent;
				}
			}

			return 0;
		}

		/// <summary>
		/// Same tag-checked int read for the FoundationMaterial section.
		/// </summary>
		public int GetPercentFoundWallMat(string foundMatl)
		{
			Questions questions = GetQuestions((int)ResQuestSection.FoundationMaterial);

			// Get the vars
			ABSymbolTree3Doc vars = ((ProjectDoc)EstData).Info.XpertVars;

			// Create the filter
			ABPairSet filter2 = new ABPairSet();

			// Get the count
			int count = questions.Count;

			// Create the filter
			CreateSectionFilter(filter2, xvDataQuestSectTags[(int)ResQuestSection.FoundationMaterial]);

			for (int idx = 0; idx < count; ++idx)
			{
				string foundType = questions[idx].Tag;

				if (foundType == foundMatl)
				{
					ABPair foundTypeAndAnswer = new ABPair(foundType, 0);
					vars.GetAnswer(filter2, foundTypeAndAnswer);

					// Get the found wall material
					int foundTypePercent = foundTypeAndAnswer.Answer.GetInt();
					return foundTypePercent;
				}
			}

			return 0;
		}

		/// <summary>
		/// Reads the answer for tag as an int without checking that tag belongs to the
		/// FoundationOptions questions.
		/// </summary>
		public int GetFoundationOptionValue(string tag)
		{
			Questions questions = GetQuestions((int)ResQuestSection.FoundationOptions);

			// Get the vars
			ABSymbolTree3Doc vars = ((ProjectDoc)EstData).Info.XpertVars;

			// Create the filter
			ABPairSet filter2 = new ABPairSet();

			// Create the filter
			CreateSectionFilter(filter2, xvDataQuestSectTags[(int)ResQuestSection.FoundationOptions]);

			ABPair varAndAns = new ABPair(tag, 0);
			vars.GetAnswer(filter2, varAndAns);

			// Get the result
			int result = varAndAns.Answer.GetInt();
			return result;
		}

		/// <summary>
		/// Same direct int read as GetFoundationOptionValue, for the RoofFeatures section.
		/// </summary>
		public int GetRoofFeatureValue(string tag)
		{
			Questions questions = GetQuestions((int)ResQuestSection.RoofFeatures);

			// Get the vars
			ABSymbolTree3Doc vars = ((ProjectDoc)EstData).Info.XpertVars;

			// Create the filter
			ABPairSet filter2 = new ABPairSet();

			// Create the filter
			CreateSectionFilter(filter2, xvDataQuestSectTags[(int)ResQuestSection.RoofFeatures]);

			ABPair varAndAns = new ABPair(tag, 0);
			vars.GetAnswer(filter2, varAndAns);

			// Get the result
			int result = varAndAns.Answer.GetInt();
			return result;
		}

		/// <summary>
		/// Always saves the new value, but only when it differs from the old one does it flag the
		/// section and tag as edited, notify and request a final refresh. Example: old 2, new 2
		/// saves without flagging anything.
		/// </summary>
		public void PutRoofFeatureValue(string tag, int value)
		{
			Questions questions = GetQuestions((int)ResQuestSection.RoofFeatures);

			// Get the vars
			ABSymbolTree3Doc vars = ((ProjectDoc)EstData).Info.XpertVars;

			// Create the filter
			ABPairSet filter2 = new ABPairSet();

			// Create the filter
			CreateSectionFilter(filter2, xvDataQuestSectTags[(int)ResQuestSection.RoofFeatures]);

			ABPair varAndAns = new ABPair(tag, 0);
			vars.GetAnswer(filter2, varAndAns);

			int oldValue = varAndAns.Answer.GetInt();

			ABPair varAndAns2 = new ABPair(tag, value);
			vars.SaveAnswer(filter2, varAndAns2);

			if (oldValue != value)
			{
				PutQuestionSectionEdited((int)ResQuestSection.RoofFeatures, true);
				PutTagEditedForQuestionSection((int)ResQuestSection.RoofFeatures, tag, true);

				CommunicationInstance.Changed();
				PutFinalNeedsRefresh();
			}
		}

		/// <summary>
		/// Reads the InteriorOptions answer as a double, unlike the int readers above.
		/// </summary>
		public double GetInteriorOptionValue(string tag)
		{
			Questions questions = GetQuestions((int)ResQuestSection.InteriorOptions);

			// Get the vars
			ABSymbolTree3Doc vars = ((ProjectDoc)EstData).Info.XpertVars;

			// Create the filter
			ABPairSet filter2 = new ABPairSet();

			// Create the filter
			CreateSectionFilter(filter2, xvDataQuestSectTags[(int)ResQuestSection.InteriorOptions]);

			ABPair varAndAns = new ABPair(tag, 0);
			vars.GetAnswer(filter2, varAndAns);

			// Get the result
			double result = varAndAns.Answer.GetDouble();
			return result;
		}

		/// <summary>
		/// Returns the tag of the question at index in the given section; index is not
		/// range-checked here.
		/// </summary>
		public string GetTagForQuestionSectionAndIndex(int questionSection, int index)
		{
			var questions = GetQuestions(questionSection);

			// Get the vars
			var vars = ((ProjectDoc)EstData).Info.XpertVars;

			// Create the filter
			var filter2 = new ABPairSet();

			// Get the count
			int count = questions.Count;

			// Create the filter
			CreateSectionFilter(filter2, xvDataQuestSectTags[(int)questionSection]);

			return questions[index].Tag;
		}

		/// <summary>
		/// Zeroes every Foundation percentage through PutPercentFoundConstr. Each value that was
		/// nonzero therefore flags the Foundation section and raises its own change notice and
		/// refresh.
		/// </summary>
		public void ClearFoundationConstructionPercentages()
		{
			Questions questions = GetQuestions((int)ResQuestSection.Foundation);

			// Get the vars
			ABSymbolTree3Doc vars = ((ProjectDoc)EstData).Info.XpertVars;

			// Create the filter
			ABPairSet filter2 = new ABPairSet();

			// Get the count
			int count = questions.Count;

			// Create the filter
			CreateSectionFilter(filter2, xvDataQuestSectTags[(int)ResQuestSection.Foundation]);

			for (int idx = 0; idx < count; ++idx)
			{
				string foundType = questions[idx].Tag;
				PutPercentFoundConstr(foundType, 0);
			}
		}

		/// <summary>
		/// Stores the flag in the local per-section array, so qs must be a valid index, then
		/// forwards it with the section's tag to the tag-based overload.
		/// </summary>
		public override void PutQuestionSectionEdited(int qs, bool value)
		{
			_questionSectionsEdited[qs] = value;
			PutQuestionSectionEdited(value, GetQuestionSectionTag(qs));
		}

		/// <summary>
		/// Out-of-range group types read as not edited instead of throwing.
		/// </summary>
		public bool GetRoomTypeEdited(GroupingType grpType)
		{
			bool result = (int)grpType > -1 && ((int)grpType) < _roomTypesEdited.Count &&
			              _roomTypesEdited[(int)grpType];

			return result;
		}

		/// <summary>
		/// Out-of-range group types are ignored, so nothing is recorded for them.
		/// </summary>
		public void PutRoomTypeEdited(GroupingType grpType, bool value)
		{
			if ((int)grpType > -1 && ((int)grpType < _roomTypesEdited.Count))
				_roomTypesEdited[(int)grpType] = value;
		}

		/// <summary>
		/// Saves the value only for a tag that belongs to the Profile questions; an unknown tag
		/// changes nothing. An unchanged value stops after the save. The Profile section is flagged
		/// edited only if _profileEdited is already set. In defaults mode (residential with
		/// ResUseDefaults, or any condo), a change also triggers
		/// CheckFoundationConstructionDefault.
		/// </summary>
		public void PutPercentStructType(string structType, int value)
		{
			Questions questions = GetQuestions((int)ResQuestSection.Profile);

			// Get the vars
			ABSymbolTree3Doc vars = ((ProjectDoc)EstData).Info.XpertVars;

			// Create the filter
			ABPairSet filter2 = new ABPairSet();

			// Get the count
			int count = questions.Count;

			// Create the filter
			CreateSectionFilter(filter2, xvDataQuestSectTags[(int)ResQuestSection.Profile]);

			for (int idx = 0; idx < count; ++idx)
			{
				string foundType = questions[idx].Tag;

				if (foundType == structType)
				{
					ABPair structTypeAndAnswer = new ABPair(foundType, 0);
					vars.GetAnswer(filter2, structTypeAndAnswer);

					int oldValue = structTypeAndAnswer.Answer.GetInt();

					ABPair structTypeAndAnswer2 = new ABPair(foundType, value);
					vars.SaveAnswer(filter2, structTypeAndAnswer2);

					if (oldValue == value)
						break;

					if (_profileEdited)
						PutQuestionSectionEdited((int)ResQuestSection.Profile, true);

					CommunicationInstance.Changed();
					PutFinalNeedsRefresh();

					if (!((IsResidential && Settings.ResUseDefaults) || IsCondoBWI))
						break;

					CheckFoundationConstructionDefault();
					break;
				}
			}
		}

		/// <summary>
		/// Setter notifies and requests a final refresh only when the value actually changes;
		/// assigning the current value is a no-op.
		/// </summary>
		public bool StyleDefaultsApplied
		{
			get { return _styleDefaultsApplied; }
			set
			{
				if (_styleDefaultsApplied != value)
				{
					_styleDefaultsApplied = value;
					CommunicationInstance.Changed();
					PutFinalNeedsRefresh();
				}
			}
		}

		/// <summary>
		/// Same change-only notification as StyleDefaultsApplied.
		/// </summary>
		public bool FoundationDefaultsApplied
		{
			get { return _foundationDefaultsApplied; }
			set
			{
				if (_foundationDefaultsApplied != value)
				{
					_foundationDefaultsApplied = value;
					CommunicationInstance.Changed();
					PutFinalNeedsRefresh();
				}
			}
		}

		/// <summary>
		/// Same change-only notification as StyleDefaultsApplied.
		/// </summary>
		public bool NonFoundationDefaultsApplied
		{
			get { return _nonFoundationDefaultsApplied; }
			set
			{
				if (_nonFoundationDefaultsApplied != value)
				{
					_nonFoundationDefaultsApplied = value;
					CommunicationInstance.Changed();
					PutFinalNeedsRefresh();
				}
			}
		}

		/// <summary>
		/// Saves the Foundation percentage only for a known tag, and on a real change flags the
		/// whole section, not the tag, as edited before notifying.
		/// </summary>
		public void PutPercentFoundConstr(string foundConstr, int value)
		{
			Questions questions = GetQuestions((int)ResQuestSection.Foundation);

			// Get the vars
			ABSymbolTree3Doc vars = ((ProjectDoc)EstData).Info.XpertVars;

			// Create the filter
			ABPairSet filter2 = new ABPairSet();

			// Get the count
			int count = questions.Count;

			// Create the filter
			CreateSectionFilter(filter2, xvDataQuestSectTags[(int)ResQuestSection.Foundation]);

			for (int idx = 0; idx < count; ++idx)
			{
				string foundType = questions[idx].Tag;

				if (foundType == foundConstr)
				{
					ABPair foundTypeAndAnswer = new ABPair(foundType, 0);
					vars.GetAnswer(filter2, foundTypeAndAnswer);

					int oldValue = foundTypeAndAnswer.Answer.GetInt();

					ABPair foundTypeAndAnswer2 = new ABPair(foundType, value);
					vars.SaveAnswer(filter2, foundTypeAndAnswer2);

					if (oldValue == value)
						break;

					PutQuestionSectionEdited((int)ResQuestSection.Foundation, true);

					CommunicationInstance.Changed();
					PutFinalNeedsRefresh();
					break;
				}
			}
		}

		/// <summary>
		/// Like PutRoofFeatureValue: always saves, and on change flags both the FoundationOptions
		/// section and this tag.
		/// </summary>
		public void PutFoundationOptionValue(string tag, int value)
		{
			Questions questions = GetQuestions((int)ResQuestSection.FoundationOptions);

			// Get the vars
			ABSymbolTree3Doc vars = ((ProjectDoc)EstData).Info.XpertVars;

			// Create the filter
			ABPairSet filter2 = new ABPairSet();

			// Create the filter
			CreateSectionFilter(filter2, xvDataQuestSectTags[(int)ResQuestSection.FoundationOptions]);

			ABPair varAndAns = new ABPair(tag, 0);
			vars.GetAnswer(filter2, varAndAns);

			int oldValue = varAndAns.Answer.GetInt();

			ABPair varAndAns2 = new ABPair(tag, value);
			vars.SaveAnswer(filter2, varAndAns2);

			if (oldValue != value)
			{
				PutQuestionSectionEdited((int)ResQuestSection.FoundationOptions, true);
				PutTagEditedForQuestionSection((int)ResQuestSection.FoundationOptions, tag, true);

				CommunicationInstance.Changed();
				PutFinalNeedsRefresh();
			}
		}

		public void PutInteriorOptionValue(string tag, double value)
		{
			Questions questions = GetQuestions((int)ResQuestSection.InteriorOptions);

			// Get the vars
			ABSymbolTree3Doc vars = ((ProjectDoc)EstData).Info.XpertVars;

			// Create the filter
			ABPairSet filter2 = new ABPairSet();

			// Create the filter
			CreateSectionFilter(filter2, xvDataQuestSectTags[(int)ResQuestSection.InteriorOptions]);

			ABPair varAndAns = new ABPair(tag, 0);
			vars.GetAnswer(filter2, varAndAns);

			double oldValue = varAndAns.Answer.GetDouble();

			ABPair varAndAns2 = new ABPair(tag, value);
			vars.SaveAnswer(filter2, varAndAns2);

			// The change test uses SysMath.CompareDoubles returning nonzero, not ==, before
			// flagging the section and tag and notifying.
			if (SysMath.CompareDoubles(oldValue, value) != 0)
			{
				PutQuestionSectionEdited((int)ResQuestSection.InteriorOptions, true);
				PutTagEditedForQuestionSection((int)ResQuestSection.InteriorOptions, tag, true);

				CommunicationInstance.Changed();
				PutFinalNeedsRefresh();
			}
		}

		/// <summary>
		/// Stores four results from a calculation pass under the standard filter: the quality used
		/// as a string, and total square footage, structure square footage and interior wall height
		/// as doubles. It raises no change notice.
		/// </summary>
		public void SaveCalculatedValues(XVDataResCalc dataCalc)
		{
			ABSymbolTree3Doc vars = ((ProjectDoc)EstData).Info.XpertVars;
			ABPairSet filter = GetStandardFilter();

			WriteString(vars, filter, "CALCULATED_QUALITY", dataCalc.UsedHomeQuality);
			WriteDouble(vars, filter, "CALCULATED_SF", dataCalc.TotalSF);
			WriteDouble(vars, filter, "TOTAL_STRUCT_SF", dataCalc.TotalStructureSF);
			WriteDouble(vars, filter, "AVG_INT_HEIGHT", dataCalc.InteriorWallHeight);
		}
	}
}
