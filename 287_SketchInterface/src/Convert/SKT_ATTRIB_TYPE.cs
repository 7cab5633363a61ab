/*
 * Names four attribute kinds, boolean through measurement, numbered zero to three.
 */
using System;
using M = Sketch.Interface.Properties.Resources;

namespace Sketch.Interface.Convert
{
    public enum SKT_ATTRIB_TYPE
    {
        ATTRIB_BOOLEAN,
        ATTRIB_OPTION,
        ATTRIB_QUALITY,
        ATTRIB_MEASUREMENT
    }
}
