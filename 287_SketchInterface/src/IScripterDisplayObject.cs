/*
 * Shared base for scripted display items: name, text, tooltip, three emphasis flags, units, and
 * separate code and display orders.
 */
namespace Sketch.Interface
{
    public interface IScripterDisplayObject
    {
        string Name { get; set; }
        string Display { get; set; }
        string ToolTip { get; set; }

        bool Bold { get; set; }
        bool Attention { get; set; }
        bool Warning { get; set; }

        string Units { get; set; }
        int CodeOrder { get; set; }
        int DisplayOrder { get; set; }

        bool DropUnlessUsed { get; set; }
    }
}
