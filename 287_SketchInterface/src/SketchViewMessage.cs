/*
 * Declares two view messages: DisableAutoSave (0) and AllowImageInspectionElevationsMode (1).
 */
namespace Sketch.Interface
{
    public enum SketchViewMessage
    {
        DisableAutoSave,
        AllowImageInspectionElevationsMode,
    };

}
