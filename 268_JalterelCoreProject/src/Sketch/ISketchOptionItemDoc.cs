/*
 * One sketch option: type and label strings with an untyped object value.
 */
using System;

namespace Jalterel.Core.Project.Sketch
{
    public interface ISketchOptionItemDoc
    {
        string Type { get; set; }
        string Label { get; set; }
        object Value { get; set; }
    }
}
