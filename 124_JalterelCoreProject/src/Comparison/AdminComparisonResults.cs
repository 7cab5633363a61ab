/*
 * Result type with only an empty parameterless constructor and no members.
 */
using System;

namespace Jalterel.Core.Project.Comparison
{
    public class AdminComparisonResults
    {
        public AdminComparisonResults()
        {
        }
    }
}
