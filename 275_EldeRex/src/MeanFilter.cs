/*
 * Smooths a stream of float arrays: each call adds one sample per array position to that
 * position's window and returns the window averages. The number of positions is fixed by the first
 * call's array length.
 */
using System.Collections.Generic;

namespace EldeRex
{
	public class MeanFilter
	{
		private bool dataInit;
		List<LinkedList<float>> dataLists;

		public MeanFilter()
		{
			dataLists = new List<LinkedList<float>>();
			dataInit = false;
		}

		public float[] filterFloat(float[] data)
		{
			for (int i = 0; i < data.Length; i++)
			{
				if (!dataInit)
				{
					dataLists.Add(new LinkedList<float>());
				}
				dataLists[i].AddLast(data[i]);
				// Caps each window at 20 values, so the 21st call drops the oldest. Each mean
				// covers at most the last 20 calls.
				if (dataLists[i].Count > 20)
				{
					dataLists[i].RemoveFirst();
				}
			}
			dataInit = true;

			float[] arr = new float[dataLists.Count];

			for (int i = 0; i < dataLists.Count; ++i)
			{
				arr[i] = (getMean(dataLists[i]));
			}

			return arr;
		}

		private float getMean(LinkedList<float> data)
		{
			float mean = 0, count = 0;
			foreach (float v in data)
			{
				mean += v;
				count++;
			}
			if (count != 0)
				mean /= count;
			return mean;
		}
	}

}
