using System;
using System.IO;
using System.Reflection;
using System.Diagnostics;

using Core.Sys;
using Core.Data;
using Core.Interface.ITables;

using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Data.XV;
using Ixrerio.Data.XVRes;
using Ixrerio.Data.Res;

using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;
using Ixrerio.Busi.EDPL;

namespace XV
{
	/// <summary>
	/// Miscellaneous methods that are private or protected, or support 
	/// those methods defined in <see cref="XVData"/>.
	/// </summary>
	public abstract partial class XVData
	{
		#region Protected methods

		/// <summary>
		/// If <c>not</c> is set to <c>true</c> and <c>isPercentage</c>
		/// is set to <c>true</c>, convert the
		/// <paramref name="percentage"/> to its inverse without
		/// clamping the inversed percentage within the 0-100 range.
		/// 
		/// If <c>not</c> is set to <c>true</c> and <c>isPercentage</c>
		/// is set to <c>false</c>, convert the
		/// <paramref name="trueValue"/> to its logical NOT.
		/// 
		/// Then return true if the percentage is greater than 0 when
		/// <c>isPercentage</c> is set to <c>true</c>; Otherwise, set the
		/// percentage to 100 and return with the
		/// <paramref name="trueValue"/>.
		/// 
		/// If <c>not</c> is set to <c>false</c>, do not invert the
		/// <paramref name="percentage"/> or the
		/// <paramref name="trueValue"/>.
		/// </summary>
		/// <param name="isPercentage">
		/// <c>true</c> if the value used for the test is a percentage.
		/// <c>false</c> if the value used for the test is a boolean.
		/// </param>
		/// <param name="percentage">
		/// The answer to the question that is expressed as a percentage.
		/// </param>
		/// <param name="trueValue">
		/// The answer to the question that is expressed as a boolean
		/// value.
		/// </param>
		/// <param name="not">
		/// If set to <c>true</c> invert the answer to the question.
		/// </param>
		/// <returns>
		/// If <paramref name="isPercentage"/> is <c>true</c>, the return
		/// value is <c>true</c> if the <paramref name="percentage"/> is
		/// greater than 0.
		/// If <paramref name="isPercentage"/> is <c>false</c>, the return
		/// value is <c>true</c> if the <paramref name="trueValue"/> is
		/// <c>true</c>.
		/// </returns>
		protected static bool FinishTest(bool isPercentage,
			ref double percentage, ref bool trueValue, bool not)
		{
			if (not)
			{
				if (isPercentage)
				{
					// The inverse is taken before the > 0 test, so the NOT decides which share of
					// the answer is tested.
					percentage = 100.0 - percentage;
				}
				else
				{
					trueValue = !trueValue;
				}
			}

			if (isPercentage)
			{
				return percentage > 0.0;
			}

			// For a yes/no answer the percentage is always forced to 100, so the caller applies
			// the whole amount whenever the result is true.
			percentage = 100.0;
			return trueValue;
		} // protected static bool FinishTest()

		/// <summary>
		/// Displays a message box announcing a list of missing items.
		/// </summary>
		/// <param name="missingItems">
		/// <para>
		/// A comma delimited list beginning with a <c>:</c>. This is
		/// followed by a space and the list of missing items. Examples
		/// include:
		/// </para>
		/// <para>
		/// :, Area, ClearFour, GrossArea - (no spaces after the :)
		/// </para>
		/// <para>
		/// :ClearFour, GrossArea - (no spaces after the :)
		/// </para>
		/// <para>
		/// As you can see, the first item in the list can be one
		/// of: <c>Area</c>, <c>ClearFour</c>, <c>CovOption</c>.
		/// These strings are tranlated before appearing in the
		/// notification.
		/// </para>
		/// </param>
		/// <param name="pErrStr">
		/// The detailed error information produced for use in
		/// logging. This value may be <c>null</c>.
		/// </param>
		protected void NotifyMissingItems(string missingItems,
			ref string pErrStr)
		{
			// The same message goes to the log string and to the error box. A null pErrStr only
			// skips the log part, and the box is still shown.
			string msg = XVRS.NOTIFY_MISSING_ITEMS_MESSAGE(missingItems);

			if (pErrStr != null)
			{
				pErrStr += msg;
			}

			OnShowErrorBox(msg);
		} // protected void NotifyMissingItems()

		/// <summary>
		/// Populates a collection of <see
		/// cref="Ixrerio.Busi.Transfer.PLRoomItemsInfoArray"/>. The
		/// collection contains a <see
		/// cref="Ixrerio.Busi.Transfer.PLRoomItemsInfo"/> object for
		/// each sub-group description found in the current project
		/// database as defined by <see
		/// cref="XVData.GetSubtotalGrpDescArray"/> plus one
		/// additional <see cref="Ixrerio.Busi.Transfer.PLRoomItemsInfo"/>
		/// with an empty name used to hold the line items that do
		/// not include a sub-group description.
		/// </summary>
		/// <param name="roomItemsInfoArray">
		/// The collection to populate with <see
		/// cref="Ixrerio.Busi.Transfer.PLRoomItemsInfo"/> objects.
		/// </param>
		/// <seealso cref="XVData.GetSubtotalGrpDescArray"/>
		protected void PopulateRoomItemsArray(
			PLRoomItemsInfoArray roomItemsInfoArray)
		{
			// Fills the array with one entry per sub-group, then one more with an empty Grouping
			// for line items that have no sub-group. With three sub-groups the array gets four
			// entries, and with none it gets only the empty one.
			Questions subGrpDescs = GetSubtotalGrpDescArray();

			PLRoomItemsInfo roomItemsInfo = new PLRoomItemsInfo();

			int count = subGrpDescs.Count;
			for (int nGrp = 0; nGrp < count; nGrp++)
			{
				roomItemsInfo.Grouping = subGrpDescs[nGrp].Tag;
				roomItemsInfo.Container = new TransferContainerDoc();
				roomItemsInfoArray.Add(roomItemsInfo);

				// A fresh object is made after each Add so that the next group never overwrites an
				// entry already in the array. The last fresh object becomes the empty entry.
				roomItemsInfo = new PLRoomItemsInfo();
			}

			// Always add an empty one:
			roomItemsInfo.Grouping = "";
			roomItemsInfo.Container = new TransferContainerDoc();
			roomItemsInfoArray.Add(roomItemsInfo);
		} // protected void PopulateRoomItemsArray()

		/// <summary>
		/// Recursively searches through PLItemArray's IPLItem
		/// objects and their children, setting the values defined by
		/// <paramref name="var"/> and <paramref name="value"/> based
		/// on the value of <code>Hierarchy_Calc_Type</code>for each
		/// of the those IPLItem objects; return as soon as any
		/// arbitrary IPLItem object fails to process the
		/// PLItemCalcModifier.
		/// </summary>
		/// <param name="items">
		/// The PLItemArray containing all the parent IPLItem objects
		/// that should be evaluated.
		/// </param>
		/// <param name="var">
		/// The name of item record to be evaluated. Valid values
		/// define what evaluations will take place. The following
		/// values are supported:
		/// <list type="bullet">
		/// <item><description><list type="table">
		/// <item> <term><c>MS_CALC</c></term>  <description>Main
		/// Slope    item Calc    value</description></item>
		/// <item> <term><c>MS_CALC*</c></term> <description>Main
		/// Slope    item Calc*   value</description></item>
		/// <item> <term><c>MS_CALC+</c></term> <description>Main
		/// Slope    item Calc+   value</description></item>
		/// <item> <term><c>MS_LF</c></term>    <description>Main
		/// Slope    item LF      value</description></item>
		/// <item> <term><c>SS_CALC</c></term>  <description>Secondary
		/// Slope    item Calc    value</description></item>
		/// <item> <term><c>SS_CALC*</c></term> <description>Secondary
		/// Slope    item Calc*   value</description></item>
		/// <item> <term><c>SS_CALC+</c></term> <description>Secondary
		/// Slope    item Calc+   value</description></item>
		/// <item> <term><c>SS_LF</c></term>    <description>Secondary
		/// Slope    item LF      value</description></item>
		/// </list>
		/// </description></item>
		/// </list>
		/// </param>
		/// <param name="value">
		/// The string used when processing the PLItemCalcModifier
		/// for each item in the set of items specified by the
		/// <paramref name="var"/> string. The string is used
		/// differently based on what is contained in the
		/// <paramref name="var"/> string, and may be converted
		/// locally from a string representation to a another
		/// representation if, for example, <paramref name="var"/>
		/// contains the string "LF" (for labor factor).
		/// </param>
		/// <param name="isDebug">
		/// If set to <c>true</c>, the debugging evaluations should
		/// be performed; otherwise, perform economy evaluations.
		/// </param>
		/// <returns>
		/// <c>true</c> if the recursive evaluation for the set of
		/// PLItemArray's IPLItem objects and their children completes
		/// successfully; <c>false</c> if the evaluation of any single
		/// IPLItem fails.
		/// </returns>
		protected virtual bool ProcessCalcModifier(PLItemArray items,
			string var, string value, bool isDebug)
		{
			// Stops at the first item that returns false, so items after it are left unchanged. An
			// unknown var makes the first item fail, which leaves the whole array untouched.
			int count = items.Count;

			for (int n = 0; n < count; n++)
			{
				PLItem pItem = items[n];

				if (!ProcessCalcModifier(pItem, var, value, isDebug))
				{
					return false;
				}
			}

			return true;
		} // protected virtual bool ProcessCalcModifier(PLItemArray items...

