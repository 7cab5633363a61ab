/*
 * Represents a snap line segment of a given SnapLineType, with an Active flag and a
 * RoofWireEdgeID; its identity for equality and hashing is Seg alone.
 */
using Sketch.Interface;
using Sketch.Sys;
using Sketch.CoreEnumerations;
using System;

namespace Sketch.Busi
{
    public class AerialSnapLine : IEquatable<AerialSnapLine>
    {

        public Boolean Active {
            get;
            set;
        }

        public LineSeg Seg {
            get;
            set;
        }

        public SktID RoofWireEdgeID {
            get;
            set;
        }

        public SnapLineType SnapLineType {
            get;
            set;
        }

        public AerialSnapLine(LineSeg seg, SnapLineType type) {
            Seg = seg;
            SnapLineType = type;
        }

        /// <summary>
        /// Two snap lines are equal when their segments are equal, even if their type, Active flag
        /// or edge ID differ, so a hashed collection keeps only one of them.
        /// </summary>
        public Boolean Equals(AerialSnapLine other) {
            return other != null && this.Seg.Equals(other.Seg);
        }

        public override Boolean Equals(Object obj) {
            return obj is AerialSnapLine otherSnapLine && this.Seg.Equals(otherSnapLine.Seg);
        }

        public override Int32 GetHashCode() {
            return Seg.GetHashCode();
        }
    }
}
