/*
 * Turns a numeric destination code into the imperative label shown for queued rows, collapsing all
 * four archive kinds into one label. ConvertBack returns its input unchanged.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using DataMigrationTool.Data;
using Ixrerio.Data.Res;

namespace DataMigrationTool.Converters
{
    public class MigrationDestinationToQueueString : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var strValue = value != null ? value.ToString() : "";

            // Null, non-numeric text and enum names all return an empty string. For example, "3"
            // parses and maps to the shared archive label.
            if (!int.TryParse(strValue, out int intValue))
            {
                return "";
            }

            switch ((MigrationDestination)intValue)
            {
                case MigrationDestination.Migration:
                    return RS.MIGRATE;
                case MigrationDestination.Upload:
                    // Upload's label comes from a different resource class than the other cases.
                    return Core.Data.Res.RS.UPLOAD_STR;
                case MigrationDestination.ArchiveProfile:
                case MigrationDestination.ArchiveUser:
                case MigrationDestination.ArchiveError:
                case MigrationDestination.ArchiveUninstall:
                    return RS.ARCHIVE;
                case MigrationDestination.EstimateNotFound:
                    return RS.ESTIMATE_NOT_FOUND;
                default:
                    // Unlisted numbers such as 0 throw.
                    throw new ArgumentOutOfRangeException();
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
