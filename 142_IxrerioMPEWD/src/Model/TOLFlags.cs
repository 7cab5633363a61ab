/*
 * Unsigned bit flags, one bit each; READ_ONLY | NO_VALIDATE gives 1 | 4 = 5, and NO_FLAGS is 0.
 */
using System;
namespace Ixrerio.MP.EWD.Model {
	[Flags]
	public enum TOLFlags : uint {
		TOL_FLAG_NO_FLAGS           = (0<<0),
		TOL_FLAG_READ_ONLY          = (1<<0),
		TOL_FLAG_ASSIGNMENT         = (1<<1),
		TOL_FLAG_NO_VALIDATE        = (1<<2),
		TOL_FLAG_SL_SELECT_ONLY     = (1<<3),
		TOL_FLAG_TYPE_OF_EST        = (1<<4),
	}
}
