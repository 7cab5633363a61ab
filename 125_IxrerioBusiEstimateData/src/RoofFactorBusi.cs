/*
 * Edits the roof factoring options (on/off, factor type, roof type and age, item filter, percent)
 * either for a whole estimate or for a single coverage, depending on whether a coverage is passed
 * in. Construction loads the stored values from the estimate's coverage loss info or from the
 * coverage, then falls back to Settings defaults when factoring is off. Setters of UseFactoring,
 * FactorTypeName, RoofType and RoofAge recompute FactorPercent through SetFactorFromOptions, which
 * looks up a schedule percent from Settings. SaveData checks CurrentState, writes the options back
 * to the estimate (copying them to its coverages) or to the coverage, and then sets factors on the
 * matching sum items.
 */
using System;
using System.Collections.Generic;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using Core.Sys.NoRes;
using Jalterel.Core.Calculations;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Project.Busi.Transfer;
using Jalterel.Core.Project.Extensions.ProjDoc;

namespace Ixrerio.Busi.EstimateData
{
		/// <summary>
		/// A 100 percent factor marks an item as unfactored: every reset path writes 100.
		/// </summary>
		public class RoofFactorBusi
		{
				#region Enums

				/// <summary>
				/// Chosen once in the constructor. It fixes where LoadData reads from and where
				/// SaveData writes to.
				/// </summary>
				private enum OptionsLevelEnum
				{
						Estimate,
						Coverage
				}

				/// <summary>
				/// Result of CurrentState. SaveData writes only when the state is Valid.
				/// </summary>
				public enum DataState
				{
						Valid,
						ReadOnly,
						RoofTypeNeeded,
						FactorPercentInvalid
				}

				#endregion

				private readonly IEstimateDoc _estDoc;
				private readonly ICoverageDoc _coverage;
				/// <summary>
				/// Coverage when a coverage doc was supplied, otherwise Estimate.
				/// </summary>
				private readonly OptionsLevelEnum _optionsLevel;

				/// <summary>
				/// Written directly by the loaders and SetToDefaults to avoid the UseFactoring
				/// setter's recalculation; the public setter recomputes FactorPercent.
				/// </summary>
				private bool _useFactoring = false;
				private string _factorTypeName;
				private FactorTypeEnum _factorType;
				private string _roofType;
				private int _roofAge = 0;
				private string _itemFilterName;

				public RoofFactorBusi([NotNull] EstData estData, [CanBeNull] ICoverageDoc coverage = null)
						: this(estData.EstimateDoc, estData.Xm8State, coverage)
				{
						// EDEditable is false when the estimate has read-only status. That forces
						// CurrentState to ReadOnly and turns off every option gate below.
						if (estData == null) throw new ArgumentNullException("estData");

						this.EDEditable = !estData.IsReadOnlyStatus();
				}

				/// <summary>
				/// Added to speed up saving data.  SaveDataToItems is called a lot and it is costly having the estDoc lookup the coverages for type and count of adj out all the time
				/// </summary>
				private readonly Dictionary<int, bool> _covsFactorable = new Dictionary<int, bool>();

				/// <summary>
				/// Instances built only through this constructor, as in
				/// SetEstimateFactoringDefaults, keep EDEditable at its default of false.
				/// </summary>
				private RoofFactorBusi([NotNull]IEstimateDoc estDoc, [NotNull]IXm8State xm8State, [CanBeNull] ICoverageDoc coverage = null)
				{
						_estDoc = estDoc;
						_coverage = coverage;

						_optionsLevel = (_coverage == null ? OptionsLevelEnum.Estimate : OptionsLevelEnum.Coverage);

						// Settings must exist before LoadData, because the defaults, the filter
						// lookup and the schedule percent all read from it.
						this.Settings = new RoofFactorSettings(xm8State);

						LoadData();
				}

				#region Properties

				public RoofFactorSettings Settings { get; }

				public bool EDEditable { get; }

