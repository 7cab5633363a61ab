/*
 * Holds the input symbol tree for aggregate calculations, created at construction so it starts
 * non-null.
 */
using Core.Sys;

namespace XV
{
    public class XVDataAgrCalc
    {
        public XVDataAgrCalc()
        {
            InputData = new ABSymbolTree3Doc();
        }

        [NotNull]
        public ABSymbolTree3Doc InputData { get; set; }

    }
}
