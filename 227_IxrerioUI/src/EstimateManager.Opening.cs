/*
 * Opens, clones, duplicates and checks deletion of projects, and builds the rejection message sent
 * back for an assignment. Opening starts at the profile-and-code OpenWriterAsync. It focuses a
 * writer that is already open; otherwise it loads the project and branches on project type into
 * OpenEstimateAsync or OpenValuationAsync. Each of these runs BeginOpeningProjAsync, gates the
 * open through CanOpen or CanOpenXV, and starts a writer, then finishes in OpenWriterHelper, which
 * updates the record and lists and restores the culture. Open writers are kept in a modal
 * collection and a threaded collection, each guarded by its own mutex, and the lookups check modal
 * first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using Core.Busi.SmartObjects;
using Core.Data;
using Core.Interface.ITables;
using Core.MP;
using Core.MP.Model;
using Core.Rpt.Data;
using Core.Sys;
using Core.UI;
using Core.UI.Extended;
using Core.UI.WPF;
using Telerik.Windows.Controls;
using Ixrerio.Busi;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PLData;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Global.Model;
using Ixrerio.Rpt.DataParse;
using Ixrerio.UI.Contact;
using Ixrerio.UI.Global;
using Ixrerio.UI.Print;
using Ixrerio.UI.PrintLib;
using Ixrerio.UI.Reporting;
using Ixrerio.UI.Writer;
using XV.UI.Agricultural;
using XV.UI.AsBuilt;
using XV.UI.Commercial;
using XV.UI.ManufacturedHome;
using XV.UI.Residential;

namespace Ixrerio.UI
{
	public partial class EstimateManager : IEstimateManager, IDisposable 
	{
		#region Methods

		/// <summary>
		/// Builds an XactCentral rejection for estRec. The claim number comes from the stored
		/// document and stays empty if SelectDoc fails. Standard or Assignment projects whose
		/// address string contains the delimiter get a zip object: the first address is the
		/// recipient and the rest travel inside an attached project file. All other cases send a
		/// plain estimate object to the whole address string.
		/// </summary>
		private SmartObject CreateRejectSmartObject(EstimateRecord estRec)
		{
			var estData = new EstData(_xm8State);

			string errMsg;
			var coverageLossInfo = string.Empty;
			if (_xm8State.Xm8Tables.Estimate.SelectDoc(estRec.Profile, estRec.Name, estData, true, out errMsg))
			{
				coverageLossInfo = estData.Adm.CoverageLossInfo.GetClaimUnformatted(
					_xm8State.IsAvailable(AvailableEnum.COVERAGE_LOSS_USE_POLICY_NO));
			}

			SmartObject smartObject;
			var sbAddresses = new StringBuilder(estRec.XactNetAddresses);
			var addresses = sbAddresses.ToString();

			if (estRec.ProjectType == ProjectType.Standard ||
				estRec.ProjectType == ProjectType.Assignment)
			{
				if (addresses.IndexOf(SmartObject.XactNetAddressDelimiter) >= 0)
				{
					var tempStrArray = addresses.Split(SmartObject.XactNetAddressDelimiter);
					smartObject = new SmartObject(SmartObjectTypeEnum.Zip, _xm8State);
					smartObject.Recipients.Add(tempStrArray[0]);
					var tempProjDoc = new ProjectDoc(estData);
					// Takes everything after the first delimiter. For example, a 5-character first
					// address in a 12-character string gives Substring(6, 6), so the remaining
					// addresses are stored in the zipped document rather than as recipients.
					tempProjDoc.Info.XactnetAddr = addresses.Substring(tempStrArray[0].Length + 1, addresses.Length - tempStrArray[0].Length - 1);
					tempProjDoc.DoubleZip = false;
					// The project document is saved to a new temp file, and that path is attached
					// as the zip payload.
					var tempFileDialog = new XwFilename(XwFilename.GetNewTempFilename());
					tempProjDoc.Save(tempFileDialog.ToString(), true);
					smartObject.Files.Add(new AttachedFile(tempFileDialog.ToString(), "ZIP", "001", true, false));
					// This branch uses the project name as the assignment name, while the other
					// two branches use estRec.AssignmentName.
					smartObject.Properties.SetValue(PropertyID.SfAssignmentName, estRec.Name);
				}
				else
				{
					smartObject = new SmartObject(SmartObjectTypeEnum.Estimate, _xm8State);
					smartObject.Recipients.Add(sbAddresses.ToString());
					smartObject.Properties.SetValue(PropertyID.SfAssignmentName, estRec.AssignmentName);
				}
			}
			else
			{
				smartObject = new SmartObject(SmartObjectTypeEnum.Estimate, _xm8State);
				smartObject.Recipients.Add(sbAddresses.ToString());
				smartObject.Properties.SetValue(PropertyID.SfAssignmentName, estRec.AssignmentName);
			}

			// The properties below are set on every rejection, whichever object type was built
			// above.
			smartObject.DestinationApplication = "XactCentral";

			var properties = smartObject.Properties;
			properties.SetValue(PropertyID.SfAssignmentAction, "REJ");
			var tempStr = _xm8State.ProfileCode + "-" + _xm8State.Xm8Tables.ProfileName;
			properties.SetValue(PropertyID.SfAssignedTo, tempStr);
			properties.SetValue(PropertyID.SfAdjusterId, estRec.XnID, false);
			properties.SetValue(PropertyID.SfEstimatorId, estRec.XnID2, false);
			properties.SetValue(PropertyID.SfClaimNumber, coverageLossInfo, false);

			if (estData.Info.IsQRAsgn)
			{
				// Add is used here rather than SetValue, so the close reason is appended only for
				// QR assignments.
				properties.Add(new Property(PropertyID.SfCloseReason, "QR"));
			}
			return smartObject;
		}

		/// <summary>
		/// Runs only for third-party-inspector companies. It scans the smart objects of the given
		/// type and deletes the first one whose assigned-to prefix, FLD action, assignment name and
		/// claim number all match. XactNet is refreshed only when something was deleted.
		/// </summary>
		private void DeleteSFAssociatedFieldSmartObject(bool isVal, string projCode, string claimNum)
		{
			if (((ICoreState)_xm8State).CompanyType != CompanyTypeEnum.ThirdPartyInspector)
				return;

			var deleted = false;
			var selItems = _xm8State.CoreTables.SmartObject.GetSelectionItems("O",
						new[] { isVal ? SmartObjectTypeEnum.Valuation : SmartObjectTypeEnum.Estimate });
			if (selItems != null)
			{
				foreach (var selItem in selItems)
				{
					var properties = new PropertyList(selItem.Properties);
					var destApp = properties.GetValue(PropertyID.SfAssignedTo);
					// Only the first two characters are compared, so any value of length two or
					// more starting with "2T" matches, and shorter values never do.
					if (destApp.Length > 2)
						destApp = destApp.Substring(0, 2);
					if (destApp == "2T")
					{
						if (properties.GetValue(PropertyID.SfAssignmentAction) == "FLD" &&
							projCode == properties.GetValue(PropertyID.SfAssignmentName) &&
							claimNum == properties.GetValue(PropertyID.SfClaimNumber))
						{
							_xm8State.CoreTables.SmartObject.Delete(selItem.Stamp);
							deleted = true;
							// Stops at the first match, so at most one object is deleted per call.
							break;
						}
					}
				}
				if (deleted)
				{
					JalterelMessage.Instance().RefreshXactNet();
				}
			}
		}

		/// <summary>
		/// Copies profile and project code from each writer, in list order. Callers hold the
		/// matching mutex while the list is read.
		/// </summary>
		private static ProjItem[] GetOpenWriterNamesPrivate(List<IWriter> openWriters)
		{
			var tempNames = new ProjItem[openWriters.Count];
			for (var i = 0; i < openWriters.Count; ++i)
			{
				var writer = openWriters[i];
				tempNames[i] = new ProjItem(writer.ProfileCode, writer.ProjName);
			}
			return tempNames;
		}

		private ProjItem[] GetOpenWriterNames(bool modal)
		{
			ProjItem[] result;

			// GetMutex and GetOpenedWriters pick the modal or the threaded collection according to
			// modal. The snapshot array is taken under that lock, so callers can iterate it
			// afterwards. A null or empty list yields an empty array.
			var mutex = GetMutex(modal);
			var openedWriters = GetOpenedWriters(modal);
			lock (mutex)
			{
				var tempNames = openedWriters.List;
				result = tempNames != null && tempNames.Count > 0 ? GetOpenWriterNamesPrivate(tempNames) : new ProjItem[0];
			}
			return result;
		}

		public bool IsProjOpen(string profile, string projCode)
		{
			// Checks modal writers first and then threaded ones.
			return IsProjOpen(profile, projCode, true) || IsProjOpen(profile, projCode, false);
		}

		public bool IsProjOpen(string profile, string projCode, bool modal)
		{
			var mutex = GetMutex(modal);
			// GetOpenWriterNames locks the same mutex again. C# locks are reentrant on one thread,
			// so the nested lock does not block.
			lock (mutex)
			{
				ProjItem[] openWriterNames = GetOpenWriterNames(modal);

				// The project code is compared case-insensitively, while the profile must match
				// exactly.
				return openWriterNames.Any(t => string.Compare(projCode, t.ProjCode, true) == 0 && profile == t.Profile);
			}
		}


		/// <summary>
		/// The out value tells which collection holds the project. It is false both for threaded
		/// writers and when the project is not open at all.
		/// </summary>
		public bool IsProjOpen(string profile, string projCode, out bool modal)
		{
			if (IsProjOpen(profile, projCode, true))
			{
				modal = true;
				return true;
			}
			modal = false;
			return IsProjOpen(profile, projCode, false);
		}

		/// <summary>
		/// Checks run in order, and each refusal shows its own warning. The order is: open
		/// projects, then the delete right (own projects versus all projects), then an early allow,
		/// then Pending and CheckedOut status, then assignment rules.
		/// </summary>
		private bool AllowDelete(EstimateRecord estRec)
		{
			var tempProf = estRec.Profile;
			var tempCode = estRec.Name;
			bool tempIsOpen;

			// don't allow the deletion of open projects
			tempIsOpen = IsProjOpen(tempProf, tempCode);

			if (tempIsOpen)
			{
				MessageBoxNew.Warning(Parent, RS.GLOBAL_CANT_DEL_OPEN_PROJ);
				return false;
			}
			if (estRec.User == _xm8State.UserCode)
			{
				if (! _xm8State.IsAvailable(AvailableEnum.DeleteEstimatesUser))
				{
					MessageBoxNew.Warning(Parent, RS.IXRERIO_INSUF_PRIV);
					return false;
				}
			}
			else
			{
				if (! _xm8State.IsAvailable(AvailableEnum.DeleteEstimatesAll))
				{
					MessageBoxNew.Warning(Parent, RS.IXRERIO_INSUF_PRIV);
					return false;
				}
			}

			// A progress-locked project with no XnID is allowed at once, skipping every status and
			// assignment check below.
			if (estRec.ProgressLock && estRec.XnID.Length == 0)
				return true;

			if (estRec.ProjectStatus == ProjectStatus.Pending)
			{
				MessageBoxNew.Warning(Parent, RS.GLOBAL_CANT_DEL_PENDING_PROJ);
				return false;
			}

			if (estRec.ProjectStatus == ProjectStatus.CheckedOut)
			{
				MessageBoxNew.Warning(Parent, RS.GLOBAL_CANT_DEL_CHECKED_OUT_PROJ);
				return false;
			}
			// For Standard or Assignment projects with an assignment name: without DeleteAsgn,
			// only New projects may be deleted. Completing is refused either way, since without
			// the right it fails the first test and with the right it fails the second.
			if (estRec.AssignmentName.Length > 0)
			{
				if (estRec.ProjectType == ProjectType.Standard || estRec.ProjectType == ProjectType.Assignment)
				{
					if (! _xm8State.IsAvailable(AvailableEnum.DeleteAsgn) && 
						estRec.ProjectStatus != ProjectStatus.New)
					{
						MessageBoxNew.Warning(Parent, RS.GLOBAL_CANT_DEL_ASSIGNMENT(tempCode));
						return false;
					}
					else if (estRec.ProjectStatus == ProjectStatus.Completing)
					{
						MessageBoxNew.Warning(Parent, RS.GLOBAL_CANT_DEL_COMP_ASSIGNMENT(tempCode));
						return false;
					}
				}

			}
			return true;
		}

		/// <summary>
		/// The parameters come in new-then-source order but are passed to DuplicateEstimate as
		/// source-then-new. The project list is refreshed only after a successful copy.
		/// </summary>
		private bool DoProjectDuplication(string newProfile, string newCode, string projCode, string profile)
		{
			string tempMsg;

			if ( ! EstData.DuplicateEstimate( _xm8State, profile, projCode, newProfile, newCode, out tempMsg ) )
			{
				MessageBoxNew.Warning(Parent, RC.GetStr("CANT_DUPLICATE_ESTIMATE", tempMsg));
				return false;
			}
			UpdateProjectsList(newProfile, newCode, true);

			return true;
		}

		/// <summary>
		/// Returns false on every path. When the project is open, Clone is queued on the WPF
		/// writer's thread and runs later. A modal match returns before the threaded collection is
		/// searched, and writers that are not EstimateWriterWPF are left alone.
		/// </summary>
		private bool CloneOpenProject(string profile, string projCode, string newProfile, string newCode)
		{
			IWriter writer;

			lock (_openedModalWritersMutex)
			{
				writer = _openedModalWriters.FindWriter(profile, projCode);
				if (writer != null)
				{
					if (writer is EW.EstimateWriterWPF wpfWriter)
					{
						ControlBase.BeginInvokeIfNeeded(new EventHandler((sender, args) => { }), wpfWriter,
							new VoidDelegate(() => wpfWriter.Clone(newProfile, newCode)));
					}

					return false;
				}
			}

			lock (_openedThreadWritersMutex)
			{
				writer = _openedThreadWriters.FindWriter(profile, projCode);
				if (writer != null)
				{
					if (writer is EW.EstimateWriterWPF wpfWriter)
					{
						ControlBase.BeginInvokeIfNeeded(new EventHandler((sender, args) => { }), wpfWriter,
							new VoidDelegate(() => wpfWriter.Clone(newProfile, newCode)));
					}  
				}
			}

			return false;
		}

		private void OpenWriterAsync(string profile, string projCode,
			bool forceRO, bool openModal, Action<bool, string> onComplete)
		{
			// Check if an EW is already opened
			if (ShowWriter(profile, projCode))
			{
				SysAction.RunAction(onComplete, true, null);
				return;
			}

			string error;
			var estimate = GetProj(profile, projCode, out error);
			if (estimate == null)
			{
				SysAction.RunAction(onComplete, false, error);
				return;
			}

			// useCulture is false here, so the current culture is kept for loading. The error
			// passed to onComplete is always null from this point on.
			OpenWriterAsync(estimate, profile, projCode, forceRO, false, openModal, 
				(bool result) =>
				{
					SysAction.RunAction(onComplete, result, null);
				});
		}

		/// <summary>
		/// Searches modal writers first, then threaded ones, each under its own mutex. Focus is set
		/// while that mutex is still held.
		/// </summary>
		private bool ShowWriter(string profile, string projCode)
		{
			lock (_openedModalWritersMutex)
			{
				if (_openedModalWriters.IsOpen(profile, projCode))
				{
					SetFocusToProjectAlreadyLocked(_openedModalWriters.FindWriter(profile, projCode));
					return true;
				}
			}

			lock (_openedThreadWritersMutex)
			{
				if (_openedThreadWriters.IsOpen(profile, projCode))
				{
					SetFocusToProjectAlreadyLocked(_openedThreadWriters.FindWriter(profile, projCode));
					return true;
				}
			}

			return false;
		}

		private void OpenWriterAsync(
			EstData estData, 
			string profile, string projCode, bool forceRO, bool useCulture, bool openModal, 
			Action<bool> onComplete)
		{
			// Store the culture code so that it can be applied to all worker threads
			var origCultureCode = Cultures.Current;

			// Set the culture code of the main thread to the current profile's culture code to load correct documents
			if (useCulture)
				RestoreCulture(estData.Xm8State.CultureCode);

			ForceEnglishCultureIfNecessary(estData);

			// Any other project type starts no open here.
			if (estData.Info.ProjType == ProjectType.Standard || estData.Info.ProjType == ProjectType.Assignment)
			{
				OpenEstimateAsync(estData, forceRO, 
					(bool result) =>
					{
						OpenWriterHelper(estData, profile, projCode, 
							origCultureCode, result, onComplete);
					});
			}
			else if (estData.Info.ProjType == ProjectType.Valuation)
			{
				OpenValuationAsync(estData, forceRO, openModal, 
					(bool result) =>
					{
						OpenWriterHelper(estData, profile, projCode, 
							origCultureCode, result, onComplete);
					});
			}
		}

		/// <summary>
		/// Runs after both successful and failed opens. On success it clears the Unopened flag in
		/// memory and in the stored record, refreshes the lists and reports true. The original
		/// culture is restored only after onComplete has run.
		/// </summary>
		private void OpenWriterHelper(EstData estData, string profile, string projCode, 
			string origCultureCode, bool result, Action<bool> onComplete)
		{
			if (!result)
			{
				if (onComplete != null)
					onComplete(false);
			}
			else
			{
				if (estData.Info.Unopened)
				{
					estData.Info.Unopened = false;
					EstimateRecord tempRec;
					if (_xm8State.Xm8Tables.Estimate.Get(profile, projCode, out tempRec))
					{
						tempRec.Unopened = false;
						_xm8State.Xm8Tables.Estimate.UpdateRec(profile, projCode, tempRec);
					}
				}
				// refresh the project list
				UpdateProjectsList(profile, projCode, true);
				JalterelMessage.Instance().UpdateProjectSL(profile, projCode, true);

				if (onComplete != null)
					onComplete(true);
			}

			// Restore the culture code
			RestoreCulture(origCultureCode);
		}

		private void OpenValuationAsync([NotNull] EstData estData, 
			bool forceRO, bool openModal, 
			Action<bool> onComplete)
		{
			// Third-party inspectors skip the price-list check. A modal writer is shown directly;
			// otherwise it is started on a writer thread. If CanOpenXV refuses, only the project
			// lock is released.
			BeginOpeningProjAsync(estData, forceRO, 
				delegate (bool result, EDPL edpl) 
				{
					if (!result)
					{
						SysAction.RunAction(onComplete, false);
						return;
					}

					if (_xm8State.CompanyType == CompanyTypeEnum.ThirdPartyInspector)
					{
						edpl.IgnorePLCheck = true;
					}

					if (CanOpenXV(edpl, true, edpl.IgnorePLCheck, _xnetConnectResults, Parent))
					{
						var parameters = new OpenEstWriterParams { EdPL = edpl, IsNewEstimate = false, OpenModal = openModal };
						if (openModal)
						{
							ShowXVWriter(parameters);
						}
						else
						{
							StartOpenWithEWDThread(ShowXVWriter, parameters);
						}
					}
					else
					{
						Unlock(estData.Info.ProfileCode, estData.Info.ProjCode);
						SysAction.RunAction(onComplete, false);
						return;
					}

					// Reports success as soon as the writer has been shown or its thread started.
					SysAction.RunAction(onComplete, true);
				});
		}

		private void OpenEstimateAsync([NotNull] EstData estData, bool forceRO, Action<bool> onComplete)
		{
			BeginOpeningProjAsync(estData, forceRO, 
				delegate (bool result, EDPL edpl) 
				{
					if (!result)
					{
						SysAction.RunAction(onComplete, false);
						return;
					}

					// An estimate also holds a price-list lock, so a refused or failed open
					// releases both locks before reporting failure.
					void ReleaseLocksAndFail()
					{
						Unlock(estData.Info.ProfileCode, estData.Info.ProjCode);
						estData.Xm8Tables.PriceList.Unlock(estData.PLCode);

						SysAction.RunAction(onComplete, false);
					}

					// Exceptions here release the locks and report failure.
					try
					{
						if (CanOpen(edpl, true, true, _xnetConnectResults, Parent))
						{
							// With PaymentTracker enabled and no payments recorded, benefits
							// default to within coverage.
							if (_xm8State.IsAvailable(AvailableEnum.PaymentTracker) && estData.PaymentTracker.Payments.Count == 0)
							{
								estData.Info.PTBenefitsWithinCoverage = true;
							}

							var parameters = new OpenEstWriterParams { EdPL = edpl, IsNewEstimate = false };
							StartOpenWithEWDThread(ShowEstWriter, parameters);
						}
						else
						{
							ReleaseLocksAndFail();
							return;
						}
					}
					catch
					{
						ReleaseLocksAndFail();
						return;
					}

					SysAction.RunAction(onComplete, true);
				});
		}

		/// <summary>
		/// Gate checks for opening a valuation; false stops the open, and a null edpl is refused at
		/// once. For a writable assignment that requires a checkpoint price list, non-inspectors
		/// are refused, and inspectors are refused only if that list was not downloaded. The
		/// price-list check, reprice prompt, date check and connection check follow.
		/// </summary>
		public static bool CanOpenXV([CanBeNull] EDPL edpl, bool opening, bool allowPLNotExist,
							XnetConnectResults xnetConnectResults, UIElement parent)
		{
			if (edpl == null)
			{
				return false;
			}

			var estData = edpl.ED;
			if (estData.Info.IsAsgn)
			{
				if (! estData.IsReadOnlyStatus())
				{
					CheckPointPLResultEnum pointPLResult;
					if (AssignmentRequiresCheckpointPL2(edpl, false,
										xnetConnectResults, parent, out pointPLResult))
					{
						if (estData.Xm8State.CompanyType != CompanyTypeEnum.ThirdPartyInspector)
						{
							return false;
						}
						if (pointPLResult == CheckPointPLResultEnum.NotDownloaded)
							return false;
					}
				}
			}

			// this function returns false on cancel.
			if (!CheckUpdatedPriceList(edpl, (estData.NewProject || estData.PLCode.Length == 0),
											opening, allowPLNotExist, false, xnetConnectResults, parent))
				return false;

			if (! estData.IsReadOnlyStatus())
			{
				if ( estData.Prm.AskReprice && 
					estData.Prm.PriceList.Length > 0 && 
					estData.SumItems.Count > 0)
				{
					if (MessageBoxNew.YesNoQuestion(parent,
						RS.EW2_PL_REPRICE(estData.Prm.PriceList)) == Result.Yes)
					{
						int items = RepriceProcess(edpl, "", false, parent);
						estData.ProjectAuditTrail(AuditType.Reprice, items.ToString(), "", "", "");
					}

					// AskReprice is cleared whether or not the user agreed, so the prompt is not
					// shown again.
					estData.Prm.AskReprice = false;
				}
			}

			if (! ValidateSysDateTime(estData.Xm8State, parent))
			{
				return false;
			}

			if (!ValidateConnection(estData.Xm8State, xnetConnectResults, true, parent))
			{
				return false;
			}

			return true;

		}

		/// <summary>
		/// Same gates as CanOpenXV, but edpl must not be null. It also refuses writable assignments
		/// while the connection is shutting down. After the gates pass, it adds default coverage,
		/// resets vendor invoices and refreshes the XSS cache.
		/// </summary>
		private static bool CanOpen(EDPL edpl, bool opening, bool allowPLNotExist, XnetConnectResults xnetConnectResults, UIElement parent)
		{
			var estData = edpl.ED;

			if ( ! estData.IsReadOnlyStatus() )
			{
				if (estData.Info.IsAsgn)
				{
					CheckPointPLResultEnum pointPLResult;
					if (AssignmentRequiresCheckpointPL2(edpl, false, xnetConnectResults, parent, out pointPLResult))
					{
						if (estData.Xm8State.CompanyType != CompanyTypeEnum.ThirdPartyInspector)
							return false;
						
						if (pointPLResult == CheckPointPLResultEnum.NotDownloaded)
							return false;
					}
				}

				if ( estData.Info.IsAsgn && xnetConnectResults.ShuttingDown)
				{
					return false;
				}
			}

			//this function returns false on cancel.
			if ( ! CheckUpdatedPriceList(
				edpl, 
				(estData.NewProject || estData.PLCode.Length == 0), 
				opening, 
				allowPLNotExist, 
				false, xnetConnectResults, parent)
				)	
				return false;

			if (! estData.IsReadOnlyStatus())
			{
				if (estData.Adm.CoverageLossInfo.Coverages.Count == 0)
				{
					// When policy-number mode is on, the project code seeds the default coverage
					// loss; otherwise null is passed.
					string coverageLossInfo = estData.Xm8State.IsAvailable(AvailableEnum.COVERAGE_LOSS_USE_POLICY_NO) ? estData.Info.ProjCode : null;
					EstData.AddDefaultCoverageLoss(estData, coverageLossInfo, estData.Xm8State);
				}
			}

			if ( ! estData.IsReadOnlyStatus() )
			{
				if ( estData.Prm.AskReprice && 
					estData.Prm.PriceList.Length > 0 && 
					estData.SumItems.Count > 0)
				{
					if (MessageBoxNew.YesNoQuestion(parent,
						RS.EW2_PL_REPRICE(estData.Prm.PriceList)) == Result.Yes)
					{
						int items = RepriceProcess(edpl, "", false, parent);
						estData.ProjectAuditTrail(AuditType.Reprice, items.ToString(), "", "", "");
					}

					estData.Prm.AskReprice = false;
				}
			}

			if ( ! ValidateSysDateTime(estData.Xm8State, parent) )
			{
				return false;
			}

			// validate the connection.
			if ( !ValidateConnection(estData.Xm8State, xnetConnectResults, true, parent) )
			{
				return false;
			}

			VendorInvoiceBusi.ResetVendorInvoicesIfNecessary( estData );

			bool hasVersionChanged;
			estData.InitXSSCache(out hasVersionChanged);
			// If the cache version changed, the document is written back so the stored copy
			// matches.
			if ( hasVersionChanged )
			{
				var xm8State = estData.Xm8State;
				xm8State.Xm8Tables.Estimate.UpdateDoc(xm8State, estData.Info.ProfileCode, estData.Info.ProjCode, estData);
			}

			return true;

		}

		

		/// <summary>
		/// Saves in the background; an error message is shown only when the returned error text is
		/// not empty.
		/// </summary>
		private void SaveEstimate(EDPL edpl)
		{
			edpl.SaveAsync(
				delegate(bool retVal, string error) 
				{ 
					if(!string.IsNullOrEmpty(error))
						MessageBoxNew.SeriousError(Parent, error);
				}
				);
		}


		#endregion
	}
}
