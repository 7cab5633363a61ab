/*
 * Memorialized copy kinds, explicitly numbered; NONE is zero and CONTENTS_AGE three.
 */
using Sketch.CoreEnumerations;

namespace Jalterel.Core.Project
{
    [XamlGenerateEnum]
    public enum MemorializedTypeEnum
    {
        NONE = 0,
        CUSTOMER_COPY = 1,
        CHANGE_REPORT = 2,
        CONTENTS_AGE = 3
    }
}
