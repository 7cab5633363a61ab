/*
 * Reads four database connection sections from an INI file into two pairs of settings: the current
 * normal and shared databases, and the previous normal and shared ones. Load calls LoadOne for
 * each section in a fixed order and stops at the first failure, passing that failure's reason back
 * to the caller. LoadOne reads every key through one string passed by ref, and the driver decides
 * whether Server is read at all.
 */
using System;
using Core.Db.Database;
using Core.Sys;

namespace Ixrerio.App.FieldApp
{
	public class MigrateDatabaseSettings
	{
		public DatabaseSettings Previous { get; private set; }
		public DatabaseSettings Current { get; private set; }

		public bool Load( string filename, out string reason )
		{
			var f = new IniFile( filename );
			// Current and Previous are replaced only as Load reaches them, so a failed Load can
			// leave Current partly filled while Previous still holds an earlier call's value.
			Current = new DatabaseSettings();
			Settings s;
			if ( !LoadOne( "Database", out s, f, out reason ) ) return false;
			Current.Normal = s;
			if ( !LoadOne( "Shared Database", out s, f, out reason ) ) return false;
			Current.Common = s;
			Previous = new DatabaseSettings();
			if ( !LoadOne( "Previous Database", out s, f, out reason ) ) return false;
			Previous.Normal = s;
			if ( !LoadOne( "Previous Shared Database", out s, f, out reason ) ) return false;
			Previous.Common = s;
			reason = null;
			return true;
		}

		private static bool LoadOne( string section, out Settings settings, [NotNull] IniFile file, out string reason )
		{
			string s = null;
			if ( !file.GetValue( section, "Remote", ref s, out reason ) )
			{
				settings = null;
				return false;
			}
			// Any Remote value starting with Y or y, such as "Yes", gives true; "No" or an empty
			// string gives false.
			settings = new Settings( s.StartsWith( "Y", StringComparison.CurrentCultureIgnoreCase ) );

			if ( !file.GetValue( section, "Driver", ref s, out reason ) ) return false;
			settings.Driver = Settings.TextToDriver( s );

			// Access skips the Server key entirely and stores an empty server.
			if ( settings.Driver == DriverEnum.Access )
			{
				s = string.Empty;
			}
			else
			{
				if ( !file.GetValue( section, "Server", ref s, out reason ) ) return false;
			}
			settings.Server = s;

			if ( !file.GetValue( section, "User", ref s, out reason ) ) return false;
			settings.User = s;

			if ( !file.GetValue( section, "Password", ref s, out reason ) ) return false;
			// Password is kept as Base64 text; a null value becomes an empty byte array.
			settings.Password = Convert.FromBase64String( s ?? string.Empty );

			if ( !file.GetValue( section, "Database", ref s, out reason ) ) return false;
			settings.Database = s;

			if ( !file.GetValue( section, "Owner", ref s, out reason ) ) return false;
			settings.Owner = s;

			// Port and UncBase are optional: a failed read leaves the property unset, and their
			// reason is then overwritten with null.
			if ( file.GetValue( section, "Port", ref s, out reason ) ) settings.Port = s;

			if ( file.GetValue( section, "UncBase", ref s, out reason ) ) settings.UncBase = s;

			reason = null;
			return true;
		}
	}
}
