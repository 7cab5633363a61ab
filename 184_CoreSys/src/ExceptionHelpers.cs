using System;
using System.Reflection;
using System.IO;

namespace Core.Sys
{
	public class ExceptionHelpers
	{
		// Used COM description here http://msdn.microsoft.com/en-us/library/ms681382.aspx
		// and Wrapping around Win32 Error Code described here http://msdn.microsoft.com/en-us/library/aa378137.aspx
		public static bool IsDiskFullException(IOException ex)
		{
			if (null == ex) { return false; }
			int? win32ErrorCode = null;
			
			// Get the win32 error code from the IOException.
			foreach (var prop in ex.GetType().GetProperties(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public))
			{
				// The property is found by a case-insensitive name match among public and non-public instance
				// properties, and the last match wins.
				if (prop.Name.ToLower() == "hresult")
				{
					// The low 16 bits of the HRESULT carry the Win32 error code.
					win32ErrorCode = (((int)prop.GetValue(ex, null)) & 0xFFFF);
				}
			}
			
			if (win32ErrorCode == null)
			{
				return false;
			}
			
			// Only codes 112 and 39 count as a full disk; anything else returns false.
			if (!(win32ErrorCode == 112 || win32ErrorCode == 39)) 
			{
				return false;
			}
			
			return true;
		}
	}
}
