using System;
using System.Collections.Generic;
using Core.Busi.SmartObjects;
using Core.Data;
using Core.Data.VelmeRo;
using Core.Interface.ITables;
using Core.Sys;

namespace Core.Busi.VelmeRo
{
	/// <summary>
	/// The protocol for downloading objects from the server
	/// </summary>
	internal class DownloadProtocol : Protocol
	{
		private bool _downloadInProgress;
		private static bool _hasbeenUploadInterrupted;

		private const int StepRequestObjects = 2;
		private const int StepNextItem = 3;
		private const int StepSendFile = 5;

		private const int Step9 = 9; // No-Ops must be sent at this step

		private bool _interruptUpload;

		private List<SmartObject> _inventoryItemsReceived;
		private int _inventoryItemsExpected;

		private SmartObject _smartObj;

		private Dictionary<DirectoryType, List<SmartObject>> _smObjectQueue;

		private readonly Dictionary<string, bool> _sharedPLs = new Dictionary<string, bool>();

		internal DownloadProtocol(ProtocolManager manager)
			: base(manager)
		{
		}

		private List<SmartObject> InventoryItemsReceived
		{
			get
			{
				if (_inventoryItemsReceived == null)
				{
					_inventoryItemsReceived = new List<SmartObject>();
				}
				return _inventoryItemsReceived;
			}
		}

