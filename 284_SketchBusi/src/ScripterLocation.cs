/*
 * Records a source name, line number, line text and order value, linked to a previous location so
 * that locations chain back to a null end; None is the empty location.
 */
namespace Sketch.Busi
{
    public class ScripterLocation
    {
        public string Source { get; private set; }
        public int LineNumber { get; private set; }
        public string Line { get; private set; }
        internal int Order { get; }
        internal ScripterLocation PreviousLocation { get; }

        public ScripterLocation(string source, int lineNumber, string line, int order, ScripterLocation _prevLoc)
        {
            Source = source;
            LineNumber = lineNumber;
            Line = line;
            Order = order;
            PreviousLocation = _prevLoc;
        }

        internal static readonly ScripterLocation None = new ScripterLocation("", 0, "", 0, null);
    }
}
