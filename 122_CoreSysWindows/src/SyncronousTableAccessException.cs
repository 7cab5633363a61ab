/*
 * Exception that records which table made a synchronous call and which call it was.
 */
using System;
using Core.Sys.NoRes;

namespace Core.Sys.Windows
{
    public class SyncronousTableAccessException : Exception
    {
        #region Properties

        [NotNull]
        public string TableName
        {
            get;
            private set;
        }

        [NotNull]
        public string FunctionCall
        {
            get;
            private set;
        }

        #endregion

        /// <summary>
        /// The message joins both values, for example "Orders tried to call syncronous method
        /// Load", while the properties keep the raw parts for callers.
        /// </summary>
        public SyncronousTableAccessException([NotNull] string tableName, [NotNull] string functionCall)
            : base(String.Format("{0} tried to call syncronous method {1}", tableName, functionCall))
        {
            TableName = tableName;
            FunctionCall = functionCall;
        }
    }
}