		/// <summary>
		/// Recursively searches through PLItemArray's IPLItem
		/// objects and their children, setting the values defined by
		/// <paramref name="var"/> and <paramref name="value"/> based
		/// on the value of <code>Hierarchy_Calc_Type</code>for each
		/// of the those IPLItem objects; return as soon as any
		/// arbitrary IPLItem object fails to process the
		/// PLItemCalcModifier.
		/// </summary>
		/// <param name="item">
		/// A parent IPLItem object.
		/// </param>
		/// <param name="var">
		/// The name of item record to be evaluated. Valid values
		/// define what evaluations will take place. The following
		/// values are supported:
		/// <list type="bullet">
		/// <item><description><list type="table">
		/// <item> <term><c>MS_CALC</c></term>  <description>Main
		/// Slope    item Calc    value</description></item>
		/// <item> <term><c>MS_CALC*</c></term> <description>Main
		/// Slope    item Calc*   value</description></item>
		/// <item> <term><c>MS_CALC+</c></term> <description>Main
		/// Slope    item Calc+   value</description></item>
		/// <item> <term><c>MS_LF</c></term>    <description>Main
		/// Slope    item LF      value</description></item>
		/// <item> <term><c>SS_CALC</c></term>  <description>Secondary
		/// Slope    item Calc    value</description></item>
		/// <item> <term><c>SS_CALC*</c></term> <description>Secondary
		/// Slope    item Calc*   value</description></item>
		/// <item> <term><c>SS_CALC+</c></term> <description>Secondary
		/// Slope    item Calc+   value</description></item>
		/// <item> <term><c>SS_LF</c></term>    <description>Secondary
		/// Slope    item LF      value</description></item>
		/// </list>
		/// </description></item>
		/// </list>
		/// </param>
		/// <param name="value">
		/// The string used when processing the PLItemCalcModifier
		/// for each item. The string is used differently based on
		/// what is contained in the <paramref name="var"/> string,
		/// and may be converted locally from a string representation
		/// to a another representation if, for example,
		/// <paramref name="var"/> contains the string "LF" (for labor
		/// factor).
		/// </param>
		/// <param name="isDebug">
		/// If set to <c>true</c>, the debugging evaluations should
		/// be performed; otherwise, perform economy evaluations.
		/// </param>
		/// <returns>
		/// <c>true</c> if the recursive evaluation succeeds;
		/// <c>false</c> if the evaluation on the item fails.
		/// </returns>
		protected virtual bool ProcessCalcModifier(PLItem item,
			string var, string value, bool isDebug)
		{
			// Each MS_ case changes the item only when the slope is "M", and each SS_ case only
			// when it is "S". In debug mode both kinds apply whatever the slope is. A known var
			// returns true even when the slope causes it to be skipped.
			switch (var)
			{
				// Main Slope Specific:
				case "MS_CALC":
				{
					if (GetSlope() == "M" || isDebug)
					{
						item.Calc = value;
					}

					return true;
				}

				case "MS_CALC*":
				{
					if (GetSlope() == "M" || isDebug)
					{
						// An empty Calc is treated as "1" so the wrapped expression stays well
						// formed. With value "1.5", an empty Calc becomes "(1)*1.5" and a Calc of
						// "A" becomes "(A)*1.5".
						if (item.Calc.Length == 0)
						{
							item.Calc = "1";
						}

						item.Calc = "("+ item.Calc + ")*"+ value;
					}

					return true;
				}

				case "MS_CALC+":
				{
					if (GetSlope() == "M" || isDebug)
					{
						// An empty Calc becomes "1" here too, so value "2" gives "(1)+2". Each
						// call wraps the result again, so two calls nest as "((A)+2)+2".
						if (item.Calc.Length == 0)
						{
							item.Calc = "1";
						}

						item.Calc = "("+ item.Calc + ")+"+ value;
					}

					return true;
				}

				case "MS_LF":
				{
					if (GetSlope() == "M" || isDebug)
					{
						double dblValue;

						// A value that does not parse sets the labor factor to 0 and does not keep
						// the old one.
						if (SysConvert.StringToDouble(value, out dblValue))
						{
							item.LaborFactor = dblValue;
						}
						else
						{
							item.LaborFactor = 0.0;
						}
					}

					return true;
				} // case "MS_LF"

				// Secondary Slope Specific:
				case "SS_CALC":
				{
					if (GetSlope() == "S" || isDebug)
					{
						item.Calc = value;
					}

					return true;
				}

				case "SS_CALC*":
				{
					if (GetSlope() == "S" || isDebug)
					{
						// An empty Calc becomes "1" before it is wrapped, the same as on the main
						// slope.
						if (item.Calc.Length == 0)
						{
							item.Calc = "1";
						}

						item.Calc = "("+ item.Calc + ")*"+ value;
					}

					return true;
				}

				case "SS_CALC+":
				{
					if (GetSlope() == "S" || isDebug)
					{
						if (item.Calc.Length == 0)
						{
							item.Calc = "1";
						}

						item.Calc = "("+ item.Calc + ")+"+ value;
					}

					return true;
				}

				case "SS_LF":
				{
					if (GetSlope() == "S" || isDebug)
					{
						double dblValue;

						// A value that does not parse sets the labor factor to 0, the same as on
						// the main slope.
						if (SysConvert.StringToDouble(value, out dblValue))
						{
							item.LaborFactor = dblValue;
						}
						else
						{
							item.LaborFactor = 0.0;
						}
					}

					return true;
				} // case "SS_LF"
			} // switch (var)

			// Any var not listed above ends up here and tells the caller to stop.
			return false;
		} // protected virtual bool ProcessCalcModifier(PLItem item,...

		/// <summary>
		/// Test the question section to determine if it is I used and
		/// or edited. To determine that the section is used we take
		/// advantage of the notion that counts are always initialized to
		/// something and edits to those sections must have been made
		/// before any statement can be true. To complete the edited
		/// test we call <see cref="GetQuestionSectionEdited"/>.
		/// </summary>
		/// <param name="questionSection">
		/// The question section to test.
		/// </param>
		/// <returns>
		/// <c>true</c> if the callee should process the count or edit
		/// question section identified by the
		/// <paramref name="questionSection"/> parameter.
		/// </returns>
		protected bool ProcessSection(int questionSection)
		{
			/*
			 * If the question section is a count, process
			 * this section in all test scenarios since the
			 * ordinal of 0 is the starting count and this
			 * doesn't have an accompanying GUI control to
			 * store the edited value. For this instance,
			 * return true to selectt the section.
			 */
			if (IsQuestionSectionCount(questionSection))
			{
				// Count sections are always processed, whatever their edited flag says. Their
				// starting count has no control that could have stored an edit.
				return true;
			}

			// Return true if the value has not been edited.
			return !GetQuestionSectionEdited(questionSection);
		} // protected bool ProcessSection(int questionSection)

