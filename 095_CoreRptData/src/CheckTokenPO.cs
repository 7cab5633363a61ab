/*
 * Builds a check-token record from a CheckToken. The shared TokenPO fields are loaded first, then
 * the mark type and the user-created flag are copied, and the check colour is kept as an index
 * into the colour table passed in.
 */
using System.Collections.Generic;
using Core.Data;

namespace Core.Rpt.Data
{
    public  class CheckTokenPO : TokenPO 
    {
     
        /// <summary>
        /// Keeps the field defaults: Checkmark, colour index 0 and not user created.
        /// </summary>
        public CheckTokenPO()
        {

        }

        public CheckTokenPO(CheckToken t, List<System.Drawing.Color> colorTable, List<System.Drawing.Font> fontTable)
        {
            LoadFormCheckToken(t, colorTable, fontTable);
        }

        public void LoadFormCheckToken(CheckToken t, List<System.Drawing.Color> colorTable, List<System.Drawing.Font> fontTable)
        {
            LoadFromToken(t, colorTable, fontTable);
            _markType = t.MarkType;
            _userCreated = t.UserCreated;
            // GetColorIdx turns the colour into an index, so CheckColorIdx only has meaning
            // alongside this same colorTable.
            _checkColorIdx = GetColorIdx(t.CheckColor, colorTable);
        }

        private CheckType _markType = CheckType.Checkmark;

        public CheckType MarkType
        {
            get { return _markType; }
            set { _markType = value; }
        }


        private int _checkColorIdx  = 0   ;

        public int CheckColorIdx
        {
            get { return _checkColorIdx; }
            set { _checkColorIdx = value; }
        }

        private bool _userCreated = false;

        public bool UserCreated
        {
            get { return _userCreated; }
            set { _userCreated = value; }
        }
    }
}
