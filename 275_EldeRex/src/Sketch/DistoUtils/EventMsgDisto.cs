/*
 * Carries Disto events on the EventBus, with an optional device and a measurement value.
 */
using Alrinor.Disto.Devices;

namespace EldeRex.Sketch.DistoUtils
{
    public class EventMsgDisto {
        public DistoEventType DistoEvent { get; private set; }
        public Device Device { get; set; }
        /// <summary>
        /// DistoManager fills this in for DistoMeasurement events only.
        /// </summary>
        public double MeasurementInSKU { get; set; }
        public bool ClearDefaultDisto { get; set; }

        public EventMsgDisto(DistoEventType eventType) {
            DistoEvent = eventType;
        }

        public EventMsgDisto(DistoEventType eventType, Device device) {
            DistoEvent = eventType;
            Device = device;
        }
    }
}
