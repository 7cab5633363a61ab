/*
 * Exception recording the table name and the synchronous method that was called on it. The message
 * is built as "<table> tried to call syncronous method <function>".
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Core.Sys
{
    public class SyncronousTableAccessException : Exception
    {
        [NotNull]
        public string TableName { get; private set; }

        [NotNull]
        public string FunctionCall { get; private set; }

        public SyncronousTableAccessException([NotNull] string tableName, [NotNull] string functionCall)
            : base(string.Format("{0} tried to call syncronous method {1}", tableName, functionCall))
        {
            TableName = tableName;
            FunctionCall = functionCall;
        }
    }
}
