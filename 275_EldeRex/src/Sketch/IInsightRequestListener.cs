/*
 * Submit callback with the notes and a flag for whether the request is for a property.
 */
namespace EldeRex.Sketch
{
    public interface IInsightRequestListener
    {
        void OnSubmit(string notes, bool isProperty);
    }
}
