/*
 * Holds a native window handle, given at construction or later through SetHandle; the
 * parameterless constructor leaves it IntPtr.Zero.
 */
using System;
using Jalterel.Core.Project;

namespace Core.Sys
{
    public class XwWindow : IWindowHandle
    {
        public XwWindow()
        {
        }

        public XwWindow(IntPtr handle)
        {
            Handle = handle;
        }

        public IntPtr Handle { get; private set; }

        public void SetHandle(IntPtr ptr)
        {
            Handle = ptr;
        }
    }
}
