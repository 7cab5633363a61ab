/*
 * Describes the rpttmpdocs table of a previous database and narrows the inherited row filter.
 * GetLayout gives six columns and two indexes, both led by base_instance. GetFilterConditions adds
 * a condition on the permanent column on top of whatever the base class already filters by.
 */
using System;
using Core.Db.Tables;
using Core.Db.Database;
using Core.Interface.IDatabase;

namespace Ixrerio.Db.Tables
{
  //--------------------------------------------------------------------------
  public class RpttmpdocsPrevious: SimpleBaseInstanceTable
  {
    private const int colName = 0;
    private const int colType = 1;
    private const int colPermanent = 2;
    private const int colBaseInstance = 5;

    //........................................................................
    internal static TableLayout GetLayout()
    {
      var columns = new[]
        {
          new Column("name", Column.DataTypeEnum.String, false, 31, 0),
          new Column("type", Column.DataTypeEnum.String, true, 9, 0, false, true, null, StringCaseEnum.Upper),
          new Column("permanent", Column.DataTypeEnum.Boolean, false, 1, 0),
          new Column("description", Column.DataTypeEnum.String, true, 1024, 0),
          Column.BlobColumn("doc", true, 1024*1024, ".xml", true),
          new Column("base_instance", Column.DataTypeEnum.Integer, false, 0, 0, false, false, "0"),   // pk0
        };
      var indexes = new[] {
        new Index("i0", new[] {columns[colBaseInstance], columns[colName]}, true, true),
        new Index("i1", new[] {columns[colBaseInstance], columns[colType], columns[colName]}, true, false),
      };
      return new TableLayout("rpttmpdocs", columns, indexes);
    }

    //........................................................................
    internal RpttmpdocsPrevious(PreviousDatabase database)
      : base(GetLayout(), database.Database)
    {}

    //........................................................................
    public override WhereConditions GetFilterConditions(FilterLevelEnum filterLevel)
    {
      // Starts from the base conditions, so the base-instance restriction stays in force, and the
      // extra test is joined with And to narrow the result. When FilterIncludesAll returns true
      // for the level, only rows whose permanent column equals "Y" remain.
      var conditions = base.GetFilterConditions(filterLevel);
      if (FilterIncludesAll(filterLevel))
        conditions.And(new WhereCondition(colPermanent, WhereCondition.CompareTypeEnum.Equal, "Y"));
      return conditions;
    }
  }
}
