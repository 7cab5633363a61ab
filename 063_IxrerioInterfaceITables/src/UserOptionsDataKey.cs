/*
 * Builds the key under which a user's options are stored: instance 0, the given xid, an empty
 * string, the UserOptions type and the fixed default code.
 */
using System;

using Core.Interface.ITables;

namespace Ixrerio.Interface.ITables
{
	public class UserOptionsDataKey
	{
		public const String DEFAULT_CODE = "defaultCode";


		public static UserDataKey MakeUserDataKey ( long xid )
		{
			return new UserDataKey  ( 0, xid, "", UserDataType.UserOptions, DEFAULT_CODE );
		}
	}
}