		internal override void DoStep()
		{
			// The switch reads _step and then advances it, so each case runs with _step already at
			// the next value; a case that sets _step picks the step to run after the next reply,
			// and a case that leaves it alone falls through to the following number.
			switch (_step++)
			{
				// Step 0
				case 0:
					// Don't proceed if another download is in progress
					if (!LockDownload())
					{
						// Return does not stop this method, so leave the step here.
						_mgr.Return();
						break;
					}

					if (_mgr.DoInventory)
					{
						// If requested, do inventory first
						_mgr.CallSendReceive(Opcode.rqInventory, Opcode.Inventory, ExceptionType.GenericError);
					}
					else
					{
						// Steps 0 and 1 form the inventory branch, so setting _step here skips
						// step 1 and goes straight to the object request.
						_step = StepRequestObjects;
						_mgr.Ready();
					}
					break;

				// Step 1 -- only executed if requested inventory
				case 1:
					if (CtrlConn.Parameters.Length > 0)
					{
						// Number of fresh inventory items expected
						_inventoryItemsExpected = Convert.ToInt32(CtrlConn.Parameters[0]);

						if (_inventoryItemsExpected > 0)
						{
							// Fresh inventory is expected, so finalize any pending downloads:
							//   Not sure this is still needed, but it can't hurt.
							_mgr.CoreState.CoreTables.SmartObject.FinalizePending(false);

							if (_mgr.ConnectionParams.RequestForUsers == RequestForUsersEnum.NotSet)
							{	// All CE users will be sent if using manual connect
								// and manual connect does not set to request for users
								_mgr.ConnectionParams.RequestForUsers = RequestForUsersEnum.CurrentAndEmpty;
							}
						}
					}
					_mgr.Ready(); // To give the hosting app a chance to display the
								  // # of items being sent
					break;

				// Step 2
				case StepRequestObjects:
					// Request all SmartObjects
					if (_mgr.IsQuickReq && !string.IsNullOrEmpty(_mgr.MFN))
					{
						// Request only for given user.
						_mgr.CallSendReceive(Opcode.SendAll, _mgr.MFN);
						_mgr.MFN = string.Empty;
					}
					else
						// Only for specific user regardless of "MFN" is set or not.
						// This is to not send other user's data due to user is changed in CFG screen.
						switch (_mgr.ConnectionParams.RequestForUsers)
						{
							case RequestForUsersEnum.EmptyOnly:
								_mgr.CallSendReceive(Opcode.SendAll, string.Empty, string.Empty);
								break;
							case RequestForUsersEnum.CurrentOnly:
								_mgr.CallSendReceive(Opcode.SendAll, string.Empty, _mgr.CoreState.UserCode);
								break;
							case RequestForUsersEnum.CurrentAndEmpty:
								// Send items without a user and the current user, but not other users' data
								string userCode = _mgr.CoreState.UserCode;
								// The current user code is sent with a trailing comma, for example
								// "U1,", so the list also matches items with no user; an empty
								// user code sends an empty list.
								string users = string.IsNullOrEmpty(userCode) ? string.Empty : string.Format("{0},", userCode);
								_mgr.CallSendReceive(Opcode.SendAll, string.Empty, users);
								break;
							default:
								// Default to all users
								_mgr.CallSendReceive(Opcode.SendAll);
								break;
						}
					_mgr.CanEnableAddress = true;
					break;

				// Step 3
				case StepNextItem: 
					// Check if the server is ready step next item to be downloaded
					switch (CtrlConn.Opcode)
					{
						case Opcode.Abort:
							// We are done!
							_mgr.Return();
							break;
						case Opcode.Continue:
							// Skipping is only considered when the type field holds at least two
							// comma-separated values; anything shorter is downloaded with no
							// filter.
							if (CtrlConn.Parameters.Length >= 3)
							{
								// Parameter format: [Slot], [File size], [Type, Task ID];
								// Opcode.Continue received means next item is being sent
								var typeInfo = CtrlConn.Parameters[2].Split(',');

								if (typeInfo.Length >= 2)
								{
									// Try getting assignment request type
									var ti = TypeInfo.GetTypeInfo(typeInfo[0], typeInfo[1], string.Empty);

									// Skip non-requested assignments
									if (ti != null && _mgr.OnlyAcceptRequestedAssignment && 
										(ti.Type != SmartObjectTypeEnum.RequestAssignmentList))
									{
										// Setting the step back to 3 means the server's reply to
										// Skip is handled as the next item.
										_step = StepNextItem;
										_mgr.CallSendReceive(Opcode.Skip);
										return;
									}
									// Skip large file
									if (ti != null && (ti.Type == SmartObjectTypeEnum.RequestAssignment ||
										ti.GeneralType == "XCC"))
									{
										int fileSize;

										if (int.TryParse(CtrlConn.Parameters[1], out fileSize) &&
											(fileSize > 20 * 1048576f))	// Size of the file
																			// over 20 MB
										{
											// SkippedObjects is keyed by file size, so after the
											// user declines one large file, any later file of the
											// same size is skipped without asking.
											if (!_mgr.SkippedObjects.Contains(fileSize))
											{
												if (!_mgr.OnSkipLargeFile(fileSize, ti))
												{
													_mgr.SkippedObjects.Add(fileSize);
													_step = StepNextItem;
													_mgr.CallSendReceive(Opcode.Skip);
													return;
												}
											}
											else
											{
												_step = StepNextItem;
												_mgr.CallSendReceive(Opcode.Skip);
												return;
											}
										}
									}
								}
							}
							CtrlConn.SendOp(Opcode.Continuing);	// Start waiting for the file
							break;
						case Opcode.FileTypeNext:
							// The next file is about to be sent
							_step = StepSendFile;
							_mgr.Ready();
							break;
						default:
							throw UnexpectedOpcodeError(CtrlConn);
					}
					break;

				// Step 4
				case 4:
					CtrlConn.UseDataDelimiters();
					CtrlConn.ReceiveString();
					break;

				// Step 5
				case StepSendFile:
					switch (CtrlConn.Opcode)
					{
						case Opcode.FileTypeNext:
							// We are ready to receive a file!
							_smartObj = new SmartObject();

							// Parameters: file path and file name
							_mgr.CallFileReceive(_smartObj, CtrlConn.Parameters[0], CtrlConn.Parameters[1]);
							break;
						default:
							throw UnexpectedOpcodeError(CtrlConn);
					}
					break;

				// Step 6
				case 6:
					// File and 37-byte header are received successfully
					CtrlConn.UseControlDelimiters();

					// Save file first, because if smartobj is MIL and for EMG,need to install SDMO files to local and update request
					DirectoryType dirType = (_smartObj.Slot != 0) ?
							DirectoryType.Download : DirectoryType.Inbox;

					// Procedure files and assignment lists are stored as received even when they
					// have a slot.
					switch (_smartObj.RealHeader.Type)
					{
						case SmartObjectTypeEnum.ProcedureFiles:
							dirType = DirectoryType.Inbox;
							break;
						case SmartObjectTypeEnum.RequestAssignmentList:
							_smartObj.Record.User = _mgr.CoreState.UserCode;
							dirType = DirectoryType.Inbox;
							break;
					}

					// Assignment lists are only added to the table by the service build
					if (_smartObj.Type != SmartObjectTypeEnum.RequestAssignmentList
						|| BuildType.Product == BuildProductEnum.Service)
					{
						// Procedure files and message board objects are held in a queue until
						// Finally, so inventory-related items are added to the table first.
						QueueUpMILElseAddToTable(_smartObj, dirType);
					}

					// Check if Postal matched PL is needed
					if (GetPostalPLMatch())
					{
						// Request MatchedPL data...will handle it at next step
						CtrlConn.SendOp(Opcode.ReceiptNotification);
						break;
					}

					// Skip step 7 and 8
					_step = Step9;
					// The server is not waiting for a reply here; Ready only returns control so
					// that step 9 runs next.
					_mgr.Ready();	// To enable cancel again
					break;

				// Step 7
				case 7:
					_mgr.CallPostalMatchedPL();
					_mgr.Ready();
					break;

				// Step 8
				case 8:
					// Step 8 runs post-processing itself because the postal branch bypasses step 9
					// for this object.
					SmartObjectPostalMatched();
					// The SmartObject.Process method will also create an ACK if required 
					if (PostProcessSmartObject())
					{
						_interruptUpload = true;
						_mgr.Ready();
					}
					else
					{
						// And, since our user may decide to take a long time to process
						// messages, we should not allow another upload session. We'll
						// clear the flag in Step 10 at the end of the next download.
						// Make sure that if the user selects offline while the msgbox is
						// still up, that we will auto upload in the case selected.
						_mgr.SetDownloadOverride(true);
						_mgr.Return((int)NewObjectEnum.DoneAndContinueNext);	// Go to next one
					}
					break;

				// Step 9 (Can be overridden by step 7)
				case Step9:
					// If received Request Assignment, send No-Op right away; Upload protocol
					// will be executed, soon
					if (_interruptUpload)
					{
						_interruptUpload = false;
						_hasbeenUploadInterrupted = true;
						_mgr.SetUploadOverride(true);
						_mgr.Return((int)NewObjectEnum.Done);
						break;
					}

					// The SmartObject.Process method will also create an ACK if required
					if (PostProcessSmartObject())
					{
						_interruptUpload = true;
						CtrlConn.SendOp(Opcode.ReceiptNotification);
						break;
					}

					if (_hasbeenUploadInterrupted)
					{
						// After Upload protocol passes control to Download protocol, send No-Op right away
						CtrlConn.SendOp(Opcode.ReceiptNotification);
						break;
					}

					// Request next SmartObject
					_step = StepNextItem;
					_mgr.CallSendReceive(Opcode.Ready);

					break;
				case 10:
					// For an assignment list, the choice callback ends the protocol, so this step
					// does nothing.
					if (_smartObj.Type == SmartObjectTypeEnum.RequestAssignmentList)
					{
						// The assignment list is finished once the user has made a choice
						break;
					}

					if (_interruptUpload)
					{
						_interruptUpload = false;
						_mgr.Return((int)NewObjectEnum.Done); // Return & take another swing at the Upload Protocol
					}
					else if (_hasbeenUploadInterrupted)
					{
						_hasbeenUploadInterrupted = false;
						_mgr.Return((int)NewObjectEnum.DoneAndContinueNext); // Go to next one
					}
					else
					{
						_mgr.Return();
					}
					break;
			}
		}