				/// <summary>
				/// Common gate for the option properties below: the data is editable, factoring is
				/// on, and Settings allows options.
				/// </summary>
				public bool FactorOptionsEnabled
				{
						get { return this.EDEditable && this.UseFactoring && this.Settings.OptionsEnabled; }
				}

				public bool OptionsEnabled { get { return this.FactorOptionsEnabled && this.FactorType == FactorTypeEnum.Schedule; } }

				public bool TypeEnabled
				{
						get { return this.FactorOptionsEnabled && this.Settings.TypeEnabled; }
				}

				public bool FilterNameEnabled
				{
						get { return this.FactorOptionsEnabled && this.Settings.FilterEnabled; }
				}

				/// <summary>
				/// The free-text filter is editable only when the chosen filter name is
				/// RS.FILTER_OTHER.
				/// </summary>
				public bool FilterEnabled
				{
						get
						{
								return this.FactorOptionsEnabled && this.ItemFilterName == RS.FILTER_OTHER
										&& this.Settings.FilterEnabled;
						}
				}

				/// <summary>
				/// A percent can be typed only for the Percentage type; Schedule derives it from
				/// roof age and type.
				/// </summary>
				public bool FactorEnabled
				{
						get { return this.FactorOptionsEnabled && this.FactorType == FactorTypeEnum.Percentage; }
				}

				public string LevelName
				{
						get
						{
								switch (_optionsLevel)
								{
										case OptionsLevelEnum.Coverage:
												return _coverage.Name;
										default:
												return RS.ALL_COVERAGES;
								}
						}
				}

				/// <summary>
				/// Turning factoring off resets FactorPercent to 100 through SetFactorFromOptions.
				/// </summary>
				public bool UseFactoring
				{
						get { return _useFactoring; }
						set
						{
								_useFactoring = value;
								SetFactorFromOptions();
						}
				}

				/// <summary>
				/// The name is mapped to the enum through Settings before the percent is
				/// recomputed, so a Schedule name immediately pulls a schedule percent.
				/// </summary>
				public string FactorTypeName
				{
						get { return _factorTypeName; }
						set
						{
								_factorTypeName = value;
								_factorType = this.Settings.GetFactorTypeFromName(value);
								SetFactorFromOptions();
						}
				}

				private FactorTypeEnum FactorType
				{
						get { return _factorType; }
				}

				public string RoofType
				{
						get { return _roofType; }
						set
						{
								_roofType = value;
								SetFactorFromOptions();
						}
				}

				public int RoofAge
				{
						get { return _roofAge; }
						set
						{
								_roofAge = value;
								SetFactorFromOptions();
						}
				}

				/// <summary>
				/// Setting the name replaces ItemFilter with the filter Settings maps to that name.
				/// The loaders assign the field directly so that the stored filter text is kept.
				/// </summary>
				public string ItemFilterName
				{
						get { return _itemFilterName; }
						set
						{
								_itemFilterName = value;
								this.ItemFilter = this.Settings.GetFilterByName(value);
						}
				}

				public string ItemFilter { get; set; }

				public int FactorPercent { get; set; }

				/// <summary>
				/// With factoring on, Schedule needs a non-empty RoofType, and any other type needs
				/// a percent strictly between 0 and 100. For example, Percentage with FactorPercent
				/// 100 gives FactorPercentInvalid, while 85 gives Valid.
				/// </summary>
				public DataState CurrentState
				{
						get
						{
								if (!EDEditable)
								{
										return DataState.ReadOnly;
								}

								if (UseFactoring)
								{
										if (FactorType == FactorTypeEnum.Schedule)
										{
												if (RoofType == string.Empty)
												{
														return DataState.RoofTypeNeeded;
												}
										}
										else if (FactorPercent >= 100 || FactorPercent <= 0)
										{
												return DataState.FactorPercentInvalid;
										}
								}

								return DataState.Valid;
						}
				}

