/*
 * Holds a position together with the snap lines that meet there. Equality and hashing use only
 * Position, so two snap points at the same place are treated as one whatever their lines.
 */
using System;
using System.Collections.Generic;
using Sketch.Sys;

namespace Sketch.Busi
{
    public class SnapPoint : IEquatable<SnapPoint>
    {

        public List<AerialSnapLine> SnapLines {
            get;
            set;
        }

        public PointD Position {
            get;
            set;
        }

        /// <summary>
        /// True when every line is Ortho, which includes an empty list; a null SnapLines throws
        /// when enumerated.
        /// </summary>
        public Boolean IsOrthoOnly {
            get {
                foreach (AerialSnapLine line in SnapLines) {
                    if (line.SnapLineType != Interface.SnapLineType.Ortho) {
                        return false;
                    }
                }
                return true;
            }
        }

        public SnapPoint(List<AerialSnapLine> segs, PointD pos) {
            Position = pos;
            SnapLines = segs;
        }

        public Boolean Equals(SnapPoint other) {
            return other != null && this.Position == other.Position;
        }

        public override Boolean Equals(Object obj) {
            return obj is SnapPoint && this.Equals((SnapPoint)obj);
        }

        public override Int32 GetHashCode() {
            return Position.GetHashCode();
        }
    }
}
