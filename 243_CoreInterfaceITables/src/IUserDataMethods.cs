using Core.Data.Res;
using Core.Interface.IDatabase;
using Core.Sys;

namespace Core.Interface.ITables
{
	public static class IUserDataMethods
	{
		public static bool HasScopeScriptLicense(this IUserData tbl, int instance, string userCode, string scriptType, out string reason)
		{
			UserDataKey key = new UserDataKey(instance, 0L, userCode, UserDataType.ScopeScriptLicense, scriptType);
			UserDataData data;
			if (!tbl.Get(key, out data))
			{
				// OK! This should never happen!  We always add an entry to the UserData Table when doing a Scope Script check in.
				reason = RS.COULD_NOT_GET_TYPE_CODE(tbl.GetName(NameStyleEnum.Internal), key.ToString());
				return false;
			}
			if (!TestPrimaryKeyCRC(key, data.Desc))
			{
				// OK! Someone has been messing with our licenses, or at least has changed a UserId. We can't have that!
				reason = RS.DATA_MODIFIED_OUTSIDE_APPLICATION;
				return false;
			}
			reason = null;
			return true;
		}

		private static string GetPrimaryKeyCRC(UserDataKey key)
		{
			return CRCClass.GetCRC(string.Format("{0}|{1}|{2}|{3}|{4}", key.Instance, key.UserCode, key.Xid, key.Type, key.Code), 0).ToString();
		}

		private static bool TestPrimaryKeyCRC(UserDataKey key, string crc)
		{
			return GetPrimaryKeyCRC(key) == crc;
		}
	}
}