		private void SmartObjectPostalMatched()
		{
			if (_mgr.PostalMatchedPL.Length > 0)
			{	// Match found
				string juriStr = string.Empty;
				if (null != _mgr.PostalMatchedJuris)
				{
					foreach (string juri in _mgr.PostalMatchedJuris)
					{
						juriStr += juri + "|";
					}
				}
				// Trimming removes the trailing separator, so ["A","B"] becomes "A|B".
				juriStr = juriStr.Trim("|".ToCharArray());

				string priceList = _smartObj.GetPropertyValue(PropertyID.PriceList);
				string profileCode = _smartObj.GetPropertyValue(PropertyID.ProfileCode);
				// The state is the first two characters of the profile code, or the whole code if
				// it is shorter.
				string state = profileCode.Length > 2 ? profileCode.Substring(0, 2) : profileCode;

				string claimNumber = _smartObj.GetPropertyValue(PropertyID.ClaimNum);
				string lossZip = _smartObj.GetPropertyValue(PropertyID.LossZip);

				_mgr.UpdateSmartObjPostalMatched(priceList, state, claimNumber
					, _mgr.PostalMatchedPL, _mgr.PostalMatchedStamp, juriStr, lossZip, _smartObj.Record.Stamp);
			}
		}

		private bool GetPostalPLMatch()
		{
			if(_mgr.CoreState.CompanyType == CompanyTypeEnum.EMG && _smartObj != null)
			{
				SmartObjectTypeEnum type = _smartObj.Type;
				if (type == SmartObjectTypeEnum.RequestAssignment || type == SmartObjectTypeEnum.EMGIntegratedPrice)
				{	// The smart object to be downloaded is either Request Assignment or
					// EMG Request Assignment

					_mgr.PostalString = string.Empty;
					_mgr.PostalMatchedPL = string.Empty;
					_mgr.PostalMatchedStamp = string.Empty;
					_mgr.PostalMatchedJuris = null;

					// The data needed for Postal is LossZip|State
					string profileCode = _smartObj.GetPropertyValue(PropertyID.ProfileCode);
					string state = (profileCode.Length > 2) ? profileCode.Substring(0, 2) : profileCode;
					string lossZip = _smartObj.GetPropertyValue(PropertyID.LossZip);
					if (lossZip.Length > 0)
					{	// LossZip exist to perform postal match
						// For example, loss zip " 12345 " and state "TX" give "12345|TX".
						_mgr.PostalString = lossZip.Trim() + '|' + state;
						return true;
					}
				}
			}
			return false;
		}

