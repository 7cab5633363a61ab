using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;

using Core.Busi.XactNet;
using Core.Data;
using Core.Data.Res;
using Core.Data.Enums;
using Core.MP.Model;
using Core.Sys;
using Core.Sys.ButtonControllers;

using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Contact;
using Ixrerio.Data.XV;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Busi.Dim;
using Ixrerio.Busi.PL;
using Core.MP.XactNet;
using Ixrerio.Rpt.ProjAB;
using Ixrerio.Busi.EDPL;
using Core.Busi.SmartObjects;
using Ixrerio.Data.PLDoc;
using Ixrerio.Busi;
using static Ixrerio.Busi.Security;
using Ixrerio.MP.Low;
using Core.Interface.ITables;


using Ixrerio.Interface.ITables;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.MP.ProjMan;


using Telerik.Windows.Controls;

using Ixrerio.Busi.PaymentTracker;
using static Core.Data.UsageCounts;
using Ixrerio.MP.Global;
using Ixrerio.Data.Res;
using RS = Ixrerio.Data.Res.RS;
namespace Ixrerio.MP.DataTransfer.Model
{
	#region XNetUpdateSLModel
	/// <summary>
	/// There is a Smart List of Downloads of any kind, whether they be System Cat, Sys Pref, One or 
	/// more inventory objects..., or Zip Pkg of Clone DBs... The Smart List, and this Model that
	/// supports it, should be able to support this, with specified columns for each of these contexts
	/// </summary>
	public class XNetUpdateSLModel : SmartListModel
	{
		#region Constants
		internal const int SIZE_1000 = 1000;
		internal const int SIZE_1KB = 1024;
		internal const int SIZE_9_995_KB = 10235;
		internal const int SIZE_99_95_KB = 102349;
		internal const int SIZE_999_5_KB = 1023489;
		internal const int SIZE_1MB = 1048576;
		internal const int SIZE_9_995_MB = 10480518;
		internal const int SIZE_99_95_MB = 104805172;
		internal const int SIZE_999_5_MB = 1048051713;
		internal const int SIZE_1GB = 1073741824;
		#endregion Constants

		#region constructor
		/// <summary>
		/// The list is read-only and offers no cut, copy, paste, duplicate or options actions,
		/// because a pending update cannot be removed or configured from here.
		/// </summary>
		public XNetUpdateSLModel
			(
			[NotNull]IXm8State xm8State
			) : base(SmartListModel.SmartListIDEnum.XNetUpdate)
		{
			Title = RS.AVAILABLE_SERVICE_PACK_UPDATES;
			Instructions = RS.AVAILABLE_UPDATES;
			XState = xm8State;
			// Cached once from the state passed in, so it does not follow a later change to
			// XState.
			PInvTbl = xm8State.CoreTables.Inventory;
			// OR keeps any flags the base constructor set and adds ReadOnly on top of them.
			Flags |= SLFlags.SL_READ_ONLY;
			// -- can not remove a pending update 
			RemoveOptions(new List<ContextMenuController>()
			{
				  CutMni
				, CopyMni
				, PasteMni
				, DuplicateMni
			});
			/// we have decided that there will be no XNET configurations prefs..
			// because updates are „forced“ if detected, there is no configuring for that state 
			// (directly resulting from logging in. We can in the future support a preference of deciding not to even 
			// query the server for updates, and thus not go to this screen
			RemoveButtons(new List<ButtonController>() {OptionsButton});
		}
		#endregion constructor

		#region Properties
		private string _title;
		[NotNull]
		public string Title
		{
			get { return _title; }

			[NotNull]
			set { _title = value; }
		}


		private string _instructions;
		[NotNull]
		public string Instructions
		{
			get { return _instructions; }

			[NotNull]
			set { _instructions = value; }
		}

		/// <summary>
		/// Sometimes the model might need to reqquest some state... esp the PinvTable
		/// </summary>
		private IXm8State _xm8State;
		[NotNull]
		internal IXm8State XState
		{
			get { return _xm8State; }

			[NotNull]
			set { _xm8State = value; }
		}

		private IInventory _pInvTbl;
		[NotNull]
		internal IInventory PInvTbl
		{
			get { return _pInvTbl; }

			[NotNull]
			private set { _pInvTbl = value; }
		}


		/// <summary>
		/// Nothing in this class fills this array, so it stays null until some caller assigns it.
		/// </summary>
		private InventoryRecord[] _pInvRecs;
		[NotNull]
		internal InventoryRecord[] PInvRecs
		{
			get { return _pInvRecs; }

			[NotNull]
			set { _pInvRecs = value; }
		}
		#endregion Properties
	}
	#endregion XNetUpdateSLModel
	#region Extension Methods

	/// <summary>
	/// Holds static helpers for the pending-update list. IsEmpty takes ICoreTables as an ordinary
	/// parameter and is not declared as an extension method.
	/// </summary>
	public static class XNetUpdateSLFunctions
	{
		/// <summary>
		/// Returns a Boolean for whether the PENDING_UPDATES in inventory is empty...
		/// </summary>
		/// <param name="coreTables"></param>
		/// <returns></returns>
		public static bool IsEmpty([NotNull]ICoreTables coreTables)
		{
			IInventory inv = coreTables.Inventory;
			InventoryRecord[] pendingRecs;
			// A failed lookup counts the same as an empty result. The short-circuit also keeps
			// pendingRecs.Length from being read when the call reports failure.
			bool retV = !inv.GetPendingUpdates(out pendingRecs) || pendingRecs.Length == 0;

			return retV;
		}
	}

	#endregion Extension Methods
}
