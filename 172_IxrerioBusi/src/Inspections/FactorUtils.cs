/*
 * FactorState records, for one summary item, whether a factor is applied and which factor value is
 * used, and compares by value. FactorStates uses that equality to reduce a collection of states to
 * whether more than one distinct state occurs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Sys.NoRes;
using Jalterel.Core.Project;
using Jalterel.Core.Project.ProjDoc;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Busi.Inspections
{
  public sealed class FactorState : IEquatable<FactorState>
  {
    #region Fields (1)

    private readonly bool _isFactored;
    private readonly int _factor;

    #endregion Fields

    #region Ctor

    internal FactorState(SumItemDoc item, ICoverageDoc coverage)
    {
      _isFactored = item.ApplyFactor;
      // The first activity's factor wins. With no activities, the coverage factor is used; for
      // example, a coverage factor of 3 gives 3.
      _factor = item.SumActivities.FirstOrDefault()?.Factor ?? coverage.Factor;
    } 

    #endregion

    public override bool Equals(object obj)
    {
      return Equals(obj as FactorState);
    }

    public bool Equals(FactorState other)
    {
      // Equal only when both the flag and the factor match. GetHashCode combines the same two
      // fields, so Distinct groups states consistently.
      return !ReferenceEquals(null, other) &&
             _isFactored == other._isFactored &&
             _factor == other._factor;
    }

    public override int GetHashCode()
    {
      return _isFactored.GetHashCode() ^ _factor.GetHashCode();
    }

    public static Boolean operator ==(FactorState a, FactorState b)
    {
      // Two nulls are equal. A null on either side paired with a non-null is unequal, because
      // Equals rejects a null other.
      return (ReferenceEquals(null, a) && ReferenceEquals(null, b))
        || (!ReferenceEquals(null, a) && a.Equals(b));
    }

    public static Boolean operator !=(FactorState a, FactorState b)
    {
      return !(a == b);
    }

    public bool IsFactored
    {
      get { return _isFactored; }
    }

    public bool NotFactored
    {
      get { return !_isFactored; }
    }
  }

  class FactorStates
  {
    #region Fields (1)

    private readonly bool _multipleFactorStates;

    #endregion

    #region Ctor

    internal FactorStates(IEnumerable<FactorState> factorStates)
    {
      // For example, the states (true,2), (true,2) and (false,2) give two distinct states, so the
      // result is true. An empty or single-state input gives false.
      _multipleFactorStates = factorStates.Distinct().Count() > 1;
    } 

    #endregion

    public bool MultipleFactorStates
    {
      get { return _multipleFactorStates; }
    }
  }
}
