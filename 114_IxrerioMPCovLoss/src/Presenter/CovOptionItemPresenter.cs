/*
 * Presents one editable coverage-option row in a dialog, either a sublimit or an additional
 * coverage, backed by a CovOptionItemModel. The constructor picks the row kind from the document
 * it gets and fills the feature dropdown from EstData in a callback, leaving out names already
 * used by sibling rows of the containing presenter. A pick from the dropdown, or from a smart-list
 * window shown through the view delegates, passes through the Feature setter. That setter rejects
 * duplicates, handles the "Other" entry for profile code "68" and looks up the additional coverage
 * type. SkipBinding stays true until the first fill finishes, so Feature writes made during
 * loading are ignored.
 */
using Core.Interface.ITables;
using Core.MP.Model;
using Core.Sys;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.MP.CovLoss.Model;

namespace Ixrerio.MP.CovLoss.Presenter
{
	public class CovOptionItemPresenter : PresenterDialog<CovOptionItemModel>
	{
		#region Fields

		/// <summary>
		/// Exclusive upper bound for Single and AggAmt. Negative values, or values at or above this
		/// bound, are not stored.
		/// </summary>
		private const double MAX_VALUE = 9.99999999E+06;
		/// <summary>
		/// Set by the hosting view to show windows, and always invoked through SysAction.RunAction.
		/// CleanUp clears these four delegates.
		/// </summary>
		public Action<SublimitSLPresenter> ShowSublimitSmartlist;
		public Action<AddlCoverageSLPresenter> ShowAddlCovSL;
		public Action<OtherSublimitFormPresenter> OpenOtherSublimitForm;
		public Action<string> EventShowMessage;
		/// <summary>
		/// Guards the "Other" handling in the Feature setter. It is set when that handling starts
		/// and reset at the end of the setter, or when the Other form is cancelled.
		/// </summary>
		public bool _changingFeature = false;
		private SublimitSLPresenter _sublimitSLPresenter;
		private AddlCoverageSLPresenter _addlCoverageSLPresenter;
		private bool _readOnly;
		private bool _skipBinding;
		private CovOptionsControlPresenterBase _containingPresenter;
		/// <summary>
		/// True only while a cancelled Other form restores the previous feature, so a Feature write
		/// caused by that restore is not rejected as a duplicate.
		/// </summary>
		private bool _skipDuplicateCheck = false;
		private bool _linksAndNumbersEnabled;
		private bool _addLinkVisible;

		#endregion Fields 

		#region Properties

		public string RemoveText
		{
			get
			{
				return RS.REMOVE;
			}
		}

		public string AddText
		{
			get
			{
				return RS.ADD;
			}
		}

		public ICommand CovOptionsSmartlistCommand { get; set; }

		public ICommand RemoveLinkCommand { get; set; }

		public ICommand AddLinkCommand { get; set; }

		/// <summary>
		/// Drops the view delegates so the presenter no longer calls into the view.
		/// </summary>
		public void CleanUp()
		{
			ShowSublimitSmartlist = null;
			ShowAddlCovSL = null;
			OpenOtherSublimitForm = null;
			EventShowMessage = null;
		}

		#region SmartListBtnFunction

		/// <summary>
		/// Saves the current feature in OrigFeature, then opens the smart list that matches
		/// CovOptItemType.
		/// </summary>
		private void SmartListBtnFunction()
		{
			OrigFeature = Feature;
			//Which kind of Smartlist should be loaded?
			if (CovOptItemType == CovOptionItemType.SubLimit)
			{
				SublimitSmartList();
			}
			else
			{
				AddlCovSmartList();
			}
		}

		private void SublimitSmartList()
		{
			List<SubLimitDoc> sublimits = null;

			if (_containingPresenter != null)
			{
				sublimits = _containingPresenter.SubLimitList;
			}

			// The containing presenter's sublimits are passed, or null when there is no containing
			// presenter, together with the current Feature.
			var model = new SublimitSLModel(EstData,
			                                EstData.GetSubLimitProfileListType(CoverageID),
			                                sublimits,
			                                Feature, SmartListModel.SLFlags.SL_NONE, EstData.GetCoverageTypeFromID(CoverageID));

			_sublimitSLPresenter = new SublimitSLPresenter(model);
			// SublimitClosedFunc removes this handler again, so each opening attaches it only
			// once.
			_sublimitSLPresenter.WindowClosedEvent += SublimitClosedFunc;
			SysAction.RunAction(ShowSublimitSmartlist, _sublimitSLPresenter);
		}


