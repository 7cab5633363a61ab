/*
 * Measurement provider: fills a measurement set, and resolves single linear, angular or arc
 * measurements through out and ref parameters, each call reporting success as a bool.
 */
using Sketch.Sys;

namespace Sketch.Busi
{
    public interface IMeasurable
    {
        bool GetMeasurements(Measurements mmts, uint sets, bool is3D);

        bool GetLinearMeasurement(LinearMeasurement mmt, out PointD pt0, out PointD pt1);

        bool GetAngularMeasurement(MSR_TYPE id, out PointD pt, out PointD vec);

        bool GetLinearArcMeasurement(MSR_TYPE id, ref Arc arcInfo, ref uint dispFlags);
    }
}
