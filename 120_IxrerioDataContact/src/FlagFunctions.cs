	/*
	 * Static helpers that set, clear, toggle and test bits in a ContactFlags value; the helpers
	 * that change the value take it by ref.
	 */
	using Core.Data;
	using Core.Sys;

namespace Ixrerio.Data.Contact
{
	public class FlagFunctions
	{
		public static void SetFlag(ref ContactFlags flags, ContactFlags setFlag)
		{
			flags |= setFlag;
		}

		/// <summary>
		/// Sets the bits of setFlag when flagValue is true, and clears them otherwise.
		/// </summary>
		public static void SetFlag(ref ContactFlags flags, ContactFlags setFlag, bool flagValue)
		{
			if(flagValue)
			{
				FlagFunctions.SetFlag(ref flags, setFlag);
			}
			else
			{
				FlagFunctions.ClearFlag(ref flags, setFlag);
			}
		}

		public static void ToggleFlag(ref ContactFlags flags, ContactFlags toggleFlag)
		{
			flags ^= toggleFlag;
		}

		public static void ClearFlag(ref ContactFlags flags, ContactFlags clearFlag)
		{
			flags &= (ContactFlags)~clearFlag;
		}

		/// <summary>
		/// True when any bit of tstFlag is set. IsFlagOff is true only when none of them are set,
		/// and IsOnlyFlag needs the whole value to equal tstFlag.
		/// </summary>
		public static bool IsFlagOn(ContactFlags flags, ContactFlags tstFlag)
		{
			return ((flags & tstFlag) > 0);
		}

		public static bool IsFlagOff(ContactFlags flags, ContactFlags tstFlag)
		{
			return (flags & tstFlag) == 0;
		}

		public static bool IsOnlyFlag(ContactFlags flags, ContactFlags tstFlag)
		{
			return (flags == tstFlag);
		}
	}
}
