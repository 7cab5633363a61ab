/*
 * Wraps one SUMITEM element of an XML-backed estimate document. Its attributes appear as typed
 * properties, and its child elements (history, sum activities, PCA recons and search result items)
 * appear as wrapper objects that are created on first access. Most properties are plain read/write
 * pairs over a static attribute tag. Some are stored inverted (Taxable, OPable, ShowPrefix) and
 * some are derived on read (LifeExpectancy, Div, IsFromMIL). Search result data lives in a
 * two-slot list: slot 0 holds the matched MIL item and slot 1 the retired-item info. The setters
 * for those slots copy IDs into flat MIL attributes, and ConvertMILItem reads those attributes
 * back into the slots. Compare, CompareByDivision and CompareByTrade define ordinal sort orders,
 * and the sibling, phase and filter helpers support walking items inside their SumItemsDoc parent.
 */
namespace Ixrerio.Data.ProjDoc
{
	using System;
	using System.Diagnostics;
	using Core.Data;
	using Core.Data.SollaTro;
	using Core.Interface.ITables;
	using Core.Sys;
	using Ixrerio.Data.ClaimDoc;
	using Ixrerio.Data.PLDoc;
	using Ixrerio.Data.ProjPLShared;
	using Ixrerio.Data.Res;
	using Ixrerio.Data.SystemDoc;

