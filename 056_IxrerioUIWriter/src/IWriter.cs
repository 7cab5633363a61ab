/*
 * Declares what a writer window exposes to other code: its saved and current window states,
 * read-only lifecycle and task flags, its project name and profile code, and calls to close, clone
 * or reset it.
 */
using Core.UI;


namespace Ixrerio.UI.Writer
{
   public interface IWriter
   {
      Xm8WindowState SavedWindowState { get; set; }
      Xm8WindowState CurWindowState { get; set; }
      bool IsClosing { get; }
      bool IsModified { get; }
      bool IsHandleCreated { get; }
      bool Disposing { get; }
      bool IsDisposed { get; }
      bool HasActiveTask { get; }
      bool HasExclusiveTask { get; }
      string ProjName { get; }
      string ProfileCode { get; }

      void Close();
      bool Close(bool save);
      void ClearWindowPositions();
      void ResetEstimateWriterDelegate();
      string GetProjCode();
      void Clone(string newProfile, string newName);
   }
}
