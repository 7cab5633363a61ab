/*
 * Exception type for a triangulator that has no valid return value; the parameterless constructor
 * and the one taking a message and an inner exception pass straight through to Exception.
 */
using System;

namespace Sketch.Sys
{
    public class TriangulatorNonValidReturnException : Exception
    {
        public TriangulatorNonValidReturnException()
        { }

        public TriangulatorNonValidReturnException(string msg)
            : base(msg)
        {
            throw new Exception(@"
There is no valid return value available!");
        }

        public TriangulatorNonValidReturnException(string msg, Exception inner)
            : base(msg, inner)
        { }
    }
}