		/// <summary>
		/// Process this tag so long as the question section that it
		/// belongs to has not been edited (meaning the tag has not
		/// been edited previously).
		/// </summary>
		/// <param name="questionSection">
		/// The question section to test for previous edits.
		/// </param>
		/// <param name="tag">
		/// The tag used to determine if it has been processed.
		/// </param>
		/// <returns>
		/// <c>true</c> if we should process the tag and store the given
		/// answer value.
		/// </returns>
		protected bool ProcessTag(int questionSection, string tag)
		{
			// A tag is processed only while its own edited flag within the section is clear, so
			// answers typed in by the user are not overwritten.
			return !GetTagEditedForQuestionSection(questionSection, tag);
		} // protected bool ProcessTag(int questionSection, string tag)

		#endregion Protected methods

		#region Protected methods used to test for values

		/// <summary>
		/// Save the secondary occupancy question section items off to
		/// the input data. This is done so we can retrieve the item
		/// percents for the section for display on the Pricelist.
		/// </summary>
		/// <param name="inputData">
		/// The input data.
		/// </param>
		/// <param name="items">
		/// Instance of <see
		/// cref="XVQuestionSectionItemsInfoDoc"/>.
		/// </param>
		/// <param name="tag">
		/// The tag of the section filter under which the answers are
		/// saved.
		/// </param>
		public void SaveSecondaryOccupancyQuestionSectionItemInfo(
			ABSymbolTree3Doc inputData, XVQuestionSectionItemsInfoDoc items,
			string tag)
		{
			XVQuestionSectionItemInfoDoc curItemDoc = items.CreateItemInfoDoc();

			// Every item is saved under the section filter built from tag. Its Percent is saved as
			// a double, and nothing is written when the collection is empty.
			if (items.GetFirst(curItemDoc))
			{
				ABPairSet pairSet = new ABPairSet();
				CreateSectionFilter(pairSet, tag);

				do
				{
					string keyOfItem = curItemDoc.Tag;
					double value = curItemDoc.Percent;
					ABPair pair = new ABPair(keyOfItem, value);
					inputData.SaveAnswer(pairSet, pair);
				}
				while(items.GetNext(curItemDoc, curItemDoc));
			}
		} // public void SaveSecondaryOccupancyQuestionSectionItemInfo().

		/// <summary>
		/// Save the given value as the answer for the specified tag,
		/// provided the tag belongs to the question section.
		/// </summary>
		/// <param name="sectionIndex">
		/// The question section containing the specified tag.
		/// </param>
		/// <param name="tag">
		/// The tag to save.
		/// </param>
		/// <param name="value">
		/// The value to save for the tag.
		/// </param>
		protected void SaveQuestionSectionTag(int sectionIndex,
			string tag, int value)
		{
			// Find the section for the question:
			Questions questions = GetQuestions(sectionIndex);

			// Only the first question whose tag matches is saved. If the tag is not in the
			// section, nothing is written.
			ABSymbolTree3Doc inputData = EstData.Info.XpertVars;
			ABPairSet subTree = new ABPairSet();
			int size = questions.Count;
			string secTag = GetQuestionSectionTag(sectionIndex);
			CreateSectionFilter(subTree, secTag);

			for (int n = 0; n < size; n++)
			{
				Question question = questions[n];
				string questionTag = question.Tag;

				if (string.Equals(questionTag, tag))
				{
					ABPair pair = new ABPair(tag, value);
					inputData.SaveAnswer(subTree, pair);

					// Found what we were looking for, break out of the loop.
					break;
				}
			}
		} // protected void SaveQuestionSectionTag()

		/// <summary>
		/// Based on the value of the <paramref name="sf"/> parameter,
		/// look up the room's size magnitude and assign <see
		/// cref="RoomDoc.RoomSize"/> the magnitude.
		/// </summary>
		/// <param name="room">
		/// The room doc to assign the room size.
		/// </param>
		/// <param name="sf">
		/// Value to determine what magnitude to assign to <see
		/// cref="RoomDoc.RoomSize"/>.
		/// </param>
		public static void SaveRoomSize([NotNull] ref XVRoomDoc room, int sf)
		{
			// Test from smallest to largest,
			// break if we reach the end of the list.
			for (int nn = 0; nn < 4; ++nn)
			{
				// The four size bands are tested from smallest to largest, and the first band
				// whose SF is at least sf wins. Index 3 is the catch-all, so an sf above every
				// limit still gets the largest size.
				if (sf <= xvRoomSizes[(int)room.Type].size[nn].SF
					|| nn == 3)
				{
					room.RoomSize = nn;
					return;
				}
			}
		} // public static void SaveRoomSize()

		/// <summary>
		/// This is a convenience method used to return the values of
		/// all the "Global Question Section" so that the callee can
		/// set them (applying whatever is in the doc)
		/// </summary>
		/// <param name="belowGradeLevels">
		/// Set to <code>1</code> if the struture has no
		/// <code>Below Grade Level</code>.
		/// </param>
		/// <param name="deepPilings">
		/// Set to <c>true</c> if the structure has <code>Deep
		/// Pilings</code> so that the <paramref name="belowGradeLevels"/>
		/// is greater than 1.
		/// </param>
		/// <param name="slurryWalls">
		/// Set to <c>true</c> if the structure has <code>Slurry
		/// Walls</code> so that the <paramref name="belowGradeLevels"/>
		/// is greater than 1.
		/// </param>
		protected void GetValuesForGlobalQuestionSection(
			out int belowGradeLevels, out bool deepPilings,
			out bool slurryWalls)
		{
			// These defaults are returned for any tag the global section does not contain: one
			// below-grade level, no deep pilings and no slurry walls.
			belowGradeLevels = 1;
			deepPilings = false;
			slurryWalls = false;

			// Find the section to modify:
			int nSection = GBLSection;
			Questions questions = GetQuestions(nSection);

			ABSymbolTree3Doc inputData = EstData.Info.XpertVars;
			ABPairSet subTree = new ABPairSet();
			string secTag = GetQuestionSectionTag(nSection);
			CreateSectionFilter(subTree, secTag);
			int size = questions.Count;

			for (int n = 0; n < size; n++)
			{
				Question question = questions[n];

				string nextTag = question.Tag;
				ABPair pair = new ABPair(nextTag, 0);

				switch (nextTag)
				{
					case "BGL":
					{
						inputData.GetAnswer(subTree, pair);
						belowGradeLevels = pair.Answer.GetInt();
						break;
					} // case "BGL":

					case "DP":
					{
						inputData.GetAnswer(subTree, pair);
						int nTemp = pair.Answer.GetInt();

						// Any stored count above 0 counts as present, and 0 or a negative value
						// counts as absent.
						deepPilings = (nTemp > 0);
						break;
					} // case "DP":

					case "DSW":
					{
						inputData.GetAnswer(subTree, pair);
						int nTemp = pair.Answer.GetInt();

						slurryWalls = (nTemp > 0);
						break;
					} // case "DSW":
				} // switch
			} // for (int n = 0; n < size; n++)
		} // protected void GetValuesForGlobalQuestionSection()

		/// <summary>
		/// Save the secondary occupancy question section items off to
		/// the input data. This is done so we can retrieve the item
		/// percents for the section for display on the Pricelist.
		/// </summary>
		/// <param name="inputData">
		/// The input data.
		/// </param>
		/// <param name="items">
		/// Instance of <see
		/// cref="XVQuestionSectionItemsInfoDoc"/>.
		/// </param>
		protected void SaveSecondaryOccupancyGlobalQuestionSectionItemInfo(
			ABSymbolTree3Doc inputData, XVQuestionSectionItemsInfoDoc items)
		{
			// All items are saved under the global section's tag instead of a tag passed by the
			// caller.
			int nSection = GBLSection;
			string secQuestSecTag = GetQuestionSectionTag(nSection);

			XVQuestionSectionItemInfoDoc curItemDoc = items.CreateItemInfoDoc();

			if (items.GetFirst(curItemDoc))
			{
				ABPairSet subTree = new ABPairSet();
				CreateSectionFilter(subTree, secQuestSecTag);

				do
				{
					string keyOfItem = curItemDoc.Tag;
					// Percent is cut to an int before it is saved, so 2.9 is stored as 2.
					int value = ((int)curItemDoc.Percent);
					ABPair pair = new ABPair(keyOfItem, value);
					inputData.SaveAnswer(subTree, pair);

					// The BGL answer is also pushed through PutBelowGradeLevels so that the
					// below-grade state matches the saved answer.
					if (string.Equals(keyOfItem, "BGL"))
					{
						int belowGrade = value;
						PutBelowGradeLevels(belowGrade, true, false);
					}
				}
				while(items.GetNext(curItemDoc, curItemDoc));
			}
		} // protected void SaveSecondaryOccupancyGlobalQuestionSectionItemInfo()

