/*
 * Computes a residential estimate's quality points and quality level, reads feature counts from
 * the project-level and per-room answer trees, and removes or zeroes data that a condo estimate
 * does not carry. CalculateOverallQuality runs the per-feature point steps in a fixed order, and
 * CalculateTotalQualityPoints sums their private fields and rounds the result up; the two steps
 * defined here also refresh that total themselves. Room walks follow one pattern: wrap XVRooms in
 * an XVRoomsDoc, narrow or mark the rooms, then step through them with GetFirst and GetNext,
 * reusing one XVRoomDoc buffer. The condo clearing methods defined here each check IsCondoBWI on
 * their own. WalkItemHierarchyForDebug writes a diagnostic report into the calculation log.
 */
using System;
using System.Collections.Generic;

using Core.Sys;
using Core.Data.Estimation;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;

using Core.Data;

using Ixrerio.Busi.Transfer;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PL;

using Ixrerio.Data.XVRes;
using Ixrerio.Data.XV;


using static Core.Data.Estimation.GroupingRoutines;

namespace XV
{
	/// <summary>
	/// Collection of information for a residential XpertVariable.
	/// </summary>
	public partial class XVDataRes : XVData
	{
		/// <summary>
		/// Sets the transom window points from the project-level answer for the TRN tag in the
		/// exterior features section. Both branches of the year test assign 0.1, so each window is
		/// worth 0.1 whatever the year built; 3 windows give 0.3 points. The field is reset to 0
		/// first and the total is refreshed at the end, so calling this alone still keeps
		/// _totalQualityPoints current.
		/// </summary>
		public void CalculateTransomWindowPoints(bool isCondo)
		{
			_transomWindowQualityPoints = 0.0f;

			float pointsPerOne = 0.0f;
			int numberCounted = GetCountForTag(ResQuestSection.ExteriorFeatures, "TRN");

			if (YearBuilt >= 1940)
				pointsPerOne = 0.1f;
			else if (YearBuilt < 1940)
				pointsPerOne = 0.1f;

			_transomWindowQualityPoints = pointsPerOne * numberCounted;

			if (_logCalcResults)
				LogCalcResult(@"QP + {0:F} points for Transom Windows count = {1:D} with {2:F} points for each Transom Window and for year built >= {3:D}", _transomWindowQualityPoints, numberCounted, pointsPerOne, 1940);

			CalculateTotalQualityPoints();
		}

		/// <summary>
		/// Uses the same scheme as the transom points, but the count is the jetted tub answers
		/// summed over bathroom-type rooms, at 1.0 point each. For example, 2 tubs add 2.0 points
		/// before the total is recomputed.
		/// </summary>
		public void CalculateResJettedTubPoints(bool isCondo)
		{
			_resJettedTubQualityPoints = 0.0f;

			float pointsPerOne = 0.0f;
			int numberCounted = GetBathFeatureCount(BATH_FEATURE_JETTED_TUBS);

			if (YearBuilt >= 1940)
				pointsPerOne = 1.0f;
			else if (YearBuilt < 1940)
				pointsPerOne = 1.0f;

			_resJettedTubQualityPoints = pointsPerOne * numberCounted;

			if (_logCalcResults)
				LogCalcResult(@"QP + {0:F} points for Jetted Tubs count = {1:D} with {2:F} points for each Jetted Tub and for year built >= {3:D}", _resJettedTubQualityPoints, numberCounted, pointsPerOne, 1940);

			CalculateTotalQualityPoints();
		}

		/// <summary>
		/// Sums one room-feature answer across all rooms. MarkAll brings every room into the walk,
		/// the filter limits lookups to the RoomFeatures section, and each room's answer for the
		/// tag is read as an int and added. With no rooms the loop never runs and the result is 0.
		/// </summary>
		public int GetRoomFeatureCount([NotNull] string tag)
		{
			XVRoomsDoc estDoc = new XVRoomsDoc( XVRooms );
			XVRoomDoc roomDataDoc = new XVRoomDoc();

			GroupMarks groupMarks = new GroupMarks();
			estDoc.MarkAll( groupMarks );

			int count = 0;
			if ( estDoc.GetFirst( roomDataDoc ) )
			{
				ABPairSet qSet = new ABPairSet();

				// The section filter is built once and reused for every room's lookup.
				XVData.CreateSectionFilter( qSet, xvDataQuestSectTags[ (int) ResQuestSection.RoomFeatures ] );
				do
				{
					// Each room's lookup starts from a new pair whose answer is 0.
					ABPair deckPatio = new ABPair( tag, 0 );
					roomDataDoc.XpertVars.GetAnswer( qSet, deckPatio );
					count += deckPatio.Answer.GetInt();
				}
				while ( estDoc.GetNext( roomDataDoc, roomDataDoc ) );
			}
			return count;
		}

