/*
 * Shared base for the smart object list of one box (outbox, inbox, sent items or messages),
 * holding its column objects, three action buttons, a context menu controller and the current view
 * choice. CreateColumns builds thirteen columns in a fixed order, with arguments that depend on
 * the box, the user profile and feature availability, and SetOptions drops the cut, copy, paste
 * and duplicate options. The Rc properties return resource strings for column titles and view
 * combo options.
 */
using System.Collections.Generic;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Proj.Model
{
	public class SmartObjectSLModelBase : XactNetBaseModel
	{
		#region Enums

		/// <summary>
		/// CreateColumns treats only Inbox and Outbox specially, so SentItems and Messages get the
		/// settings of a box that is neither.
		/// </summary>
		public enum BoxID
		{
			Outbox,
			Inbox,
			SentItems,
			Messages
		}

		public enum ViewID
		{
			All,
			Projects,
			PriceLists,
			Messages,
			Count
		}

		#endregion

		#region Properties

		#region Columns

		protected SmartListColumn BranchNumColumn { get; set; }

		protected SmartListColumn ClaimNumColumn { get; set; }

		protected SmartListColumn DateColumn { get; set; }

		protected SmartListColumn FileColumn { get; set; }

		protected SmartListColumn FromColumn { get; set; }

		protected SmartListColumn InsuredColumn { get; set; }

		protected SmartListColumn NameColumn { get; set; }

		protected SmartListColumn ProfileColumn { get; set; }

		protected SmartListColumn SendColumn { get; set; }

		protected SmartListColumn SizeColumn { get; set; }

		protected SmartListColumn ToColumn { get; set; }

		protected SmartListColumn TypeColumn { get; set; }

		protected SmartListColumn SLTypeColumn { get; set; }

		#endregion

		protected ContextMenuController DumpMenu { get; set; }

		public ButtonController AcceptOrRequestButton { get; set; }

		public ButtonController InfoOrDownloadButton { get; set; }

		public ButtonController RejectOrSendMessageButton { get; set; }

		public BoxID Box { get; private set; }

		public IXm8State Xm8State { get; private set; }

		public ViewID View { get; set; }

		#endregion

		/// <summary>
		/// The base-class body sets Box before any subclass code runs, so CreateColumns can read
		/// it.
		/// </summary>
		public SmartObjectSLModelBase(IXm8State xm8State, BoxID boxId, SmartListIDEnum id)
			: base(id)
		{
			this.Xm8State = xm8State;
			this.View = ViewID.All;
			this.Box = boxId;
		}

		protected void CreateColumns()
		{
			// True only on an exact match of the profile with the literal here; any other profile
			// gives false.
			bool showBranchName = Xm8State.Xm8Tables.Profile == "8H";
			bool claimNumEnabled = Xm8State.IsAvailable(AvailableEnum.XN_SmartObject_ClaimNum);
			bool isInBox = Box == BoxID.Inbox;
			bool isOutBox = Box == BoxID.Outbox;

			// The eighth argument differs by column: isOutBox for Send, showBranchName for
			// BranchNum, !claimNumEnabled for ClaimNum, isInBox for From, !isInBox for To, false
			// for SLType and true for the rest.
			SendColumn = new SmartListColumn(SmartObjectRow.SEND_COL, RS.XC_UI_SO_SL_SEND, typeof(bool),
				false, false, false, true, isOutBox, false) { AutoWidth = true, };
			FileColumn = new SmartListColumn(SmartObjectRow.FILE_COL, RS.XC_UI_SO_SL_FILE, typeof(string),
				false, false, false, true, true, true) { AutoWidth = true, MinWidth = 30 };
			// With the claim grid feature the column takes the client title instead of the insured
			// one, while its key stays INSURED_COL.
			var insuredColTitle = Xm8State.IsAvailable(AvailableEnum.XN_RE02_SmartObject_ClaimGrid) ? RS.GLOBAL_CLIENT : RS.XC_UI_SO_SL_INSURED;
			InsuredColumn = new SmartListColumn(SmartObjectRow.INSURED_COL, insuredColTitle, typeof(string),
				false, false, false, true, true, true) { AutoWidth = true, MinWidth = 50, };
			NameColumn = new SmartListColumn(SmartObjectRow.NAME_COL, RS.XC_UI_SO_SL_NAME, typeof(string),
				false, false, false, true, true, true) { AutoWidth = true, MinWidth = 40 };
			ProfileColumn = new SmartListColumn(SmartObjectRow.PROFILE_COL, RS.XC_UI_SO_SL_PROFILE, typeof(string),
				false, false, false, true, true, true) { AutoWidth = true, MinWidth = 50 };
			BranchNumColumn = new SmartListColumn(SmartObjectRow.BRANCH_NUM_COL, RS.XC_UI_SO_SL_BRANCH_NUM, typeof(string),
				false, false, false, true, showBranchName, true) { AutoWidth = true, MinWidth = 50 };
			// AlwaysHidden is set exactly when the claim number feature is unavailable.
			ClaimNumColumn = new SmartListColumn(SmartObjectRow.CLAIM_NUM_COL, RS.XC_UI_SO_SL_CLAIM_NUM, typeof(string),
				false, false, false, true, !claimNumEnabled, true) { AutoWidth = true, MinWidth = 50, AlwaysHidden = !claimNumEnabled };
			TypeColumn = new SmartListColumn(SmartObjectRow.TYPE_COL, RS.XC_UI_SO_SL_TYPE, typeof(string),
				false, false, false, true, true, true) { AutoWidth = true, MinWidth = 40, };
			// From and To take opposite box flags, so exactly one gets true: From in the inbox, To
			// in every other box.
			FromColumn = new SmartListColumn(SmartObjectRow.FROM_COL, RS.XC_UI_SO_SL_FROM, typeof(string),
				false, false, false, true, isInBox, true) { AutoWidth = true, MinWidth = 50 };
			ToColumn = new SmartListColumn(SmartObjectRow.TO_COL, RS.XC_UI_SO_SL_TO, typeof(string),
				false, false, false, true, !isInBox, true) { AutoWidth = true, MinWidth = 50 };
			DateColumn = new SmartListColumn(SmartObjectRow.DATE_COL, RS.XC_UI_SO_SL_DATE, typeof(XWDateTime),
				false, false, false, true,true, true) { AutoWidth = true, MinWidth = 50 };
			SizeColumn = new SmartListColumn(SmartObjectRow.SIZE_COL, RS.XC_UI_SO_SL_SIZE, typeof(string),
				false, false, false, true, true, true) { AutoWidth = true, MinWidth = 50 };
			// Carries SmartObjectRow.SmartObjectType; its title is a fixed literal rather than a
			// resource, and AlwaysHidden is set on it.
			SLTypeColumn = new SmartListColumn(SmartObjectRow.SMART_OBJECT_TYPE_COL, "SLType", typeof(string), false, false,
				false, false, false, true) { AlwaysHidden = true, AutoWidth = true };

			// The order here is the column order, and the list holds the same instances that the
			// column properties refer to.
			this.ColumnsList = new List<SmartListColumn>(new SmartListColumn[]
				{
					SendColumn,
					FileColumn,
					InsuredColumn,
					NameColumn,
					ProfileColumn,
					BranchNumColumn,
					ClaimNumColumn,
					TypeColumn,
					FromColumn,
					ToColumn,
					DateColumn,
					SizeColumn,
					SLTypeColumn,
				});
		}

		protected void SetOptions()
		{
			this.RemoveCutCopyPasteDuplicate();
		}

		#region Resources

		public string RcAllComboOption
		{
			get { return RS.XC_UI_SO_SL_ALL_SO; }
		}

		public string RcBranchNum
		{
			get { return RS.XC_UI_SO_SL_BRANCH_NUM; }
		}

		public string RcClaimNum
		{
			get { return RS.XC_UI_SO_SL_CLAIM_NUM; }
		}

		public string RcDate
		{
			get { return RS.XC_UI_SO_SL_DATE; }
		}

		public string RcFile
		{
			get { return RS.XC_UI_SO_SL_FILE; }
		}

		public string RcFrom
		{
			get { return RS.XC_UI_SO_SL_FROM; }
		}

		/// <summary>
		/// RcInsured and RcClient give the two possible titles for the Insured column, matching the
		/// choice made in CreateColumns.
		/// </summary>
		public string RcInsured
		{
			get { return RS.XC_UI_SO_SL_INSURED; }
		}

		public string RcClient
		{
			get { return RS.GLOBAL_CLIENT; }
		}

		public string RcMessageComboOption
		{
			get { return RS.XC_UI_SO_SL_ALL_MSGS; }
		}

		public string RcName
		{
			get { return RS.XC_UI_SO_SL_NAME; }
		}

		public string RcPriceListComboOption
		{
			get { return RS.XC_UI_SO_SL_ALL_PL; }
		}

		public string RcProfile
		{
			get { return RS.XC_UI_SO_SL_PROFILE; }
		}

		public string RcProjectComboOption
		{
			get { return RS.XC_UI_SO_SL_ALL_ASSIGN; }
		}

		public string RcSend
		{
			get { return RS.XC_UI_SO_SL_SEND; }
		}

		public string RcSize
		{
			get { return RS.XC_UI_SO_SL_SIZE; }
		}

		public string RcTo
		{
			get { return RS.XC_UI_SO_SL_TO; }
		}

		public string RcType
		{
			get { return RS.XC_UI_SO_SL_TYPE; }
		}

		#endregion
	}
}