		/// <summary>
		/// Restore the saved values for the Global question section
		/// that were saved in GetValuesForGlobalQuestionSection().
		/// </summary>
		/// <param name="belowGradeLevels">
		/// Set to <code>1</code> if the struture has no
		/// <code>Below Grade Level</code>.
		/// </param>
		/// <param name="deepPilings">
		/// Set to <c>true</c> if the structure has <code>Deep
		/// Pilings</code> so that the <paramref name="belowGradeLevels"/>
		/// is greater than 1.
		/// </param>
		/// <param name="slurryWalls">
		/// Set to <c>true</c> if the structure has <code>Slurry
		/// Walls</code> so that the <paramref name="belowGradeLevels"/>
		/// is greater than 1.
		/// </param>
		protected void RestoreValuesForGlobalQuestionSection(
			int belowGradeLevels, bool deepPilings, bool slurryWalls)
		{
			// Find the section to modify:
			int nSection = GBLSection;
			// Writes back the values read by GetValuesForGlobalQuestionSection. Flags are stored
			// as 1 or 0, and only tags that exist in the section are written.
			Questions questions = GetQuestions(nSection);

			ABSymbolTree3Doc inputData = EstData.Info.XpertVars;
			ABPairSet subTree = new ABPairSet();
			string secTag = GetQuestionSectionTag(nSection);
			CreateSectionFilter(subTree, secTag);
			int size = questions.Count;

			for (int n = 0; n < size; n++)
			{
				Question question = questions[n];

				string nextTag = question.Tag;
				ABPair pair;

				switch (nextTag)
				{
					case "BGL":
					{
						pair = new ABPair(nextTag, belowGradeLevels);
						inputData.SaveAnswer(subTree, pair);
						// BGL updates the below-grade state as well as the answer, the same way it
						// does when the answer is saved.
						PutBelowGradeLevels(belowGradeLevels);
						break;
					} // case "BGL":

					case "DP":
					{
						int nTemp = deepPilings ? 1 : 0;
						pair = new ABPair(nextTag, nTemp);
						inputData.SaveAnswer(subTree, pair);
						break;
					} // case "DP":

					case "DSW":
					{
						int nTemp = slurryWalls ? 1 : 0;
						pair = new ABPair(nextTag, nTemp);
						inputData.SaveAnswer(subTree, pair);
						break;
					} // case "DSW":
				} // switch
			} // for (int n = 0; n < size; n++)
		} // protected void RestoreValuesForGlobalQuestionSection()

		/// <summary>
		/// Set the calculation depreciation values from the given data.
		/// </summary>
		/// <param name="useStraightLineDepreciation">
		/// Set to <c>true</c> if the Straight Line Depreciation
		/// methodology is being used (as controlled by the preference
		/// client option).
		/// </param>
		/// <param name="useEffectiveAge">
		/// Set to <c>true</c> if the <paramref name="doc"/> should use
		/// the <code>Effective Age</code> when informing the callee
		/// that the structure is based on age.
		/// </param>
		/// <param name="doc">
		/// Instance of <see cref="XVSecondaryOccupancyDoc"/> from which
		/// to read the values.
		/// </param>
		protected void SetACVValues(bool useStraightLineDepreciation,
			bool useEffectiveAge, XVSecondaryOccupancyDoc doc)
		{
			// A null doc takes the values from this object, and a non-null doc takes them from the
			// secondary occupancy.
			bool acvBasedOnAge;
			double acvEffectiveAge, acvActualAge, acvCondition, acvPercentage;

			if (doc == null)
			{
				acvBasedOnAge	= ACVBasedOnAge;
				acvEffectiveAge	= ACVEffectiveAge;
				acvActualAge	= ACVActualAge;
				acvCondition	= ACVCondition;
				acvPercentage	= ACVPercentage;
			}
			else
			{
				acvBasedOnAge	= doc.ACVBasedOnAge;
				acvEffectiveAge	= doc.ACVEffectiveAge;
				acvActualAge	= doc.ACVActualAge;
				acvCondition	= doc.ACVCondition;
				acvPercentage	= doc.ACVPercentage;
			}

			if (acvBasedOnAge)
			{
				// Depreciation based on age uses type 2, and depreciation based on a percentage
				// uses type 0.
				DepreciationType = 2;

				if (useEffectiveAge)
				{
					DepreciationAmount = acvEffectiveAge;
					DepreciationAge = acvEffectiveAge;
				}
				else
				{
					// Actual age is scaled by condition, so 20 years at a condition of 0.5 gives
					// an amount of 10. DepreciationAge keeps the unscaled 20.
					double tempAmount = acvActualAge;
					tempAmount *= acvCondition;
					DepreciationAmount = tempAmount;
					DepreciationAge = acvActualAge;
				}
			}
			else
			{
				double maxDepreciationPercent = GetMaximumDepreciationPercent();

				// The percentage is capped at the maximum, so 80 with a maximum of 60 becomes 60.
				// There is no lower bound.
				if (acvPercentage > maxDepreciationPercent)
				{
					acvPercentage = maxDepreciationPercent;
				}

				DepreciationType = 0;
				DepreciationAmount = acvPercentage;
			}

			if (useStraightLineDepreciation)
			{
				SetConditionFactor(doc);

				// Straight-line depreciation uses the condition factor only when the amount came
				// from actual age times condition.
				if (acvBasedOnAge && useEffectiveAge == false)
				{
					_useCondition = true;
				}
				else
				{
					_useCondition = false;
				}
			}
		} // protected void SetACVValues()

		/// <summary>
		/// Set the calculation depreciation values from the given data.
		/// </summary>
		/// <param name="useStraightLineDepreciation">
		/// Set to <c>true</c> if the Straight Line Depreciation
		/// methodology is being used (as controlled by the preference
		/// client option).
		/// </param>
		/// <param name="useEffectiveAge">
		/// Set to <c>true</c> if the <paramref name="room"/> should use
		/// the <code>Effective Age</code> when informing the callee
		/// that the structure is based on age.
		/// </param>
		/// <param name="room">
		/// Instance of <see cref="XVRoomDoc"/> from which to read the
		/// values.
		/// </param>
		protected void SetACVValuesForRoom(bool useStraightLineDepreciation,
			bool useEffectiveAge, XVRoomDoc room)
		{
			// Condition and percentage are read before the age is recomputed. The two ages are
			// read after, so they include the update.
			bool acvBasedOnAge			= ACVBasedOnAge;
            double actCondition         = ACVCondition;
			double acvPercentage		= ACVPercentage;

            XWDateTime today = new XWDateTime(true);
            // Age is the current year minus YearBuilt, so a room built 10 years ago gets 10.
            // Actual age is always replaced.
            int age = today.Year - room.YearBuilt;

            ACVActualAge = age;

            if (ACVEffectiveAgeEdited == false)
            {
                // Update the Effective Age, but only
                // if the user has not edited the effective
                // age fields.

                ACVEffectiveAge = age;
            }

            // This must follow the update above, or an effective age that was not edited would
            // keep its old value.
            double acvEffectiveAge	= ACVEffectiveAge;
			double acvActualAge		= ACVActualAge;

			if (acvBasedOnAge)
			{
				DepreciationType = 2;

				if (useEffectiveAge)
				{
					DepreciationAmount = acvEffectiveAge;
					DepreciationAge = acvEffectiveAge;
				}
				else
				{
					double tempAmount = acvActualAge;
					tempAmount *= actCondition;
					DepreciationAmount = tempAmount;
					DepreciationAge = acvActualAge;
				}
			}
			else
			{
				double maxDepreciationPercent = GetMaximumDepreciationPercent();

				if (acvPercentage > maxDepreciationPercent)
				{
					acvPercentage = maxDepreciationPercent;
				}

				DepreciationType = 0;
				DepreciationAmount = acvPercentage;
			}

			if (useStraightLineDepreciation)
			{
				// SetConditionFactor is called without a doc, and _useCondition follows the same
				// rule as in SetACVValues.
				SetConditionFactor();

				if (acvBasedOnAge && useEffectiveAge == false)
				{
					_useCondition = true;
				}
				else
				{
					_useCondition = false;
				}
			}
		} // protected void SetACVValuesForRoom()

