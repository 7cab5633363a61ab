// Written for the build from its callers: RtfEditorCtrl (EditorCtrlFlags: each flag is a position in an
// 8-bit BitArray, so the values run 0 to 7) and the forms that open the RTF editor with them.
namespace Core.UI.Extended
{
    /// <summary>
    /// What the RTF editor control offers.
    /// </summary>
    public enum EditFlags
    {
        /// <summary>The text can be changed.</summary>
        MODIFY_MODE = 0,
        SPELL_CHECKER = 1,
        /// <summary>Tokens can be inserted.</summary>
        TOKENS = 2,
        NO_MENU = 3,
        ATTACH_LANGUAGE = 4,
        /// <summary>Plain text, no formatting.</summary>
        TEXT_MODE = 5,
        NOTE_TEMPLATE = 6,
        /// <summary>With NO_MENU, the spell check is still offered.</summary>
        NOMENU_SPELLCHECK = 7
    }
}