		private bool PostProcessSmartObject()
		{
			bool reqAckPendingState = false;

			switch (_smartObj.Type)
			{
				case SmartObjectTypeEnum.Estimate:
				case SmartObjectTypeEnum.EstimateToBeSubmitted:
				case SmartObjectTypeEnum.EstimateReverseSupplement:
				case SmartObjectTypeEnum.EstimateRevision:
				case SmartObjectTypeEnum.EMGEstimate:
				case SmartObjectTypeEnum.EMGSupplement:
				case SmartObjectTypeEnum.EMGReinspection:
					if (_smartObj.GetPropertyValue(PropertyID.CheckpointPLKey).Length > 0)
					{
						// Recipients[0] is read with no count check, so these object types must
						// have at least one recipient.
						reqAckPendingState = _mgr.RequestCheckpointPLIfNecessary(_smartObj.GetPropertyValue(PropertyID.ProfileCode), 
							_smartObj.GetPropertyValue(PropertyID.State), _smartObj.GetPropertyValue(PropertyID.VehicleIdentificationNumber),
							_smartObj.Recipients[0], true);
					}
					break;
				case SmartObjectTypeEnum.RequestAssignment:
					reqAckPendingState = _mgr.RequestCheckpointPLIfNecessary(_smartObj.GetPropertyValue(PropertyID.ProfileCode), 
						_smartObj.GetPropertyValue(PropertyID.State), _smartObj.GetPropertyValue(PropertyID.VehicleIdentificationNumber),
						_smartObj.Recipients[0], true);
					// A request assignment also goes through the reopen check, and OR-ing keeps a
					// pending checkpoint request.
					goto case SmartObjectTypeEnum.EMGIntegratedPrice;

				case SmartObjectTypeEnum.EMGIntegratedPrice:
					if (_smartObj.GetPropertyValue(PropertyID.REOption).CompareTo("REOPEN") == 0)
						reqAckPendingState |= RequestAssignmentIfNecessary(_smartObj.GetPropertyValue(PropertyID.ProfileCode),
							_smartObj.GetPropertyValue(PropertyID.ClaimNum),
							_smartObj.Recipients[0]);
					break;
				case SmartObjectTypeEnum.TypicalEstimate:
				case SmartObjectTypeEnum.Hipro:
				case SmartObjectTypeEnum.UpdateRequest:
					// UpdateRequest shares this case only for the quick request check below, so it
					// never asks for a shared price list portion.
					if (_smartObj.Type != SmartObjectTypeEnum.UpdateRequest)
					{
						string sharedPLPortionKey = _smartObj.GetPropertyValue(PropertyID.PLShareKey);
						// Only get SPLP if we don't have one, HIPRO returns "" so make sure we send one here
						if (sharedPLPortionKey.Length > 0)
						{
							reqAckPendingState = RequestSharedPLPortionIfNecessary(sharedPLPortionKey);
						}

						if (_mgr.ConnectionParams.SendQuickReq || _mgr.CoreState.CompanyType == CompanyTypeEnum.EMG)
						{
							// ALWAYS send AUTOMATIC TE/HPE and QUICK TE/HPE to EMG as we cannot tell
							// whether or not it is Quick before entering EMG.
							if (_smartObj.Type == SmartObjectTypeEnum.Hipro || _smartObj.Type == SmartObjectTypeEnum.UpdateRequest)
								_smartObj.SetAutomatic(true);
						}
					}

					// if send quick request is set, respond immediately
					if (_mgr.ConnectionParams.SendQuickReq && _mgr.SmartObjectLists.NeedToSend.Count > 0)
						if (_smartObj.Type == SmartObjectTypeEnum.Hipro || _smartObj.Type == SmartObjectTypeEnum.UpdateRequest)
					    {
							reqAckPendingState = true;
						}
					break;
				case SmartObjectTypeEnum.ProcedureFiles:
					_mgr.CoreState.CoreTables.InstanceData.Delete(InstanceDataType.IMatrixMessageBoard, string.Empty);
					break;
				case SmartObjectTypeEnum.InstallRequestAssignment:
					// Install SDMO file
					if (_smartObj.RealHeader.Type == SmartObjectTypeEnum.ProcedureFiles)
					{
						reqAckPendingState = RequestMILIfNecessary(_smartObj.InventoryRec);

						if (!reqAckPendingState)
						{
							// SDMO is installed, then delete the IMatrix message
							_mgr.CoreState.CoreTables.InstanceData.Delete(InstanceDataType.IMatrixMessageBoard, string.Empty);
						}
					}
					break;
				case SmartObjectTypeEnum.Mearscripts:
				case SmartObjectTypeEnum.MearscriptsUpdate:
				case SmartObjectTypeEnum.MearscriptsRemove:
					_smartObj.SetAutomatic(true);
					break;
				case SmartObjectTypeEnum.RequestAssignmentList:
					if (BuildType.Product == BuildProductEnum.Service)
					{
						// The service build ends the protocol here; in other builds the user's
						// choice ends it through the callback.
						_mgr.Return();
						break;
					}

					byte[] content = (_smartObj != null && _smartObj.Files != null && _smartObj.Files.Count > 0)
						? _smartObj.Files[0].GetContent(true)
						: null;
					if (content != null)
					{
						RequestAssignmentXactDoc assignmentDoc = RequestAssignmentXactDoc.Create(content);
						reqAckPendingState = true;

						// Let the user choose the assignments to request
						var messenger = Messenger<RequestAssignmentChoicesMessage>.Get();
						messenger.SendMessage(new RequestAssignmentChoicesMessage(assignmentDoc.Choices,
							(chosenAssignments, profile) =>
							{
								bool requestCreated = false;
								if (chosenAssignments != null)
								{
									foreach (RequestAssignmentChoiceDoc choice in chosenAssignments)
									{
										if (choice != null)
										{
											// The callback runs later, so it reads _smartObj at
											// that time; the claim number comes from the object
											// current when the user makes a choice.
											string claimNumber = _smartObj.Properties[PropertyID.ClaimNum].Value;
											var estimateRequest = new MFNEstimateRequest(_mgr.CoreState, claimNumber, profile,
												choice.TransactionID, choice.TransactionID2, false);
											estimateRequest.Create(DirectoryType.Outbox, _mgr.CoreState.CoreTables);
											_mgr.AddToNeedToSend(estimateRequest.Record, true);
											_mgr.OnRequestCreated(estimateRequest.Record);
											requestCreated = true;
										}
									}
								}

								if (requestCreated)
								{
									// If no request was created, the list is reported as
									// cancelled.
									_mgr.ReturnAndStep((int)NewObjectEnum.Done);
								}
								else
								{
									_mgr.Return((int)NewObjectEnum.Cancelled);
								}
							}));
					}
					else
					{
						_mgr.Return((int)NewObjectEnum.Cancelled);
					}
					break;
			}
			return reqAckPendingState;
		}

