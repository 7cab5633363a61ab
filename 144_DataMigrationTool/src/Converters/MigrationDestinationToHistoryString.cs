/*
 * Turns a numeric destination code bound from the UI into the past-tense resource text shown for
 * history rows. Conversion is one-way: ConvertBack hands the value back unchanged.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using DataMigrationTool.Data;
using Ixrerio.Data.Res;

namespace DataMigrationTool.Converters
{
    public class MigrationDestinationToHistoryString : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var strValue = value != null ? value.ToString() : "";

            // A null value becomes an empty string and fails the parse. An enum-typed value
            // formats as its name, e.g. "Upload", which also fails. So only integers or numeric
            // strings such as "2" reach the switch.
            if (!int.TryParse(strValue, out int intValue))
            {
                return "";
            }

            switch ((MigrationDestination)intValue)
            {
                case MigrationDestination.Migration:
                    return RS.MIGRATED;
                case MigrationDestination.Upload:
                    return RS.UPLOADED;
                case MigrationDestination.ArchiveProfile:
                    return RS.ARCHIVED_PROFILE;
                case MigrationDestination.ArchiveUser:
                    return RS.ARCHIVED_USER;
                case MigrationDestination.ArchiveError:
                    return RS.ARCHIVED_ERROR;
                case MigrationDestination.ArchiveUninstall:
                    return RS.ARCHIVED_UNINSTALL;
                case MigrationDestination.EstimateNotFound:
                    return RS.ESTIMATE_NOT_FOUND;
                default:
                    // Any number outside 1 to 7, including 0, throws here rather than returning
                    // text.
                    throw new ArgumentOutOfRangeException();
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