				#endregion

				#region Public methods

				/// <summary>
				/// Copies the estimate's factoring settings to its coverages when the roofing factor options call for it.
				/// </summary>
				/// <param name="estDoc"></param>
				/// <param name="xm8State"></param>
				public static void SetEstimateFactoringDefaults(EstimateDoc estDoc, IXm8State xm8State)
				{
						// Only the coverages are updated here, from values already stored in the
						// loss info. Neither the loss info nor the sum items are written.
						if (xm8State.RoofingFactorOptions.FactorOptions.SetCoverageDataFromEstimate) //when settings were to set coverage
						{
								var busi = new RoofFactorBusi(estDoc, xm8State);
								busi.SaveDataToCoverages();
						}
				}

				/// <summary>
				/// Resets the type and filter to the Settings defaults. At coverage level, when the
				/// estimate applies factoring, it takes the estimate's values but keeps this
				/// coverage's own on/off flag. It finishes by recomputing the type name and
				/// percent.
				/// </summary>
				public void SetToDefaults()
				{
						_factorType = this.Settings.DefaultFactorType;
						FactorItemFilterDoc defaultFilter = this.Settings.DefaultFilter;
						ItemFilterName = defaultFilter.Name;

						if (_optionsLevel == OptionsLevelEnum.Coverage)
						{
								if (_estDoc.Adm.CoverageLossInfo.ApplyFactor)
								{
										// LoadFromEstimate overwrites _useFactoring, so the
										// coverage's flag is saved and restored around it.
										bool oldUseVal = _useFactoring;
										LoadFromEstimate();
										_useFactoring = oldUseVal;
								}
						}
						SetFactorNameAndPercent();
				}

				private void LoadData()
				{
						switch (_optionsLevel)
						{
								case OptionsLevelEnum.Coverage:
										LoadFromCoverage();
										break;
								default:
										LoadFromEstimate();
										break;
						}

						// When the stored data has factoring off, the defaults replace whatever
						// type and filter were loaded.
						if (!_useFactoring)
						{
								SetToDefaults();
						}
				}

				private void LoadFromEstimate()
				{
						ICovLossInfoDoc lossInfo = _estDoc.Adm.CoverageLossInfo;
						_useFactoring = lossInfo.ApplyFactor;
						_roofType = lossInfo.RoofType;
						_roofAge = lossInfo.RoofAge;
						_factorType = lossInfo.FactorType;
						// An empty stored filter name is shown as RS.FILTER_OTHER; SaveToEstimate
						// maps it back to empty.
						_itemFilterName = (string.IsNullOrEmpty(lossInfo.FactorItemFilterName)
								? RS.FILTER_OTHER
								: lossInfo.FactorItemFilterName);
						this.ItemFilter = lossInfo.FactorItemFilter;

						// The stored percent can be replaced by the call below: a schedule lookup
						// for Schedule, 100 when factoring is off, or 100 when the stored value is
						// 0.
						this.FactorPercent = lossInfo.Factor;
						SetFactorNameAndPercent();
				}

				private void LoadFromCoverage()
				{
						_useFactoring = _coverage.ApplyFactor;
						_roofType = _coverage.RoofType;
						_roofAge = _coverage.RoofAge;
						_factorType = _coverage.FactorType;
						_itemFilterName = (string.IsNullOrEmpty(_coverage.FactorItemFilterName)
								? RS.FILTER_OTHER
								: _coverage.FactorItemFilterName);
						this.ItemFilter = _coverage.FactorItemFilter;

						this.FactorPercent = _coverage.Factor;

						SetFactorNameAndPercent();
				}