		private bool RequestAssignmentIfNecessary(string profileCode, string claimNum, string toAddr)
		{
			if (!_mgr.OnClaimNumberExists(profileCode, claimNum))
			{
				// Prepare and send a completed estimate request
				CompletedEstimateRequest request = new CompletedEstimateRequest(_mgr.CoreState, false);

				// Set the values of the properties to system default
				request.Profile = profileCode;
				request.ClaimNumber = claimNum;

				// Set the recipient as the sender of the "Reopen" BMS
				request.Recipients.Add(toAddr);

				// and add it to the outgoing queue
				request.Create(DirectoryType.Outbox, _mgr.CoreState.CoreTables);
				_mgr.AddToNeedToSend(request.Record, true);
				_mgr.OnRequestCreated(request.Record);

				// Return true that the ACK has been pending
				return true;
			}
			// Assignment exists...Only need No-Op sent back
			return false;
		}

		private bool RequestMILIfNecessary([CanBeNull] InventoryRecord invRec)
		{
			// Assumed that size is always plenty to hold inventory data
			bool reqAckPendingState = false;

			if (invRec != null)
			{
				// InventoryRecord.Size must convert to an Int32; a larger value makes Convert
				// throw.
				int size = Convert.ToInt32(invRec.Size);
				
				if (size > 0)
				{
					reqAckPendingState = _mgr.OnMilUpdateAvailable(size, 7200, 193000);

					if (reqAckPendingState)
					{
						UpdateRequest updateRequest = new UpdateRequest(_mgr.CoreState)
						                              	{
						                              		Automatic = true,
						                              		Slot = invRec.ID.ToString()
						                              	};
						updateRequest.Properties.SetValue(PropertyID.Subject,
							invRec.Description, true);
						updateRequest.Create(DirectoryType.Outbox, _mgr.CoreState.CoreTables);
						_mgr.AddToNeedToSend(updateRequest.Record, true);
						_mgr.OnRequestCreated(updateRequest.Record);
					}
				}
			}
			return reqAckPendingState;
		}

