/*
 * Event payload giving the byte count and SmartObjects.TypeInfo of a large file that may be
 * skipped.
 */
using System;

namespace Core.Busi.VelmeRo
{
    public class SkipLargeFileEventArgs : EventArgs
    {
        public int ByteCount { get; set; }
        public SmartObjects.TypeInfo FileType { get; set; }

        public SkipLargeFileEventArgs(int byteCount, SmartObjects.TypeInfo type)
        {
            ByteCount = byteCount;
            FileType = type;
        }
    }
}
