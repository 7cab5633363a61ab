/*
 * Describes a scripted data object with type, orders and named values read through TryGetValue.
 */
namespace Sketch.Interface
{
    public interface IScripterDataObject
    {
        string DataType { get; set; }
        int CodeOrder { get; set; }
        int DisplayOrder { get; set; }
        bool TryGetValue(string name, out string val);
    }
}
