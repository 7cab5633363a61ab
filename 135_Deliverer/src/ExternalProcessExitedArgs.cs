/*
 * Event data holding an external process's exit code, fixed at construction because its setter is
 * private.
 */
using System;

namespace Deliverer
{
  public class ExternalProcessExitedArgs : EventArgs
  {
    public ExternalProcessExitedArgs(int exitCode)
    {
      ExitCode = exitCode;
    }

    int exitCode;
    public int ExitCode
    {
      get { return exitCode; }
      private set { exitCode = value; }
    }
  }
}
