/*
 * Extension methods save a window's position, size and state into DialogDoc records and restore
 * them, with records looked up in a DialogsDoc by dialog id. GetWindowInfo captures placement as a
 * WindowInfo, and the save methods store it either in a given record or in one created on demand.
 * SetWindowInfo applies a stored WindowInfo back to the window. The boolean results report whether
 * an existing record was found, not only whether the call succeeded.
 */
using System.Windows;
using System.Windows.Interop;
using Core.Data;
using Core.Sys;

namespace Core.UI
{
    public static class WindowBaseExtensions
    {
        public static bool RestoreWindowInfoFromDoc([NotNull] this UIWindowBase windowBase, [CanBeNull] DialogDoc doc)
        {
            // A missing record is reported as false and leaves the window untouched. Otherwise the
            // stored position is always applied.
            if (doc == null) {
                return false;
            }

            windowBase.SetWindowInfo(doc.WindowInfo, true);
            return true;
        }

        public static bool RestoreWindowInfoFromDoc([NotNull] this UIWindowBase windowBase, DialogIDEnum id, DialogsDoc dialogsDoc)
        {
            DialogDoc w;

            // The short-circuit means a restore is attempted only when GetFromID finds a record
            // for the id.
            return dialogsDoc.GetFromID((int)id, out w) && RestoreWindowInfoFromDoc(windowBase, w);
        }

        public static bool SaveWindowInfoToDoc([NotNull] this UIWindowBase windowBase, [CanBeNull] ref DialogDoc doc, DialogIDEnum id)
        {
            return SaveWindowInfoToDoc(windowBase.GetWindowInfo(), ref doc, id);
        }

        public static bool SaveWindowSizeToDoc([NotNull] this UIWindowBase windowBase, DialogIDEnum id, DialogsDoc dialogsDoc)
        {
            DialogDoc w;
            bool updated;
            bool newlyCreated = false;

            // Not finding a record marks the record as new, so it is handed to AddOrUpdate below.
            if (!dialogsDoc.GetFromID((int)id, out w)) {
                w.ID = id;
                newlyCreated = true;
            }

            // The assignment runs before the || test, so the window info is always written.
            // AddOrUpdate is skipped only for a record that already existed, which is changed
            // through its reference.
            if (!(updated = SaveWindowInfoToDoc(windowBase, ref w, id)) || newlyCreated) {
                dialogsDoc.AddOrUpdate(w);
            }

            // Returns true only when an existing record was updated; storing a new record returns
            // false.
            return updated && !newlyCreated;
        }

        public static bool SaveWindowInfoToDoc([NotNull] WindowInfo winInfo, [CanBeNull] ref DialogDoc doc, [NotNull] DialogIDEnum id)
        {
            // The result tells the caller which path was taken: true means the given record was
            // overwritten, false means a new record was created and handed back through the ref
            // parameter.
            if (doc != null) {
                doc.WindowInfo = winInfo;
                return true;
            }

            doc = new DialogDoc();
            doc.ID = id;
            doc.WindowInfo = winInfo;
            return false;
        }

        internal static WindowInfo GetWindowInfo<P, M>([NotNull] this WindowBase<P, M> windowBase)
            where P : PresenterDialog<M>
            where M : IModel
        {
            var info = new WindowInfo();

            // For maximized or minimized windows, RestoreBounds is saved so the stored rectangle
            // is the normal-state one rather than the screen-filling or hidden bounds.
            switch (windowBase.WindowState) {
                case WindowState.Maximized:
                    info.WindowState = WindowInfo.WindowInfoState.WindowMaximized;
                    
                    // Casting to int truncates device-independent units, so a Left of 100.7 is
                    // stored as 100.
                    info.Rectangle = new WindowInfo.WindowInfoRectangle((int)windowBase.RestoreBounds.Left, (int)windowBase.RestoreBounds.Top, (int)windowBase.RestoreBounds.Width, (int)windowBase.RestoreBounds.Height);
                    break;
                case WindowState.Minimized:
                    info.WindowState = WindowInfo.WindowInfoState.WindowMinimized;
                    info.Rectangle = new WindowInfo.WindowInfoRectangle((int)windowBase.RestoreBounds.Left, (int)windowBase.RestoreBounds.Top, (int)windowBase.RestoreBounds.Width, (int)windowBase.RestoreBounds.Height);
                    break;
                case WindowState.Normal:
                default:
                    info.WindowState = WindowInfo.WindowInfoState.WindowNormal;
                    info.Rectangle = new WindowInfo.WindowInfoRectangle((int)windowBase.Left, (int)windowBase.Top, (int)windowBase.Width, (int)windowBase.Height);
                    break;
            }

            return info;
        }

        internal static void SetWindowInfo<P, M>([NotNull] this WindowBase<P, M> windowBase, WindowInfo wi, bool setPos)
            where P : PresenterDialog<M>
            where M : IModel
        {
            if (setPos) {
                // Manual startup location makes the assigned Left and Top take effect instead of a
                // centering rule.
                windowBase.WindowStartupLocation = WindowStartupLocation.Manual;

                windowBase.Left = wi.Rectangle.Left;
                windowBase.Top = wi.Rectangle.Top;
                windowBase.Width = wi.Rectangle.Width;
                windowBase.Height = wi.Rectangle.Height;
            }

            // The state is applied after the bounds, so a window restored as maximized returns to
            // the saved rectangle when un-maximized. An unrecognised state leaves WindowState
            // unchanged.
            switch (wi.WindowState) {
                case WindowInfo.WindowInfoState.WindowMaximized:
                    windowBase.WindowState = System.Windows.WindowState.Maximized;
                    break;
                case WindowInfo.WindowInfoState.WindowMinimized:
                    windowBase.WindowState = System.Windows.WindowState.Minimized;
                    break;
                case WindowInfo.WindowInfoState.WindowNormal:
                    windowBase.WindowState = System.Windows.WindowState.Normal;
                    break;
            }
        }
    }
}
