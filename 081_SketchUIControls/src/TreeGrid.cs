/*
 * Declares a drop-position enum and an interface exposing one untyped Data property.
 */
using System.Windows;
using System.Windows.Controls;

namespace Sketch.UI.Controls
{
    public enum DropPosition { After, Before, Inside, }
    public interface IGenericDropDownControl
    {
        object Data { get; set; }
    }
}