		/// <summary>
		/// Set 'Uses AF' based on the values stored in the user
		/// answers. Only call this method for EldaVio.
		/// </summary>
		protected void SetupAFAndProfitForUses()
		{
			// Only the EldaVio build may call this. The method throws otherwise.
			if (BuildType.IsEldaVio == false)
			{
				throw new InvalidOperationException();
			}

			bool calcUsesAF = false;
			bool calcUsesProfit = false;

			// Find the section to test:
			int nSection = PUSection;
			Questions questions = GetQuestions(nSection, true);
			int size = questions.Count;
			string pu = PurposeOrUse;
			Question question;

			// Find the item to test in the section that matches.
			for (int n = 0; n < size; n++)
			{
				question = questions[n];

				// Only the first question matching the main purpose is checked, and the loop ends
				// there whether Profit is set or not.
				if (question.Tag == pu)
				{
					if (question.AF)
					{
						calcUsesAF = true;
					}

					if (question.Profit == false)
					{
						break;
					}
					else
					{
						calcUsesProfit = true;
						break;
					}
				}
			} // for (int n = 0; n < size; n++)

			// Nested occupancies are searched only when the main use did not already set both
			// flags.
			if (calcUsesAF && calcUsesProfit)
			{
				// As an optimazation so that we don't have to traverse the
				// entire PU space to set calcUsesAF and calcUsesProfit from
				// those particular questions, we shortcut the evaluation
				// here:
				SetUseIncludesArchFees(calcUsesAF);
				SetUseIncludesProfit(calcUsesProfit);
				return;
			}

			XVDoc xvDoc = this.NewXVDoc;
			XVSecondaryOccupanciesDoc secondaryOccsDoc =
				xvDoc.SecondaryOccupancies;

			SetupAFAndProfitForAdditionalUses(secondaryOccsDoc,
				ref calcUsesAF, ref calcUsesProfit, questions);

			SetUseIncludesArchFees(calcUsesAF);
			SetUseIncludesProfit(calcUsesProfit);
		} // protected void SetupAFAndProfitForUses()

		/// <summary>
		/// Iterate all sub-levels identified by the
		/// <paramref name="secondaryOccsDoc"/> to determine if the
		/// collection has an item that has an accompanying Archfees or
		/// Profit value set.
		/// </summary>
		/// <param name="secondaryOccsDoc">
		/// The collection to traverse.
		/// </param>
		/// <param name="useAF">
		/// The value passed back to the caller either as it was passed
		/// in or as it was modified in the method.
		/// </param>
		/// <param name="useProfit">
		/// The value passed back to the caller either as it was passed
		/// in or as it was modified in the method.
		/// </param>
		/// <param name="questions">
		/// The set of questions to traverse.
		/// </param>
		protected static void SetupAFAndProfitForAdditionalUses(
			XVSecondaryOccupanciesDoc secondaryOccsDoc,
			ref bool useAF, ref bool useProfit, Questions questions)
		{
			// Searches depth first. Each occupancy's nested uses are checked before the occupancy
			// itself, and the search returns as soon as both flags are true. Flags already true on
			// entry stay true.
			if (BuildType.IsEldaVio == false)
			{
				throw new InvalidOperationException();
			}

			XVSecondaryOccupancyDoc secondaryOccDoc =
				new XVSecondaryOccupancyDoc();

			if (secondaryOccsDoc.GetFirst(secondaryOccDoc))
			{
				int numQuestions = questions.Count;
				Question question;

				do
				{
					XVSecondaryOccupanciesDoc tempSecondaryOccsDoc;

					// Travers all sub-levels first:
					tempSecondaryOccsDoc =
						secondaryOccDoc.AdditionalOccupanciesUses;

					// The recursion shares the same ref flags, so a flag found at any depth is
					// seen here.
					SetupAFAndProfitForAdditionalUses(
						tempSecondaryOccsDoc,
						ref useAF, ref useProfit, questions);

					// If we've discovered Archfees and Profit in a
					// sub-level, no need to check the value for this level:
					if (useAF)
					{
						if (useProfit)
						{
							return;
						}
					}

					string usedTag = secondaryOccDoc.PurposeTag;

					for (int n = 0; n < numQuestions; n++)
					{
						question = questions[n];

						if (question.Tag == usedTag)
						{
							if (question.AF)
							{
								useAF = true;

								// The search ends at once when this hit makes both flags true.
								// Otherwise it goes on to the Profit check for the same question.
								if (useProfit)
								{
									return;
								}
							}

							if (question.Profit)
							{
								useProfit = true;

								if (useAF)
								{
									return;
								}
							}
						}
					} // for (int n = 0; n < numQuestions; n++)
				}
				while(secondaryOccsDoc.GetNext(secondaryOccDoc,
					secondaryOccDoc));
			} // if (secondaryOccsDoc.GetFirst(secondaryOccDoc))
		} // protected static void SetupAFAndProfitForAdditionalUses()

		/// <summary>
		/// Set the use archfees flag in the receiver. Only call this
		/// method for EldaVio.
		/// </summary>
		/// <param name="useArchFees">
		/// Set to <c>true</c> if archfees is to be calculated; set to
		/// <c>false</c> if archfees is not to be calculated.
		/// Values have no meaning for non-EldaVio.
		/// </param>
		protected void SetUseIncludesArchFees(bool useArchFees)
		{
			// Only the EldaVio build may set this. The method throws otherwise.
			if (BuildType.IsEldaVio == false)
			{
				throw new InvalidOperationException();
			}

			_useArchFees = useArchFees;
		} // protected void SetUseIncludesArchFees()

		/// <summary>
		/// Set the use profit flag in the receiver. Only call this
		/// method for EldaVio.
		/// </summary>
		/// <param name="useProfit">
		/// Set to <c>true</c> if profit is to be calculated; set to
		/// <c>false</c> if profit is not to be calculated.
		/// Values have no meaning for non-EldaVio.
		/// </param>
		protected void SetUseIncludesProfit(bool useProfit)
		{
			// Only the EldaVio build may set this. The method throws otherwise.
			if (BuildType.IsEldaVio == false)
			{
				throw new InvalidOperationException();
			}

			_useProfit = useProfit;
		} // protected void SetUseIncludesProfit()

		/// <summary>
		/// Split the given value into the <paramref name="cat"/>,
		/// <paramref name="sel"/>, and <paramref name="act"/> strings.
		/// </summary>
		/// <param name="value">
		/// The value to split apart.
		/// </param>
		/// <param name="cat">
		/// The category description that is always returned.
		/// </param>
		/// <param name="sel">
		/// The selector description that is only returned if it exists
		/// in the split string.
		/// </param>
		/// <param name="act">
		/// The action description that is only returned if it exists in
		/// the split string.
		/// </param>
		/// <returns>
		/// <c>true</c> if the category exists; <c>false</c> if the
		/// string made up of <paramref name="cat"/>,
		/// <paramref name="sel"/>, and <paramref name="act"/> makes an
		/// invalid string.
		/// </returns>
		protected static bool SplitValueIntoCatSelAct(string value,
			out string cat, out string sel, out string act)
		{
			// Splits at the first space twice. "r rfg 300" gives R, RFG and 300, and "R RFG" gives
			// R, RFG and an empty act. False means there was no space or one side was blank.
			sel = "";
			act = "";

			string temp;

			if (!SplitValueIntoCatSel(value, out cat, out temp))
			{
				return false;
			}

			// Optionally break down the "sel" if there is an action item
			// to it.
			if (!SplitValueIntoCatSel(temp, out sel, out act))
			{
				/* 
				 * There is no action item. Use the original
				 * temp (previous "sel" value) in place of sel
				 * and not consider "act":
				 */
				sel = temp;
				// The failed split cleared sel, so sel is set back from temp. temp is already
				// trimmed and upper-case.
				act = "";
			}

			return true;
		} // protected bool SplitValueIntoCatSelAct()