		/// <summary>
		/// On accept with at least one selected row, the combo is rebuilt first and Feature is set
		/// in the completion action from the first row's "Coverage" column. The new value is
		/// therefore applied after the list is rebuilt. A cancel still rebuilds the list.
		/// </summary>
		private void SublimitClosedFunc(SublimitSLModel model)
		{
			if (model.DialogAccepted && model.GetSelectedRows().Count > 0)
			{
				FillCovTypesComboBox(() =>
					{
						Feature =
							((object)model.GetSelectedRows()[0].GetColVal("Coverage")).ToString();
					});
			}
			else
			{
				FillCovTypesComboBox(() => { });
			}

			_sublimitSLPresenter.WindowClosedEvent -= SublimitClosedFunc;
		}

		private void AddlCovSmartList()
		{
			List<CoverageDoc> coverages = null;

			if (_containingPresenter != null)
			{
				coverages = _containingPresenter.AddlCoverageList;
			}

			var model = new AddlCoverageSLModel(EstData.Xm8State,
			                                    EstData.GetAdditionalCoverageType(CoverageID),
			                                    coverages,
			                                    Feature, SmartListModel.SLFlags.SL_NONE);

			_addlCoverageSLPresenter = new AddlCoverageSLPresenter(model);
			_addlCoverageSLPresenter.WindowClosedEvent += AddlCovSLFunc;
			SysAction.RunAction(ShowAddlCovSL, _addlCoverageSLPresenter);
		}

		/// <summary>
		/// Parses the first selected row's "Type" column into AdditionalCoverageType; a non-numeric
		/// type leaves it unchanged. After the refill, Feature is taken from the row's first key.
		/// </summary>
		private void AddlCovSLFunc(AddlCoverageSLModel model)
		{
			if (model.DialogAccepted && model.GetSelectedRows().Count > 0)
			{
				var type = ((object)model.GetSelectedRows()[0].GetColVal("Type")).ToString();
				int typeInt;

				if (int.TryParse(type, out typeInt))
				{
					AdditionalCoverageType = (AdditionalCovType)typeInt;
				}
				FillCovTypesComboBox(() =>
				                         {
				                             Feature = ((object[])model.GetSelectedRows()[0].GetKeys())[0].ToString();
				                         });
			}
			else
			{
				FillCovTypesComboBox(() => { });
			}

			_addlCoverageSLPresenter.WindowClosedEvent -= AddlCovSLFunc;

		}

		#endregion

		#endregion Properties 

		#region Others

		public string OrigFeature { get; private set; }

		public EstData EstData
		{
			get { return _model.EstData; }
		}

		public int CoverageID
		{
			get { return _model.CoverageID; }
			set { _model.CoverageID = value; }
		}

		public int ID
		{
			get { return _model.ID; }
			set { _model.ID = value; }
		}

		public SubLimitDoc SubLimit
		{
			get { return _model.SubLimit; }
			set { _model.SubLimit = value; }
		}

		public CoverageDoc AddlCoverage
		{
			get { return _model.AddlCoverage; }
			set { _model.AddlCoverage = value; }
		}

		public AdditionalCovType AdditionalCoverageType
		{
			get { return _model.AdditionalCoverageType; }
			set { _model.AdditionalCoverageType = value; }
		}

		public CovOptionItemType CovOptItemType
		{
			get { return _model.CovOptItemType; }
			set { _model.CovOptItemType = value; }
		}


		/// <summary>
		/// An out-of-range value is dropped, but OnChange still fires, so the view re-reads the
		/// stored value. For example, entering -5 leaves the previous amount shown.
		/// </summary>
		public double Single
		{
			get
			{
				return _model.Single;
			}
			set
			{
				if ((value >= 0) &&
				   (value < MAX_VALUE))
				{
					_model.Single = value;
				}
				OnChange(() => Single);
			}
		}

		/// <summary>
		/// Same range rule as Single: negative values or values of at least MAX_VALUE are discarded
		/// and the view is refreshed.
		/// </summary>
		public double AggAmt
		{
			get
			{
				return _model.AggAmt;
			}
			set
			{
				if ((value >= 0) && (value < MAX_VALUE))
				{
					_model.AggAmt = value;
				}
				OnChange(() => AggAmt);
			}
		}

