/*
 * Builds on first read and then caches a static list mapping the Initial and Additional filing
 * values to lowercase keys and resource display strings, with Unknown passed first; later reads of
 * Filing return the same instance.
 */
using Jalterel.Core.Collections;
using Jalterel.Core.ResourceStrings.Data;

namespace Jalterel.Core.Project.ClaimDoc
{
    public static class FilingList
    {
        private static EnumDbUIList<FilingEnum> _filingList;

        public static EnumDbUIList<FilingEnum> Filing
        {
            get
            {
                if (_filingList == null)
                {
                    _filingList
                        = new EnumDbUIList<FilingEnum>(FilingEnum.Unknown, new[]
                        {
                            new EnumDbUI<FilingEnum>(FilingEnum.Initial, "initial",
                                RS.INITIAL1),
                            new EnumDbUI<FilingEnum>(FilingEnum.Additional, "additional",
                                RS.ADDITIONAL)
                        });
                }

                return _filingList;
            }
        }
    }
}