				/// <summary>
				/// Returns false and writes nothing unless CurrentState is Valid. The estimate is
				/// saved before SaveDataToCoverages because that method copies from the loss info
				/// just written.
				/// </summary>
				public bool SaveData()
				{
						if (this.CurrentState != DataState.Valid)
						{
								return false;
						}

						// The filter is stored upper-cased, and that upper-cased text is what
						// SaveDataToItems matches items against.
						ItemFilter = ItemFilter.ToUpper();

						switch (_optionsLevel)
						{
								case OptionsLevelEnum.Coverage:
										SaveToCoverage();
										SaveDataToItems();
										break;
								default:
										SaveToEstimate();
										SaveDataToCoverages();
										SaveDataToItems();
										break;
						}
						return true;
				}

				private void SaveDataToCoverages()
				{
						ICovLossInfoDoc lossInfo = _estDoc.Adm.CoverageLossInfo;
						foreach (ICoverageDoc coverage in lossInfo.Coverages.Items)
						{
								// Additional-upgrade coverages are reset to no factoring at 100
								// percent. All other coverages copy every factoring field from the
								// loss info.
								if (coverage.IsAdditionalUpgradeCoverage())
								{
										coverage.ApplyFactor = false;
										coverage.FactorItemFilterName = string.Empty;
										coverage.FactorItemFilter = string.Empty;
										coverage.RoofType = string.Empty;
										coverage.RoofAge = 0;
										coverage.Factor = 100;
								}
								else
								{
										coverage.ApplyFactor = lossInfo.ApplyFactor;
										coverage.FactorType = lossInfo.FactorType;
										coverage.FactorItemFilterName = lossInfo.FactorItemFilterName;
										coverage.FactorItemFilter = lossInfo.FactorItemFilter;
										coverage.RoofType = lossInfo.RoofType;
										coverage.RoofAge = lossInfo.RoofAge;
										coverage.Factor = lossInfo.Factor;
								}
						}
				}

				private void SaveDataToItems()
				{
						// At coverage level, only items belonging to that coverage are touched. At
						// estimate level, every sum item is processed.
						foreach (ISumItemDoc item in _estDoc.EmbeddedPL.SumItems.Items)
						{
								if (_coverage != null
										&& item.CoverageID != _coverage.ID)
								{
										continue;
								}

								var act = item.Act;

								// An item is factored only if factoring is on, it passes the
								// replace-only rule, its coverage is factorable, and it falls
								// inside the item filter. Every other item is reset to 100.
								if (UseFactoring
										&& (!this.Settings.ReplaceOnly || Activity.HasReplace(act))
										&& IsCoverageFactorable(item.CoverageID)
										&& EstDataBase.IsItemInFilter(ItemFilter, item.Cat, item.Sel, act, _estDoc.EmbeddedPL.CategoryForRemove)
										)
								{
										item.ApplyFactor = true;
										SetItemFactoring(item, act, this.Settings.ReplaceOnly, FactorPercent);
								}
								else
								{
										item.ApplyFactor = false;
										SetItemFactoring(item, act, false, 100);
								}
						}
				}

				/// <summary>
				/// Example with act "&amp;", repOnly true and factor 80: "+" gets 80 and "-" gets
				/// 100. A plain "-" with repOnly true gets 100, and any act with repOnly false gets
				/// the factor.
				/// </summary>
				public static void SetItemFactoring(ITransferItemDoc item, string act, bool repOnly, int? factor)
				{
						if (act == "&")
						{
								item.SetFactorForActivity("+", factor);
								item.SetFactorForActivity("-", repOnly ? 100 : factor);
						}
						else if (!repOnly
								 || act == "+")
						{
								item.SetFactorForActivity(act, factor);
						}
						else
						{
								item.SetFactorForActivity(act, 100);
						}
				}

				/// <summary>
				/// Same rules as the transfer-item overload. SaveDataToItems uses this one.
				/// </summary>
				public static void SetItemFactoring(ISumItemDoc item, string act, bool repOnly, int? factor)
				{
						if (act == "&")
						{
								item.SetFactorForActivity("+", factor);
								item.SetFactorForActivity("-", repOnly ? 100 : factor);
						}
						else if (!repOnly
								 || act == "+")
						{
								item.SetFactorForActivity(act, factor);
						}
						else
						{
								item.SetFactorForActivity(act, 100);
						}
				}

