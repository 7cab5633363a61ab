/*
 * Serializable form of a CheckToken. It stores the mark type and the user-created flag, and stores
 * the check color as an index into a shared color table instead of a Color. Shared token fields
 * are loaded by the base LoadFromToken, and the parameterless constructor lets a serializer build
 * an empty instance.
 */
using System.Collections.Generic;
using Jalterel.Core.Project.Report;
using System.Drawing;
namespace Jalterel.Core.Report
{
    public class CheckTokenPO : TokenPO
    {
        #region Member Variables
        private CheckType _markType = CheckType.Checkmark;
        private int _checkColorIdx;
        private bool _userCreated = false;
        #endregion

        /// <summary>
        /// Used for Serilaization
        /// </summary>
        public CheckTokenPO() { }

        public CheckTokenPO(CheckToken t, List<Color> colorTable, List<Font> fontTable)
        {
            LoadFormCheckToken(t, colorTable, fontTable);
        }

        #region Commands
        public void LoadFormCheckToken(CheckToken t, List<Color> colorTable, List<Font> fontTable)
        {
            //Call base
            LoadFromToken(t, colorTable, fontTable);

            _markType = t.MarkType;
            _userCreated = t.UserCreated;
            // The index comes from GetColorIdx on the color table passed in, so reading it back
            // needs that same table.
            _checkColorIdx = GetColorIdx(t.CheckColor, colorTable);
        }
        #endregion

        #region Properties
        public CheckType MarkType
        {
            get { return _markType; }
            set { _markType = value; }
        }
        public int CheckColorIdx
        {
            get { return _checkColorIdx; }
            set { _checkColorIdx = value; }
        }
        public bool UserCreated
        {
            get { return _userCreated; }
            set { _userCreated = value; }
        }
        #endregion
    }
}
