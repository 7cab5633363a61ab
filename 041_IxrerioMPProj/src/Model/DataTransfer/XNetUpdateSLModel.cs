/*
 * Configures a smart list of available updates: titles come from resources, the state and its
 * inventory table are kept, and editing menu items plus the options button are removed. PInvRecs
 * is not set here and must be assigned through its setter.
 */
using System.Collections.Generic;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.Sys.NoRes;
using Core.Sys.Windows.ButtonControllers;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

// ReSharper disable InconsistentNaming

namespace Ixrerio.MP.Proj.Model.DataTransfer
{
	public class XNetUpdateSLModel : SmartListModel
	{
		/// <summary>
		/// Each value is the product shown in its trailing comment as a whole byte count, e.g.
		/// 9.995 * 1024 = 10234.88 is stored as 10235; SIZE_1GB is 2^30 and still fits in an int.
		/// </summary>
		internal const int SIZE_1000 = 1000;            // 1      * 1000
		internal const int SIZE_1KB = 1024;             // 1      * 1024
		internal const int SIZE_9_995_KB = 10235;       // 9.995  * 1024
		internal const int SIZE_99_95_KB = 102349;      // 99.95  * 1024
		internal const int SIZE_999_5_KB = 1023489;     // 999.5  * 1024
		internal const int SIZE_1MB = 1048576;          // 1      * 1048576
		internal const int SIZE_9_995_MB = 10480518;    // 9.995  * 1048576
		internal const int SIZE_99_95_MB = 104805172;   // 99.95  * 1048576
		internal const int SIZE_999_5_MB = 1048051713;  // 999.5  * 1048576
		internal const int SIZE_1GB = 1073741824;       // 1      * 1073741824

		private string mTitle;
		private string mInstructions;
		private IXm8State mXState;
		private IInventory mPInvTbl;
		private InventoryRecord[] mPInvRecs;

		[NotNull]
		public string Title
		{
			get { return mTitle; }
			[NotNull]
			set { mTitle = value; }
		}

		[NotNull]
		public string Instructions
		{
			get { return mInstructions; }
			[NotNull]
			set { mInstructions = value; }
		}

		[NotNull]
		internal IXm8State XState
		{
			get { return mXState; }
			[NotNull]
			set { mXState = value; }
		}

		[NotNull]
		internal IInventory PInvTbl
		{
			get { return mPInvTbl; }
			[NotNull]
			private set { mPInvTbl = value; }
		}

		[NotNull]
		internal InventoryRecord[] PInvRecs
		{
			get { return mPInvRecs; }
			[NotNull]
			set { mPInvRecs = value; }
		}

		public XNetUpdateSLModel([NotNull] IXm8State xm8State) : base(SmartListIDEnum.XNetUpdate)
		{
			Title = RS.AVAILABLE_SERVICE_PACK_UPDATES;
			Instructions = RS.AVAILABLE_UPDATES;
			XState = xm8State;
			// The table is read from the state once here, so assigning XState later does not
			// change PInvTbl.
			PInvTbl = xm8State.CoreTables.Inventory;
			Flags |= SLFlags.SL_NONE; // DontInstallSearch, DontAllowSearch: no such flags in 196, nothing reads them
			// Removes the cut, copy, paste and duplicate entries from the context menu.
			RemoveOptions(new List<Core.Sys.ContextMenuController> { CutMni, CopyMni, PasteMni, DuplicateMni });
			// Buttons.
			RemoveButtons(new[] { OptionsButton });
		}
	}
}
