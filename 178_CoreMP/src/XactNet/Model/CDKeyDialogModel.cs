/*
 * Supplies the CD key for a dialog. The instance holds the key, the core state and a flag, and the
 * static GetCDKey picks the key's source from that flag. When the flag is set it reads the "CD
 * Key" entry of the "User" section in xcentral.ini under the data core path; otherwise it reads
 * the key from the core tables.
 */
using System.IO;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;

namespace Core.MP.XactNet.Model
{
    public class CDKeyDialogModel : IModel
    {
        [NotNull]
        internal string CDKey { get; set; }

        internal ICoreState State { get; set; }

        internal bool IsDataCol { get; set; }

        /// <summary>
        /// CDKeyDialogModel constructor
        /// </summary>
        public CDKeyDialogModel([NotNull] ICoreState coreState, bool isDataCol)
        {
            State = coreState;
            IsDataCol = isDataCol;
        }

        /// <summary>
        /// GetCDKey
        /// </summary>
        /// <param name="isDataCol">Whether this is Data Collect or not.</param>
        /// <param name="coreTables">The core tables.</param>
        /// <returns>The CD key.</returns>
        [NotNull]
        public static string GetCDKey(bool isDataCol, [NotNull] ICoreTables coreTables)
        {
            string key = string.Empty;
            string dummyString = null;

            if (isDataCol)
            {
                string iniPath = Path.Combine(Paths.DataCorePath, "xcentral.ini");
                IniFile.GetValue(iniPath, "User", "CD Key",
                    ref key, out dummyString);
            }
            else
            {
                key = IniFileRecord.GetCDKey(coreTables);
            }

            // Falls back to an empty string so callers never receive null, whichever source was
            // read.
            return key ?? string.Empty;
        }
    }
}
