/*
 * Serializable kinds of path item, lines and arcs through curves, ellipses, moves; values count
 * from 0.
 */
using System;
using Newtonsoft.Json;
using Sketch.CoreInterface;
using Sketch.Interface.Extras;

namespace Sketch.Sys
{
    [Serializable]
    public enum PathItemType
    {
        Line,
        Arc,
        Polygon,
        Lines,
        Curve,
        Bezier,
        Ellipse,
        Move,
    }
}
