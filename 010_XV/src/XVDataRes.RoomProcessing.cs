#region

using static Ixrerio.Data.XV.Enumerations;
using System;
using System.Collections.Generic;
using Core.Data;
using Core.Data.Estimation;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.XV;
using Ixrerio.Data.XVRes;

#endregion

namespace XV
{
	#region Interface

	public partial class XVDataRes
		: XVData
	{
		#region Old Code To Port

		/// <summary>
		/// For each question in the section, this combines the answers of every room in mriArray
		/// into one answer in inputData. Count sections sum the rooms' answers. Other sections
		/// weight each room's answer by its SFPortion. For example, two rooms with portions 0.6 and
		/// 0.4 that answer 1 and 0 give 0.6, which is stored as a double.
		/// </summary>
		public void FillInputDataFromMRIArray(ABSymbolTree3Doc inputData, MultiRoomInfoArray mriArray, ResQuestSection sect, out bool pAllRoomsSame)
		{
			// Starts true. It is cleared as soon as any question of a non-count section has
			// differing answers across the rooms.
			pAllRoomsSame = true;
			Questions pQuestions = GetQuestions((int)sect);
			bool bIsCount = IsQuestionSectionCount((int)sect);

			// We only need to get answers from one filter - this makes the loop faster
			ABPairSet aFilter = new ABPairSet();
			// Only answers under this section's tag are read and written, so the same question
			// tags in other sections are not touched.
			CreateSectionFilter(aFilter, xvDataQuestSectTags[(int)sect]);

			int iQuestCnt = pQuestions.Count;
			int iNumMRIs = mriArray.Count;

			// Go through questions
			for (int iQuest = 0; iQuest < iQuestCnt; ++iQuest)
			{
				string sTag = pQuestions[iQuest].Tag;
				ABPair pair = new ABPair(sTag, 0.0);

				double dTotal = 0.0;	// tally film-calibrated values from each room
				double dLastValue = 0.0;
				bool bAllSame = true;
				for (int iMRI = 0; iMRI < iNumMRIs; ++iMRI)
				{
					ABSymbolTree3Doc pRoomInputData = mriArray[iMRI].InputData;

					// A room with no answer for the tag contributes 0, which counts toward the
					// total and toward the sameness check.
					int iRoomValue = 0;
					if(pRoomInputData.GetAnswer(aFilter, pair)) iRoomValue = pair.Answer.GetInt();
					if (bIsCount)
					{
						dTotal += iRoomValue;
					}
					else
					{
						double m_dFilmRatio = mriArray[iMRI].SFPortion;
						double dFilmValue = iRoomValue * m_dFilmRatio;
						dTotal += dFilmValue;

						// Sameness compares the raw room answers, not the weighted ones. The first
						// room only sets the baseline.
						if (iMRI > 0 && dLastValue != iRoomValue)
						{
							bAllSame = false;
						}
						dLastValue = iRoomValue;
					}
				}   // for[iMRI]

				// Counts and uniform answers are rounded and stored as integers. For example,
				// portions 0.33, 0.33 and 0.34 all answering 3 sum to 3.0 and are saved as 3.
				// Mixed answers keep the fractional weighted total.
				if(bIsCount || bAllSame)
				{
					dTotal = SysMath.Round(dTotal, 0);
					ABPair pair2 = new ABPair(sTag, (int) dTotal);
					inputData.SaveAnswer(aFilter, pair2);
				}
				else
				{
					ABPair pair3 = new ABPair(sTag, dTotal);
					inputData.SaveAnswer(aFilter, pair3);
				}
				// Count sections never clear bAllSame, so they never make pAllRoomsSame false.
				if (!bAllSame)
				{
					pAllRoomsSame = false;
				}
			} // for[iQuest]
		} // FillInputDataFromMRIArray
		
		#endregion

		#region Room Processing

		public void PutRoomCountDefaults()
		{
			if (BuildType.IsEldaVio) throw new InvalidOperationException(string.Empty);
			// Unedited rooms go first, so the rooms rebuilt from rule data below do not add to
			// stale ones. Rooms of edited types are kept.
			RemoveAllUneditedRooms();
			CalculateAboveGradeSFAndBelowGradeSF();
			IHBlockArray pRoomDataBlocks = new IHBlockArray();
			List<string> pBranches = new List<string>();
			pBranches.Add(DATA_ITEM_HIER_BRANCH);
			pBranches.Add(DEFAULT_ROOMS_ITEM_HIER_BRANCH);

			// Gathers room rule blocks from both the data branch and the default-rooms branch.
			GetConditionalDataBlocks(pBranches, pRoomDataBlocks);

			FillInputDataBlocksFromItemHierarchy(true);
			// False here because the input data blocks were already filled on the line above.
			ProcessRoomDataBlocks(pRoomDataBlocks, false);
			// Room features can only be spread once the rooms exist.
			SetRoomsByType();

			// Runs last because it reads the per-room answers set while the rooms were built.
			FillInteriorFromRooms();
		}

		void FillInteriorFromRooms()
		{
			if (BuildType.IsEldaVio) throw new InvalidOperationException(string.Empty);
			ABSymbolTree3Doc roomInputData = new ABSymbolTree3Doc();
			XVRoomsDoc pXVRoomsDoc = new XVRoomsDoc(XVRooms);
			// Attached structures and garages are left out, so their floor area does not weight
			// the interior finish answers.
			pXVRoomsDoc.ExcludeAttachedAndGarages();
			GroupMarks pAllSelected = new GroupMarks();
			pXVRoomsDoc.MarkAll(pAllSelected);
			MultiRoomInfoArray mriArray = new MultiRoomInfoArray();
			FillMRIArray(mriArray, pXVRoomsDoc, pAllSelected);

			FillInputDataFromMRIArray(roomInputData, mriArray, ResQuestSection.WallMaterial);
			FillInputDataFromMRIArray(roomInputData, mriArray, ResQuestSection.InteriorWallFinish);
			FillInputDataFromMRIArray(roomInputData, mriArray, ResQuestSection.CeilingFinish);
			FillInputDataFromMRIArray(roomInputData, mriArray, ResQuestSection.FloorCovering);

			// Raw section indices 0 to 3 are passed here. They have to line up with the four
			// sections gathered into roomInputData above.
			FillInteriorFromRooms(roomInputData, 0);
			FillInteriorFromRooms(roomInputData, 1);
			FillInteriorFromRooms(roomInputData, 2);
			FillInteriorFromRooms(roomInputData, 3);
		}

		void FillInteriorFromRooms(ABSymbolTree3Doc roomInputData, int qs)
		{
			if (BuildType.IsEldaVio) throw new InvalidOperationException(string.Empty);
			Questions pQuestions = GetQuestions(qs);
			ABSymbolTree3Doc pProjInputData = ((ProjectDoc)EstData).Info.XpertVars;
			ABPairSet aFilter = new ABPairSet();
			int iQuestCnt = pQuestions.Count;

			XVData.CreateSectionFilter(aFilter, XVData.xvDataQuestSectTags[qs]);
			for (int iQuest = 0; iQuest < iQuestCnt; ++iQuest)
			{
				string sTag = pQuestions[iQuest].Tag;

				ABPair pair = new ABPair(sTag, 0);
				roomInputData.GetAnswer(aFilter, pair);
				// A question with no combined answer keeps the pair's initial 0 and is saved as 0.
				double dValue = pair.Answer.GetDouble();

				ABPair pair2 = new ABPair(sTag, dValue);
				pProjInputData.SaveAnswer(aFilter, pair2);
			}
		} // FillInteriorFromRooms

		/// <summary>
		/// The call order sets the priority. Each feature count is passed by ref and used up by the
		/// earlier room types: kitchen, then the fourth, fifth, second and third bedrooms. For
		/// example, 3 crown moldings with one kitchen and four bedrooms mark the kitchen, the
		/// fourth bedroom and the fifth bedroom. Any count left after the last type is not placed.
		/// </summary>
		void SetRoomsByType()
		{
			int iCrownMolding = NumCrownMolding;
			int iExposedBeams = NumExposedBeams;
			int iJettedTubs = NumJettedTubs;
			int iCofferedCeilings = NumCofferedCeilings;
			int iVaultedCeilings = NumVaultedCeilings;
			int iTwoStoryCeilings = NumTwoStoryCeilings;

			SetRoomByType(GroupingType.Kitchen, Ixrerio.Data.XV.Enumerations.RoomFeatureTypes.CrownMoldings, ref iCrownMolding);
			SetRoomByType(GroupingType.Kitchen, Ixrerio.Data.XV.Enumerations.RoomFeatureTypes.DecorativeBeams, ref iExposedBeams);
			SetRoomByType(GroupingType.BedroomFour, Ixrerio.Data.XV.Enumerations.RoomFeatureTypes.CrownMoldings, ref iCrownMolding);
			SetRoomByType(GroupingType.BedroomFour, Ixrerio.Data.XV.Enumerations.RoomFeatureTypes.DecorativeBeams, ref iExposedBeams);
			SetRoomByType(GroupingType.BedroomFive, Ixrerio.Data.XV.Enumerations.RoomFeatureTypes.CrownMoldings, ref iCrownMolding);
			SetRoomByType(GroupingType.BedroomFive, Ixrerio.Data.XV.Enumerations.RoomFeatureTypes.DecorativeBeams, ref iExposedBeams);
			SetRoomByType(GroupingType.BedroomTwo, Ixrerio.Data.XV.Enumerations.RoomFeatureTypes.CrownMoldings, ref iCrownMolding);
			SetRoomByType(GroupingType.BedroomTwo, Ixrerio.Data.XV.Enumerations.RoomFeatureTypes.DecorativeBeams, ref iExposedBeams);
			SetRoomByType(GroupingType.BedroomThree, Ixrerio.Data.XV.Enumerations.RoomFeatureTypes.CrownMoldings, ref iCrownMolding);
			SetRoomByType(GroupingType.BedroomThree, Ixrerio.Data.XV.Enumerations.RoomFeatureTypes.DecorativeBeams, ref iExposedBeams);

			SetRoomByType(GroupingType.MasterBath, Ixrerio.Data.XV.Enumerations.RoomFeatureTypes.JettedTubs, ref iJettedTubs);
			SetRoomByType(GroupingType.FullBath, Ixrerio.Data.XV.Enumerations.RoomFeatureTypes.JettedTubs, ref iJettedTubs);

			// Coffered, vaulted and two-story ceilings are spread only for condos.
			if (IsCondoBWI)
			{
				SetRoomByType(GroupingType.Kitchen, Ixrerio.Data.XV.Enumerations.RoomFeatureTypes.CofferedCeilings, ref iCofferedCeilings);
				SetRoomByType(GroupingType.Kitchen, Ixrerio.Data.XV.Enumerations.RoomFeatureTypes.VaultedCeilings, ref iVaultedCeilings);
				SetRoomByType(GroupingType.Kitchen, Ixrerio.Data.XV.Enumerations.RoomFeatureTypes.TwoStoryCeilings, ref iTwoStoryCeilings);
				SetRoomByType(GroupingType.BedroomTwo, Ixrerio.Data.XV.Enumerations.RoomFeatureTypes.CofferedCeilings, ref iCofferedCeilings);
				SetRoomByType(GroupingType.BedroomTwo, Ixrerio.Data.XV.Enumerations.RoomFeatureTypes.VaultedCeilings, ref iVaultedCeilings);
				SetRoomByType(GroupingType.BedroomTwo, Ixrerio.Data.XV.Enumerations.RoomFeatureTypes.TwoStoryCeilings, ref iTwoStoryCeilings);
			}
		} // SetRoomsByType

		void SetRoomByType(GroupingType grpType, Ixrerio.Data.XV.Enumerations.RoomFeatureTypes featureType, ref int featureCount)
		{
			if (BuildType.IsEldaVio) throw new InvalidOperationException(string.Empty);
			XVRoomsDoc pXVRoomsDoc;
			XVRoomDoc pRoom;
			string sTag = GetRoomFeatureTag(featureType);
			// Nothing happens once the count is used up, so later calls in SetRoomsByType are
			// no-ops.
			if (featureCount > 0)
			{
				pXVRoomsDoc = new XVRoomsDoc(XVRooms);
				pRoom = new XVRoomDoc();

				pXVRoomsDoc.IncludeOnlyType(grpType);
				// A feature type with no tag leaves the rooms and the count untouched.
				if (!string.IsNullOrEmpty(sTag) && pXVRoomsDoc.GetFirst(pRoom))
				{
					do
					{
						ProcessRoomFeature(pRoom, featureType, sTag, ref featureCount);
					} while (pXVRoomsDoc.GetNext(pRoom, pRoom));
				}
			}
		} // SetRoomByType

		[NotNull] static string GetRoomFeatureTag(Ixrerio.Data.XV.Enumerations.RoomFeatureTypes featureType)
		{
			switch (featureType)
			{
				case Ixrerio.Data.XV.Enumerations.RoomFeatureTypes.CrownMoldings: return ROOM_FEATURE_CROWN_MOLDINGS;
				case Ixrerio.Data.XV.Enumerations.RoomFeatureTypes.DecorativeBeams: return ROOM_FEATURE_DECORATIVE_BEAMS;
				case Ixrerio.Data.XV.Enumerations.RoomFeatureTypes.CofferedCeilings: return ROOM_FEATURE_COFFERED_CEILINGS;
				case Ixrerio.Data.XV.Enumerations.RoomFeatureTypes.VaultedCeilings: return ROOM_FEATURE_VAULTED_CEILINGS;
				case Ixrerio.Data.XV.Enumerations.RoomFeatureTypes.TwoStoryCeilings: return ROOM_FEATURE_2_STORY_CEILINGS;
				case Ixrerio.Data.XV.Enumerations.RoomFeatureTypes.JettedTubs: return BATH_FEATURE_JETTED_TUBS;
				default: return string.Empty;
			}
		}

		void ProcessRoomFeature([NotNull] XVRoomDoc pRoom, Ixrerio.Data.XV.Enumerations.RoomFeatureTypes featureType, [NotNull] string featureTag, ref int featureCount)
		{
			ResQuestSection section = GetQuestionSectionByRoomFeature(featureType);
			switch (featureType)
			{
				case Ixrerio.Data.XV.Enumerations.RoomFeatureTypes.DecorativeBeams:
					// Beams go at most 4 per room. For example, 10 beams over three matching rooms
					// give 4, 4 and 2.
					if (featureCount >= 4)
					{
						SaveRoomValue(pRoom, section, featureTag, 4);
						featureCount -= 4;
					}
					else if (featureCount > 0)
					{
						SaveRoomValue(pRoom, section, featureTag, featureCount);
						featureCount = 0;
					}
					break;
				case Ixrerio.Data.XV.Enumerations.RoomFeatureTypes.CrownMoldings:
				case Ixrerio.Data.XV.Enumerations.RoomFeatureTypes.CofferedCeilings:
				case Ixrerio.Data.XV.Enumerations.RoomFeatureTypes.VaultedCeilings:
				case Ixrerio.Data.XV.Enumerations.RoomFeatureTypes.TwoStoryCeilings:
				case Ixrerio.Data.XV.Enumerations.RoomFeatureTypes.JettedTubs:
					// These features go one per room until the count runs out.
					if (featureCount > 0)
					{
						SaveRoomValue(pRoom, section, featureTag, 1);
						featureCount--;
					}
					break;
			}
		} // ProcessRoomFeature

		static ResQuestSection GetQuestionSectionByRoomFeature(Ixrerio.Data.XV.Enumerations.RoomFeatureTypes featureType)
		{
			return featureType == Ixrerio.Data.XV.Enumerations.RoomFeatureTypes.JettedTubs
				? ResQuestSection.BathroomFeatures
				: ResQuestSection.RoomFeatures;
		}

		public void ProcessRoomDataBlocks(IHBlockArray roomDataBlocks, bool fillInputDataBlocks)
		{
			if (BuildType.IsEldaVio) throw new InvalidOperationException(string.Empty);
			// Sequence numbers restart from 0 on every rebuild. The table is 33 grouping types by
			// 16 sizes.
			for (int iGT = 0; iGT < 33; ++iGT)
			{
				for (int iRS = 0; iRS < 16; ++iRS)
				{
					_roomSizeSequenceNumbers[iGT, iRS] = 0;
				}
			}

			for (int iRS = 0; iRS < 16; ++iRS)
			{
				_familyRoomSizeSequenceNumbers[iRS] = 0;
			}

			int iRoomDataBlocks = roomDataBlocks.Count;
			for (int roomDataBlockIndex = 0; roomDataBlockIndex < iRoomDataBlocks; ++roomDataBlockIndex)
			{
				int iPos = 0;
				string sCmd;
				string sValue;
				bool bHandled;
				bool rmSeen = false;
				XVRoomDoc pTmpRoom = new XVRoomDoc();
				int[] iSizesArray = new int[16];
				pTmpRoom.XVRooms = XVRooms;

				while (ParseCommand(out sCmd, out sValue, ref iPos, out bHandled,
					roomDataBlocks[roomDataBlockIndex].Data, string.Empty, string.Empty))
				{
					// Check for commands we recognize
					if (sCmd == "ROOM")
					{
						// A new ROOM command turns the previous room into real rooms. The last
						// room of a block is handled after the loop.
						if (rmSeen)
						{
							// Old room needs to be made into a real room
							GroupingType pGroup = pTmpRoom.Type;
							// Residential jobs add every room type. Condos add only the grouping
							// types allowed by the condo inclusion settings.
							if (IsResidential || (IsCondoBWI && GroupingRoutines.IsCondoGrpType(pGroup, CondoIncludesGarageFinishes,
								CondoIncludesOtherAttachedStructures, CondoIncludesOtherAttachedStructures,
								CondoIncludesOtherAttachedStructures, CondoIncludesOtherAttachedStructures,
								CondoIncludesOtherAttachedStructures)))
							{
								// Room types the user has edited are not regenerated. Those rooms
								// survived RemoveAllUneditedRooms.
								if (!GetRoomTypeEdited(pGroup))
								{
									AddRooms(pTmpRoom, iSizesArray, fillInputDataBlocks);
								}
							}
						}
						// Each room starts with no type, above grade, and all size counts at 0.
						pTmpRoom = new XVRoomDoc();
						pTmpRoom.XVRooms = XVRooms;
						pTmpRoom.Code = sValue;
						pTmpRoom.Type = GroupingType.Unknown;
						pTmpRoom.BelowGrade = false;
						rmSeen = true;
						for (int iRmSize = 0; iRmSize < 16; ++iRmSize)
						{
							iSizesArray[iRmSize] = 0;
						}
					}
					else if (sCmd == "BGR")
					{
						if (sValue == "true")
						{
							pTmpRoom.BelowGrade = true;
						}
						else
						{
							pTmpRoom.BelowGrade = false;
						}
					}
					else if (sCmd == "F")
					{
						GroupingType iTmpGT = pTmpRoom.Type;
						// Only these types take their total square feet from the F value.
						if (iTmpGT == GroupingType.Other || iTmpGT == GroupingType.Garage ||
							iTmpGT == GroupingType.Hall || iTmpGT == GroupingType.FamilyRoom || iTmpGT == GroupingType.LivingRoom || iTmpGT == GroupingType.Bath || iTmpGT == GroupingType.BathTwo)
						{
							int iTmpVal;
							if (int.TryParse(sValue, out iTmpVal))
							{
								pTmpRoom.TotalSF = iTmpVal;
							}
						}
						// The F value counts one room in the first size whose SF limit it does not
						// exceed. Anything larger than every limit falls into the last size.
						// Laundry types have 16 sizes, while the others use 4.
						int iSizes = 4;
						if (iTmpGT == GroupingType.Laundry || iTmpGT == GroupingType.LaundryTwo)
						{
							iSizes = 16;
						}
						for (int iRmSize = 0; iRmSize < iSizes; ++iRmSize)
						{
							int iTmpVal;
							// The loop breaks after one increment, so each F adds exactly one
							// room.
							if (!string.IsNullOrEmpty(sValue) && SysConvert.StringToInt(sValue, out iTmpVal))
							{
								if (iTmpVal <= xvRoomSizes[(int)iTmpGT].size[iRmSize].SF ||
									iRmSize == iSizes - 1)
								{
									iSizesArray[iRmSize]++;
									break;
								}
							}
						}
					}
					else if (sCmd == "NAME")
					{
						pTmpRoom.Desc = sValue;
					}
					else if (sCmd == "TYPE")
					{
						// The TYPE command must come before F in the data, because F reads the
						// current type.
						pTmpRoom.Type = (GroupingType)RoomTypeIHValues.LookupTag(sValue);
					}
					else
					{
						// Any other command is taken as a size name, and its value sets that
						// size's room count directly.
						int iIndex = GetRoomSizeValues(pTmpRoom).LookupTag(sCmd);
						int iRmSizeVal;
						if (int.TryParse(sValue, out iRmSizeVal))
						{
							iSizesArray[iIndex] = iRmSizeVal;
						}
					}
				}
				if (rmSeen)
				{
					GroupingType pGroup = pTmpRoom.Type;
					if (IsResidential || (IsCondoBWI && GroupingRoutines.IsCondoGrpType(pGroup, CondoIncludesGarageFinishes,
						CondoIncludesOtherAttachedStructures, CondoIncludesOtherAttachedStructures,
						CondoIncludesOtherAttachedStructures, CondoIncludesOtherAttachedStructures,
						CondoIncludesOtherAttachedStructures)))
					{
						if (!GetRoomTypeEdited(pGroup))
						{
							AddRooms(pTmpRoom, iSizesArray, fillInputDataBlocks);
						}
					}
				}
			}
		}

		public void RemoveAllUneditedRooms()
		{
			XVRoomsDoc rooms = new XVRoomsDoc(XVRooms);
			XVRoomDoc pRoom = new XVRoomDoc();
			// IDs are collected first and deleted afterwards, so deleting does not disturb the
			// walk over the rooms.
			int[] roomIDs = new int[rooms.Count()];
			int roomTotal = 0;
			if (rooms.GetFirst(pRoom))
			{
				do
				{
					GroupingType iTmpType = pRoom.Type;
					if (!GetRoomTypeEdited(iTmpType))
					{
						roomIDs[roomTotal] = pRoom.ID;
						++roomTotal;
					}
				} while (rooms.GetNext(pRoom, pRoom));
			}
			for (int iIndex = 0; iIndex < roomTotal; ++iIndex)
			{
				DeleteRoom(roomIDs[iIndex]);
			}
		} // RemoveAllUneditedRooms

		void FillRoomDefaultInputData(XVRoomDoc pRoom, bool fillInputDataBlocks, bool resetCachedRoomInputData)
		{
			// With residential defaults turned off, rooms get no default answers.
			if (IsResidential && !Settings.ResUseDefaults) return;

			if (fillInputDataBlocks)
			{
				FillInputDataBlocksFromItemHierarchy(true);
			}
			// The cache is rebuilt only when blocks are refilled, when a reset is asked for, or
			// when no cache exists. Otherwise the answers cached for an earlier room are applied
			// to this one.
			if (fillInputDataBlocks || resetCachedRoomInputData || _cachedRoomInputData == null)
			{
				ResetCachedRoomInputData(pRoom);
			}

			if (_cachedRoomInputData != null && pRoom != null)
			{
				var structuralRoomDataList = _cachedRoomInputData.StructuralRoomDataList;
				foreach (var roomData in structuralRoomDataList)
				{
					AssignDefaultValue(pRoom, roomData.Section, roomData.ItemTag, roomData.ItemValue);
				}

				// Each optional property is copied only if the rule data supplied it, so the room
				// keeps its own value otherwise.
				if (_cachedRoomInputData.HasCoveredData)
				{
					pRoom.Covered = _cachedRoomInputData.Covered;
				}
				if (_cachedRoomInputData.HasEnclosedData)
				{
					pRoom.Enclosed = _cachedRoomInputData.Enclosed;
				}
				if (_cachedRoomInputData.HasDeckShapeData)
				{
					pRoom.DeckShape = _cachedRoomInputData.DeckShape;
				}
				if (_cachedRoomInputData.HasDeckHeightData)
				{
					pRoom.DeckHeight = _cachedRoomInputData.DeckHeight;
				}
				if (_cachedRoomInputData.HasDeckLevelsData)
				{
					pRoom.DeckLevels = _cachedRoomInputData.DeckLevels;
				}
				if (_cachedRoomInputData.HasLanaiHeightData)
				{
					pRoom.LanaiHeight = _cachedRoomInputData.LanaiHeight;
				}
			}
		}

		void ResetCachedRoomInputData(XVRoomDoc pRoom)
		{
			_cachedRoomInputData = new RoomInputData(pRoom != null ? pRoom.Type : GroupingType.Unknown);
			int blocksAvailable = _pInputDataBlocks.Count;
			for (int iIBlock = 0; iIBlock < blocksAvailable; ++iIBlock)
			{
				int iPos = 0;
				string sCmd;
				string sValue;
				bool bHandled;
				string currentSection = string.Empty;
				string currentTag = string.Empty;
				int itemValue = -1;
				bool valueIsAssigned = false;

				// check for conditional
				string pCond = _pInputDataBlocks[iIBlock].Conditional;
				if (!string.IsNullOrEmpty(pCond))
				{
					double dRes = 0.0;
					// Blocks whose conditional fails for this room contribute nothing.
					if (!TestRoomConditional(pRoom, -1, pCond, ref dRes))
					{
						continue;
					}
				}

				string section = string.Empty;
				while (ParseCommand(out sCmd, out sValue, ref iPos, out bHandled,
					_pInputDataBlocks[iIBlock].Data, string.Empty, string.Empty))
				{
					bool isSectionCmd = sCmd == "SECTION";
					if (isSectionCmd)
					{
						section = sValue;
					}
					// Commands are read only while the current section applies to this room.
					if (section == null || IsRoomSection(section, pRoom))
					{
						// Check for commands we recognize
						if (isSectionCmd)
						{
							// A pending value is written when a new SECTION or TAG begins, and
							// again at the end of the block. This way each section/tag pair gets
							// the last VALUE given for it.
							if (valueIsAssigned)
							{
								_cachedRoomInputData.AddStructuralValue(currentSection, currentTag, itemValue);
								valueIsAssigned = false;
							}
							currentSection = sValue;
							itemValue = -1;
						}
						else if (sCmd == "TAG")
						{
							if (valueIsAssigned)
							{
								_cachedRoomInputData.AddStructuralValue(currentSection, currentTag, itemValue);
								valueIsAssigned = false;
							}
							currentTag = sValue;
							itemValue = -1;
						}
						else if (sCmd == "VALUE")
						{
							double? valueAsDouble = EvalExpression(sValue, null);
							if (valueAsDouble.HasValue)
							{
								// Values are scaled by the block's percent before rounding. For
								// example, 10 at 25 percent gives 2.5, which XVJavaRound then
								// rounds.
								double tmpVal = valueAsDouble.Value * _pInputDataBlocks[iIBlock].Percent / 100d;
								itemValue = XVMathEvaluator.XVJavaRound(tmpVal);
								valueIsAssigned = true;
							}
						}
						else if (sCmd == "COV")
						{
							int covered;
							// Covered answers are ignored for condos.
							if (!IsCondoBWI && int.TryParse(sValue, out covered))
							{
								_cachedRoomInputData.Covered = covered;
							}
						}
						else if (sCmd == "ENC")
						{
							int enclosed;
							if (int.TryParse(sValue, out enclosed))
							{
								_cachedRoomInputData.Enclosed = enclosed;
							}
						}
						else if (sCmd == "DS")
						{
							// Only the three known deck shapes are accepted. Any other value
							// leaves DeckShape unchanged.
							for (int iDS = 0; iDS < 3; ++iDS)
							{
								if (sValue == xvDataDeckShapes[iDS])
								{
									_cachedRoomInputData.DeckShape = xvDataDeckShapes[iDS];
									break;
								}
							}
						}
						else if (sCmd == AGR_DIM_BY_DH)
						{
							int iTmpVal;
							if (int.TryParse(sValue, out iTmpVal))
							{
								_cachedRoomInputData.DeckHeight = iTmpVal;
							}
						}
						else if (sCmd == "DL")
						{
							int iTmpVal;
							if (int.TryParse(sValue, out iTmpVal))
							{
								_cachedRoomInputData.DeckLevels = iTmpVal;
							}
						}
						else if (sCmd == "LH")
						{
							int iTmpVal;
							if (int.TryParse(sValue, out iTmpVal))
							{
								_cachedRoomInputData.LanaiHeight = iTmpVal;
							}
						}
						else
						{
							// An unknown command stops the whole rebuild. The cache then holds
							// only what was read before it.
							OnShowErrorBox(XVRS.UNKNOWN_VAR_0_IN_DEFAULT_ROOM_DATA(sCmd));
							return;
						}
					}
				}
				if (valueIsAssigned)
				{
					_cachedRoomInputData.AddStructuralValue(currentSection, currentTag, itemValue);
				}
			}
		}

		bool IsRoomSection([NotNull] string section, XVRoomDoc pRoom)
		{
			int sectionIndex = GetQuestionSectionIndex(section);
			if (sectionIndex != -1 && DoesQuestionSectionApply(sectionIndex, pRoom))
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		public void FillStyleDefaultInputData(bool reset)
		{
			// Condos get no style or foundation defaults, though they still get non-foundation
			// defaults below.
			if (IsResidential && !Settings.ResUseDefaults ||
				IsCondoBWI) return;
			ABSymbolTree3Doc inputData = ((ProjectDoc)EstData).Info.XpertVars;
			// Existing answers are wiped first because ProcessInputDataBlocks adds onto any answer
			// already saved.
			WipeExistingStyleAnswers(inputData);
			FillStyleInputDataBlocksFromItemHierarchy(reset);
			ProcessInputDataBlocks(inputData);
		}

		public void FillFoundationDefaultInputData(bool reset)
		{
			if (IsResidential && !Settings.ResUseDefaults ||
				IsCondoBWI) return;
			ABSymbolTree3Doc inputData = ((ProjectDoc)EstData).Info.XpertVars;
			WipeExistingFoundationAnswers(inputData);
			FillFoundationInputDataBlocksFromItemHierarchy(reset);
			ProcessInputDataBlocks(inputData);
		}

		public void FillNonFoundationDefaultInputData(bool reset)
		{
			if (IsResidential && !Settings.ResUseDefaults) return;
			ABSymbolTree3Doc inputData = ((ProjectDoc)EstData).Info.XpertVars;
			WipeExistingNonFoundationAnswers(inputData);
			FillNonFoundationInputDataBlocksFromItemHierarchy(reset);
			ProcessInputDataBlocks(inputData);
		}

		public void ProcessInputDataBlocks(ABSymbolTree3Doc inputData)
		{
			// There is one carry slot per part, indices 0 to 40, matching the iPart values set
			// below.
			double[] fractionalPart = new double[41];
			List<string> invalidExpressions = new List<string>();
			int iDataBlocks = _pInputDataBlocks.Count;
			for (int iIBlock = 0; iIBlock < iDataBlocks; ++iIBlock)
			{
				int iPos = 0;
				string sCmd;
				string sValue;
				bool bHandled;
				string currentSection = string.Empty;
				string currentTag = string.Empty;
				bool valueIsGood = true;

				while (ParseCommand(out sCmd, out sValue, ref iPos, out bHandled,
					_pInputDataBlocks[iIBlock].Data, string.Empty, string.Empty))
				{
					// Check for commands we recognize
					if (sCmd == "SECTION")
					{
						currentSection = sValue;
					}
					else if (sCmd == "TAG")
					{
						currentTag = sValue;
						int sectionIndex = GetQuestionSectionFromQuestionSectionTag(currentSection,
							QuestionSectionCount);
						// A tag that ProcessTag rejects suppresses the values that follow until
						// the next TAG.
						valueIsGood = ProcessTag(sectionIndex, currentTag);
					}
					else if (sCmd == "VALUE")
					{
						// Sections not listed here, or not processed, leave iPart at -1 and their
						// values are skipped. Several sections are taken only for residential
						// jobs.
						int iPart = -1;
						// I have to hard code this unfortunately
						// The sections of this #if false (Roof to ExtraDetails, Driveway to PopupEZ) are named by another
						// version of ResQuestSection; this version has no such sections nor tags, so no block can name them.
#if false
						if (currentSection == xvDataQuestSectTags[(int)ResQuestSection.Roof])
						{
							if (ProcessSection((int)ResQuestSection.Roof))
							{
								if (IsResidential)
								{
									iPart = 0;
								}
							}
						}
						else if (currentSection == xvDataQuestSectTags[(int)ResQuestSection.Exterior])
						{
							if (ProcessSection((int)ResQuestSection.Exterior))
							{
								if (IsResidential)
								{
									iPart = 1;
								}
							}
						}
						else if (currentSection == xvDataQuestSectTags[(int)ResQuestSection.Windows])
						{
							if (ProcessSection((int)ResQuestSection.Windows))
							{
								if (IsResidential)
								{
									iPart = 2;
								}
							}
						}
						else if (currentSection == xvDataQuestSectTags[(int)ResQuestSection.Garage])
						{
							if (ProcessSection((int)ResQuestSection.Garage))
							{
								iPart = 3;
							}
						}
						else if (currentSection == xvDataQuestSectTags[(int)ResQuestSection.ExtraDetails])
						{
							if (ProcessSection((int)ResQuestSection.ExtraDetails))
							{
								iPart = 4;
							}
						}
#endif
						if (currentSection == xvDataQuestSectTags[(int)ResQuestSection.CeilingFinish])
						{
							if (ProcessSection((int)ResQuestSection.CeilingFinish))
							{
								if (IsResidential)
								{
									iPart = 5;
								}
							}
						}
						else if (currentSection == xvDataQuestSectTags[(int)ResQuestSection.FloorCovering])
						{
							if (ProcessSection((int)ResQuestSection.FloorCovering))
							{
								iPart = 6;
							}
						}

#if false
						else if (currentSection == xvDataQuestSectTags[(int)ResQuestSection.Driveway])
						{
							if (ProcessSection((int)ResQuestSection.Driveway))
							{
								if (IsResidential)
								{
									iPart = 7;
								}
							}
						}
						else if (currentSection == xvDataQuestSectTags[(int)ResQuestSection.AdditionFooting])
						{
							if (ProcessSection((int)ResQuestSection.AdditionFooting))
							{
								iPart = 8;
							}
						}
						else if (currentSection == xvDataQuestSectTags[(int)ResQuestSection.SitePlanFooting])
						{
							if (ProcessSection((int)ResQuestSection.SitePlanFooting))
							{
								iPart = 9;
							}
						}


						else if (currentSection == xvDataQuestSectTags[(int) ResQuestSection.StructuralMods_Footing])
						{
							if (ProcessSection((int) ResQuestSection.StructuralMods_Footing))
							{
								iPart = 10;
							}
						}
						else if (currentSection == xvDataQuestSectTags[(int) ResQuestSection.Footings])
						{
							if (ProcessSection((int) ResQuestSection.Footings))
							{
								if (IsResidential)
								{
									iPart = 11;
								}
							}
						}
						else if (currentSection == xvDataQuestSectTags[(int) ResQuestSection.Counts])
						{
							if (ProcessSection((int) ResQuestSection.Counts))
							{
								if (IsResidential)
								{
									iPart = 12;
								}
							}
						}
						else if (currentSection == xvDataQuestSectTags[(int) ResQuestSection.StructuralOptions])
						{
							if (ProcessSection((int) ResQuestSection.StructuralOptions))
							{
								if (IsResidential)
								{
									iPart = 13;
								}
							}
						}
						else if (currentSection == xvDataQuestSectTags[(int) ResQuestSection.AdditionExcavation])
						{
							if (ProcessSection((int) ResQuestSection.AdditionExcavation))
							{
								if (IsResidential)
								{
									iPart = 14;
								}
							}
						}
						else if (currentSection == xvDataQuestSectTags[(int) ResQuestSection.SitePlanExcavation])
						{
							if (ProcessSection((int) ResQuestSection.SitePlanExcavation))
							{
								if (IsResidential)
								{
									iPart = 15;
								}
							}
						}
						else if (currentSection == xvDataQuestSectTags[(int) ResQuestSection.AdditionWalkout])
						{
							if (ProcessSection((int) ResQuestSection.AdditionWalkout))
							{
								if (IsResidential)
								{
									iPart = 16;
								}
							}
						}
						else if (currentSection == xvDataQuestSectTags[(int) ResQuestSection.SitePlanWalkout])
						{
							if (ProcessSection((int) ResQuestSection.SitePlanWalkout))
							{
								if (IsResidential)
								{
									iPart = 17;
								}
							}
						}
						else if (currentSection == xvDataQuestSectTags[(int) ResQuestSection.AdditionCrawlspace])
						{
							if (ProcessSection((int) ResQuestSection.AdditionCrawlspace))
							{
								iPart = 18;
							}
						}
						else if (currentSection == xvDataQuestSectTags[(int) ResQuestSection.SitePlanCrawlspace])
						{
							if (ProcessSection((int) ResQuestSection.SitePlanCrawlspace))
							{
								iPart = 19;
							}
						}
						else if (currentSection == xvDataQuestSectTags[(int) ResQuestSection.StructuralMods_Elevated_Addition])
						{
							if (ProcessSection((int) ResQuestSection.StructuralMods_Elevated_Addition))
							{
								iPart = 20;
							}
						}
						else if (currentSection == xvDataQuestSectTags[(int) ResQuestSection.StructuralMods])
						{
							if (ProcessSection((int) ResQuestSection.StructuralMods))
							{
								iPart = 21;
							}
						}
						else if (currentSection == xvDataQuestSectTags[(int) ResQuestSection.Roof_Pitch_Elevated_Addition])
						{
							if (ProcessSection((int) ResQuestSection.Roof_Pitch_Elevated_Addition))
							{
								iPart = 22;
							}
						}
						else if (currentSection == xvDataQuestSectTags[(int) ResQuestSection.Roof_Pitch])
						{
							if (ProcessSection((int) ResQuestSection.Roof_Pitch))
							{
								iPart = 23;
							}
						}
						else if (currentSection == xvDataQuestSectTags[(int) ResQuestSection.Roof_Pitch_Main])
						{
							if (ProcessSection((int) ResQuestSection.Roof_Pitch_Main))
							{
								iPart = 24;
							}
						}
						else if (currentSection == xvDataQuestSectTags[(int) ResQuestSection.Main_StructuralMods])
						{
							if (ProcessSection((int) ResQuestSection.Main_StructuralMods))
							{
								iPart = 25;
							}
						}
						else if (currentSection == xvDataQuestSectTags[(int) ResQuestSection.StructuralMods_1])
						{
							if (ProcessSection((int) ResQuestSection.StructuralMods_1))
							{
								iPart = 26;
							}
						}
						else if (currentSection == xvDataQuestSectTags[(int) ResQuestSection.StructuralMods_2])
						{
							if (ProcessSection((int) ResQuestSection.StructuralMods_2))
							{
								iPart = 27;
							}
						}
						else if (currentSection == xvDataQuestSectTags[(int) ResQuestSection.StructuralMods_3])
						{
							if (ProcessSection((int) ResQuestSection.StructuralMods_3))
							{
								iPart = 28;
							}
						}
						else if (currentSection == xvDataQuestSectTags[(int) ResQuestSection.StructuralMods_4])
						{
							if (ProcessSection((int) ResQuestSection.StructuralMods_4))
							{
								iPart = 29;
							}
						}
						else if (currentSection == xvDataQuestSectTags[(int) ResQuestSection.StructuralMods_5])
						{
							if (ProcessSection((int) ResQuestSection.StructuralMods_5))
							{
								iPart = 30;
							}
						}
						else if (currentSection == xvDataQuestSectTags[(int) ResQuestSection.StructuralMods_6])
						{
							if (ProcessSection((int) ResQuestSection.StructuralMods_6))
							{
								iPart = 31;
							}
						}
						else if (currentSection == xvDataQuestSectTags[(int) ResQuestSection.StructuralMods_Depth])
						{
							if (ProcessSection((int) ResQuestSection.StructuralMods_Depth))
							{
								iPart = 32;
							}
						}
						else if (currentSection == xvDataQuestSectTags[(int) ResQuestSection.StructuralMods_Foundation])
						{
							if (ProcessSection((int) ResQuestSection.StructuralMods_Foundation))
							{
								iPart = 33;
							}
						}
						else if (currentSection == xvDataQuestSectTags[(int) ResQuestSection.StructuralMods_Exterior])
						{
							if (ProcessSection((int) ResQuestSection.StructuralMods_Exterior))
							{
								iPart = 34;
							}
						}
						else if (currentSection == xvDataQuestSectTags[(int) ResQuestSection.Site_StructuralMod])
						{
							if (ProcessSection((int) ResQuestSection.Site_StructuralMod))
							{
								iPart = 35;
							}
						}
						else if (currentSection == xvDataQuestSectTags[(int) ResQuestSection.Porch_Deck])
						{
							if (ProcessSection((int) ResQuestSection.Porch_Deck))
							{
								iPart = 36;
							}
						}
						else if (currentSection == xvDataQuestSectTags[(int) ResQuestSection.Grading])
						{
							if (ProcessSection((int) ResQuestSection.Grading))
							{
								iPart = 37;
							}
						}
						else if (currentSection == xvDataQuestSectTags[(int) ResQuestSection.TreeRemoval])
						{
							if (ProcessSection((int) ResQuestSection.TreeRemoval))
							{
								iPart = 38;
							}
						}
						else if (currentSection == xvDataQuestSectTags[(int) ResQuestSection.PopupEZ])
						{
							if (ProcessSection((int) ResQuestSection.PopupEZ))
							{
								iPart = 39;
							}
						}
#endif
						else if (currentSection == xvDataQuestSectTags[(int) ResQuestSection.BathroomFeatures])
						{
							if (ProcessSection((int) ResQuestSection.BathroomFeatures))
							{
								if (IsResidential)
								{
									iPart = 40;
								}
							}
						}

						// If part is set correctly, add value if applicable
						if (iPart != -1 && valueIsGood)
						{
							double percentAsDec = _pInputDataBlocks[iIBlock].Percent / 100d;
							// Bad expressions are collected and reported once after all blocks.
							double? dTmpVal = EvalExpression(sValue, invalidExpressions);
							if (dTmpVal != null)
							{
								double unroundedPiece = dTmpVal.Value * percentAsDec + fractionalPart[iPart];
								double roundedAssignment = SysMath.Round(unroundedPiece, 0);
								double fractPart = unroundedPiece - roundedAssignment;
								// Rounds half up. For example, 2.5 becomes 3 and 2.4 becomes 2.
								int tmpRounded = (int)Math.Floor(unroundedPiece + 0.5);
								fractionalPart[iPart] = fractPart;
								ABPairSet filter = new ABPairSet();
								CreateSectionFilter(filter, currentSection);
								ABPair pair = new ABPair(currentTag, 0.0);
								// The value is added to any existing answer, so several blocks
								// giving the same tag add up. For example, a block giving 2 and
								// another giving 3 save 5.
								if (inputData.GetAnswer(filter, pair))
								{
									int newValue = pair.Answer.GetInt();
									tmpRounded += newValue;
								}
								ABPair pair2 = new ABPair(currentTag, tmpRounded);
								inputData.SaveAnswer(filter, pair2);
							}
						}
					}   // if[section]
				}
			}   // for[iIBlock]

			// Reported once, after every block has been processed.
			if (invalidExpressions.Count > 0)
				HandleInvalidExpressions(invalidExpressions);
		}
		#endregion    
	}
	#endregion

} // namespace
