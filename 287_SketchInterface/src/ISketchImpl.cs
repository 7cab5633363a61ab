/*
 * Holds a settable native pointer and is disposable.
 */
using System;

namespace Sketch.Interface
{
    public interface ISketchImpl : IDisposable
    {
        IntPtr SkImpl { get; set; }
    }
}