		/// <summary>
		/// Works like GetRoomFeatureCount, but reads the BathroomFeatures section and only adds
		/// rooms whose type passes IsBathType. Other rooms are skipped without a lookup. The
		/// running sum is held as a double and truncated to int on return.
		/// </summary>
		public int GetBathFeatureCount([NotNull] string tag)
		{
			XVRoomsDoc estDoc = new XVRoomsDoc(XVRooms);
			XVRoomDoc roomDataDoc = new XVRoomDoc();

			GroupMarks groupMarks = new GroupMarks();
			estDoc.MarkAll(groupMarks);

			double count = 0;
			if (estDoc.GetFirst(roomDataDoc))
			{
				ABPairSet qSet = new ABPairSet();

				XVData.CreateSectionFilter(qSet, xvDataQuestSectTags[(int)ResQuestSection.BathroomFeatures]);

				do
				{
					ABPair bath = new ABPair(tag, 0 );

					GroupingType type = roomDataDoc.Type;

					if (IsBathType(type))
					{
						roomDataDoc.XpertVars.GetAnswer(qSet, bath);
						count += bath.Answer.GetInt();
					}
				}
				while (estDoc.GetNext(roomDataDoc, roomDataDoc));
			}
			return (int)count;
		}

		/// <summary>
		/// Reports whether the rooms of one type disagree on RoomQuality. Any bath type widens the
		/// filter to all bathrooms, so different bath types are compared with one another; other
		/// types match only that exact type. The first room's quality is the reference. The first
		/// room that differs returns true, and zero or one matching room returns false.
		/// </summary>
		public bool AllowMixedRoomQuality(GroupingType roomType)
		{
			XVRoomsDoc estDoc = new XVRoomsDoc(XVRooms);
			XVRoomDoc roomDataDoc = new XVRoomDoc();

			if (IsBathType(roomType))
				estDoc.IncludeOnlyBathrooms();
			else
				estDoc.IncludeOnlyType(roomType);

			if (estDoc.GetFirst(roomDataDoc))
			{
				string myQuality = roomDataDoc.RoomQuality;

				do
				{
					if (roomDataDoc.RoomQuality != myQuality)
					{
						return true;
					}
				}
				while (estDoc.GetNext(roomDataDoc, roomDataDoc));
			}

			return false;
		}

		/// <summary>
		/// Runs the same disagreement check over living-room-type rooms, but only those whose
		/// IsFamilyRoom equals checkOnlyFamilyRooms. Passing false therefore compares only the
		/// living rooms that are not family rooms.
		/// </summary>
		public bool AllowMixedLivingRoomQuality(bool checkOnlyFamilyRooms)
		{
			XVRoomsDoc estDoc = new XVRoomsDoc( XVRooms );
			XVRoomDoc roomDataDoc = new XVRoomDoc();

			estDoc.IncludeOnlyType( GroupingType.LivingRoom );

			if ( estDoc.GetFirst( roomDataDoc ) )
			{
				// The reference starts empty, and while it is still empty each matching room's
				// quality replaces it. For qualities "", "A", "B": the first room leaves it empty,
				// the second sets it to "A", and the third returns true. An empty quality seen
				// after "A" would also return true.
				string myQuality = string.Empty;

				do
				{
					if (checkOnlyFamilyRooms == roomDataDoc.IsFamilyRoom)
					{
						if (string.IsNullOrEmpty(myQuality))
						{
							myQuality = roomDataDoc.RoomQuality;
						}
						if (roomDataDoc.RoomQuality != myQuality)
						{
							return true;
						}
					}
				}
				while ( estDoc.GetNext( roomDataDoc, roomDataDoc ) );
			}

			return false;
		}

		/// <summary>
		/// Adds the twenty per-feature point fields into _totalQualityPoints. A field that no
		/// calculation has set yet contributes whatever it currently holds.
		/// </summary>
		public void CalculateTotalQualityPoints()
		{
			_totalQualityPoints = _sfQualityPoints
				+ _foundationShapeQualityPoints
				+ _profileQualityPoints
				+ _roofingQualityPoints
				+ _exteriorWallFinishQualityPoints
				+ _floorCoveringQualityPoints
				+ _countertopQualityPoints
				+ _averageCeilingHeightQualityPoints
				+ _masonryFireplaceQualityPoints
				+ _zeroClearanceFireplaceQualityPoints
				+ _builtInBookcaseQualityPoints
				+ _walkInClosetQualityPoints
				+ _ornateStaircaseQualityPoints
				+ _centralVacuumSystemQualityPoints
				+ _crownMoldingQualityPoints
				+ _exposedBeamQualityPoints
				+ _eightFootDoorQualityPoints
				+ _archTopDoorQualityPoints
				+ _transomWindowQualityPoints
				+ _resJettedTubQualityPoints;

			// Rounds up to a whole point, so 27.3 becomes 28 and 27.0 stays 27.
			_totalQualityPoints = (float)Math.Ceiling(_totalQualityPoints);
		}

		/// <summary>
		/// Runs the full quality calculation in a fixed order. logResults is stored first because
		/// every step checks _logCalcResults before logging. The final CalculateTotalQualityPoints
		/// call sums whatever values the steps left in their fields.
		/// </summary>
		public void CalculateOverallQuality(bool logResults, bool isCondo)
		{
			_logCalcResults = logResults;

			CalculateYearBuiltPoints(isCondo);
			CalculateSquareFootagePoints(isCondo);
			CalculateFoundationShapePoints();
			CalculateProfilePoints(isCondo);
			CalculateRoofingPoints();
			CalculateExteriorWallFinishPoints();
			CalculateFloorCoveringPoints();
			CalculateCountertopPoints();
			CalculateAverageCeilingHeightPoints(isCondo);
			CalculateMasonryFireplacePoints(isCondo);
			CalculateZeroClearanceFireplacePoints(isCondo);
			CalculateBuiltInBookcasePoints(isCondo);
			CalculateWalkInClosetPoints(isCondo);
			CalculateOrnateStaircasePoints(isCondo);
			CalculateCentralVacuumSystemPoints(isCondo);
			CalculateCrownMoldingPoints(isCondo);
			CalculateExposedBeamPoints(isCondo);
			CalculateEightFootDoorPoints(isCondo);
			CalculateArchTopDoorPoints(isCondo);
			CalculateTransomWindowPoints(isCondo);
			CalculateResJettedTubPoints(isCondo);
			CalculateTotalQualityPoints();
		}