		private bool RequestSharedPLPortionIfNecessary([NotNull] string key)
		{
			// Used to eliminate sending multiple requests for the same Shared PL portion
			if (_sharedPLs.ContainsKey(key))
			{
				return false;
			}

			var tables = _mgr.CoreState.CoreTables;

			// Check to see if we already have the shared PL portion
			if (tables.GlobalData.Exists(GlobalDataType.SharedPricelistPortion, key))
			{
				_sharedPLs.Add(key, true);
				return false;
			}

			// We don't yet have the shared PL portion, but requesting it can cause more profile agents
			// to start up on the velmero server. If so, this code will send multiple requests for the
			// same key. This will just overload velmero with requests. This can be solved by checking
			// the single request portion of this code as well:
			bool toSend = true;
			List<SmartObjectSelectionItem> selItems = tables.SmartObject.GetSelectionItems(null, new SmartObjectTypeEnum[] { SmartObjectTypeEnum.ProfilePricelistPortionRequest });
			if (selItems != null)
			{
				SmartObjectRecord soRecord = new SmartObjectRecord();

				foreach (SmartObjectSelectionItem selItem in selItems)
				{
					if (tables.SmartObject.Get(selItem.Stamp, out soRecord) && soRecord != null)
					{
						PropertyList properties = new PropertyList(selItem.Properties);
						if (properties.GetValue(PropertyID.PriceList) == key)
						{
							switch (soRecord.Box)
							{
								case "S": // Outbox
									// An outbox request sent less than an hour ago counts as
									// pending; an older one is sent again.
									if ((DateTime.Now - soRecord.DateTime.DateTime).TotalHours < 1)
									{
										toSend = false;
									}
									break;
								case "I": // Inbox
									toSend = false;
									break;
								default:
									break;
							}
						}
					}
				}
			}

			if (toSend)
			{
				// The download override is set before the request is queued, so the upload does
				// not start while this download is running.
				_mgr.SetDownloadOverride(true);
				var request = new SharedPricelistPortionRequest(_mgr.CoreState) { Name = key };
				request.Create(DirectoryType.Outbox, tables);
				_mgr.AddToNeedToSend(request.Record, true);
				_mgr.OnRequestCreated(request.Record);
			}

			_sharedPLs.Add(key, true);

			return toSend;
		}