		/// <summary>
		/// Rebuilds the list each time the dropdown opens, so picks made in sibling rows since the
		/// last fill are reflected.
		/// </summary>
		public void OnOpenedCmb()
		{
			FillCovTypesComboBox();
		}

		public string FeatureUntranslated
		{
			get { return _model.FeatureUntranslated; }
		}

		/// <summary>
		/// Ignored while SkipBinding is true. An empty value disables links and numbers and leaves
		/// the stored feature unchanged.
		/// </summary>
		public string Feature
		{
			get { return _model.Feature; }
			set
			{
				if (SkipBinding) return;

				if (string.IsNullOrEmpty(value))
				{
					IsLinksAndNumbersEnabled = false;
					return;
				}

				// Converts the display text to a coverage description and compares it, ignoring
				// case, with sibling additional coverage Names and sublimit Features. On a match
				// it shows a message and keeps the old value.
				if (!_skipDuplicateCheck)
				{
					string translatedCoverageDesc = _model.EstData.Translator.CoverageDescFromDisplay(value);

					if (_containingPresenter.AddlCoverageList != null)
					{
						foreach (var item in _containingPresenter.AddlCoverageList)
						{
							if (item.Name.ToUpper() == translatedCoverageDesc.ToUpper())
							{
								SysAction.RunAction(EventShowMessage, RS.SUBLIMIT_SL_ALREADY_USED(value));
								return;
							}
						}
					}
					if (_containingPresenter.SubLimitList != null)
					{
						foreach (SubLimitDoc item in _containingPresenter.SubLimitList)
						{
							if (item.Feature.ToUpper() == translatedCoverageDesc.ToUpper())
							{
								SysAction.RunAction(EventShowMessage, RS.SUBLIMIT_SL_ALREADY_USED(value));
								return;
							}
						}
					}
				}

				// The previous value is kept so a cancelled Other form can restore it.
				OrigFeature = _model.Feature;

				IsLinksAndNumbersEnabled = true;

				//other profile code = 68
				if (_model.EstData.Xm8State.ProfileCode == "68")
				{
					if (_changingFeature == false)
					{

						//Starts triggering in current _feature = dropdown, don't want it to be triggered on FocusLost event
						_changingFeature = true;
						//When "Other (Specify)" is chosen we have to pop up dialog for choice, which will later be inserted in sublimit list.
						string other = RS.SUBLIMIT_OTHER;
						// Choosing the "Other" entry opens a form seeded with the current option
						// list. The result is handled when that form closes.
						if (value == other)
						{
							var list = EstDataCoverageOptionTypes;
							var model = new OtherSublimitFormModel(list);
							var p = new OtherSublimitFormPresenter(model);
							p.WindowClosedEvent += m =>
							{
								// With a cancel or an empty name, the previous feature is written
								// straight to the model with the duplicate check suppressed. If
								// there was no previous feature, links are disabled.
								var subLimitName = m.DialogAccepted ? m.SubLimitName : string.Empty;

								if (string.IsNullOrEmpty(subLimitName))
								{
									_skipDuplicateCheck = true;
									_model.Feature = OrigFeature;
									if (string.IsNullOrEmpty(OrigFeature))
									{
										IsLinksAndNumbersEnabled = false;
									}
									OnChange(() => Feature);
									OnChange(() => IsRemoveLinkEnabled);
									_skipDuplicateCheck = false;
									_changingFeature = false;
									return;
								}

								// insert it right after the "Other" option
								var optIndex = _model.EstDataCoverageOptionTypes.Count;
								for (var i = 0; i < optIndex; i++)
								{
									if (_model.EstDataCoverageOptionTypes[i] == other)
									{
										var nextItemIx = i + 1;
										if (nextItemIx < optIndex)
										{
											// there is already some item at that location
											// check if it is an "Other" entry inserted previously
											var nextItem = _model.EstDataCoverageOptionTypes[nextItemIx];
											// Custom entries carry the "Other" text, as in the
											// branch below that adds them to the list.
											if (nextItem.Contains(other))
											{
												// remove this last other
												_model.EstDataCoverageOptionTypes.RemoveAt(nextItemIx);
											}
											// now insert
											_model.EstDataCoverageOptionTypes.Insert(nextItemIx, subLimitName);
										}
										else
										{
											// insert it last
											_model.EstDataCoverageOptionTypes.Insert(optIndex, subLimitName);
										}
										break;
									}
								}

								// Goes through the Feature setter, so the entered name gets the
								// duplicate check and is stored like a normal pick.
								Feature = subLimitName;
								value = Feature;
							};
							SysAction.RunAction(OpenOtherSublimitForm, p);
						}
						else if (value.Contains(RS.SUBLIMIT_OTHER) && !_model.EstDataCoverageOptionTypes.Contains(value))
						{
							_model.EstDataCoverageOptionTypes.Add(value);
						}
					}
				}

				// Local copy captured by the lookup callback below.
				var tmp = value;
				// we need number for the code
				if (tmp.Length > 0 &&
				   CovOptItemType == CovOptionItemType.AdditionalCoverage)
				{
					// Finds the item whose Code equals the translated description and, if its Desc
					// parses as an integer, uses it as AdditionalCoverageType; a non-numeric Desc
					// stops the search with no change.
					_model.EstData.GetAddlCoverageItemsAsync(CoverageID, list =>
					{
						var hco =
							((Translator)EstData.Translator).CoverageDescFromDisplay(tmp);
						foreach (var item in list)
						{
							if (item.Code != hco) continue;
							int type;
							if (!int.TryParse(item.Desc, out type)) break;
							AdditionalCoverageType = (AdditionalCovType)type;
							break;
						}
					});
				}

				// IsRemoveLinkEnabled is raised too because it depends on the stored feature.
				_model.Feature = value;

				OnChange(() => Feature);
				OnChange(() => IsRemoveLinkEnabled);
				_changingFeature = false;

			}
		}