		/// <summary>
		/// Copies the project-level answer of every question in section qs down into the rooms.
		/// Attached rooms and garages are left out of the walk, and rooms whose section qs is
		/// flagged as edited keep their own values.
		/// </summary>
		public void PutQuestionSectionValuesAllInRooms(int qs)
		{
			Questions questions = GetQuestions(qs);

			ABSymbolTree3Doc linkToXV = ((ProjectDoc)EstData).Info.XpertVars;

			XVRoomsDoc estDoc = new XVRoomsDoc(XVRooms);
			XVRoomDoc roomDataDoc = new XVRoomDoc();
			GroupMarks groupMarks = new GroupMarks();

			ABPairSet sect = new ABPairSet();

			int count = (int)questions.Count;
			estDoc.ExcludeAttachedAndGarages();
			estDoc.MarkAll(groupMarks);
			XVData.CreateSectionFilter(sect, xvDataQuestSectTags[qs]);
			for (int i = 0; i < count; i++)
			{
				Question q = questions[i];

				string tag = q.Tag;
				ABPair qa = new ABPair(tag, 0);

				// Reads the project-level answer once per question. The same pair is then saved
				// into every eligible room, and the room walk restarts from GetFirst for each
				// question.
				linkToXV.GetAnswer(sect, qa);

				if (estDoc.GetFirst(roomDataDoc))
				{
					do
					{
						// Only rooms that are not an attached type and have not edited this
						// section receive the copy.
						if (!IsAttachedType(roomDataDoc.Type) && !roomDataDoc.GetQuestionSectionEdited(qs))
						{
							ABSymbolTree3Doc xpertRoomVariable = roomDataDoc.XpertVars;
							xpertRoomVariable.SaveAnswer(sect, qa);
						}
					}
					while (estDoc.GetNext(roomDataDoc, roomDataDoc));
				}
			}
		}