		// Add SmartObject via queue
		// Add Inventory related SDMO right away
		// Add MIL from SDMO after all SmartObjects are added in queue
		private void QueueUpMILElseAddToTable(SmartObject smartObj, DirectoryType dirType)
		{
			// The test reads the field _smartObj, not the parameter; the two are the same for the
			// only caller.
			if (_smartObj.Type == SmartObjectTypeEnum.ProcedureFiles || _smartObj.Type == SmartObjectTypeEnum.IMatrixMessageBoard)
			{
				if (_smObjectQueue == null)
				{
					_smObjectQueue = new Dictionary<DirectoryType, List<SmartObject>>();
				}
				if (!_smObjectQueue.ContainsKey(dirType))
				{
					// Objects are grouped by directory, but the order between directories in
					// Finally follows dictionary enumeration and is not fixed.
					_smObjectQueue[dirType] = new List<SmartObject> { smartObj };
				}
				else
				{
					_smObjectQueue[dirType].Add(smartObj);
				}
			}
			else
			{
				AddSmartObjectToTable(_smartObj, dirType);
			}
		}

		private void AddQueuedSmartObjectsToTable()
		{
			if (_smObjectQueue != null)
			{
				foreach (DirectoryType dirType in _smObjectQueue.Keys)
				{
					List<SmartObject> smartObjects = _smObjectQueue[dirType];
					foreach (var smartObject in smartObjects)
					{
						AddSmartObjectToTable(smartObject, dirType);
					}
				}
			}
		}

		private void AddSmartObjectToTable(SmartObject smartObject, DirectoryType dirType)
		{
			// Only objects the manager actually stored as pending receipt count toward the
			// inventory total.
			if (_mgr.AddSmartObjectToTable(smartObject, dirType) && 
				dirType == DirectoryType.Download)
			{
				InventoryItemsReceived.Add(smartObject);
			}
		}

