/*
 * Accumulates numeric vectors of equal length and reports their element-wise mean. Add stores each
 * vector and adds it into a running sum. The sum and mean buffers are sized from the first vector
 * added. GetClusterMean then divides that sum by the vector count into the reused mean buffer.
 */
using Core.Sys.NoRes;

namespace Core.Sys
{
    using System;
    using System.Collections.Generic;

    [Serializable]
    public class Cluster
    {
        private double[] _clusterMean;

        private double[] _clusterSum;

        private readonly List<double[]> _list;

        public Cluster()
        {
            _list = new List<double[]>();
        }

        public double[] GetClusterMean()
        {
            // The loop length comes from the first stored vector, so at least one Add must come
            // before this call. For example, sums {4, 6} over 2 vectors give {2, 3}. The same
            // array is returned on every call and is overwritten by the next one.
            for (int i = 0; i < this[0].Length; i++)
            {
                _clusterMean[i] = _clusterSum[i] / _list.Count;
            }
            return _clusterMean;
        }

        public virtual double[] this[int Index]
        {
            get
            {
                return _list[Index];
            }
        }

        public virtual void Add([NotNull] double[] data)
        {
            _list.Add(data);
            if (_list.Count == 1)
            {
                _clusterSum = new double[data.Length];
                _clusterMean = new double[data.Length];
            }
            for (int i = 0; i < data.Length; i++)
            {
                _clusterSum[i] += data[i];
            }
        }

        public virtual int Count
        {
            get
            {
                return _list.Count;
            }
        }
    }
}