		/// <summary>
		/// Mostly a helper method used to ensure that the necessary
		/// database controls are in place for the EldaVio build.
		/// </summary>
		/// <param name="pInfoStr">
		/// The error message (if any) to return back to the callee.
		/// </param>
		/// <returns>
		/// <c>true</c> if the project is valid; <c>false</c> if the
		/// project is missing controls for the EldaVio build.
		/// </returns>
		protected bool ValidateAdminInfo(ref string pInfoStr)
		{
			// Returns false only when a mandatory item is missing. Items that are not mandatory
			// are still listed in the message but do not change the result.
			ClientDoc client = EstData.Client;
			EstimatorDoc estimator = EstData.Contacts.Estimator;
			AdmDoc adm = EstData.Adm;

			bool mandatoryCtlsInPlace = true;

			string missingControls = "";

			// Admin: Customer's Info
			if (BuildType.IsEldaVio
				|| Xm8State.IsAvailable(AvailableEnum.Feat_XA))
			{
				if (client.Name.Length == 0)
				{
					missingControls += XVRS.NAME_IS_EMPTY_NEWLINE;
				}
			}

			AddressDoc clientAddress;
			string addressUsed = "";
			// The PROPERTY address is used first and HOME second. When neither exists, the address
			// counts against the result only in the EldaVio build without Feat_XA.
			if (client.Addresses.Get("PROPERTY", out clientAddress) == false)
			{
				if (client.Addresses.Get("HOME", out clientAddress) == false)
				{
					if (BuildType.IsEldaVio == false
						|| Xm8State.IsAvailable(AvailableEnum.Feat_XA))
					{
						missingControls
							+= XVRS.ADDRESS_IS_INVALID_NEWLINE;
					}
					else
					{
						missingControls
							+= XVRS.ADDRESS_IS_INVALID_NEWLINE;
						mandatoryCtlsInPlace = false;
					}
				}
				else
				{
					addressUsed = RS.CONTACT_HOME;
				}
			}
			else
			{
				addressUsed = RS.CONTACT_PROPERTY;
			}
			// The address fields are checked only when an address was found. State is always
			// mandatory, street and city are listed only for EldaVio or Feat_XA, and zip is
			// always listed but never mandatory.
			if (addressUsed.Length != 0)
			{
				if (BuildType.IsEldaVio
					|| Xm8State.IsAvailable(AvailableEnum.Feat_XA))
				{
					if(clientAddress.Street.Length == 0)
					{
						missingControls
							+= XVRS.STREET_IS_INVALID_NEWLINE;
					}

					if (clientAddress.City.Length == 0)
					{
						missingControls
							+= XVRS.CITY_IS_INVALID_NEWLINE;
					}
				}

				if (clientAddress.State.Length == 0)
				{
					missingControls
						+= XVRS.STATE_IS_INVALID_NEWLINE;

					mandatoryCtlsInPlace = false;
				}

				if (clientAddress.Postal.Length == 0)
				{
					missingControls
						+= XVRS.ZIP_IS_INVALID_NEWLINE;
				}
			} // if (addressUsed.Length != 0)

			// Admin: Estimator's Info:
			if (estimator.QuickCode.Length == 0)
			{
				missingControls
					+= XVRS.INTERVIEWER_IS_INVALID_NEWLINE;
			}

			// Admin: Date Inspected, Date Entered:
			XWDateTime date = adm.DateEntered;

			// A missing entered date always fails validation, whatever the build.
			if (date.IsEmpty)
			{
				missingControls
					+= XVRS.DATE_IS_INVALID_NEWLINE;

				mandatoryCtlsInPlace = false;
			}

			CompanyTypeEnum companyType = Xm8State.CompanyType;

			if (BuildType.IsEldaVio == false
				&& companyType == CompanyTypeEnum.EA)
			{
				// For EA outside EldaVio, a missing assigned date is only listed, while a
				// missing inspected date also fails validation.
				date = adm.DateAssigned;

				if (date.IsEmpty)
				{
					missingControls
						+= XVRS.DATE_ASSIGNED_IS_INVALID_NEWLINE;
				}

				date = adm.DateInspected;

				if (date.IsEmpty)
				{
					missingControls
						+= XVRS.DATE_INSPECTED_IS_INVALID_NEWLINE;

					mandatoryCtlsInPlace = false;
				}
			} // if (!BuildType.IsEldaVio && companyType == CompanyTypeEnum.EA)

			if (BuildType.IsEldaVio == false)
			{
				string claimNo;
				RequiredInputStatus valStatus;

				// Admin: Claim #
				if (companyType == CompanyTypeEnum.EA)
				{
					claimNo = adm.CoverageLossInfo.GetClaimUnformatted(
						EstData.Xm8State.IsAvailable(AvailableEnum.Ckey_BIAddnlClaimNmbr)
						);

					valStatus = ValidProjData.CheckValidClaimNum(
						claimNo, EstData.Xm8State, EstData.Info.IsAsgn);
					if (valStatus ==
						RequiredInputStatus.EMPTY
						|| valStatus ==
						RequiredInputStatus.INVALID)
					{
						missingControls
							+= XVRS.CLAIM_NUMBER_IS_INVALID_NEWLINE;

						mandatoryCtlsInPlace = false;
					}
				}

				// Admin: Policy #
				string policyNo = adm.CoverageLossInfo.GetPolicyUnformatted(
						EstData.Xm8State.IsAvailable(AvailableEnum.Ckey_BIAddnlClaimNmbr)
						);
				bool useCustomPhoneNumberAcceptance =
					EstData.Info.ProjType == ProjectType.VC;
				valStatus = ValidProjData.CheckValidPolicyNum(policyNo,
					EstData.Xm8State, EstData.Info.IsAsgn,
					useCustomPhoneNumberAcceptance);

				if (valStatus == RequiredInputStatus.EMPTY
					|| valStatus == RequiredInputStatus.INVALID)
				{
					missingControls
						+= XVRS.POLICY_NUMBER_IS_INVALID_NEWLINE;

					mandatoryCtlsInPlace = false;
				}
				else if(valStatus == RequiredInputStatus.Missing)
				{
					missingControls
						+= XVRS.POLICY_NUMBER_IS_INVALID_NEWLINE;

					mandatoryCtlsInPlace = false;
				}

				// Planner: Projects: Tax (Missing)
				if (companyType == CompanyTypeEnum.EA
					&& EstData.Prm.NoJurisdiction == false
					&& EstData.Prm.Jurisdiction.Length == 0)
				{
					missingControls
						+= XVRS.TAX_JURISDICTION_IS_INVALID_NEWLINE;

					mandatoryCtlsInPlace = false;
				}
			} // if (!BuildType.IsEldaVio)

			// The messages are added only when there are some and the caller passed a string, so a
			// null pInfoStr drops them.
			if (missingControls.Length != 0 && pInfoStr != null)
			{
				pInfoStr += missingControls;
			}

			return mandatoryCtlsInPlace;
		} // protected bool ValidateAdminInfo()

		/// <summary>
		/// Wipe the answers for the given section. This does not include
		/// answers with counts (starting counts). This overload sets the
		/// <paramref name="clearOutCounts"/> parameter to false, meaning
		/// that all count questions are not to be wiped away by calling
		/// this method even if the section was edited.
		/// </summary>
		/// <param name="inputData">
		/// The input data to wipe.
		/// </param>
		/// <param name="section">
		/// The question section to evaluate.
		/// </param>
		/// <param name="doNotWipe">
		/// Set to <c>true</c> if we're editing the project and want to
		/// retain those values. Set to <c>false</c> if new projects are
		/// being created and a full -- all values -- wipe of the section
		/// is desried.
		/// </param>
		protected void WipeSectionAnswers(ABSymbolTree3Doc inputData,
			int section, bool doNotWipe)
		{
			// Always passes false for clearOutCounts, so the edited flags are not rewritten before
			// the wipe.
			this.WipeSectionAnswers(inputData, section, doNotWipe, false);
		} // protected void WipeSectionAnswers()