		// Cleanup remaining items
		private void Finally()
		{
			AddQueuedSmartObjectsToTable();

			// A fresh inventory means exactly as many slotted items were stored as the server
			// announced in step 1; for example, 4 expected and 4 received gives true, 3 of 4 gives
			// false.
			bool isFreshInventory = InventoryItemsReceived.Count == _inventoryItemsExpected;

			var coreState = _mgr.CoreState;
			var tables = coreState.CoreTables;

			// In any case, finalize any smartobjects downloaded not matching inventory (deleted)
			if (InventoryItemsReceived.Count > 0 && tables.SmartObject.FinalizePending(isFreshInventory))
			{
				// All of the pending items were accounted for in the inventory. Therefore, update
				// any installed items in the table as installed, and any not installed items as
				// partially installed. (A fresh inventory is a superset containing all users in the
				// group.)
				foreach (var smartObj in InventoryItemsReceived)
				{
					int inventorySlot = smartObj.Slot;

					if (inventorySlot != 0)
					{
						// On a partial inventory, Installed and PartiallyInstalled are not set, so
						// the items keep their earlier status.
						if (isFreshInventory) // If inventory items we're received were not complete, it should still display as pending
						{
							smartObj.UpdateInventoryStatus(smartObj.IsInTable
									? InventoryStatusEnum.Installed
									: InventoryStatusEnum.PartiallyInstalled
								, coreState);
						}
					}
				}
			}

			// After finalizing, check if PL is needed for any of the items.
			var needsPL = new Dictionary<int, InventoryRecord>();
			var inventory = tables.Inventory;
			InventoryRecord[] invRecs;

			// Get all inventory items
			if (inventory.GetRecords(-1, out invRecs))
			{
				foreach (InventoryRecord invRec in invRecs)
				{
					// If we don't have the PL, but should (it's installed locally)
					if (invRec.Status == InventoryStatusEnum.InstalledWithoutPL)
					{
						// Set it to checked in
						invRec.Status = InventoryStatusEnum.InstalledCheckedIn;
						inventory.Update(invRec.ID, invRec);
						string header = invRec.GetHeader();
						if (!string.IsNullOrEmpty(header))
						{
							SmartObject soHeader = new SmartObject();
							soHeader.ReadDownloadedHeader(header);
							// It's a unified PL, don't add another MIL request, it gets a PL as a result of installing the parent
							if (!string.IsNullOrEmpty(soHeader.GetPropertyValue(PropertyID.InstallAsUnified)))
								continue;
						}

						// If we don't already have it in the list
						if (!needsPL.ContainsKey(invRec.ID))
						{
							// Add it to the Needs PL Request
							needsPL.Add(invRec.ID, invRec);
						}
					}
				}
			}

			//Create Requests now

			if (needsPL.Count > 0)
			{
				string errorResults;
				VelmeRoUtils.CreateRequests(needsPL.Values, inventory, _mgr.CoreState, out errorResults);
			}
			// The Abort opcode from step 3 is still on CtrlConn at cleanup, and its parameters are
			// the names of objects the server is holding back until a newer version.
			if (CtrlConn.Opcode == Opcode.Abort)
			{
				// The server lists the objects that are waiting for a newer version
				_mgr.SMObjectsWaitingByVersion = new List<string>();
				var parameters = CtrlConn.Parameters;
				if (parameters != null && parameters.Length > 0)
				{
					_mgr.SMObjectsWaitingByVersion.AddRange(parameters);
				}
				if (_mgr.SMObjectsWaitingByVersion.Count > 0)
				{
					_mgr.OnObjectsWaiting(_mgr.SMObjectsWaitingByVersion.ToArray());
				}
			}
			// The lock has already been released in Cleanup before Finally runs, so this call
			// changes nothing when _downloadInProgress is already false.
			UnlockDownload();
		}

		private bool LockDownload()
		{
			string[] locks;
			// One shared lock named XNET_DOWNLOAD keeps a second download from running against the
			// same tables at the same time.
			var result = _mgr.CoreState.CoreTables.Shared.SharedLocks.Lock("XNT", "XNET_DOWNLOAD", LockTypeEnum.NonMFN_DB1, null, out locks);
			if (result)
			{
				_downloadInProgress = true;
			}
			return result;
		}

		private void UnlockDownload()
		{
			if (_downloadInProgress)
			{
				// The in-progress flag stays set only if Unlock fails, so a later call can try to
				// release the lock again.
				_downloadInProgress = !_mgr.CoreState.CoreTables.Shared.SharedLocks.Unlock("XNT", "XNET_DOWNLOAD");
			}
		}

		/// <summary>
		/// Cleanup always ends the download: it releases the shared lock, stores queued objects,
		/// and finalizes inventory before the base cleanup.
		/// </summary>
		internal override void Cleanup()
		{
			UnlockDownload();
			Finally();
			base.Cleanup();
		}
	}
}