				/// <summary>
				/// Results are memoized per coverage id for the life of the instance. An id the
				/// estimate cannot resolve is cached as not factorable.
				/// </summary>
				private bool IsCoverageFactorable(int covID)
				{
						if (!_covsFactorable.ContainsKey(covID))
						{
								ICoverageDoc coverage;
								if (_estDoc.Get(covID, out coverage))
								{
										_covsFactorable[covID] = !coverage.IsAdditionalUpgradeCoverage();
								}
								else
								{
										_covsFactorable[covID] = false;
								}
						}

						return _covsFactorable[covID];
				}

				private void SaveToEstimate()
				{
						ICovLossInfoDoc lossInfo = _estDoc.Adm.CoverageLossInfo;
						// The on/off flag is written only when the data is editable. The remaining
						// options are written only while the option gate is open.
						if (this.EDEditable)
						{
								lossInfo.ApplyFactor = this.UseFactoring;
						}

						if (this.FactorOptionsEnabled)
						{
								if (this.Settings.TypeEnabled)
								{
										lossInfo.FactorType = this.FactorType;
								}

								if (this.Settings.FilterEnabled)
								{
										// RS.FILTER_OTHER is stored as an empty name, which is the
										// reverse of the mapping done on load.
										lossInfo.FactorItemFilterName = (this._itemFilterName == RS.FILTER_OTHER ? string.Empty : this._itemFilterName);
										lossInfo.FactorItemFilter = this.ItemFilter;
								}

								lossInfo.RoofType = RoofType;
								lossInfo.RoofAge = RoofAge;
								lossInfo.Factor = this.FactorPercent;
						}
						// Factor is written unconditionally, so the current percent (for example
						// 100 when factoring is off) is always stored at estimate level.
						lossInfo.Factor = FactorPercent;
				}

				private void SaveToCoverage()
				{
						if (this.EDEditable)
						{
								_coverage.ApplyFactor = this.UseFactoring;
						}

						if (this.FactorOptionsEnabled)
						{
								// Unlike SaveToEstimate, this uses the TypeEnabled and
								// FilterNameEnabled properties. Factor is written only inside the
								// option gate.
								if (this.TypeEnabled)
								{
										_coverage.FactorType = this.FactorType;
								}

								if (this.FilterNameEnabled)
								{
										_coverage.FactorItemFilterName = (this._itemFilterName == RS.FILTER_OTHER ? string.Empty : this._itemFilterName);
										_coverage.FactorItemFilter = this.ItemFilter;
								}

								_coverage.RoofType = RoofType;
								_coverage.RoofAge = RoofAge;
								_coverage.Factor = this.FactorPercent;
						}
				}

				#endregion

				#region Private methods

				/// <summary>
				/// The name is derived from _factorType first, then the percent is derived from the
				/// options.
				/// </summary>
				private void SetFactorNameAndPercent()
				{
						SetFactorNameFromType();
						SetFactorFromOptions();
				}

				private void SetFactorNameFromType()
				{
						_factorTypeName = this.Settings.GetFactorNameFromType(this._factorType);
				}

				/// <summary>
				/// Example: with factoring on, Schedule, RoofAge 12 and a given RoofType, the
				/// percent is Settings.GetFactorPercent(12, RoofType). For Percentage, a 0 becomes
				/// 100 and any other value is kept.
				/// </summary>
				private void SetFactorFromOptions()
				{
						if (!_useFactoring)
						{
								FactorPercent = 100;
						}
						else if (FactorType == FactorTypeEnum.Schedule)
						{
								FactorPercent = this.Settings.GetFactorPercent(RoofAge, RoofType);
						}
						else if (FactorPercent == 0)
						{
								FactorPercent = 100;
						}
				}

				#endregion
		}
}
