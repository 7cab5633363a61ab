/*
 * Deletion that reports update flags back to the caller by reference.
 */
using Sketch.Data;
using Sketch.Sys;

namespace Sketch.Busi
{
    public interface ICopyPrim
    {
        bool Delete(ref uint updateFlags);
    }
}
