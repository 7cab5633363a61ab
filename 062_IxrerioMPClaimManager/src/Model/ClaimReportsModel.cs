/*
 * Base model for claim reports that edits the admin form flags stored as an int in
 * XCUserData.AdminFormFlags. Flags converts on each read and write, so changes reach the user data
 * at once. OriginalFlags keeps the value captured at construction, for change checks. Template is
 * empty here and is overridden by subclasses such as AdvancePaymentRequestModel.
 */
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using Ixrerio.Busi.EstimateData;
using Core.Sys;

namespace Ixrerio.MP.ClaimManager.Model
{
	public class ClaimReportsModel : ClaimManagerModel
	{
		public AdminFlag Flags
		{
			get { return (AdminFlag)Xm8State.XCUserData.AdminFormFlags; }
			set { Xm8State.XCUserData.AdminFormFlags = (int)value; }
		}

		public AdminFlag OriginalFlags { get; private set; }

		public bool HaveFlagsChanged
		{
			get { return Flags != OriginalFlags; }
		}

		public IXm8State Xm8State
		{
			get { return EstData.Xm8State; }
		}

		public override string Template
		{
			get { return string.Empty; }
		}

		public ClaimReportsModel([NotNull] EstData estData)
			: base(estData)
		{
			OriginalFlags = (AdminFlag)Xm8State.XCUserData.AdminFormFlags;
			Flags = OriginalFlags;
		}

		public bool GetFlag(AdminFlag flag)
		{
			// For a flag made of several bits, this is true only when all of its bits are set.
			return (Flags & flag) == flag;
		}

		public bool HasFlagChanged(AdminFlag flag)
		{
			// True when the flag's bits differ from the snapshot, for example set at construction
			// and cleared since, or the reverse.
			return ((Flags & flag) == (OriginalFlags & flag)) == false;
		}

		public void SetFlag(AdminFlag flag, bool state)
		{
			if (state)
				Flags |= flag;
			else
				Flags &= ~flag;
		}
	}
}
