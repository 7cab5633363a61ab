using Core.Data;
using Core.Db.Database;

using System;
using System.Collections.Generic;
using System.Linq;

using Tabs = Ixrerio.Interface.ITables;


namespace Ixrerio.Db.Tables.Logging
{
    /// <summary>
    /// Contians extension methods to assist with logging.
    /// </summary>
    public static class LoggingExtensions
    {
        /// <summary>
        /// Writes the where conditions info to the log.
        /// </summary>
        /// <param name="whereConditions">Contains the where conditions.</param>
        /// <param name="logLevel">Specifies the log level.</param>
        public static void WriteToLog(this WhereConditions whereConditions, LogLevel logLevel)
        {
            // A null conditions object is treated as an empty list, so the count line is still
            // written and the method returns without logging any conditions.
            List<WhereCondition> simpleWhereConditions = whereConditions?.ToSimpleArray(true) ?? new List<WhereCondition>();

            string temp = string.Format("There are {0} items in the list of where conditions.", simpleWhereConditions.Count);
            Log.WriteLog(logLevel, temp);

            if (simpleWhereConditions.Count == 0)
            {
                return;
            }


            // Index 0 is safe here because an empty list has already returned; the first entry
            // gets its own wording so the log shows where the sequence starts.
            temp = string.Format("The first where condition is '{0}'.", simpleWhereConditions[0]);
            Log.WriteLog(logLevel, temp);

            // Skip(1) leaves out the condition already logged as the first, so each condition is
            // written exactly once.
            foreach (WhereCondition wc in simpleWhereConditions.Skip(1))
            {
                temp = string.Format("The next where condition is '{0}'.", wc);
                Log.WriteLog(logLevel, temp);
            }
        }



        /// <summary>
        /// Writes some of the paged query parameters to the log.
        /// </summary>
        /// <param name="queryParams">Contains the parameters.  Can be null.</param>
        /// <param name="logLevel">Specifies the log level.</param>
        public static void WriteToLog(this Tabs.EstimatePagedQueryParams queryParams, LogLevel logLevel)
        {
            // A null parameter object logs a marker line instead of throwing, so callers may pass
            // null.
            if (queryParams is null)
            {
                Log.WriteLog(logLevel, "queryParams is null.");
                return;
            }

            string temp = string.Format("queryParams.{0} is '{1}'", nameof(queryParams.SearchString), queryParams.SearchString);
            Log.WriteLog(logLevel, temp);
        }



        /// <summary>
        /// Logs the names of the selection items in the specified collection.
        /// </summary>
        /// <param name="logLevel">Specifies the log level for the output.</param>
        /// <param name="items">Is the collection of items to log from.  Can be null.</param>
        public static void LogEstimateSelectionItems(LogLevel logLevel, List<Tabs.EstimateSelectionItem> items)
        {
            if (items is null)
            {
                Log.WriteLog(logLevel, "The collection is null.");
                return;
            }

            string temp = string.Format("There are {0} selection items in the collection.", items.Count);
            Log.WriteLog(logLevel, temp);


            // An empty collection yields an empty name list after the colon; a null element in the
            // list would throw when its Name is read.
            temp = string.Format("These are their names: {0}", string.Join(", ", items.Select(item => item.Name)));
            Log.WriteLog(logLevel, temp);
        }

    }

}