		/// <summary>
		/// Wipe the answers for the given section.
		/// </summary>
		/// <param name="inputData">
		/// The input data to wipe.
		/// </param>
		/// <param name="section">
		/// The question section to evaluate.
		/// </param>
		/// <param name="doNotWipe">
		/// Set to <c>true</c> if we're editing the project and want to
		/// retain those values. Set to <c>false</c> if new projects are
		/// being created and a full -- all values -- wipe of the section
		/// is desried.
		/// </param>
		/// <param name="clearOutCounts">
		/// Set to <c>true</c> to reset the edited flag of every tag in
		/// the section that is not marked as edited before the answers
		/// are wiped.
		/// </param>
		/// <remarks>
		/// <para>
		/// If <paramref name="doNotWipe"/> is <c>true</c>, only count
		/// question sections are wiped.
		/// </para>
		/// <para>
		/// For a count question section, the answers of the tags that
		/// have not been edited are set to 0; edited counts are
		/// retained. For any other section, all answers are set to 0.
		/// </para>
		/// </remarks>
		protected void WipeSectionAnswers(ABSymbolTree3Doc inputData,
			int section, bool doNotWipe, bool clearOutCounts)
		{
			bool countQuestionSection = IsQuestionSectionCount(section);

			/*
			 * If we're editing the project and the question is
			 * NOT a count question section, return:
			 */
			if (doNotWipe && (countQuestionSection == false))
			{
				return;
			}

			/*
			 * Other wise, we're not editing the project at this
			 * point...The task is to remove all of the section's
			 * answers, regardless of the section's editied flag.
			 */
			if (clearOutCounts)
			{
				Questions questions = GetQuestions(section);
				int size = questions.Count;

				for (int n = 0; n < size; n++)
				{
					string tag = questions[n].Tag;

					// Writes false again for each tag whose edited flag is not set before the wipe
					// runs. Edited tags are not touched.
					if (!GetTagEditedForQuestionSection(section, tag))
					{
						PutTagEditedForQuestionSection(section,
							tag, false);
					}
				}
			}

			// Otherwise, wipe all values from the specified section.
			ABPairSet subTree = new ABPairSet();
			CreateSectionFilter(subTree, GetQuestionSectionTag(section));
			Questions qs = GetQuestions(section);

			for (int n = 0; n < qs.Count; n++)
			{
				string tag = qs[n].Tag;

				// A count section zeroes only the tags that were not edited, so the user's counts
				// survive. Every other section zeroes every tag.
				if (countQuestionSection)
				{
					if (!GetTagEditedForQuestionSection(section, tag))
					{
						ABPair pair = new ABPair(qs[n].Tag, (double)0);
						inputData.SaveAnswer(subTree, pair);
					}
				}
				else
				{
					ABPair pair = new ABPair(qs[n].Tag, (double)0);
					inputData.SaveAnswer(subTree, pair);
				}
			}
		} // protected void WipeSectionAnswers()

		#endregion Protected methods used to test for values

		#region - Test virtual methods -

		/// <summary>
		/// Test to determine if the question section identified by
		/// <paramref name="qs"/> should be used given the
		/// <paramref name="pRoom"/> object. Returning <c>false</c> is
		/// more common as <c>true</c> should only be returned when a
		/// specific flag is set in the callee's RoomDoc variable.
		/// </summary>
		/// <param name="qs">
		/// The question section to test.
		/// </param>
		/// <param name="pRoom">
		/// The current room object. Values in this parameter are
		/// mostly used to determine the appropriate response to the
		/// callee.
		/// </param>
		/// <returns>
		/// <c>true</c> if the question section is appropriate to the
		/// callee's data. <c>false</c> otherwise.
		/// </returns>
		/// <remarks>
		/// Callers reimplementing this method must call
		/// <see cref="XVData.DoesQuestionSectionApply"/> which always
		/// returns <c>false</c>. You are responsible for forwarding the
		/// return value of this method or returning your own value in
		/// your exension.
		/// </remarks>
		protected virtual bool DoesQuestionSectionApply(
			int qs, XVRoomDoc pRoom)
		{
			// The base always returns false. Overrides that keep the base behaviour must forward
			// this result.
			return false;
		}

		#endregion - Test virtual methods -

		#region - Private methods -

		/// <summary>
		/// Mostly a helper method that sets the amount in the permit
		/// doc and determines a total value for that doc, which is then
		/// added to the <paramref name="subTotals"/> TotalEPD. For
		/// auxiliary structures, the amount previously held in the
		/// <paramref name="prams"/> doc is restored afterwards.
		/// </summary>
		/// <param name="setAmount">
		/// Set to <c>true</c> if the amount in
		/// <paramref name="permitAmount"/> is to be set in the
		/// <paramref name="prams"/> doc; set to <c>false</c> if the
		/// call chain has already set the value.
		/// </param>
		/// <param name="permitAmount">
		/// The amount to set in the <paramref name="prams"/> doc if the
		/// <paramref name="setAmount"/> is set to <c>true</c>.
		/// </param>
		/// <param name="permitEPD">
		/// The extended price data object that receives the permit
		/// values.
		/// </param>
		/// <param name="subTotals">
		/// The subtotals to modify with the permit EPD data.
		/// </param>
		/// <param name="prams">
		/// The param doc used to determine if the permit values should
		/// be calculated.
		/// </param>
		private void SetPermitAmount(bool setAmount, double permitAmount,
			ExtendedPriceData permitEPD, Subtotals subTotals,
			PrmDoc prams)
		{
			// For auxiliary structures the previous first amount is saved, so the shared param doc
			// can be put back once the EPD is computed.
			double tempAmount = 0.0;

			if (setAmount)
			{
				if (this.IsAuxiliaryStructures)
				{
					tempAmount = prams.PermitsAndFees.GetFirstAmount();
				}

				// Rounded to cents, so 123.456 is stored as 123.46.
				prams.PermitsAndFees.SetFirstAmount(
					SysMath.Round(permitAmount, 2), null);
			}

			string errorStr;

			// The permit EPD is worked out from TotalEPD before the permit is added, so the permit
			// never sees its own amount.
			permitEPD.GetFromXVPermit((ExtendedPriceCalculator)subTotals.EPC,
				prams, subTotals.TotalEPD, prams.UsingTaxableDefaultsPricelist,
				out errorStr);

			subTotals.TotalEPD = subTotals.TotalEPD + permitEPD;

			// Puts back the amount saved above, so the stored param doc is left as it was before
			// this call.
			if (setAmount && this.IsAuxiliaryStructures)
			{
				prams.PermitsAndFees.SetFirstAmount(tempAmount, null);
			}
		} // private void SetPermitAmount()

		/// <summary>
		/// Splits string into two substrings first character before
		/// space and second after space exclude spaces on the ends.
		/// First part should be only one character (unique ID for
		/// database) This function doesn't check validity of string
		/// against pricelist.
		/// </summary>
		/// <param name="value">
		/// The value to split apart.
		/// </param>
		/// <param name="cat">
		/// The category string to modify.
		/// </param>
		/// <param name="sel">
		/// The selector string to modify.
		/// </param>
		/// <returns>
		/// <c>true</c> if the string CAT SEL is valid, meaning that
		/// the parameter <paramref name="value"/> was successfully
		/// split into strings <paramref name="cat"/> and
		/// <paramref name="sel"/> using the rules above.
		/// </returns>
		private static bool SplitValueIntoCatSel(string value,
			out string cat, out string sel)
		{
			cat = string.Empty;
			sel = string.Empty;

			// Splits at the first space only. "r  rfg 300" gives R and RFG 300 once each part is
			// trimmed and made upper-case.
			int i = value.IndexOf(' ');
			if (i == -1)
			{
				return false;
			}
			cat = value.Substring(0, i);
			sel = value.Substring(i + 1);
			cat = cat.Trim();
			sel = sel.Trim();
			// A part that is empty after trimming makes the split fail. cat and sel are left
			// trimmed but not made upper-case.
			if (cat.Length == 0 || sel.Length == 0)
			{
				return false;
			}

			cat = cat.ToUpper();
			sel = sel.ToUpper();

			return true;
		} // private static bool SplitValueIntoCatSel()

		/// <summary>
		/// Removes the first Parenthesis - break the conditional down
		/// into begin and end portions and strip what's in between the
		/// parens.
		/// </summary>
		/// <param name="conditional">
		/// A conditional string.
		/// </param>
		private static void StripParenthesis(ref string conditional)
		{
			// Takes the first '(' and the last ')', so "IF(A(B))X" becomes "A(B)". When either one
			// is missing, the string is left unchanged.
			int nBegin = conditional.IndexOf('(');
			int nEnd = conditional.LastIndexOf(')');

			if (nBegin >= 0 && nEnd > 0)
			{
				string temp = conditional.Substring(nBegin + 1, nEnd - (nBegin + 1));

				conditional = temp;
			}
		} // private static void StripParenthesis()

