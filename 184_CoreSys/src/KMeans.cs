using System;
using System.Collections.Generic;

namespace Core.Sys
{
	/// <summary>
	/// Keeps a running sum so the mean needs no second pass over the points.
	/// </summary>
	[Serializable]
	public class Cluster
	{
		private double[] _clusterMean;
		private double[] _clusterSum;

		private List<double[]> _list;

		public Cluster()
		{
			_list = new List<double[]>();
		}

		public double[] GetClusterSum()
		{
			return _clusterSum;
		}

		/// <summary>
		/// Needs at least one point. The same array is refilled and returned each call, so an
		/// earlier result held by a caller changes too.
		/// </summary>
		public double[] GetClusterMean()
		{
			for (int j = 0; j < this[0].Length; j++)
			{
				_clusterMean[j] = _clusterSum[j] / _list.Count;
			}
			return _clusterMean;
		}

		public virtual double[] this[int Index]
		{
			get { return _list[Index]; }
		}

		public virtual void Add([NotNull] double[] data)
		{
			_list.Add(data);

			// Arrays are sized from the first point; later points must have the same length.
			if (_list.Count == 1)
			{
				_clusterSum = new double[data.Length];
				_clusterMean = new double[data.Length];
			}

			for (int j = 0; j < data.Length; j++)
			{
				_clusterSum[j] = _clusterSum[j] + data[j];
			}
		}

		public virtual int Count { get { return _list.Count; } }
	}
	public static class KMeans
	{

		public static double EuclideanDistance([NotNull] double[] X, [NotNull] double[] Y)
		{
			double total = 0;

			// For one-dimensional arrays, equal upper bounds mean equal lengths.
			if (X.GetUpperBound(0) != Y.GetUpperBound(0))
			{
				throw new System.ArgumentException("the number of elements in X must match the number of elements in Y");
			}

			// Example: (0,0) and (3,4) give sqrt(9+16) = 5.
			for (int i = 0, loopTo = X.Length; i < loopTo; i++)
			{
				double difference = System.Math.Abs(X[i] - Y[i]);
				total += difference * difference;

			}

			return System.Math.Sqrt(total);

		}
		public static double ManhattanDistance([NotNull] double[] X, [NotNull] double[] Y)
		{
			double total = 0;

			if (X.GetUpperBound(0) != Y.GetUpperBound(0))
			{
				throw new System.ArgumentException("the number of elements in X must match the number of elements in Y");
			}

			// Example: (0,0) and (3,4) give 3+4 = 7.
			for (int i = 0, loopTo = X.Length; i < loopTo; i++)
			{
				total += System.Math.Abs(X[i] - Y[i]);
			}

			return total;

		}

		[NotNull]
		public static double[] ClusterMean([NotNull] double[][] cluster)
		{
			// An empty input throws at cluster[0].
			int m = cluster.Length;//data items
			int n = cluster[0].Length;
			double[] sum = new double[n];
			double[] mean = new double[n];

			for (int j = 0; j < n; j++)
			{
				for (int i = 0; i < m; i++)
				{
					sum[j] = sum[j] + cluster[i][j];
				}

				mean[j] = (sum[j] / m);
			}
			return mean;
		}

		/// <summary>
		/// The first clusterCount rows seed the clusters, so data needs at least that many rows.
		/// The loop ends when every mean stays put, or when a pass leaves a cluster empty. In that
		/// case the clusters from the previous pass are returned.
		/// </summary>
		[NotNull]
		public static List<Cluster> ClusterDataSet(int clusterCount, [NotNull] double[][] data)
		{
			int stop = 0;
			List<Cluster> clusters = new List<Cluster>();

			//ASSIGN INITIAL DATA
			for (int i = 0; i < clusterCount; i++)
			{
				Cluster c = new Cluster();
				c.Add(data[i]);
				clusters.Add(c);
			}
			List<Cluster> resClusters;
			while (stop != clusters.Count)
			{
				stop = 0;
				//EXECUTE THE K-MEAN NOW
				resClusters = ClusterDataSet(clusters, data);
				//IF ANY OF THE CLUSTER COUNT IS ZERO THAT MEANS NEW ROUND OF CLUSTERING IS REQUIRED
				bool success = true;
				for (int i = 0; i < clusters.Count; i++)
				{
					if (resClusters[i].Count == 0)
					{
						success = false;
						break;
					}
				}

				if (!success)
				{
					break;
				}

				//CLUSTER MEAN - COMPUTE THE CLUSTER MEAN BECAUSE ONLY THEN YOU WILL CONVERGE TO A SOLUTION
				for (int i = 0; i < clusters.Count; i++)
				{
					double[] OldMean = clusters[i].GetClusterMean();
					double[] NewMean = resClusters[i].GetClusterMean();

					if (SysMath.IsZero(EuclideanDistance(NewMean, OldMean)))
					{
						stop++;
					}
				}
				clusters = resClusters;
			}
			return clusters;
		}

		// determine the cluster that fits a particular data pointed based on cluster mean
		// keep doing this until you have a cluster mean that is same as the computed cluster mean
		//in the previous iteration 
		[NotNull]
		public static List<Cluster> ClusterDataSet([NotNull] List<Cluster> clusters, [NotNull] double[][] data)
		{
			double distance = 0;
			int length = data.Length;

			int mindistanceindex = 0;
			List<Cluster> newcluster = new List<Cluster>();
			for (int index = 0; index < clusters.Count; index++)
			{
				Cluster cl = new Cluster();

				//WE HAVE TO CREATE MATCHING DATA SET TO THAT OF CLUSTER AS IT IS A REFRESH
				newcluster.Add(cl);
			}
			// Zero clusters throws, but only after the empty result list is built.
			if (clusters.Count <= 0)
			{
				throw (new System.SystemException("Cluster Count Cannot Be Zero!"));
			}
			//FOR ALL DATA, COMPUTE THE NEW CLUSTER MEAN
			for (int index = 0; index < length; index++)
			{
				//FOR ALL CLUSTERS, COMPUTE THE DISTANCE FROM CLUSTER MEAN
				for (int classindex = 0; classindex < clusters.Count; classindex++)
				{
					double[] ClusterMeanData = clusters[classindex].GetClusterMean();
					if (classindex == 0)
					{
						distance = EuclideanDistance(data[index], ClusterMeanData);
						mindistanceindex = classindex;
					}
					else
					{
						double ldistance = EuclideanDistance(data[index], ClusterMeanData);
						// The strict comparison sends ties to the lowest cluster index.
						if (distance > ldistance)
						{
							distance = ldistance;
							mindistanceindex = classindex;
						}
					}
				}

				// therefore the current data point needs to go to the cluster mean index that is minimum
				newcluster[mindistanceindex].Add(data[index]);
			}
			//FINAL LIST OF CLUSTERS IS RETURNED
			return newcluster;
		}

	}
}
