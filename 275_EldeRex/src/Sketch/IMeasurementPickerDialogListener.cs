/*
 * Both callbacks carry an int caller id; done also receives MeasurementPickerDialogData.
 */
namespace EldeRex.Sketch
{
    public interface IMeasurementPickerDialogListener
    {
        void OnDone(int callerId, MeasurementPickerDialogData data);
        void OnCancel(int callerId);
    }
}