		/// <summary>
		/// Inverts the document flag: true means the additional coverage is not subject to the
		/// primary coverage limit.
		/// </summary>
		public bool IsAdditionalAmountOfInsurance
		{
			get { return !_model.AddlCoverage.AdditionalCoverageSubjectToPrimaryCoverageLimit; }
			set { _model.AddlCoverage.AdditionalCoverageSubjectToPrimaryCoverageLimit = !value; }
		}

		public bool ShowAdditionalAmountOfInsurance
		{
			get { return _model.ShowAdditionalAmountOfInsurance; }
		}

		public string AdditionalAmountInsuranceText
		{
			get { return RS.ADDITIONAL_AMOUNT_INSURANCE_TEXT; }
		}

		#endregion

		#region Properties

		public ObservableCollection<string> EstDataCoverageOptionTypes
		{
			get { return _model.EstDataCoverageOptionTypes; }
			set
			{
				_model.EstDataCoverageOptionTypes = value;
				OnChange(() => EstDataCoverageOptionTypes);
			}
		}

		public bool SkipBinding
		{
			get { return _skipBinding; }
			set { _skipBinding = value; }
		}

		public bool IsLimitsEnabled
		{
			get { return !_readOnly; }
		}

		/// <summary>
		/// True only when the estimate is not read-only and a feature has been chosen.
		/// </summary>
		public bool IsLinksAndNumbersEnabled
		{
			get { return !_readOnly && _linksAndNumbersEnabled; }
			set
			{
				_linksAndNumbersEnabled = value;
				OnChange(() => IsLinksAndNumbersEnabled);
			}
		}

		public bool IsRemoveLinkEnabled
		{
			get { return !_readOnly && !string.IsNullOrEmpty(FeatureUntranslated); }
		}

		public bool AddLinkVisible
		{
			get { return _addLinkVisible; }
			set
			{
				_addLinkVisible = value;
				OnChange(() => AddLinkVisible);
			}
		}


		/// <summary>
		/// A CoverageDoc makes an additional-coverage row; any other document is cast to
		/// SubLimitDoc. SkipBinding is set before LoadData so Feature writes are ignored until the
		/// fill callback clears it. A null EstData counts as read-only.
		/// </summary>
		public CovOptionItemPresenter(CovOptionsControlPresenterBase containingPresenter, EstData estData, int coverageID, object doc)
			: base(new CovOptionItemModel(estData))
		{
			CoverageID = coverageID;
			_containingPresenter = containingPresenter;
			SkipBinding = true;
			if (doc is CoverageDoc)
			{
				CovOptItemType = CovOptionItemType.AdditionalCoverage;
				AddlCoverage = doc as CoverageDoc;
				LoadData(false);
			}
			else
			{
				CovOptItemType = CovOptionItemType.SubLimit;
				SubLimit = (SubLimitDoc)doc;
				LoadData(true);
			}

			CovOptionsSmartlistCommand = new RelayCommand(SmartListBtnFunction);
			RemoveLinkCommand = new RelayCommand(OnRemoveClicked);
			AddLinkCommand = new RelayCommand(OnAddClicked);
			_readOnly = EstData == null || EstData.IsReadOnlyStatus();
		}