	/// <summary>
	/// Document for summary item
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = false)]
	public partial class SumItemDoc : XactDoc
	{
		#region Data

		#region Private Static Data

		/// <summary>
		/// The element tag and attribute tags are resolved once per type. Each property below reads
		/// and writes through one of them. LifeExpectancy and LifeExpProp both use
		/// ATTR_LIFE_EXPECTANCY, so they see the same stored value.
		/// </summary>
		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("SUMITEM");
		private static readonly XMLTag ATTR_CAT = XMLTagStrings.GetTag("cat");
		private static readonly XMLTag ATTR_SEL = XMLTagStrings.GetTag("sel");
		private static readonly XMLTag ATTR_ACT = XMLTagStrings.GetTag("act");
		private static readonly XMLTag ATTR_SKU = XMLTagStrings.GetTag("sku");
		private static readonly XMLTag ATTR_DESC = XMLTagStrings.GetTag("desc");
		private static readonly XMLTag ATTR_TAG_COLLECTION = XMLTagStrings.GetTag("tagCol");
		private static readonly XMLTag ATTR_UNIT = XMLTagStrings.GetTag("unit");
		/// <summary>
		/// The SearchResultItem and MILRetiredInfo setters write these four flat MIL attributes
		/// from the search result slots, and ConvertMILItem reads them to rebuild those slots.
		/// </summary>
		private static readonly XMLTag ATTR_MIL_ITEM_ID = XMLTagStrings.GetTag("milItemID");
		private static readonly XMLTag ATTR_MIL_STORE_ID = XMLTagStrings.GetTag("milStoreID");
		private static readonly XMLTag ATTR_MIL_GROUP_ID = XMLTagStrings.GetTag("milGroupID");
		private static readonly XMLTag ATTR_MIL_RETIRED_RECORD_ID = XMLTagStrings.GetTag("milRetiredRecordID");
		private static readonly XMLTag ATTR_CUSTOM_ID = XMLTagStrings.GetTag("customID");
		/// <summary>
		/// ATTR_DEP_ANNUAL has no property of its own in this class; the LifeExpectancy getter
		/// reads it to derive a life from the annual depreciation.
		/// </summary>
		private static readonly XMLTag ATTR_DEP_ANNUAL = XMLTagStrings.GetTag("depAnnual");
		private static readonly XMLTag ATTR_DEP_MAX = XMLTagStrings.GetTag("depMax");
		private static readonly XMLTag ATTR_LIFE_EXPECTANCY = XMLTagStrings.GetTag("lifeExpectancy");
		private static readonly XMLTag ATTR_PAID_IF_INC = XMLTagStrings.GetTag("paidIfInc");
		private static readonly XMLTag ATTR_COVERAGE = XMLTagStrings.GetTag("coverage");
		private static readonly XMLTag ATTR_SUBLIMIT_COVERAGE = XMLTagStrings.GetTag("sublimitcoverage");
		private static readonly XMLTag ATTR_NON_TAX = XMLTagStrings.GetTag("nonTax");
		private static readonly XMLTag ATTR_TAX_JOB_TYPE = XMLTagStrings.GetTag("taxJobType");
		private static readonly XMLTag ATTR_NON_OP = XMLTagStrings.GetTag("nonOP");
		private static readonly XMLTag ATTR_NO_BSC_APP = XMLTagStrings.GetTag("noBscApp");
		private static readonly XMLTag ATTR_HOMEOWNER = XMLTagStrings.GetTag("homeowner");
		private static readonly XMLTag ATTR_CREDIT = XMLTagStrings.GetTag("credit");
		private static readonly XMLTag ATTR_SUBCONTRACTOR = XMLTagStrings.GetTag("subContractor");
		private static readonly XMLTag ATTR_GREEN = XMLTagStrings.GetTag("green");
		private static readonly XMLTag ATTR_SKETCH_CREATED = XMLTagStrings.GetTag("skCreated");
		private static readonly XMLTag ATTR_SKETCH_ALGORITHM_TYPE = XMLTagStrings.GetTag("skAType");
		private static readonly XMLTag ATTR_SKETCH_CLASS = XMLTagStrings.GetTag("skClass");
		private static readonly XMLTag ATTR_SKETCH_GROUP = XMLTagStrings.GetTag("skGroup");
		private static readonly XMLTag ATTR_PRICE_NOTE = XMLTagStrings.GetTag("priceNote");
		private static readonly XMLTag ATTR_DESC_MOD = XMLTagStrings.GetTag("descMod");
		private static readonly XMLTag ATTR_UNIT_MOD = XMLTagStrings.GetTag("unitMod");
		private static readonly XMLTag ATTR_THRU_CONV = XMLTagStrings.GetTag("thruConv");
		private static readonly XMLTag ATTR_WRITTEN_BACK = XMLTagStrings.GetTag("writtenBack");
		private static readonly XMLTag ATTR_XVACV = XMLTagStrings.GetTag("xvACV");
		private static readonly XMLTag ATTR_NO_PREFIX = XMLTagStrings.GetTag("noPrefix");
		private static readonly XMLTag ATTR_CORROSION_MITIGATION_REMOVE_REPL_COST = XMLTagStrings.GetTag("corMitRmvRC");
		private static readonly XMLTag ATTR_CORROSION_MITIGATION_REPLACE_REPL_COST = XMLTagStrings.GetTag("corMitRplRC");
		private static readonly XMLTag ATTR_XACTINFO_ID = XMLTagStrings.GetTag("xactInfoID");
		private static readonly XMLTag ATTR_WEB_URL = XMLTagStrings.GetTag("webURL");
		private static readonly XMLTag ATTR_SOURCE = XMLTagStrings.GetTag("source");
		private static readonly XMLTag ATTR_IMAGE_URL = XMLTagStrings.GetTag("imageURL");
		private static readonly XMLTag ATTR_VENDOR = XMLTagStrings.GetTag("vendor");
		private static readonly XMLTag ATTR_REPORTED_COST = XMLTagStrings.GetTag("reportedCost");
		private static readonly XMLTag ATTR_LANNERA_ID = XMLTagStrings.GetTag("lanneraID");
		private static readonly XMLTag ATTR_FROM_COMPONENT = XMLTagStrings.GetTag("fromComponent");
		private static readonly XMLTag ATTR_DIV = XMLTagStrings.GetTag("div");
		private static readonly XMLTag ATTR_MANAGEMENT_INFORMATION_REVIEWED = XMLTagStrings.GetTag("miReviewed");
		private static readonly XMLTag ATTR_BID_ITEM = XMLTagStrings.GetTag("bidItem");
		private static readonly XMLTag ATTR_TASK_PROJ_GUID = XMLTagStrings.GetTag("taskProjGUID");
		private static readonly XMLTag ATTR_OWNER = XMLTagStrings.GetTag("owner");
		private static readonly XMLTag ATTR_SKIPPED = XMLTagStrings.GetTag("skipped");
		private static readonly XMLTag ATTR_SKIPPED_USER = XMLTagStrings.GetTag("skippedUser");
		private static readonly XMLTag ATTR_MINIMUM_ID = XMLTagStrings.GetTag("min");
		/// <summary>
		/// ID_PREFIX is the prefix passed to ReadIDAttribute and WriteIDAttribute by the ID
		/// property, matching the schema pattern SUM followed by digits.
		/// </summary>
		private const string ID_PREFIX = "SUM";

		#endregion

		#region Private Instance Data

		/// <summary>
		/// These are cached wrappers for the child elements. Each one is null until its property
		/// getter creates it, and DestroySubElements resets all four to null.
		/// </summary>
		private HistoryDoc _history;
		private SumActivitiesDoc _sumActivities;
		private PCAReconsDoc _PCARecons;
		private SearchResultItems _searchResultItems;

		#endregion

		#endregion

		#region Constructor/Destructor

		public SumItemDoc()
			: base(TAG_NAME)
		{ }

		/// <summary>
		/// Copying is left to the base constructor. The cached child wrappers start null and are
		/// rebuilt from this element on first access.
		/// </summary>
		public SumItemDoc([NotNull] SumItemDoc peer)
			: base(peer)
		{ }

		public SumItemDoc([NotNull] XactDoc parent)
			: base(parent, TAG_NAME)
		{ }

		/// <summary>
		/// The int is passed straight to the base constructor. GetNextSibling uses the matching
		/// SumItemsDoc(0) overload to make a holder that GetParent then fills.
		/// </summary>
		public SumItemDoc(int empty) : base(empty) { }

		#endregion

		#region Assign/Copy Functions

		/// <summary>
		/// Assign to this document the contents of another
		/// </summary>
		public void Assign([NotNull] SumItemDoc peer)
		{
			// Only the base copy runs here. The cached child wrappers stay as they are, and the
			// lazy getters keep serving them.
			base.Assign(peer);
		}

		/// <summary>
		/// Dropping the cached wrappers makes the next access to History, SumActivities, PCARecons
		/// or SearchResultItems build a fresh wrapper through its lazy getter.
		/// </summary>
		protected override void DestroySubElements()
		{
			_sumActivities = null;
			_PCARecons = null;
			_searchResultItems = null;
			_history = null;
		}

		#endregion

		#region Compare Functions

		/// <summary>
		/// Compares two items as a long lexicographic key, with the codes first, then the search
		/// slots, the flags, the IDs, the activities and finally LaborMinimumID. The first non-zero
		/// result decides. For example, Cat "DRY" against "ELE" returns a negative value at the
		/// first step. Reading SearchResultItem and MILRetiredInfo on either item adds blank
		/// entries to its search result list when slots are missing, so a comparison can grow both
		/// documents.
		/// </summary>
		public int Compare([NotNull] SumItemDoc peer)
		{
			int diff = string.CompareOrdinal(Cat, peer.Cat);
			if (diff == 0)
			{
				diff = string.CompareOrdinal(Sel, peer.Sel);
				if (diff == 0)
				{
					diff = string.CompareOrdinal(Act, peer.Act);
					if (diff == 0)
					{
						diff = string.CompareOrdinal(Sku, peer.Sku);
						if (diff == 0)
						{
							diff = string.CompareOrdinal(Desc, peer.Desc);
							if (diff == 0)
							{
								diff = string.CompareOrdinal(Unit, peer.Unit);
								if (diff == 0)
								{
									// When both slot-0 items carry a non-zero ItemID, they are
									// ordered by their string form. Otherwise the numeric ItemIDs
									// decide, so an unmatched item (ItemID 0) sorts before a
									// matched one (ItemID 5), because 0.0M.CompareTo(5) is -1.
									if (SearchResultItem.ItemID != 0.0M && peer.SearchResultItem.ItemID != 0.0M)
									{
										diff = string.CompareOrdinal(
											SearchResultItem.ToString(),
											peer.SearchResultItem.ToString());
									}
									else
									{
										diff =
											SearchResultItem.ItemID.CompareTo(
												peer.SearchResultItem.ItemID);
									}

									if (diff == 0)
									{
										// Retired-item info is compared by string form only when
										// both slot-1 entries are RetiredItem drill-downs. Any
										// other mix falls back to comparing the numeric
										// DrillDownItemID.
										if (MILRetiredInfo.DrillDownType == SearchResultItem.DrillDownEnum.RetiredItem && peer.MILRetiredInfo.DrillDownType == SearchResultItem.DrillDownEnum.RetiredItem)
										{
											diff = string.CompareOrdinal(
												MILRetiredInfo.ToString(),
												peer.MILRetiredInfo.ToString());
										}
										else
										{
											diff =
												MILRetiredInfo.DrillDownItemID.CompareTo(
													peer.MILRetiredInfo.DrillDownItemID);
										}

										if (diff == 0)
										{
											// Boolean CompareTo puts false before true, so a
											// non-taxable item sorts ahead of a taxable one when
											// every earlier key ties.
											diff = Taxable.CompareTo(peer.Taxable);
											if (diff == 0)
											{
												diff = OPable.CompareTo(peer.OPable);
												if (diff == 0)
												{
													diff = BSCDontApply.CompareTo(
														peer.BSCDontApply);
													if (diff == 0)
													{
														diff = IsHomeowner.CompareTo(
															peer.IsHomeowner);
														if (diff == 0)
														{
															diff = IsCredit.CompareTo(
																peer.IsCredit);
															if (diff == 0)
															{
																diff =
																	CoverageID.CompareTo(
																		peer.CoverageID);
																if (diff == 0)
																{
																	diff =
																		SublimitCoverage.
																			CompareTo(
																				peer.
																					SublimitCoverage);
																	if (diff == 0)
																	{
																		diff =
																			SketchClass.CompareTo(
																				peer.SketchClass);
																		if (diff == 0)
																		{
																			diff =
																				SketchGroup.
																					CompareTo(
																						peer.
																							SketchGroup);
																			if (diff == 0)
																			{
																				diff =
																					ManagementInformationReviewed.
																						CompareTo
																						(
																							peer.
																								ManagementInformationReviewed);
																				if (diff == 0)
																				{
																					diff =
																						string.
																							CompareOrdinal(
																								Owner,
																								peer.
																									Owner);
																					if (diff == 0)
																					{
																						diff =
																							Skipped.
																								CompareTo
																								(peer.
																									Skipped);
																						if (diff == 0)
																						{
																							diff =
																								string.
																									CompareOrdinal(
																										SkippedUser,
																										peer.
																											SkippedUser);
																							if (diff == 0)
																							{
																								diff =
																									string.
																										CompareOrdinal(
																											TaskProjectGUID,
																											peer.
																												TaskProjectGUID);
																								if (diff == 0)
																								{
																									diff =
																										SketchAlgorithmType
																											.
																											CompareTo(
																												peer
																													.
																													SketchAlgorithmType);
																									if (diff == 0)
																									{
																										diff =
																											string.
																												CompareOrdinal(
																													PriceNote,
																													peer.
																														PriceNote);
																										if (diff == 0)
																										{
																											diff =
																												LifeExpectancy.
																													CompareTo
																													(peer.
																														LifeExpectancy);
																											if (diff
																												== 0)
																											{
																												diff =
																													DepreciationMaxPercent
																														.
																														CompareTo
																														(peer
																															.
																															DepreciationMaxPercent);
																												if (diff
																													==
																													0
																													)
																												{
																													diff =
																														PaidIfIncurred
																															.
																															CompareTo
																															(peer
																																.
																																PaidIfIncurred);
																													if (diff == 0)
																													{
																														diff =
																															XVACV
																																.
																																CompareTo
																																(peer
																																	.
																																	XVACV);
																														if (
																															diff
																															==
																															0)
																														{
																															diff =
																																ShowPrefix
																																	.
																																	CompareTo
																																	(peer
																																		.
																																		ShowPrefix);
																															if (diff == 0)
																															{
																																diff =
																																	XactInfoID.
																																		CompareTo
																																		(peer.XactInfoID);
																																if (diff
																																	== 0)
																																{
																																	diff =
																																		WebURL.
																																			CompareTo
																																			(peer.WebURL);
																																	if (diff == 0)
																																	{
																																		diff =
																																			Source.
																																				CompareTo
																																				(peer.Source);
																																		if (diff == 0)
																																		{
																																			diff =
																																				FromComponent
																																					.
																																					CompareTo
																																					(peer.FromComponent);
																																			
																																			if (diff == 0)
																																			{
																																				// The child activity collections are compared by
																																				// SumActivitiesDoc.Compare, and its result feeds the
																																				// same chain: only a zero lets LaborMinimumID
																																				// decide.
																																				diff =
																																					SumActivities.Compare(peer.SumActivities);
																																			
																																				if (diff == 0)
																																				{
																																					diff =
																																						LaborMinimumID
																																							.
																																							CompareTo
																																							(peer.LaborMinimumID);
																																					
																																					// This return is reached only when every earlier key
																																					// ties, so LaborMinimumID is the final tiebreaker.
																																					return diff;
																																				}
																																			}
																																		}
																																	}
																																}
																															}
																														}
																													}
																												}
																											}
																										}
																									}
																								}
																							}
																						}
																					}
																				}
																			}
																		}
																	}
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}

			// Reached when some earlier key differed; diff carries the first non-zero result, with
			// its sign.
			return diff;
		}

		public int CompareByDivision([NotNull] SumItemDoc peer)
		{
			// Items are grouped by the description text of their main phase, not by the numeric
			// phase ID. An item with no activities gets phase 0 from GetMainPhase and is placed by
			// that phase's description.
			int diff = string.CompareOrdinal(ProjPLShared.Phase.GetDescFromID(GetMainPhase()), ProjPLShared.Phase.GetDescFromID(peer.GetMainPhase()));

			if (diff == 0)
			{
				// Category and selector are joined and compared as one string. For example, Cat
				// "DRY" and Sel "1/2" compare as "DRY1/2".
				diff = string.CompareOrdinal(Cat + Sel, peer.Cat + peer.Sel);
				if (diff == 0)
				{
					diff = string.CompareOrdinal(Act, peer.Act);
					if (diff == 0)
					{
						diff = string.CompareOrdinal(Desc, peer.Desc);
					}
				}
			}

			return diff;
		}

		/// <summary>
		/// The trade strings come from the caller, not from this item. When either is non-empty, an
		/// item with an empty trade sorts after one with a trade: thisTrade "" against peerTrade
		/// "PLM" returns 1. When both are empty, the code ordering below decides.
		/// </summary>
		public int CompareByTrade([NotNull] SumItemDoc peer, [NotNull] string thisTrade, [NotNull] string peerTrade)
		{
			int diff;
			if (thisTrade.Length > 0 || peerTrade.Length > 0)
			{
				if (thisTrade.Length == 0)
				{
					return 1;
				}

				if (peerTrade.Length == 0)
				{
					return -1;
				}

				diff = string.CompareOrdinal(thisTrade, peerTrade);
				if (diff != 0)
				{
					return diff;
				}
			}

			// This is the same code ordering CompareByDivision uses after its phase step: joined
			// category and selector, then activity, then description.
			diff = string.CompareOrdinal(Cat + Sel, peer.Cat + peer.Sel);
			if (diff == 0)
			{
				diff = string.CompareOrdinal(Act, peer.Act);
				if (diff == 0)
				{
					diff = string.CompareOrdinal(Desc, peer.Desc);
				}
			}

			return diff;
		}

		#endregion

		#region Public Functions

		/// <summary>
		/// Gets the sum item following this one in its parent collection
		/// </summary>
		public bool GetNextSibling(out SumItemDoc doc)
		{
			// Returns false with doc null when the parent is missing or is not a SUMITEMS
			// collection. Otherwise the parent collection looks up the next item.
			doc = null;
			SumItemsDoc parent = new SumItemsDoc(0);
			if (!GetParent(parent) || parent.DocTag != SumItemsDoc.TAG_NAME)
			{
				return false;
			}

			return parent.GetNext(this, out doc);
		}

		/// <summary>
		/// Gets the sum item preceding this one in its parent collection
		/// </summary>
		public bool GetPrevSibling(out SumItemDoc doc)
		{
			// Mirrors GetNextSibling, including the parent tag check, but asks the parent
			// collection for the previous item.
			doc = null;
			SumItemsDoc parent = new SumItemsDoc(0);
			if (!GetParent(parent) || parent.DocTag != SumItemsDoc.TAG_NAME)
			{
				return false;
			}

			return parent.GetPrev(this, out doc);
		}

		/// <summary>
		/// Phase of the main sum activity of this item
		/// </summary>
		public int GetMainPhase()
		{
			// Normally returns the phase of the first sum activity. For an item whose Act is "&",
			// it walks forward to the first activity whose Act is "+". For example, with
			// activities "-" and then "+" (phase 7), it returns 7.
			SumActivityDoc sumAct;
			if (SumActivities.GetFirst(out sumAct))
			{
				if (Act == "&" && sumAct.Act != "+")
				{
					while (SumActivities.GetNext(ref sumAct) && sumAct.Act != "+")
					{
					}
				}

				// If the walk finds no "+" activity, sumAct holds whatever GetNext left there when
				// it returned false. Phase 0 results only when that value is null.
				if (sumAct != null)
				{
					return sumAct.PhaseID;
				}
			}

			// An item with no sum activities has no main phase and reports 0.
			return 0;
		}

		/// <summary>
		/// Whether this item matches the given filter; endIteration is set once the category sorts past the filter
		/// </summary>
		public bool MeetsFilterCriteria([CanBeNull] string catCode, [CanBeNull] string selCode, [CanBeNull] string actCode, [CanBeNull] int? coverageID, SumType sumType, out bool endIteration)
		{
			// A null code or an empty coverageID acts as a wildcard. For sumType, All matches any
			// item, Components requires FromComponent to be true, and any other value requires it
			// to be false.
			endIteration = false;
			if ((catCode == null || Cat == catCode)
				&& (selCode == null || Sel == selCode)
				&& (actCode == null || Act == actCode)
				&& (!coverageID.HasValue || CoverageID == coverageID.Value)
				&& (sumType == SumType.All || (sumType == SumType.Components) == FromComponent))
			{
				return true;
			}

			// Lets a caller walking items in ascending ordinal Cat order stop once it is past the
			// requested category. With catCode "DRY", an item with Cat "ELE" sets endIteration,
			// while one with Cat "CAB" does not.
			if (catCode != null && string.CompareOrdinal(Cat, catCode) > 0)
			{
				endIteration = true;
			}

			return false;
		}

		/// <summary>
		/// Gets the first sum activity using the given phase, if the coverage matches
		/// </summary>
		public bool GetFirstSumActUsingPhase(int phaseID, [CanBeNull] int? coverageID, [CanBeNull] out SumActivityDoc sumAct)
		{
			// A coverage mismatch returns false, with sumAct null, before the activities are
			// searched. An empty coverageID skips the coverage check.
			sumAct = null;
			if (coverageID.HasValue && CoverageID != coverageID.Value)
			{
				return false;
			}

			return SumActivities.GetFirstSumActUsingPhase(phaseID, out sumAct);
		}

		#endregion

		#region Virtual Interface

		/// <summary>
		/// Supplies the element tag to the base class: the same TAG_NAME the constructors pass.
		/// </summary>
		protected override XMLTag EleTag { get { return TAG_NAME; } }

		/// <summary>
		/// Category code
		/// </summary>
		[NotNull]
		public string Cat
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadString(ATTR_CAT); }
			set { Write(ATTR_CAT, value); }
		}

		/// <summary>
		/// Selector code
		/// </summary>
		[NotNull]
		public string Sel
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadString(ATTR_SEL); }
			set { Write(ATTR_SEL, value); }
		}

		/// <summary>
		/// Activity code
		/// </summary>
		[NotNull]
		public string Act
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadString(ATTR_ACT); }
			set { Write(ATTR_ACT, value); }
		}

		/// <summary>
		/// SKU (Item ID) of the item
		/// </summary>
		[NotNull]
		public string Sku
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadString(ATTR_SKU); }
			set { Write(ATTR_SKU, value); }
		}

		/// <summary>
		/// Activity description
		/// </summary>
		[NotNull]
		public string Desc
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadString(ATTR_DESC); }
			set { Write(ATTR_DESC, value); }
		}

		/// <summary>
		/// Sketch tag collection
		/// </summary>
		[NotNull]
		public TagCollection SketchTags
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
			get
			{
				// The tag string is parsed into a new collection on every get. Changes made to the
				// returned object are stored only when it is assigned back, and the setter then
				// writes its ToString form.
				var tags = ReadString(ATTR_TAG_COLLECTION);
				TagCollection tagCollection = new TagCollection(tags);
				return tagCollection;
			}
			set
			{
				Write(ATTR_TAG_COLLECTION, value.ToString());
			}
		}

		/// <summary>
		/// Unit of measure
		/// </summary>
		public string Unit
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadString(ATTR_UNIT); }
			set { Write(ATTR_UNIT, value); }
		}

		private decimal MIL_ItemID
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadDecimal(ATTR_MIL_ITEM_ID); }
			set { Write(ATTR_MIL_ITEM_ID, value); }
		}

		private decimal MIL_StoreID
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadDecimal(ATTR_MIL_STORE_ID); }
			set { Write(ATTR_MIL_STORE_ID, value); }
		}

		private decimal MIL_GroupID
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadDecimal(ATTR_MIL_GROUP_ID); }
			set { Write(ATTR_MIL_GROUP_ID, value); }
		}

		private decimal MIL_RetiredRecordID
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadDecimal(ATTR_MIL_RETIRED_RECORD_ID); }
			set { Write(ATTR_MIL_RETIRED_RECORD_ID, value); }
		}

		/// <summary>
		/// This item was exploded from an MIL Structure, and this is the 3 digit division code that it was filed under.
		/// </summary>
		public string Div
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return FromComponent ? ReadString(ATTR_DIV) : string.Empty; }
			set { Write(ATTR_DIV, value); }
		}

		public bool IsFromMIL
		{
			[SchemaMethod(ExcludeFromSchema = true)]
			get { return SearchResultItem.ItemID > 0.0M && SearchResultItem.GroupID > 0.0M; }
		}

		public bool IsLANNERA
		{
			[SchemaMethod(ExcludeFromSchema = true)]
			get
			{
				return Item.IsLANNERA(Cat, Sel, Act);
			}
		}

		public bool IsRoofing
		{
			[SchemaMethod(ExcludeFromSchema = true)]
			get
			{
				return Item.IsRoofing(Cat);
			}
		}

		private SearchResultItems SearchResultItems
		{
			[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
			get
			{
				// Created on first access and cached until DestroySubElements clears it.
				if (_searchResultItems == null)
				{
					_searchResultItems = new SearchResultItems(this);
				}
				return _searchResultItems;
			}
			set
			{
				_searchResultItems = value;
			}
		}

		/// <summary>
		/// The MIL item that corresponds to this item
		/// </summary>
		public SearchResultItem SearchResultItem
		{
			[SchemaMethod(ExcludeFromSchema = true)]
			get
			{
				// Adds a blank slot 0 to an empty list, so this getter always returns an item. As
				// a result, merely reading it can add a child entry to the document.
				if (SearchResultItems.Count == 0)
				{
					SearchResultItems.Add(new SearchResultItem());
				}

				return SearchResultItems[0];
			}

			set
			{
				// A null value is treated as a blank item. The list never holds the caller's
				// instance: slot 0 is either created as a copy or filled through Assign.
				if (value == null)
				{
					value = new SearchResultItem();
				}

				if (SearchResultItems == null)
				{
					SearchResultItems = new SearchResultItems(this);
				}

				if (SearchResultItems.Count == 0)
				{
					SearchResultItems.Add(new SearchResultItem(value));
				}
				else
				{
					SearchResultItems[0].Assign(value);
				}

				// Copies slot 0's group, vendor and item IDs into the flat MIL attributes so they
				// match what was just stored.
				MIL_GroupID = SearchResultItems[0].GroupID;
				MIL_StoreID = SearchResultItems[0].VendorID;
				MIL_ItemID = SearchResultItems[0].ItemID;
			}
		}

		public SearchResultItem MILRetiredInfo
		{
			[SchemaMethod(ExcludeFromSchema = true)]
			get
			{
				// Pads the list so that index 1 exists. An empty list gets two blank entries, and
				// a list with one entry gets one more.
				if (SearchResultItems.Count < 2)
				{
					if (SearchResultItems.Count == 0)
					{
						SearchResultItems.Add(new SearchResultItem());
					}

					SearchResultItems.Add(new SearchResultItem());
				}

				return SearchResultItems[1];
			}

			set
			{
				if (value == null)
				{
					value = new SearchResultItem();
				}

				if (SearchResultItems == null)
				{
					SearchResultItems = new SearchResultItems(this);
				}

				// There are three cases. With two or more entries, slot 1 is overwritten in place.
				// With exactly one entry, a copy is appended. With none, a blank slot 0 is added
				// first so the value lands at index 1.
				if (SearchResultItems.Count > 1)
				{
					SearchResultItems[1].Assign(value);
				}
				else if (SearchResultItems.Count == 1)
				{
					SearchResultItems.Add(new SearchResultItem(value));
				}
				else
				{
					SearchResultItems.Add(new SearchResultItem());
					SearchResultItems.Add(new SearchResultItem(value));
				}

				// The flat retired record ID is set only for RetiredItem drill-downs; for any
				// other drill-down type it is reset to 0.
				if (SearchResultItems[1].DrillDownType == SearchResultItem.DrillDownEnum.RetiredItem)
				{
					MIL_RetiredRecordID = SearchResultItems[1].DrillDownItemID;
				}
				else
				{
					MIL_RetiredRecordID = 0;
				}
			}
		}

		/// <summary>
		/// ID of the Custom line item
		/// </summary>
		public int CustomItemID
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadInt(ATTR_CUSTOM_ID); }
			set { Write(ATTR_CUSTOM_ID, value); }
		}

		/// <summary>
		/// XactInfoID of the item returned from a PCI Like Search
		/// </summary>
		public string XactInfoID
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadString(ATTR_XACTINFO_ID); }
			set { Write(ATTR_XACTINFO_ID, value); }
		}

		/// <summary>
		/// WebURL (source name) of the item returned from a PCI Like Search
		/// </summary>
		public string WebURL
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadString(ATTR_WEB_URL); }
			set { Write(ATTR_WEB_URL, value); }
		}

		/// <summary>
		/// Source of the item
		/// </summary>
		public SearchResultItem.SourceEnum Source
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_enumeration, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return (SearchResultItem.SourceEnum)ReadInt(ATTR_SOURCE); }
			set { Write(ATTR_SOURCE, (int)value); }
		}

		/// <summary>
		/// Image URL of the item returned from a PCI Like Search
		/// </summary>
		public string ImageURL
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadString(ATTR_IMAGE_URL); }
			set { Write(ATTR_IMAGE_URL, value); }
		}

		/// <summary>
		/// Vendor of the item returned from a PCI Like Search
		/// </summary>
		public string Vendor
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadString(ATTR_VENDOR); }
			set { Write(ATTR_VENDOR, value); }
		}

		/// <summary>
		/// Reported cost of the item returned from a PCI Like Search
		/// </summary>
		public double ReportedCost
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadDouble(ATTR_REPORTED_COST); }
			set { Write(ATTR_REPORTED_COST, value); }
		}

		/// <summary>
		/// Maximum percentage that depreciation can reach
		/// </summary>
		public double DepreciationMaxPercent
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadDouble(ATTR_DEP_MAX); }
			set { Write(ATTR_DEP_MAX, value); }
		}

		/// <summary>
		/// Useful life expectancy (100 over the annual depreciation percentage when one is set)
		/// </summary>
		public double LifeExpectancy 
		{
			[SchemaMethod(ExcludeFromSchema = true)]
			get
			{
				// When a positive annual depreciation is stored, the life is derived as 100
				// divided by it: 4 gives 25, and 12.5 gives 8. The setter writes only the stored
				// life, which this getter ignores while the annual value is positive.
				double depAnnual = ReadDouble(ATTR_DEP_ANNUAL);
				if (SysMath.CompareDoubles(depAnnual, 0.0) > 0)
				{
					return 100 / depAnnual;
				}
				return ReadDouble(ATTR_LIFE_EXPECTANCY);
			}
			set { Write(ATTR_LIFE_EXPECTANCY, value); }
		}

		internal double LifeExpProp
		{
			// Returns the stored life without the derivation from annual depreciation that
			// LifeExpectancy applies.
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadDouble(ATTR_LIFE_EXPECTANCY); }
		}

		public bool XVACV
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadBool(ATTR_XVACV); }
			set { Write(ATTR_XVACV, value); }
		}

		/// <summary>
		/// To show/hide the prefix if one has been set by the user in the prefs
		/// </summary>
		public bool ShowPrefix
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return !ReadBool(ATTR_NO_PREFIX); }
			set { Write(ATTR_NO_PREFIX, !value); }
		}

		/// <summary>
		/// Taxable flag
		/// </summary>
		public bool Taxable
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return !ReadBool(ATTR_NON_TAX); }
			set { Write(ATTR_NON_TAX, !value); }
		}

		public int TaxJobType
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.optional, RequiresReview = true)]
			get
			{
				return ReadInt(ATTR_TAX_JOB_TYPE);
			}
			set
			{
				Write(ATTR_TAX_JOB_TYPE, value);
			}
		}

		/// <summary>
		/// Overhead &amp; Profit flag
		/// </summary>
		public bool OPable
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return !ReadBool(ATTR_NON_OP); }
			set { Write(ATTR_NON_OP, !value); }
		}

		/// <summary>
		/// BSC flag
		/// </summary>
		public bool BSCDontApply
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadBool(ATTR_NO_BSC_APP); }
			set { Write(ATTR_NO_BSC_APP, value); }
		}

		/// <summary>
		/// Homeowner flag
		/// </summary>
		public bool IsHomeowner
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadBool(ATTR_HOMEOWNER); }
			set { Write(ATTR_HOMEOWNER, value); }
		}

		/// <summary>
		/// Credit flag
		/// </summary>
		public bool IsCredit
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadBool(ATTR_CREDIT); }
			set { Write(ATTR_CREDIT, value); }
		}

		/// <summary>
		/// Subcontractor flag
		/// </summary>
		public bool IsSubContractor
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadBool(ATTR_SUBCONTRACTOR); }
			set { Write(ATTR_SUBCONTRACTOR, value); }
		}

		/// <summary>
		/// Green flag
		/// </summary>
		public bool IsGreen
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadBool(ATTR_GREEN); }
			set { Write(ATTR_GREEN, value); }
		}

		/// <summary>
		/// Version 2 of the Sketch Class
		/// </summary>
		public int SketchClass
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadInt(ATTR_SKETCH_CLASS); }
			set { Write(ATTR_SKETCH_CLASS, value); }
		}

		/// <summary>
		/// Version 2 of the Sketch Group
		/// </summary>
		public int SketchGroup
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadInt(ATTR_SKETCH_GROUP); }
			set { Write(ATTR_SKETCH_GROUP, value); }
		}

		/// <summary>
		/// Whether or not the MMI on the TQ/Summary forms has been checked
		/// </summary>
		public bool ManagementInformationReviewed
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadBool(ATTR_MANAGEMENT_INFORMATION_REVIEWED); }
			set { Write(ATTR_MANAGEMENT_INFORMATION_REVIEWED, value); }
		}

		/// <summary>
		/// Project GUID for an item being moved from a project to another project
		/// </summary>
		public string TaskProjectGUID
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadString(ATTR_TASK_PROJ_GUID); }
			set { Write(ATTR_TASK_PROJ_GUID, value); }
		}

		/// <summary>
		/// Owner of the item
		/// </summary>
		public string Owner
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadString(ATTR_OWNER); }
			set { Write(ATTR_OWNER, value); }
		}

		/// <summary>
		/// Skipped flag
		/// </summary>
		public bool Skipped
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadBool(ATTR_SKIPPED); }
			set { Write(ATTR_SKIPPED, value); }
		}

		/// <summary>
		/// User that marked the item as skipped
		/// </summary>
		public string SkippedUser
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadString(ATTR_SKIPPED_USER); }
			set { Write(ATTR_SKIPPED_USER, value); }
		}

		/// <summary>
		/// Version 2 of the Sketch Algorithm Type
		/// </summary>
		public int SketchAlgorithmType
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadInt(ATTR_SKETCH_ALGORITHM_TYPE); }
			set { Write(ATTR_SKETCH_ALGORITHM_TYPE, value); }
		}

		/// <summary>
		/// The first Sketch algorithm used a GUID to determine if the item had a sketch.  This was an incorrect decision.  This flag is used to keep backward Compatible
		/// </summary>
		public bool OldSketchCreated
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadBool(ATTR_SKETCH_CREATED); }
			set { Write(ATTR_SKETCH_CREATED, value); }
		}

		/// <summary>
		/// The pricing note returned from the pricing shell
		/// </summary>
		public string PriceNote
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadString(ATTR_PRICE_NOTE); }
			set { Write(ATTR_PRICE_NOTE, value); }
		}

		/// <summary>
		/// Whether or not the description of the item has been modified by the user
		/// </summary>
		public bool DescModified
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadBool(ATTR_DESC_MOD); }
			set { Write(ATTR_DESC_MOD, value); }
		}

		/// <summary>
		/// Whether or not the unit of the item have been modified by the user
		/// </summary>
		public bool UnitModified
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadBool(ATTR_UNIT_MOD); }
			set { Write(ATTR_UNIT_MOD, value); }
		}

		/// <summary>
		/// In some instances we get multiple decimal places for the quantity.  If the user manually updates the Q field we need to carry over the LaborMemo bit
		/// </summary>
		public bool EnteredThruConversion
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadBool(ATTR_THRU_CONV); }
			set { Write(ATTR_THRU_CONV, value); }
		}

		public bool WrittenBackToPL
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadBool(ATTR_WRITTEN_BACK); }
			set { Write(ATTR_WRITTEN_BACK, value); }
		}

		/// <summary>
		/// Can/Should this item be paid if it is incurred
		/// </summary>
		public bool PaidIfIncurred
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadBool(ATTR_PAID_IF_INC); }
			set { Write(ATTR_PAID_IF_INC, value); }
		}

		/// <summary>
		/// The coverage of the item;
		/// HO/dwelling/other structures, unscheduled personal property, scheduled personal property, fair rental value, etc..
		/// </summary>
		public int CoverageID
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadInt(ATTR_COVERAGE); }
			set { Write(ATTR_COVERAGE, value); }
		}

		/// <summary>
		/// The ACT ID of items exploded from LANNERA()
		/// </summary>
		public int LanneraID
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadInt(ATTR_LANNERA_ID); }
			set { Write(ATTR_LANNERA_ID, value); }
		}

		/// <summary>
		/// Whether or not the item is from a Structure Component
		/// </summary>
		public bool FromComponent
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadBool(ATTR_FROM_COMPONENT); }
			set { Write(ATTR_FROM_COMPONENT, value); }
		}

		/// <summary>
		/// The sub limit coverage. 
		/// </summary>
		public int SublimitCoverage
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.optional, RequiresReview = true)]
			get
			{
				// A negative stored value is clamped to 0 and written back. For example, a stored
				// -1 becomes 0 in the document and 0 is returned, so a read can modify the
				// element.
				int retVal = ReadInt(ATTR_SUBLIMIT_COVERAGE);
				if (retVal < 0)
				{
					SublimitCoverage = 0;
					retVal = 0;
				}
				return retVal;
			}
			set { Write(ATTR_SUBLIMIT_COVERAGE, value); }
		}

		/// <summary>
		/// The ID of the document
		/// </summary>
		public int ID
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Pattern = @"SUM[0-9]+", Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadIDAttribute(IDPrefix); }
			set { WriteIDAttribute(IDPrefix, value); }
		}

		/// <summary>
		/// Whether or not any of the sum activities have an unit price modified
		/// </summary>
		public bool UnitPriceModified
		{
			[SchemaMethod(ExcludeFromSchema = true)]
			get
			{
				// Returns true at the first activity with a modified unit price, and stops
				// scanning there. An item with no activities returns false.
				var sumActivities = SumActivities;
				SumActivityDoc sumAct;
				if (sumActivities.GetFirst(out sumAct))
				{
					do
					{
						if (sumAct.UnitPriceModified)
						{
							return true;
						}
					} while (sumActivities.GetNext(ref sumAct));
				}
				return false;
			}
		}

		/// <summary>
		/// Whether or not any of the sum activities have been modified on thier soft costs
		/// </summary>
		public bool SoftCostsModified
		{
			[SchemaMethod(ExcludeFromSchema = true)]
			get
			{
				// Uses the same early-exit scan as UnitPriceModified, applied to the soft-cost
				// flag of each activity.
				var sumActivities = SumActivities;
				SumActivityDoc sumAct;
				if (sumActivities.GetFirst(out sumAct))
				{
					do
					{
						if (sumAct.SoftCostsModified)
						{
							return true;
						}
					} while (sumActivities.GetNext(ref sumAct));
				}
				return false;
			}
		}

		#endregion

		#region Public Properties
		[NotNull]
		public static string IDPrefix
		{
			// Exposes ID_PREFIX for code outside the class that needs the same prefix the ID
			// property uses.
			[SchemaMethod(ExcludeFromSchema = true)]
			get { return ID_PREFIX; }
		}

		/// <summary>
		/// Returns the history document of this doc
		/// </summary>
		[NotNull]
		public HistoryDoc History
		{
			[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
			get
			{
				// Created on first access and cached until DestroySubElements clears it.
				if (_history == null)
				{
					_history = new HistoryDoc(this);
				}
				return _history;
			}
			// Assigning History copies the given document's contents into this item's own history
			// child, creating that child first if needed. The caller's object is not kept.
			set { History.Assign(value); }
		}

		/// <summary>
		/// Returns the sum activities document of this doc
		/// </summary>
		[NotNull]
		public SumActivitiesDoc SumActivities
		{
			[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
			get
			{
				if (_sumActivities == null)
				{
					_sumActivities = new SumActivitiesDoc(this);
				}

				return _sumActivities;
			}
			set
			{
				// As with History, the given collection's contents are copied into this item's own
				// lazily created child.
				SumActivities.Assign(value);
			}
		}

		/// <summary>
		/// Returns the PCA recons document of this doc
		/// </summary>
		[NotNull]
		public PCAReconsDoc PCARecons
		{
			[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
			get
			{
				if (_PCARecons == null)
				{
					_PCARecons = new PCAReconsDoc(this);
				}

				return _PCARecons;
			}
			set
			{
				// Copies the given document's contents into this item's own PCA recons child,
				// which is created if needed.
				PCARecons.Assign(value);
			}
		}

		/// <summary>
		/// RC at the time of clean and paint of the Corrosion mitigation documents
		/// </summary>
		public double CorrosionMititgationRemoveRC
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadDouble(ATTR_CORROSION_MITIGATION_REMOVE_REPL_COST); }
			set { Write(ATTR_CORROSION_MITIGATION_REMOVE_REPL_COST, value); }
		}

		/// <summary>
		/// RC at the time of clean and paint of the Corrosion mitigation documents
		/// </summary>
		public double CorrosionMititgationReplaceRC
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadDouble(ATTR_CORROSION_MITIGATION_REPLACE_REPL_COST); }
			set { Write(ATTR_CORROSION_MITIGATION_REPLACE_REPL_COST, value); }
		}

		public bool BidItem
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadBool(ATTR_BID_ITEM); }
			set { Write(ATTR_BID_ITEM, value); }
		}

		/// <summary>
		/// ID that represents a LaborMinimumDoc in the project property collection
		/// </summary>
		public int LaborMinimumID
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.optional, Documentation = "ADDED:5-22-12 jdx 103613 pt8918 Changed summary item to include a labor minimum ID.")]
			get { return ReadInt(ATTR_MINIMUM_ID); }
			set { Write(ATTR_MINIMUM_ID, value); }
		}

		#endregion

		#region Private Functions

		/// <summary>
		/// Convert a SumItem created with an old version of MIL to the new Search Results Items structure
		/// </summary>
		internal void ConvertMILItem()
		{
			// The flat attributes are read directly here, not through the search result
			// properties, because those properties are what this method rebuilds.
			var milItemId = ReadDecimal(ATTR_MIL_ITEM_ID);

			var milStoreId = ReadDecimal(ATTR_MIL_STORE_ID);

			decimal contentsGroupId = SearchResultItem.GetContentsGroupId(CountryType.USA);

			// If we have a old style store and item ID
			if (milItemId > 0)
			{
				// Assign this to the SearchResultItem field
				SearchResultItem tempItem = new SearchResultItem();
				tempItem.ItemID = milItemId;
				tempItem.VendorID = milStoreId;
				tempItem.GroupID = contentsGroupId;
				// Assigning through the setter copies tempItem into slot 0 and then rewrites the
				// flat MIL attributes. MIL_GroupID becomes the USA contents group ID, and the item
				// and vendor IDs are written back unchanged. When milItemId is 0 or less, nothing
				// is converted.
				SearchResultItem = tempItem;

				// This item might have a RetiredRecordId
				var retiredRecordId = ReadDecimal(ATTR_MIL_RETIRED_RECORD_ID);
				// A retired record is carried over only alongside a converted item. It becomes
				// slot 1 as a RetiredItem drill-down, so the MILRetiredInfo setter writes the same
				// ID back to MIL_RetiredRecordID.
				if (retiredRecordId > 0)
				{
					// Add it to the retired item field
					SearchResultItem tempRetired = new SearchResultItem();
					tempRetired.DrillDownType = SearchResultItem.DrillDownEnum.RetiredItem;
					tempRetired.DrillDownItemID = retiredRecordId;
					tempRetired.GroupID = contentsGroupId;
					MILRetiredInfo = tempRetired;
				}
			}
		}

		#endregion
	}
}
