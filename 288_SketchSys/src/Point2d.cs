using System;
using static System.Math;
using Sketch.Interface.Extras;

namespace Sketch.Sys
{
  /// <summary>
  /// A structure comprised of an x and a y component.
  /// </summary>
  public struct Point2D : IDumpableObject
  {
    public readonly double X;
    public readonly double Y;

    public Point2D(double x, double y) { this.X = x; this.Y = y; }
    
    /// <summary>
    /// The difference of two points is a vector, so the result is Vec2D, not Point2D.
    /// </summary>
    public static Vec2D operator -(Point2D u, Point2D v)
    {
      return new Vec2D(u.X - v.X, u.Y - v.Y);
    }

    public override string ToString()
    {
      // Uses the current culture's number format, so the decimal separator can be a comma, as can
      // the separator between values.
      return "(" + X.ToString() + "," + Y.ToString() + ")";
    }
    } // struct.
} // ns.
