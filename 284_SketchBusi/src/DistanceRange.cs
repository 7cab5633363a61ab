/*
 * Tracks a signed distance window: the nearest positive bound and the nearest negative bound, both
 * starting unbounded. SetDist and RestrictDist only pull the bounds toward zero, while InRange and
 * SnapIfInRange test a value against them or move it onto them. A bit mask holds snap-only state
 * for each direction, and SetDist links bit 1 with the positive bound and bit 2 with the negative
 * one.
 */
using Sketch.Interface.Extras;
using static Sketch.Interface.Extras.SktMath;
using static Sketch.Interface.Extras.SktMathExt;


namespace Sketch.Busi
{

  public class DistanceRange
  {
    /// <summary>
    /// Bit mask of snap-only directions, changed by SetDist, RestrictDist, Set and SetSnapOnly.
    /// </summary>
    uint _snapOnly;

    public DistanceRange()
    {
      PositiveDistance = double.MaxValue;
      NegativeDistance = double.MinValue;
      _snapOnly = 0;
    }

    public void SetDist(double newDist)
    {
      if (newDist.EQ0())
      {
        // Zero collapses the window to [0,0], after which no nonzero value can tighten it.
        PositiveDistance = NegativeDistance = 0;
      }
      else if (newDist.GT0() && newDist.LT(PositiveDistance))
      {
        PositiveDistance = newDist;
        ClearFlag(ref _snapOnly, 1);
      }
      else if (newDist.LT0() && newDist.GT(NegativeDistance))
      {
        NegativeDistance = newDist;
        ClearFlag(ref _snapOnly, 2);
      }
    }

    public void RestrictDist(DistanceRange other)
    {
      // A bound from other is adopted only if it lies inside the current window, so the window
      // never widens.
      if (other.NegativeDistance.GT(NegativeDistance) && other.NegativeDistance.LT(PositiveDistance))
      {
        NegativeDistance = other.NegativeDistance;
      }
      if (other.PositiveDistance.GT(NegativeDistance) && other.PositiveDistance.LT(PositiveDistance))
      {
        PositiveDistance = other.PositiveDistance;
      }
      // Flags are copied even when neither bound changed.
      _snapOnly = other._snapOnly;
    }

    /// <summary>
    /// Unlike the constructor, this leaves _snapOnly untouched.
    /// </summary>
    public void Init()
    {
      PositiveDistance = double.MaxValue;
      NegativeDistance = double.MinValue;
    }

    public bool InRange(double testDist)
    {
      return testDist.GE(NegativeDistance, 30d) && testDist.LE(PositiveDistance, 30d);
    }

    public bool SnapIfInRange(ref double testDist, double snapDistance)
    {
      // A zero testDist matches neither branch and never snaps.
      if (testDist < 0)
      {
        if ((NegativeDistance - testDist).EQ0(snapDistance))
        {
          testDist = NegativeDistance;
          return true;
        }
      }
      else if (testDist > 0)
      {
        if ((PositiveDistance - testDist).EQ0(snapDistance))
        {
          testDist = PositiveDistance;
          return true;
        }
      }
      return false;
    }

    public double PositiveDistance { get; private set; }
    public double NegativeDistance { get; private set; }

    public void Set(DistanceRange range)
    {
      PositiveDistance = range.PositiveDistance;
      NegativeDistance = range.NegativeDistance;
      _snapOnly = range._snapOnly;
    }

    public void SetZeroNegDist()
    {
      NegativeDistance = 0;
    }
    public void SetZeroPosDist()
    {
      PositiveDistance = 0;
    }

    public bool IsSnapOnly(uint dir)
    {
      return _snapOnly.IsFlagOn(dir);
    }

    public void SetSnapOnly(uint dir, bool snapOnly)
    {
      SktMath.AssignFlag(ref _snapOnly, dir, snapOnly);
    }
  }
}
