/*
 * Event payload for an available Mil update, giving its size in bytes and two transfer rates in
 * bytes per second, one of them labelled DSL.
 */
using System;

namespace Core.Busi.VelmeRo
{
    public class MilUpdateAvailableEventArgs: EventArgs
    {
        public MilUpdateAvailableEventArgs(int byteCount, int bytesPerSecond, int dslBytesPerSecond)
        {
            ByteCount = byteCount;
            BytesPerSecond = bytesPerSecond;
            DSLBytesPerSecond = dslBytesPerSecond;
        }

        public int ByteCount{ get; set; }
        public int BytesPerSecond{ get; set; }
        public int DSLBytesPerSecond { get; set; }
    }
}
