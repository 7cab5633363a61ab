using System.Collections.Generic;
using System.Text;
using Core.Data;
using Core.Sys;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Busi.EstimateData
{
	/// <summary>
	/// Runs read-only checks over one EstData, except the two attachment passes in RunTests, which
	/// correct the document as they go. Every check appends text to a shared builder rather than
	/// stopping at the first problem.
	/// </summary>
	public class IntegrityTests
	{
		private EstData _estData= null;

		public IntegrityTests(EstData estData)
		{
			_estData= estData;
		}

		/// <summary>
		/// Runs all the integrity tests.  This functions as a safety check, running corrective actions
		/// for potential error conditions.  Be careful about adding things here, because they will be executed
		/// every time someone saves their file, and will be trying to silently correct the problem.
		/// </summary>
		public bool RunTests(out string errMsg)
		{
			// The two attachment passes run first and can change the document, so the checks after
			// them see the corrected state. An exception from either ends the run with its message
			// as errMsg.
			try
			{
				// Basically, this both checks for errors, and corrects them
				_estData.SearchForOrphanedExtFiles();
				_estData.SearchForExtraExtFilesElement();
			}
			catch (System.Exception e)
			{
				errMsg= e.Message;
				return false;
			}

			// Stop now if this error exists, since the rest of our tests can behave unexpectedly.
			if (_estData.ContainsDuplicateAttribute(out errMsg) > 0)
			{
				// errMsg here is whatever ContainsDuplicateAttribute set. None of the checks below
				// run, so their messages never show up alongside it.
				return false;
			}

			StringBuilder errMsgBuilder= new StringBuilder();

			bool bRet= true;
			// Each check runs even after an earlier one fails, so a single save reports every
			// problem at once. The order of the checks is the order of the messages in errMsg.
			if (!TestSummaryContents(errMsgBuilder))
			{
				bRet= false;
			}

			if (!TestCategoriesForProblems(errMsgBuilder))
			{
				bRet= false;
			}

			if (!TestForDislinkedItems(errMsgBuilder))
			{
				bRet= false;
			}

			if (!TestForBadPhases(errMsgBuilder))
			{
				bRet= false;
			}

			if (!TestForInvalidGroupID(errMsgBuilder))
			{
				bRet= false;
			}

			if (!TestForDuplicateGroupID(errMsgBuilder))
			{
				bRet= false;
			}

			if (!TestForDuplicateCoverageID(errMsgBuilder))
			{
				bRet= false;
			}

			if (!TestForMissingCoverage(errMsgBuilder))
			{
				bRet= false;
			}

			if(!TestForUnEndedSession(errMsgBuilder))
			{
				bRet= false;
			}

			// On success this is an empty string, not null, because the builder's contents are
			// returned whether or not anything was found.
			errMsg= errMsgBuilder.ToString();

			return bRet;
		}

		/// <summary>
		/// Summary item is no good if contents are empty.  Need to get rid of bad stuff.
		/// This has never been seen in the wild, but whatever
		/// </summary>
		private bool TestSummaryContents([NotNull] StringBuilder errMsg)
		{
			SysSortedList<int, Ixrerio.Data.CovBaseType> covTypes= _estData.GetCoverageIDsAndTypes();

			SumItemsDoc sumItems= _estData.SumItems;
			SumItemDoc sDoc;
			bool bRet= true;
			if (sumItems.GetFirst(out sDoc))
			{
				do
				{
					// When Cat or Sel is empty, the coverage checks are skipped, so a summary
					// gives at most one message from this test.
					if (sDoc.Cat.Length == 0 || sDoc.Sel.Length == 0)
					{
						errMsg.AppendFormat("Empty Summary Contents detected.  SumID = {0}\n", sDoc.ID);
						bRet= false;
					}
					else
					{
						Ixrerio.Data.CovBaseType covType;

						int covId= sDoc.CoverageID;

						// Zero and negative coverage IDs are both reported as empty and are never
						// looked up in covTypes.
						if (covId <= 0)
						{
							errMsg.AppendFormat("Summary contains empty coverage type.  SumID = {0}\n", sDoc.ID);
							bRet= false;
						}
						else
						{
							if (!covTypes.TryGetValue(covId, out covType))
							{
								errMsg.AppendFormat("Summary contains dislinked coverage type.  SumID = {0}\n", sDoc.ID);
								bRet= false;
							}
						}
					}
				} while (sumItems.GetNext(ref sDoc));
			}

			return bRet;
		}

		/// <summary>
		/// Check to see if two different categories (which would manifest as different codes, which is the ID)
		/// are happening to use the same code.  This shouldn't occur (and hasn't been seen in the wild) but
		/// indicates a disastrous condition
		/// </summary>
		private bool TestCategoriesForProblems([NotNull] StringBuilder errMsg)
		{
			bool bRet= true;

			SysSortedList<string, CategoryDoc> uniqueCheckList= new SysSortedList<string, CategoryDoc>();

			CategoriesDoc categories= _estData.Categories;
			CategoryDoc catDoc;
			if (categories.GetFirst(out catDoc))
			{
				do
				{
					string catCode= catDoc.Code;

					// The first category seen with a code is kept as the reference. With three
					// categories sharing one code, the report has two messages, and each dumps the
					// first one.
					if (!uniqueCheckList.ContainsKey(catCode))
					{
						uniqueCheckList.Add(catCode, catDoc);
					}
					else
					{
						errMsg.AppendFormat("Duplicate categories exist.  Code = {0}\n1: {1}\n2: {2}\n\n", catCode,
							catDoc.Dump(), uniqueCheckList[catCode].Dump());
						bRet= false;
					}

					// Trim means a description made only of spaces is also counted as empty.
					if (catDoc.Desc.Trim().Length == 0)
					{
						errMsg.AppendFormat("Empty Category Description exists.  Code = {0}\n", catDoc.Code);
						bRet= false;
					}
				} while (categories.GetNext(ref catDoc));
			}

			return bRet;
		}

		/// <summary>
		/// Mechanism to catch a potential problem resulting from an error introduced in the initial data ingestion.
		/// Essentially, an item can point to a (seemingly invalid) summary item, which causes things to
		/// blow up elsewhere.  You need to kill the item when this occurs.
		/// </summary>
		private bool TestForDislinkedItems([NotNull] StringBuilder errMsg)
		{
			bool bRet= true;

			SumItemsDoc sumDocs= _estData.SumItems;
			SumItemDoc sDoc;

			ItemDoc itemDoc;
			// Sum ID 0 is passed here to walk every line item in the document, and the same call
			// is used that way in TestForMissingCoverage. Only entries of type Item are checked;
			// other entry types are skipped.
			if (_estData.GetFirstItemForSum(0, out itemDoc))
			{
				do
				{
					if (itemDoc.Type == Ixrerio.Data.ProjDoc.ItemType.SummaryRef)
					{
						// Get reference to summary
						int sumId= _estData.GetSumIDFromLinID(itemDoc.ID);

						if (!sumDocs.GetFromID(sumId, out sDoc))
						{
							// Problem!
							errMsg.AppendFormat("Dislinked items exist.  ID = {0}\n1: {1}\n", itemDoc.ID,
								itemDoc.Dump());
							bRet= false;
						}
					}
				} while (_estData.GetNextItemForSum(0, itemDoc, out itemDoc));
			}

			// Some summary checks

			foreach (SumItemDoc sumDoc in sumDocs)
			{
				// Make sure there are items
				if (!_estData.GetFirstItemForSum(sumDoc.ID, out itemDoc))
				{
					errMsg.AppendFormat("Summary item '{0} {1} {2}' with ID {3} has no corresponding line items.\n",
						sumDoc.Cat, sumDoc.Sel, sumDoc.Act, sumDoc.ID);
					bRet= false;
				}
				// Each summary starts its own list, so an activity code is only a duplicate when
				// it repeats within that same summary.
				List<string> encounteredList= new List<string>();
				foreach (SumActivityDoc sumAct in sumDoc.SumActivities)
				{
					string act= sumAct.Act;

					if (encounteredList.Contains(act))
					{
						errMsg.AppendFormat(
							"Summary item '{0} {1} {2}' with ID {3} has duplicate summary activity {4}.\n", sumDoc.Cat,
							sumDoc.Sel, sumDoc.Act, sumDoc.ID, act);
						bRet= false;
					}

					// A repeated code is added again as well. That does no harm, because the list
					// is only ever searched with Contains.
					encounteredList.Add(act);

					// Make sure the component references are valid.  And the supporting event references.
					foreach (SumAssemblyDoc sumAssy in sumAct.SumAssemblies)
					{
						int cmpRef= sumAssy.CmpRef;

						ComponentDoc cmpDoc;
						if (!_estData.Components.Get(cmpRef, out cmpDoc))
						{
							errMsg.AppendFormat(
								"Summary item '{0} {1} {2}' with ID {3} points to a missing component {4}.\n",
								sumDoc.Cat, sumDoc.Sel, sumDoc.Act, sumDoc.ID, cmpRef);
							bRet= false;
						}

						int sptRef= sumAssy.SptRef;
						// Zero or less means no supporting event, so it is not looked up. The
						// component reference, by contrast, is always checked.
						if (sptRef > 0)
						{
							SuppEventDoc suppDoc;
							if (!_estData.SupportingEvents.Get(sptRef, out suppDoc))
							{
								errMsg.AppendFormat(
									"Summary item '{0} {1} {2}' with ID {3} points to a missing supporting event {4}.\n",
									sumDoc.Cat, sumDoc.Sel, sumDoc.Act, sumDoc.ID, sptRef);
								bRet= false;
							}
						}
					}
				}

				// Check for missing summary activities
				if (sumDoc.Act == "&")
				{
					// A summary whose Act is "&" needs both a "+" and a "-" activity. Any other
					// Act needs an activity with that same code.
					if (!encounteredList.Contains("+"))
					{
						errMsg.AppendFormat(
							"Summary item '{0} {1} {2}' with ID {3} has missing summary activity {4}.\n", sumDoc.Cat,
							sumDoc.Sel, sumDoc.Act, sumDoc.ID, "+");
						bRet= false;
					}
					if (!encounteredList.Contains("-"))
					{
						errMsg.AppendFormat(
							"Summary item '{0} {1} {2}' with ID {3} has missing summary activity {4}.\n", sumDoc.Cat,
							sumDoc.Sel, sumDoc.Act, sumDoc.ID, "-");
						bRet= false;
					}
				}
				else
				{
					if (!encounteredList.Contains(sumDoc.Act))
					{
						errMsg.AppendFormat(
							"Summary item '{0} {1} {2}' with ID {3} has missing summary activity {4}.\n", sumDoc.Cat,
							sumDoc.Sel, sumDoc.Act, sumDoc.ID, sumDoc.Act);
						bRet= false;
					}
				}
			}

			return bRet;
		}

		/// <summary>
		/// Checks to see that the phase ID's that are out are valid phase items.  The default phase doc is an easy way to do this
		/// (even though we won't use that phase ID unless we have included it).
		/// </summary>
		private bool TestForBadPhases([NotNull] StringBuilder errMsg)
		{
			bool bRet= true;

			SumItemsDoc sumDocs= _estData.SumItems;

			foreach (SumItemDoc sumDoc in sumDocs)
			{
				// If no activity matches, phaseId stays 0. The summary is then reported only if
				// PhaseHash has no entry for 0.
				int phaseId= 0;
				SumActivityDoc matchingSum= null;
				SumActivitiesDoc sumActs= sumDoc.SumActivities;
				string actCode= sumDoc.Act;
				if (actCode == "&")
				{
					// For "&" summaries, the phase is taken from the "+" activity, in line with
					// the rule in TestForDislinkedItems.
					actCode= "+";
				}

				if (sumActs.GetFirst(out matchingSum))
				{
					do
					{
						if (matchingSum.Act == actCode)
						{
							phaseId= matchingSum.PhaseID;
							break;
						}
					} while (sumActs.GetNext(ref matchingSum));
				}

				PhaseItem phaseItem;
				if (!_estData.Xm8State.PhaseHash.TryGetValue(phaseId, out phaseItem))
				{
					errMsg.AppendFormat("Act {0} of summary item {1} has invalid phase of {2}\n", actCode, sumDoc.ID,
						phaseId);
					bRet= false;
				}
			}

			return bRet;
		}

		/// <summary>
		/// Duplicate group ID's should never occur.  Group ID's are important as a reference between all room information and the Building Attributes sketches
		/// </summary>
		private bool TestForDuplicateGroupID([NotNull] StringBuilder errMsg)
		{
			GroupingDoc rootGroup= _estData.RootGroup;

			Dictionary<int, GroupingDoc> groups= new Dictionary<int, GroupingDoc>();

			// One dictionary is shared by the whole recursion, so an ID is a duplicate anywhere in
			// the tree, not only among siblings.
			return RecurseForDuplicateGroups(rootGroup, ref groups, errMsg);
		}

		/// <summary>
		/// Walks the tree depth-first, parent before children. The group already in the dictionary
		/// is the first one reached in that order. A null group adds nothing and counts as passing.
		/// </summary>
		private static bool RecurseForDuplicateGroups(GroupingDoc group, [NotNull] ref Dictionary<int, GroupingDoc> groups,
			[NotNull] StringBuilder errMsg)
		{
			bool bRet= true;

			if (group != null)
			{
				// A duplicate is not added a second time, so every later repeat is compared with
				// the first group that had the ID.
				if (!groups.ContainsKey(group.ID))
				{
					groups.Add(group.ID, group);
				}
				else
				{
					errMsg.AppendFormat("Duplicate Groups exist.  ID = {0}\n1: {1}\n2: Matching Group: {2}\n", group.ID,
						group.Dump(), groups[group.ID].Dump());
					bRet= false;
				}

				GroupingDoc childGroup;
				if (group.GetFirst(out childGroup))
				{
					do
					{
						if (!RecurseForDuplicateGroups(childGroup, ref groups, errMsg))
						{
							bRet= false;
						}
					} while (group.GetNext(ref childGroup));
				}
			}

			return bRet;
		}

		/// <summary>
		/// Shouldn't happen, but does occur every once and awhile.  Make sure the root group is valid (>0)
		/// </summary>
		private bool TestForInvalidGroupID([NotNull] StringBuilder errMsg)
		{
			bool bRet= true;

			GroupingDoc rootGroup= _estData.RootGroup;

			if (!RecurseForInvalidGroups(rootGroup, errMsg))
			{
				bRet= false;
			}

			return bRet;
		}

		/// <summary>
		/// Checks every group in the tree, not just the root, for an ID of zero or less. Children
		/// of an invalid group are still visited.
		/// </summary>
		private static bool RecurseForInvalidGroups(GroupingDoc group, [NotNull] StringBuilder errMsg)
		{
			bool bRet= true;

			if (group != null)
			{
				if (group.ID <= 0)
				{
					errMsg.AppendFormat("Invalid Groups exist.  ID = {0}\n1: {1}\n", group.ID,
						group.Dump());
					bRet= false;
				}

				GroupingDoc childGroup;
				if (group.GetFirst(out childGroup))
				{
					do
					{
						if (!RecurseForInvalidGroups(childGroup, errMsg))
						{
							bRet= false;
						}
					} while (group.GetNext(ref childGroup));
				}
			}

			return bRet;
		}

		/// <summary>
		/// Shouldn't happen, but does.  Make sure all coverage ID's are unique.
		/// </summary>
		private bool TestForDuplicateCoverageID([NotNull] StringBuilder errMsg)
		{
			bool bRet= true;

			CoveragesDoc covDocs= _estData.Adm.CoverageLossInfo.Coverages;

			CoverageDoc covDoc;
			List<int> encounteredCoverages= new List<int>();
			// The same true flag is passed to GetFirst and GetNext, so this walk visits the same
			// set of coverages as the map built in TestForMissingCoverage.
			if (covDocs.GetFirst(true, out covDoc))
			{
				do
				{
					if (encounteredCoverages.Contains(covDoc.ID))
					{
						errMsg.AppendFormat("Duplicate coverage ID exists.  ID = {0} Name = {1}\n", covDoc.ID,
							covDoc.Name);
						bRet= false;
					}
					else
					{
						encounteredCoverages.Add(covDoc.ID);
					}
				} while (covDocs.GetNext(true, ref covDoc));
			}

			return bRet;
		}

		/// <summary>
		/// Presently, we're not writing out the SublimitCoverage ID properly, so we're getting garbage with some
		/// files on some settlement directions, resulting in the estimating sublimit being displayed in a different
		/// way that what is expected (the actual sublimit ID instead of the resulting valuation sublimit ID).
		/// As we begin to realize where all these problems are, we need to try to identify this
		/// problematic data.
		/// </summary>
		private bool TestForMissingCoverage([NotNull] StringBuilder errMsg)
		{
			bool bRet= true;

			SysSortedList<int, List<int>> covMap= new SysSortedList<int, List<int>>();
			CoveragesDoc covDocs= _estData.Adm.CoverageLossInfo.Coverages;
			CoverageDoc covDoc;
			if (covDocs.GetFirst(true, out covDoc))
			{
				do
				{
					List<int> sublimitIds= new List<int>();
					foreach (SubLimitDoc subDoc in covDoc.SubLimits)
					{
						sublimitIds.Add(subDoc.ID);
					}

					// Only the first coverage with a given ID is kept. Duplicate coverage IDs are reported
					// separately by TestForDuplicateCoverageID, which runs earlier.
					if (!covMap.ContainsKey(covDoc.ID))
					{
						covMap.Add(covDoc.ID, sublimitIds);
					}
				} while (covDocs.GetNext(true, ref covDoc));
			}

			SumItemsDoc sumDocs= _estData.SumItems;

			ItemDoc itemDoc;
			if (_estData.GetFirstItemForSum(0, out itemDoc))
			{
				do
				{
					if (itemDoc.Type == Ixrerio.Data.ProjDoc.ItemType.SummaryRef)
					{
						ItemSummaryRefDoc sumRefDoc;
						// Items without a summary reference are skipped here. Summaries that
						// cannot be found are also skipped, since TestForDislinkedItems already
						// reports them.
						if (itemDoc.GetSummaryRef(out sumRefDoc))
						{
							// Get reference to summary
							int sumId= _estData.GetSumIDFromLinID(itemDoc.ID);

							SumItemDoc sumDoc;
							if (sumDocs.GetFromID(sumId, out sumDoc))
							{
								List<int> sublimits;
								if (!covMap.TryGetValue(sumDoc.CoverageID, out sublimits))
								{
									GroupingDoc itemGroup;
									// The return value of Get is ignored, so this message relies
									// on itemGroup being set for the item's GrpID.
									_estData.Get(itemDoc.GrpID, out itemGroup);

									// Coverage ID does not exist, log an error
									errMsg.AppendFormat(
										"Coverage ID {0}, used for {1}. {2}{3} in room {4} does not exist.\n",
										sumDoc.CoverageID, sumRefDoc.LineNumber, sumDoc.Cat, sumDoc.Sel, itemGroup.Path);

									bRet= false;
								}
								else
								{
									// What about a sublimit coverage?
									if (sumDoc.SublimitCoverage > 0)
									{
										if (!sublimits.Contains(sumDoc.SublimitCoverage))
										{
											GroupingDoc itemGroup;
											_estData.Get(itemDoc.GrpID, out itemGroup);

											// Sublimit ID does not exist, log an error
											errMsg.AppendFormat(
												"Sublimit {0}, used for {1}. {2}{3} in room {4} does not exist.\n",
												sumDoc.SublimitCoverage, sumRefDoc.LineNumber, sumDoc.Cat, sumDoc.Sel,
												itemGroup.Desc);

											bRet= false;
										}
									}
								}
							}
						}
					}
				} while (_estData.GetNextItemForSum(0, itemDoc, out itemDoc));
			}

			return bRet;
		}

		/// <summary>
		/// Tries to keep us from having two (technically, more than one) user sessions without ending
		/// one of them.  Much like the issue of trying to log into SA3 multiple times, there has to be
		/// an end to a session. NOTE: The most recent session does NOT need to have an end.
		/// </summary>
		private bool TestForUnEndedSession([NotNull] StringBuilder errMsg)
		{
			SessionStatsDoc sessionStats= _estData.SessionStats;
			int count= sessionStats.Count;

			int cntr= 0;

			SessionDoc sessDoc;
			if (sessionStats.GetFirst(out sessDoc))
			{
				do
				{
					cntr++;

					// Only the last session, where cntr equals Count, may have no end time. For
					// example, with 3 sessions an empty end time on the first or second fails the
					// test. The loop stops at the first such session, so at most one message is
					// added.
					if (sessDoc.EndTime.IsEmpty && cntr != count)
					{
						errMsg.AppendLine("A user session exists that does not contain an end time and is not the current session.");
						return false;
					}
				}
				while (sessionStats.GetNext(ref sessDoc));
			}
			return true;
		}
	}
}
