/*
 * Gives the claim_units table layout to the profile-scoped base, whose constructors find the
 * instance and profile columns by name. Those two names must therefore stay as they are. Rows are
 * read only through inherited methods.
 */
using Core.Db.Database;
using Core.Sys;

namespace Ixrerio.Db.Tables
{
    public class ClaimUnitsPrevious : SimpleProfileTable
    {
        [NotNull]
        internal static TableLayout GetLayout()
        {
	        var columns = new[]
		    {
                new Column("instance", Column.DataTypeEnum.Integer, false, 0, 0),
                new Column("profile", Column.DataTypeEnum.String, false, 2, 0, true),
                new Column("code", Column.DataTypeEnum.String, false, 5, 0),
                new Column("est_only", Column.DataTypeEnum.String, false, 1, 0, true),
                new Column("location", Column.DataTypeEnum.String, true, 30, 0),
		    };
	        // No index list is passed, so this layout defines no indexes.
	        return new TableLayout("claim_units", columns, null);
        }

        internal ClaimUnitsPrevious([NotNull] PreviousDatabase database) : base(GetLayout(), database.Database)
        {
        }
    }
}
