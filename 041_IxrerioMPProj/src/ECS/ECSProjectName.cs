using System;

namespace Ixrerio.MP.Proj.ECS
{
    public class ECSProjectName
    {
        /// <summary>
        ///     Gets the Project name
        /// </summary>
        /// <returns>A project name stripped of spaces.</returns>
        public static string GetProjectName(string maskedProjectName)
        {
            // Null input yields null; only the space character is removed, so tabs and other
            // whitespace stay.
            return maskedProjectName?.Replace(" ", string.Empty);
        }
    }
}
