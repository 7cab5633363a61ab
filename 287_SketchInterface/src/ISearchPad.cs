/*
 * Declares a search pad control with item selection, display switches and an item-clicked event.
 */
using System;

namespace Sketch.Interface
{
    public interface ISearchPad : IDisposable
    {
        void ResizeControl(int width, int height);
        long ControlHandle { get; }
        bool PaletteItemSelected { get; }
        string[] PaletteSelectedItemCodes { get; }
        /// <summary>
        /// ControlVisible, IHSearchesVisible, ReadOnly and ShowOnlyDemolition are write-only, so
        /// their current values cannot be read back through this interface.
        /// </summary>
        bool ControlVisible { set; }
        bool MultiSelect { get; set; }
        bool IHSearchesVisible { set; }
        bool Enabled { get; set; }
        bool ReadOnly { set; }
        bool DisplayMILResultsVertically { get; set; }
        bool ShowOnlyDemolition { set; }
        void Reset();
        /// <summary>
        /// The three flags describe the current item along with its code.
        /// </summary>
        void SetCurrentItemInformation(string itemCode, bool isAttachment, bool isMIL, bool isFromComponent);
        event ItemClickedEventHandler ItemClicked;
    }
}
