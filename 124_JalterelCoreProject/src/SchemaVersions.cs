/*
 * Holds current schema version numbers; CurrentProjInfoVersion, unlike the two constants, is a
 * writable static string.
 */
namespace Jalterel.Core.Project {
    public class SchemaVersions {
        public const int CurrentSUVersion = 104;
        public const int CurrentXSSVersion = 4;

        public SchemaVersions() {
        }

        public static string CurrentProjInfoVersion = "16";
    }
}