		/// <summary>
		/// Returns true when tag exactly equals one of the before-cutoff roofing tags. The
		/// comparison is ordinal, so it is case-sensitive and does not depend on culture.
		/// </summary>
		public static bool UseBeforeYearBuiltCutoffRoofingValue(string tag)
		{
			string[] compareArray = QualityWizardPointSystem.BeforeYearBuiltCutoffRoofingTags;

			foreach (string s in compareArray)
			{
				if (String.CompareOrdinal((string)s, (string)tag) == 0)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Finds the points for a before-cutoff roofing tag. The tag selects a row through its enum
		/// value, and column 1 of that row holds the points. GetQualityPointsByTag checks
		/// UseBeforeYearBuiltCutoffRoofingValue before calling this, because any tag other than COP
		/// or W lands on the Slate row.
		/// </summary>
		public static int GetBeforeYearBuiltRoofingValue(string tag)
		{
			int[,] compareArray = QualityWizardPointSystem.RoofingPointsBeforeYearBuiltCutoffArray;

			RoofCoveringsBeforeYearBuiltCutoff index = RoofingBeforeYearBuiltCutoffTagToEnum(tag);
			return compareArray[(int)index, 1];
		}

		/// <summary>
		/// COP and W map to their own rows; every other tag, including one not in the list, maps to
		/// Slate.
		/// </summary>
		private static RoofCoveringsBeforeYearBuiltCutoff RoofingBeforeYearBuiltCutoffTagToEnum(string tag)
		{
			switch (tag)
			{
				case "COP":
					return RoofCoveringsBeforeYearBuiltCutoff.MetalCopperShingle;
				case "W":
					return RoofCoveringsBeforeYearBuiltCutoff.WoodShinglesOrShakes;
				default:
					return RoofCoveringsBeforeYearBuiltCutoff.Slate;
			}
		}

		/// <summary>
		/// Returns the quality points for one answer tag. For a roof covering on a home built
		/// before 1955, with a tag in the before-cutoff list, the points come from the
		/// before-cutoff table. Otherwise the section's questions are searched in order and the Qwp
		/// of the first question with that tag is returned, or 0 if none matches. For example, tag
		/// W uses the table for a 1950 home and the question's Qwp for a 1960 home.
		/// </summary>
		public int GetQualityPointsByTag(ResQuestSection questionSection, string tag)
		{
			int qualityPoints = 0;

			if (questionSection == ResQuestSection.RoofCovering && YearBuilt < 1955 && UseBeforeYearBuiltCutoffRoofingValue(tag))
			{
				qualityPoints = GetBeforeYearBuiltRoofingValue(tag);
			}
			else
			{
				Questions questions = GetQuestions((int)questionSection);

				ABPairSet sect = new ABPairSet();

				int count = (int)questions.Count;
				XVData.CreateSectionFilter(sect, xvDataQuestSectTags[(int)questionSection]);
				for (int i = 0; i < count; i++)
				{
					Question q = questions[i];

					string qTag = q.Tag;

					// string.Equals here is an ordinal, case-sensitive match.
					if (string.Equals(qTag, tag))
					{
						qualityPoints = q.Qwp;
						break;
					}
				}
			}

			return qualityPoints;
		}

		/// <summary>
		/// Reads the project-level answer for tag in one question section, not any room's answer.
		/// The double is truncated toward zero, so 2.7 becomes 2.
		/// </summary>
		public int GetCountForTag(ResQuestSection questionSection, string tag)
		{
			Questions questions = GetQuestions((int)questionSection);

			ABSymbolTree3Doc linkToXV = ((ProjectDoc)EstData).Info.XpertVars;
			ABPairSet sect = new ABPairSet();
			XVData.CreateSectionFilter(sect, xvDataQuestSectTags[(int)questionSection]);
			double answer = 0d;
			ABPair qa = new ABPair(tag, answer);

			linkToXV.GetAnswer(sect, qa);

			double tempAnswer = qa.Answer.GetDouble();

			return (int)tempAnswer;
		}

		/// <summary>
		/// Weights each entry's points by its percent and rounds the sum up. For example, 60
		/// percent of 5 points gives 3 and 40 percent of 8 gives 3.2, so the sum 6.2 becomes 7.
		/// Only the first count entries are read, so count must not exceed the array length; a
		/// count of 0 returns 0. Nothing checks that the percents add up to 100.
		/// </summary>
		public double CalculateQualityPointsMethodOne(PAndPInfo[] pAndPInfos, int count, ResQuestSection qs)
		{
			if (_logCalcResults)
				LogCalcResult("Quality Points for {0}:", GetQuestionSectionDescriptionFromQuestionSection(qs));

			double qualityPoints = 0;
			for (int i = 0; (i < count); i++)
			{
				double percent = pAndPInfos[i].percent;
				double points = pAndPInfos[i].points;

				// percent is on a 0 to 100 scale, hence the division by 100.
				double calcResults = ((percent / 100) * points);

				qualityPoints += calcResults;

				if (_logCalcResults)
					LogCalcResult("{0:F} {1} equals {2:F} points", percent, pAndPInfos[i].desc, calcResults);
			}

			qualityPoints = Math.Ceiling(qualityPoints);

			if (_logCalcResults)
				LogCalcResult("QP + {0:F} points for {1} ", qualityPoints, GetQuestionSectionDescriptionFromQuestionSection(qs));

			return qualityPoints;
		}

		/// <summary>
		/// Gives display labels for four sections only. Any other section yields an empty string,
		/// so its name shows blank in the log lines.
		/// </summary>
		public string GetQuestionSectionDescriptionFromQuestionSection(ResQuestSection qs)
		{
			switch (qs)
			{
				case ResQuestSection.RoofCovering:
					return "Roof Coverings";

				case ResQuestSection.ExteriorWallFinish:
					return "Exterior Wall Finishes";

				case ResQuestSection.FloorCovering:
					return "Floor Coverings";

				case ResQuestSection.CounterVanityTops:
					return "Countertops";
			}

			return "";
		}

		/// <summary>
		/// Maps a point total to a level code by testing lower bounds from the highest down, and
		/// puts a readable range in retStr. For 40 points the code is C and retStr reads Custom
		/// (38.1-50). A negative total gives U and leaves retStr empty.
		/// </summary>
		public string GetHomeQualityLevel(float qualityPoints, out string retStr)
		{
			retStr = "";
			string homeQualityLevel;

			if (qualityPoints >= 50.1f)
			{
				homeQualityLevel = "P";
				retStr = "Premium ( >=";
				retStr += 50.1f;
				retStr += ")";
			}
			else if (qualityPoints >= 38.1f)
			{
				homeQualityLevel = "C";
				retStr = "Custom (";
				retStr += 38.1f;
				retStr += "-";
				retStr += 50f;
				retStr += ")";
			}
			else if (qualityPoints >= 26.1f)
			{
				homeQualityLevel = "H";
				retStr = "Above Average (";
				retStr += 26.1f;
				retStr += "-";
				retStr += 38f;
				retStr += ")";
			}
			else if (qualityPoints >= 12.1f)
			{
				homeQualityLevel = "A";
				retStr = "Standard (";
				retStr += 12.1f;
				retStr += "-";
				retStr += 26f;
				retStr += ")";
			}
			else if (qualityPoints >= 0f)
			{
				homeQualityLevel = QUALITY_TAG_ECONOMY;
				retStr = "Economy (";
				retStr += 0f;
				retStr += "-";
				retStr += 12f;
				retStr += ")";
			}
			else
			{
				homeQualityLevel = "U";
			}

			return homeQualityLevel;
		}

		/// <summary>
		/// Returns five years before the year of an XWDateTime created with true. The value is
		/// recomputed on every read.
		/// </summary>
		public int InitialDefaultYearBuilt
		{
			get
			{
				XWDateTime dt = new XWDateTime(true);
				return dt.Year - 5;
			}
		}

		/// <summary>
		/// Runs every condo deletion step for a condo estimate. Each step checks IsCondoBWI again,
		/// so any step can also be called on its own and does nothing for an estimate that is not a
		/// condo.
		/// </summary>
		public void DeleteItemsThatDoNotApplyToCondos()
		{
			if (IsCondoBWI)
			{
				DeleteFoundationsThatDoNotApplyToCondos();
				DeleteExteriorsThatDoNotApplyToCondos();
				DeleteAttachedStructuresThatDoNotApplyToCondos();
				DeleteInteriorsThatDoNotApplyToCondos();
				DeleteRoomItemsThatDoNotApplyToCondos();
				DeleteDetachedStructuresThatDoNotApplyToCondos();
			}
		}

		/// <summary>
		/// Empties the foundation question sections and resets the walk-out flag, basement quality,
		/// percent finished and post height. ModifyBelowGradeRooms runs last, after all of these
		/// are cleared.
		/// </summary>
		public void DeleteFoundationsThatDoNotApplyToCondos()
		{
			if (IsCondoBWI)
			{
				ClearFoundationShape();
				ClearFoundationSlope();
				ClearFoundationWalkOut();
				ClearFoundationType();
				ClearBasementQuality();
				ClearPercentBasementFinished();
				ClearAveragePostHeight();
				ClearFoundationMaterial();
				ModifyBelowGradeRooms();
			}
		}

		public void DeleteExteriorsThatDoNotApplyToCondos()
		{
			if (IsCondoBWI)
			{
				ClearRoofType();
				ClearNumberOfDormers();
				ClearRoofMaterials();
				ClearExteriorWallMaterials();
				ClearExteriorWallConstruction();
				ClearRoofStructure();
			}
		}

		/// <summary>
		/// Deletes garages when garage finishes are excluded, and the listed porch-like and
		/// unfinished room types when other attached structures are excluded. When both are
		/// included, nothing is walked or deleted.
		/// </summary>
		public void DeleteAttachedStructuresThatDoNotApplyToCondos()
		{
			if (IsCondoBWI)
			{
				if (!CondoIncludesGarageFinishes || !CondoIncludesOtherAttachedStructures)
				{
					XVRoomsDoc estDoc = new XVRoomsDoc(XVRooms);
					XVRoomDoc roomDataDoc = new XVRoomDoc();

					GroupMarks groupMarks = new GroupMarks();
					estDoc.MarkAll(groupMarks);

					int estDocCount = estDoc.Count();

					// IDs are collected during the walk and deleted only after it ends, so no room
					// is removed while GetNext is still stepping through the rooms.
					List<int> idsToBeDeleted = new List<int>(estDocCount);

					if (estDoc.GetFirst(roomDataDoc))
					{
						do
						{
							bool isDeletable = false;
							GroupingType groupingType = roomDataDoc.Type;

							// The garage test comes first. When garage finishes are kept, a garage
							// is deleted only if its type appears in the list below.
							if (!CondoIncludesGarageFinishes && IsGarageType(groupingType))
							{
								isDeletable = true;
							}
							else if (!CondoIncludesOtherAttachedStructures)
							{
								if (groupingType == GroupingType.Porch ||
									groupingType == GroupingType.Veranda ||
									groupingType == GroupingType.Greenhouse ||
									groupingType == GroupingType.SolariumLanai ||
									groupingType == GroupingType.Mezzanine ||
									groupingType == GroupingType.Landing ||
									groupingType == GroupingType.UnfinishedRoom
									)
								{
									isDeletable = true;
								}
							}

							if (isDeletable)
							{
								int id = roomDataDoc.ID;
								idsToBeDeleted.Add(id);
							}
						}
						while (estDoc.GetNext(roomDataDoc, roomDataDoc));

						for (int i = 0; i < idsToBeDeleted.Count; ++i)
						{
							DeleteRoom(idsToBeDeleted[i]);
						}
					}
				}
			}
		}

		public void DeleteInteriorsThatDoNotApplyToCondos()
		{
			if (IsCondoBWI)
			{
				if (!CondoIncludesInteriorWallMaterials)
				{
					ClearInteriorWallMaterials();
				}
			}
		}

		public void DeleteRoomItemsThatDoNotApplyToCondos()
		{
			if (IsCondoBWI)
			{
				if (!CondoIncludesAppliances)
				{
					ClearAppliances();
				}
				if (!CondoIncludesPlumbingFixtures)
				{
					ClearPlumbingFixtures();
				}
				if (!CondoIncludesCabinetsAndCountertops)
				{
					ClearCabinetsAndCountertops();
				}
			}
		}

		/// <summary>
		/// Empties the detached structures section in the project-level answers only.
		/// </summary>
		public void DeleteDetachedStructuresThatDoNotApplyToCondos()
		{
			if (IsCondoBWI)
			{
				ABSymbolTree3Doc xpertVariable = ((ProjectDoc)EstData).Info.XpertVars;

				int displayAsSep = (int)ResQuestSection.DetachedStructures; //20
				ClearQuestionSection(xpertVariable, displayAsSep, xvDataQuestSectTags[displayAsSep]);
			}
		}

		/// <summary>
		/// The Clear methods that take a section number empty that section in the project-level
		/// answers through ClearQuestionSection, using the section's tag. The others reset a single
		/// property.
		/// </summary>
		public void ClearFoundationShape()
		{
			if (IsCondoBWI)
			{
				ABSymbolTree3Doc xpertVariable = ((ProjectDoc)EstData).Info.XpertVars;

				int shape = (int)ResQuestSection.FoundationShape; //66
				ClearQuestionSection(xpertVariable, shape, xvDataQuestSectTags[shape]);
			}
		}

		public void ClearFoundationSlope()
		{
			if (IsCondoBWI)
			{
				ABSymbolTree3Doc xpertVariable = ((ProjectDoc)EstData).Info.XpertVars;

				int slope = (int)ResQuestSection.FoundationSlope; //67
				ClearQuestionSection(xpertVariable, slope, xvDataQuestSectTags[slope]);
			}
		}

		public void ClearFoundationWalkOut()
		{
			if (IsCondoBWI)
			{
				WalkoutNoSlope = false;
			}
		}

		public void ClearFoundationType()
		{
			if (IsCondoBWI)
			{
				ABSymbolTree3Doc xpertVariable = ((ProjectDoc)EstData).Info.XpertVars;

				int foundType = (int)ResQuestSection.Foundation; //63
				ClearQuestionSection(xpertVariable, foundType, xvDataQuestSectTags[foundType]);
			}
		}

		public void ClearBasementQuality()
		{
			if (IsCondoBWI)
			{
				PutBasementQuality("");
			}
		}

		public void ClearPercentBasementFinished()
		{
			if (IsCondoBWI)
			{
				PercentBasementFinished = 0;
			}
		}

		public void ClearAveragePostHeight()
		{
			if (IsCondoBWI)
			{
				AvgHeightOfPosts = 0;
			}
		}

		public void ClearFoundationMaterial()
		{
			if (IsCondoBWI)
			{
				ABSymbolTree3Doc xpertVariable = ((ProjectDoc)EstData).Info.XpertVars;

				int material = (int)ResQuestSection.FoundationMaterial; //64
				ClearQuestionSection(xpertVariable, material, xvDataQuestSectTags[material]);
			}
		}

		public void ClearRoofType()
		{
			if (IsCondoBWI)
			{
				ABSymbolTree3Doc xpertVariable = ((ProjectDoc)EstData).Info.XpertVars;

				int type = (int)ResQuestSection.RoofTypes; //69
				ClearQuestionSection(xpertVariable, type, xvDataQuestSectTags[type]);
			}
		}

		public void ClearNumberOfDormers()
		{
			if (IsCondoBWI)
			{
				NumberOfDormers = 0;
			}
		}

		public void ClearRoofMaterials()
		{
			if (IsCondoBWI)
			{
				ABSymbolTree3Doc xpertVariable = ((ProjectDoc)EstData).Info.XpertVars;

				int material = (int)ResQuestSection.RoofCovering; //10
				ClearQuestionSection(xpertVariable, material, xvDataQuestSectTags[material]);
			}
		}

		public void ClearRoofStructure()
		{
			if (IsCondoBWI)
			{
				ABSymbolTree3Doc xpertVariable = ((ProjectDoc)EstData).Info.XpertVars;

				int structure = (int)ResQuestSection.RoofStructure; //92
				ClearQuestionSection(xpertVariable, structure, xvDataQuestSectTags[structure]);
			}
		}

		public void ClearExteriorWallMaterials()
		{
			if (IsCondoBWI)
			{
				ABSymbolTree3Doc xpertVariable = ((ProjectDoc)EstData).Info.XpertVars;

				int material = (int)ResQuestSection.ExteriorWallFinish; //9
				ClearQuestionSection(xpertVariable, material, xvDataQuestSectTags[material]);
			}
		}

		public void ClearExteriorWallConstruction()
		{
			if (IsCondoBWI)
			{
				ABSymbolTree3Doc xpertVariable = ((ProjectDoc)EstData).Info.XpertVars;

				int construction = (int)ResQuestSection.ExteriorWallType; //88
				ClearQuestionSection(xpertVariable, construction, xvDataQuestSectTags[construction]);
			}
		}

		/// <summary>
		/// Sets every question of section 0 to 0 in each room outside attached types and garages,
		/// then in the project-level answers too. The room walk restarts for every question.
		/// </summary>
		public void ClearInteriorWallMaterials()
		{
			if (IsCondoBWI)
			{
				if (!CondoIncludesInteriorWallMaterials)
				{
					Questions questions = GetQuestions(0);

					ABSymbolTree3Doc linkToXV = ((ProjectDoc)EstData).Info.XpertVars;

					XVRoomsDoc estDoc = new XVRoomsDoc(XVRooms);
					XVRoomDoc roomDataDoc = new XVRoomDoc();
					GroupMarks groupMarks = new GroupMarks();

					ABPairSet sect = new ABPairSet();

					int count = (int)questions.Count;
					estDoc.ExcludeAttachedAndGarages();
					estDoc.MarkAll(groupMarks);
					XVData.CreateSectionFilter(sect, xvDataQuestSectTags[0]);
					for (int i = 0; i < count; i++)
					{
						Question q = questions[i];

						string tag = q.Tag;

						int answer = 0;
						ABPair qa = new ABPair(tag, answer);

						if (estDoc.GetFirst(roomDataDoc))
						{
							do
							{
								if (!IsAttachedType(roomDataDoc.Type))
								{
									ABSymbolTree3Doc xpertRoomVariable = roomDataDoc.XpertVars;
									xpertRoomVariable.SaveAnswer(sect, qa);
								}
							}
							while (estDoc.GetNext(roomDataDoc, roomDataDoc));
						}

						// Saved after the room walk, once per question, using the same zero pair.
						linkToXV.SaveAnswer(sect, qa);
					}
				}
			}
		}

		/// <summary>
		/// Zeroes every question of section 5 in kitchen rooms only. Unlike the interior wall
		/// clearing, nothing is saved to the project-level answers.
		/// </summary>
		public void ClearAppliances()
		{
			if (IsCondoBWI)
			{
				if (!CondoIncludesAppliances)
				{
					Questions questions = GetQuestions(5);

					ABSymbolTree3Doc linkToXV = ((ProjectDoc)EstData).Info.XpertVars;

					XVRoomsDoc estDoc = new XVRoomsDoc(XVRooms);
					XVRoomDoc roomDataDoc = new XVRoomDoc();
					GroupMarks groupMarks = new GroupMarks();

					ABPairSet sect = new ABPairSet();

					int count = (int)questions.Count;
					estDoc.ExcludeAttachedAndGarages();
					estDoc.MarkAll(groupMarks);
					XVData.CreateSectionFilter(sect, xvDataQuestSectTags[5]);
					for (int i = 0; i < count; i++)
					{
						Question q = questions[i];

						string tag = q.Tag;

						int answer = 0;
						ABPair qa = new ABPair(tag, answer);

						if (estDoc.GetFirst(roomDataDoc))
						{
							do
							{
								if (roomDataDoc.Type == GroupingType.Kitchen)
								{
									ABSymbolTree3Doc xpertRoomVariable = roomDataDoc.XpertVars;
									xpertRoomVariable.SaveAnswer(sect, qa);
								}
							}
							while (estDoc.GetNext(roomDataDoc, roomDataDoc));
						}
					}
				}
			}
		}

		/// <summary>
		/// Follows the same pattern for section 6, but applies it to bathroom-type rooms only.
		/// </summary>
		public void ClearPlumbingFixtures()
		{
			if (IsCondoBWI)
			{
				if (!CondoIncludesPlumbingFixtures)
				{
					Questions questions = GetQuestions(6);

					ABSymbolTree3Doc linkToXV = ((ProjectDoc)EstData).Info.XpertVars;

					XVRoomsDoc estDoc = new XVRoomsDoc(XVRooms);
					XVRoomDoc roomDataDoc = new XVRoomDoc();
					GroupMarks groupMarks = new GroupMarks();

					ABPairSet sect = new ABPairSet();

					int count = (int)questions.Count;
					estDoc.ExcludeAttachedAndGarages();
					estDoc.MarkAll(groupMarks);
					XVData.CreateSectionFilter(sect, xvDataQuestSectTags[6]);
					for (int i = 0; i < count; i++)
					{
						Question q = questions[i];

						string tag = q.Tag;

						int answer = 0;
						ABPair qa = new ABPair(tag, answer);

						if (estDoc.GetFirst(roomDataDoc))
						{
							do
							{
								if (IsBathType(roomDataDoc.Type))
								{
									ABSymbolTree3Doc xpertRoomVariable = roomDataDoc.XpertVars;
									xpertRoomVariable.SaveAnswer(sect, qa);
								}
							}
							while (estDoc.GetNext(roomDataDoc, roomDataDoc));
						}
					}
				}
			}
		}

		/// <summary>
		/// Clears sections 7 and 8 through ClearCabinetAndCountertops. The helper checks both flags
		/// again, so it can also be called alone.
		/// </summary>
		public void ClearCabinetsAndCountertops()
		{
			if (IsCondoBWI)
			{
				if (!CondoIncludesCabinetsAndCountertops)
				{
					ClearCabinetAndCountertops(7);
					ClearCabinetAndCountertops(8);
				}
			}
		}

		/// <summary>
		/// Zeroes every question of the given section in kitchens and bathroom-type rooms. Attached
		/// rooms and garages are excluded from the walk.
		/// </summary>
		public void ClearCabinetAndCountertops(int questionSection)
		{
			if (IsCondoBWI)
			{
				if (!CondoIncludesCabinetsAndCountertops)
				{
					Questions questions = GetQuestions(questionSection);

					ABSymbolTree3Doc linkToXV = ((ProjectDoc)EstData).Info.XpertVars;

					XVRoomsDoc estDoc = new XVRoomsDoc(XVRooms);
					XVRoomDoc roomDataDoc = new XVRoomDoc();
					GroupMarks groupMarks = new GroupMarks();

					ABPairSet sect = new ABPairSet();

					int count = (int)questions.Count;
					estDoc.ExcludeAttachedAndGarages();
					estDoc.MarkAll(groupMarks);
					XVData.CreateSectionFilter(sect, xvDataQuestSectTags[questionSection]);
					for (int i = 0; i < count; i++)
					{
						Question q = questions[i];

						string tag = q.Tag;

						ABPair qa = new ABPair(tag, 0);

						if (estDoc.GetFirst(roomDataDoc))
						{
							do
							{
								GroupingType type = roomDataDoc.Type;
								if (type == GroupingType.Kitchen || IsBathType(type))
								{
									ABSymbolTree3Doc xpertRoomVariable = roomDataDoc.XpertVars;
									xpertRoomVariable.SaveAnswer(sect, qa);
								}
							}
							while (estDoc.GetNext(roomDataDoc, roomDataDoc));
						}
					}
				}
			}
		}

		/// <summary>
		/// Builds a diagnostic report of the item hierarchy in the calculation log and stores it in
		/// _finalCalcResults. With no price list it only records that fact. Otherwise it gathers
		/// conditional data blocks for the CALCULATION/MAIN and CALCULATION/ROOMS paths, extracts
		/// structure and room items into one shared array, calculates their quantities against pl,
		/// and prints the problem lists. _walkingDebugIH is set to true for the walk and reset at
		/// the end of a normal run.
		/// </summary>
		public void WalkItemHierarchyForDebug(PriceList pl)
		{
			// Casting to object makes this a reference null check, bypassing any == operator that
			// PriceList may define.
			if ((object)pl == null)
			{
				ClearCalcLogResults();

				LogCalcResult("\n*****NO PRICE LIST DEFINED*****\n");
				_finalCalcResults = _calcResults.ToString();
				return;
			}

			_walkingDebugIH = true;
			ClearCalcLogResults();

			// get conditional data blocks for structure and rooms
			LogCalcResult("GETTING CONDITIONAL DATA BLOCKS.....\n");

			IHBlockArray structConditionalDataBlocks = new IHBlockArray();
			IHBlockArray roomConditionalDataBlocks = new IHBlockArray();

			List<string> reportPathChunks = new List<string>();
			reportPathChunks.Add("CALCULATION");
			reportPathChunks.Add("MAIN");

			List<string> roomPathChunks = new List<string>();
			roomPathChunks.Add("CALCULATION");
			roomPathChunks.Add("ROOMS");

			// Both path walks share these lists, so problems from the structure and room paths are
			// collected into one summary.
			List<string> varsOrExpOutOfRange = new List<string>();
			List<string> unknownGroupOrders = new List<string>();
			List<string> mismatchedConditonalItems = new List<string>();

			GetConditionalDataBlocksForDebugWalkIH(reportPathChunks, structConditionalDataBlocks, varsOrExpOutOfRange, unknownGroupOrders, mismatchedConditonalItems);
			GetConditionalDataBlocksForDebugWalkIH(roomPathChunks, roomConditionalDataBlocks, varsOrExpOutOfRange, unknownGroupOrders, mismatchedConditonalItems);

			// extract items from those data blocks
			LogCalcResult("\n\nEXTRACTING ITEMS FROM DATA BLOCKS.....\n");
			PLItemArray items = new PLItemArray();

			List<string> mismatchedItems = new List<string>();
			List<string> emptyPaths = new List<string>();
			List<string> unknownValues = new List<string>();

			ExtractStructItemsForDebugWalkIH(items, structConditionalDataBlocks, varsOrExpOutOfRange, mismatchedItems, emptyPaths, unknownValues);
			ExtractRoomItemsForDebugWalkIH(items, roomConditionalDataBlocks, varsOrExpOutOfRange, mismatchedItems, emptyPaths, unknownValues);

			// calculate quantities for items
			XVDataResCalc xvDataResCalc = new XVDataResCalc(this);
			List<string> calcFailedItems = new List<string>();
			List<string> calcFailedPLItems = new List<string>();

			CalculateQuantitiesForDebugWalkIH(items, xvDataResCalc, pl, calcFailedItems, calcFailedPLItems);

			// display summary
			LogCalcResult("\n\n--------------------------------------------------------");
			LogCalcResult("SUMMARY");

			// Each heading is printed even when its list is empty, so a heading with nothing under
			// it means no problems of that kind were recorded.
			int count = varsOrExpOutOfRange.Count;
			LogCalcResult("\n\nThe following variables or expressions could not be evaluated:");
			for (int i = 0; i < count; ++i)
			{
				LogCalcResult(varsOrExpOutOfRange[i]);
			}

			int count2 = unknownGroupOrders.Count;
			LogCalcResult("\n\nThe following paths had no items:");
			for (int i = 0; i < count2; ++i)
			{
				LogCalcResult(unknownGroupOrders[i]);
			}

			int count3 = mismatchedItems.Count;
			LogCalcResult("\n\nThe following items had incorrect formats:");
			for (int i = 0; i < count3; ++i)
			{
				LogCalcResult(mismatchedItems[i]);
			}

			int count4 = emptyPaths.Count;
			LogCalcResult("\n\nThe following unknown options were found:");
			for (int i = 0; i < count4; ++i)
			{
				LogCalcResult(emptyPaths[i]);
			}

			int count5 = unknownValues.Count;
			LogCalcResult("\n\nThe following unknown values were found:");
			for (int i = 0; i < count5; ++i)
			{
				LogCalcResult(unknownValues[i]);
			}

			int count6 = calcFailedItems.Count;
			LogCalcResult("\n\nThe following items could not be evaluated:");
			for (int i = 0; i < count6; ++i)
			{
				LogCalcResult(calcFailedItems[i]);
			}

			int count7 = calcFailedPLItems.Count;
			LogCalcResult("\n\nThe following items could not be found in the price list:");
			for (int i = 0; i < count7; ++i)
			{
				LogCalcResult(calcFailedPLItems[i]);
			}

			var count8 = mismatchedConditonalItems.Count;
			LogCalcResult("\n\nThe following mismatched quality conditionals were found:");
			for (int i = 0;i < count8;++i)
			{
				LogCalcResult(mismatchedConditonalItems[i]);
			}


			// The log is copied only after the summary has been written, so the stored text
			// includes the summary; the walking flag is cleared after that.
			_finalCalcResults = _calcResults.ToString();
			_walkingDebugIH = false;
		}
	}
}
