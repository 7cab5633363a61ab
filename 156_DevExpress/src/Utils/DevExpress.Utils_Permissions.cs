/*
 * Creates the security permission for calling unmanaged code and asserts it, and Request simply
 * forwards to UnmanagedCode.
 */
using System.Windows.Forms;
using System.Security.Permissions;

namespace DevExpress.Utils {
	public class Permissions {
		public static void UnmanagedCode() {
			SecurityPermission sp = new SecurityPermission(SecurityPermissionFlag.UnmanagedCode);
			sp.Assert();
		}
		public static void Request() {
			UnmanagedCode();
 		}
	}
}
