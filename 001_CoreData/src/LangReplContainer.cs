/*
 * Common base for the language replacement containers. CurrentType is the deriving container
 * itself, and T is the child element type, which needs a public parameterless constructor. EleTag
 * returns the tag given to the constructor.
 */
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Core.Data
{
    public abstract class LangReplContainer<CurrentType, T>
    :  XactDocContainer<T>
    where CurrentType : LangReplContainer <CurrentType, T>
    where T : XactDocContained, new()
    {
        private readonly XMLTag _tag;

        protected LangReplContainer ([NotNull] XactDoc parent, XMLTag tag)
        : base (parent, tag)
        {
            _tag      = tag;
        }

        protected override XMLTag EleTag {get {return _tag;}}
    }
}