		/// <summary>
		/// Lets the containing presenter remove this row, then refreshes the remove link state.
		/// </summary>
		private void OnRemoveClicked()
		{
			_containingPresenter.OnRemoveClicked(this);
			OnChange(() => IsRemoveLinkEnabled);
		}

		private void OnAddClicked()
		{
			_containingPresenter.OnAddClicked(this);
		}



		#endregion Properties 

		#region Methods

		/// <summary>
		/// Sets the row label, fills the options, and in the completion action enables links for an
		/// existing feature and turns SkipBinding off.
		/// </summary>
		private void LoadData(bool isSubLimit)
		{
			LabelOptionItem = string.Format("{0}:", (isSubLimit == true) ? RS.SUBLIMIT : RS.PT_CH_ADDITIONAL_COVERAGE);

			FillCovTypesComboBox(() =>
				{
					if (string.IsNullOrEmpty(Feature) == false)
					{
						IsLinksAndNumbersEnabled = true;
					}
					SkipBinding = false;
				});
		}

		public string LabelOptionItem
		{
			get { return _model.LabelOptionItem; }
			set
			{
				_model.LabelOptionItem = value;
				OnChange(() => LabelOptionItem);
			}
		}

		#region FillCovTypesComboBox

		public void FillCovTypesComboBox()
		{
			FillCovTypesComboBox(null);
		}

		/// <summary>
		/// Sublimit rows keep coverages that no sibling sublimit uses, plus this row's own, in
		/// display form. Profile "68" adds Other, and the bound SubLimit.Feature is added if
		/// missing; the result is sorted. The collection is replaced and the callback runs last.
		/// </summary>
		private void FillCovTypesComboBox(Action typesFilledFinished)
		{
			if (CovOptItemType == CovOptionItemType.SubLimit)
			{
				var temp = new List<string>();
				EstData.GetSublimitCoveragesAsync(CoverageID, coverageItems =>
				{
					foreach (var type in coverageItems)
					{
						bool isUnique = _containingPresenter.SubLimitList.Count(t => t.Feature == type) == 0;
						if (isUnique || (FeatureUntranslated == type))
						{
							temp.Add((EstData.Translator).CoverageDescToDisplay(type));
						}
					}

					if (EstData.Xm8State.ProfileCode == "68")
					{
						temp.Add(RS.SUBLIMIT_OTHER);
					}

					//Also needed to add actual data bound values, in order to display the values correctly as default values.
					var tmp = EstData.Translator.CoverageDescToDisplay(SubLimit.Feature);
					if (!string.IsNullOrEmpty(SubLimit.Feature) && !temp.Contains(tmp))
					{
						temp.Add(tmp);
					}

					temp.Sort();

					EstDataCoverageOptionTypes = new ObservableCollection<string>(temp);
					
					SysAction.RunAction(typesFilledFinished);
				});
			}
			else
			{
				// Additional-coverage rows use the same uniqueness rule against sibling Names,
				// drop repeated display names and keep the source order without sorting.
				var names = new List<string>();
				EstData.GetAddlCoverageItemsAsync(CoverageID, list =>
				{
					foreach (var item in list)
					{
						var name = EstData.Translator.CoverageDescToDisplay(item.Code);
						var _type = item.Code;

						var isUnique = _containingPresenter.AddlCoverageList.Count(t => t.Name == _type) == 0;
						if (isUnique || (FeatureUntranslated == _type))
						{
							if (!names.Contains(name))
							{
								names.Add(name);
							}
						}
					}

					EstDataCoverageOptionTypes = new ObservableCollection<string>(names);

					SysAction.RunAction(typesFilledFinished);
				});
			}
		}
		#endregion

		

		public override void Initialized()
		{

		}

		public void OkClick()
		{
			CloseWindow();
		}

		/// <summary>
		/// Writes the model directly, skipping the setters' range and duplicate checks, then
		/// notifies the view for all three values.
		/// </summary>
		internal void ClearUserInputInformation()
		{
			_model.Single = 0;
			_model.AggAmt = 0;
			_model.Feature = string.Empty;
			OnChange(() => Single);
			OnChange(() => AggAmt);
			OnChange(() => Feature);
		}

		#endregion Methods 

	}
}