		/// <summary>
		/// Wipe answers for section if the section has been edited and
		/// not the item itself.
		/// </summary>
		/// <param name="inputData"></param>
		private void WipeExistingStructureAnswers(ABSymbolTree3Doc inputData)
		{
			// Each section is wiped in full unless it was edited. Edited sections keep their
			// answers, apart from count sections.
			WipeSectionAnswers(inputData, TCSection,
				GetQuestionSectionEdited(TCSection));

			WipeSectionAnswers(inputData, FSection,
				GetQuestionSectionEdited(FSection));

			// Commercial and agricultural structures each add their own section, and other types
			// add none.
			if (this.IsCommercial)
			{
				WipeSectionAnswers(inputData, ESOSection,
					GetQuestionSectionEdited(ESOSection));
			}
			else if (this.IsAgricultural)
			{
				WipeSectionAnswers(inputData, PSection,
					GetQuestionSectionEdited(PSection));
			}
		} // private void WipeExistingStructureAnswers()

		/// <summary>
		/// Wipe answers for section if the section has been edited and
		/// not the item itself.
		/// </summary>
		/// <param name="inputData"></param>
		private void WipeExistingStructuralOptionsAnswers(
			ABSymbolTree3Doc inputData)
		{
			// The structural option sections follow the same rule. Only commercial structures add
			// the last three.
			WipeSectionAnswers(inputData, EWFSection,
				GetQuestionSectionEdited(EWFSection));

			WipeSectionAnswers(inputData, ROSection,
				GetQuestionSectionEdited(ROSection));

			WipeSectionAnswers(inputData, RFSSection,
				GetQuestionSectionEdited(RFSSection));

			WipeSectionAnswers(inputData, RCSection,
				GetQuestionSectionEdited(RCSection));

			WipeSectionAnswers(inputData, FSSection,
				GetQuestionSectionEdited(FSSection));

			if (this.IsCommercial)
			{
				WipeSectionAnswers(inputData, FMSection,
					GetQuestionSectionEdited(FMSection));

				WipeSectionAnswers(inputData, WDSection,
					GetQuestionSectionEdited(WDSection));

				WipeSectionAnswers(inputData, IWSSection,
					GetQuestionSectionEdited(IWSSection));
			}
		} // private void WipeExistingStructuralOptionsAnswers()

		/// <summary>
		/// Wipe answers for sections: CSFSection, FPSection, HCSection
		/// (Commercial Property), FESection, STFSection, ACSection, and
		/// HASection (Agricultural Property).
		/// </summary>
		/// <param name="inputData"></param>
		private void WipeExistingCommonFixturesAnswers(ABSymbolTree3Doc inputData)
		{
			if (this.IsCommercial)
			{
				// These calls pass true for clearOutCounts, so the edited flags of the fixture
				// sections are rewritten before their answers are wiped.
				WipeSectionAnswers(inputData, CSFSection,
					GetQuestionSectionEdited(CSFSection), true);

				WipeSectionAnswers(inputData, FPSection,
					GetQuestionSectionEdited(FPSection), true);

				WipeSectionAnswers(inputData, HCSection,
					GetQuestionSectionEdited(HCSection), true);
			}
			else if (this.IsAgricultural)
			{
				WipeSectionAnswers(inputData, FESection,
					GetQuestionSectionEdited(FESection), true);

				WipeSectionAnswers(inputData, STFSection,
					GetQuestionSectionEdited(STFSection), true);

				WipeSectionAnswers(inputData, ACSection,
					GetQuestionSectionEdited(ACSection), true);

				WipeSectionAnswers(inputData, HASection,
					GetQuestionSectionEdited(HASection), true);
			};
		} // private void WipeExistingCommonFixturesAnswers()

		#endregion - Private methods -

		#region - Dump methods -

		/// <summary>
		/// Dumps the Item Hierarchy for StatementTest execution from
		/// developer's startup menu; not used for release mode execution.
		/// </summary>
		public void DumpItemHierarchy()
		{
			// Writes to c:\ih.log, replacing any earlier file. The method returns before the dump
			// when the EldaVio branch is absent.
			System.IO.StreamWriter writer = new System.IO.StreamWriter(
				System.IO.File.Create("c:\\ih.log"));

			string defaultPath;

			ItemHierarchy ih = ItemHierarchy.OpenCurrentProfileDatabase(
				this.ProfileCode);

			IHBaseDoc dummy;
			if (ih.FindPath(ELDAVIO_ITEM_HIER_BRANCH, out dummy)
				== false)
			{
				// Error boxes are shown only outside the EldaVio build.
				if (BuildType.IsEldaVio == false)
				{
					this.OnShowErrorBox(XVRS.
						ELDAVIO_IS_MISSING_FROM_THE_ITEM_HIERARCHY);
				}

				return;
			}

			defaultPath = ELDAVIO_ITEM_HIER_BRANCH;

			// Dump the OUTPUTS branch.
			// This should have several sub-branches.
			DumpItemHierarchy(defaultPath, dummy, writer);

			writer.Close();

			if (BuildType.IsEldaVio == false)
			{
				this.OnShowErrorBox(XVRS.
					LOG_FILE_C_IH_LOG_CREATED);
			}
		} // public void DumpItemHierarchy()

		/// <summary>
		/// DumpItemHierarchy is a helper for <see
		/// cref="DumpItemHierarchy()"/> used in DEBUG mode to help
		/// evaluate errors in tool's STL logic.
		/// </summary>
		/// <param name="path">
		/// The fully qualified path of the hierarchy being
		/// reviewed.
		/// </param>
		/// <param name="ihDoc">
		/// The current IHBaseDoc object.
		/// </param>
		/// <param name="dumpFile">
		/// The log file for the dump. C:\ih.log
		/// </param>
		private void DumpItemHierarchy(string path, IHBaseDoc ihDoc,
			StreamWriter dumpFile)
		{
			IHBaseDoc childDoc;
			if (ihDoc.GetFirst(out childDoc))
			{
				do
				{
					if (childDoc.Type == IHDocTypes.Data)
					{
						IHDataDoc childDataDoc = (IHDataDoc)childDoc;

						string subPath = path;
						subPath += "\\"+ childDataDoc.Description +"\\";

						dumpFile.Write(
							string.Format("Path = {0} ----------------------\r\n\r\n",
							subPath));

						string data = childDataDoc.Data;
						data = data.Replace("\n", "\r\n");

						dumpFile.Write(string.Format("{0}\r\n\r\n", data));

						int numOpenParens = 0;

						int curOpenParens = 0;
						// Count open parens
						while ((curOpenParens = childDataDoc.Data.IndexOf(
							'(', curOpenParens)) != (-1))
						{
							++ curOpenParens;
							numOpenParens ++;
						}

						int numClosedParens = 0;

						int curClosedParens = 0;
						// Count closed parens
						while ((curClosedParens = childDataDoc.Data.IndexOf(')',
							curClosedParens)) != (-1))
						{
							++ curClosedParens;
							numClosedParens ++;
						}

						// Only the counts are compared, so ")(" passes. A mismatch is reported
						// only outside the EldaVio build.
						if (numOpenParens != numClosedParens
							&& (BuildType.IsEldaVio == false))
						{
							OnShowErrorBox(XVRS.MISMATCHED_PARENS_IN_0(subPath));
						}
					} // if (childDoc.Type == IHDocTypes.Data)
					else if (childDoc.Type == IHDocTypes.Header)
					{
						string temp1 = childDoc.Description;
						string temp2 = path;

						temp2 += "\\" + temp1;

						// Recursively evaluate the children:
						DumpItemHierarchy(temp2, childDoc, dumpFile);
					}
				} // do
				while(ihDoc.GetNext(ref childDoc));
			} // if (ihDoc.GetFirst(out childDoc))
			else
			{
				// A node with no children is written as a NO ITEMS entry so that empty branches
				// still show up in the log.
				string subPath = path;
				subPath += "\\"+ ihDoc.Description +"\\";

				dumpFile.Write(string.Format(
					"Path = {0} ----------------------\r\n\r\n", subPath));

				dumpFile.Write(string.Format(
					"{0}\r\n\r\n", "NO ITEMS -------------------------"));
			}
		} // private void DumpItemHierarchy()

		#endregion - Dump methods -
	} // public abstract class XVData
} // namespace XV
