/*
 * Smooths an image held as rows of interleaved L, a, b floats with an edge-preserving bilateral
 * filter, repeated for a chosen number of passes. Each pass splits the rows into chunks that run
 * as ProcessImageChunkTask callbacks on the thread pool. Every task writes its rows into the
 * second buffer, sets its flag in _completedTasks and raises TaskCompleted. TaskCompletedHandler
 * waits for all flags, swaps the two buffers and starts the next pass, so later passes and
 * BlurCompleted run on a pool thread.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Linq;

namespace Sketch.Sys
{
	public class BilateralBlur
	{
		private readonly int _kernalSize;
		private readonly float _rangeSigma;
		private readonly float _domainSigma;

		public event EventHandler TaskCompleted;
		public event EventHandler BlurCompleted;

		List<bool> _completedTasks = null;

		int _iterationCount = 0;
		int _iterationsToDo = 0;

		float[][] _sourceImage = null;
		float[][] _blurredImage = null;
		int _imageWidth;
		int _imageHeight;

		public void ApplyNTimesDefault(float[][] sourceLabImage, int width, int height)
		{
			ApplyNTimes(6, sourceLabImage, width, height);
		}

		/// <summary>
		/// Subscribing must come before the first pass, because each chunk task captures the
		/// TaskCompleted delegate when it is built. With n = 2, pass one writes the second buffer,
		/// the swap makes that buffer the source, and pass two writes back into sourceLabImage.
		/// </summary>
		public void ApplyNTimes(int n, float[][] sourceLabImage, int width, int height)
		{
			// n must be an even number so after the operations are done the final destination is the sourceLabImage
			_iterationCount = 0;
			_iterationsToDo = n;
			_sourceImage = sourceLabImage;
			_imageWidth = width;
			_imageHeight = height;

			TaskCompleted += TaskCompletedHandler;

			ApplyNextIteration();
		}


		void ApplyNextIteration()
		{
			if (_iterationCount < _iterationsToDo)
			{
				_iterationCount++;
				ApplyFilter(_sourceImage, _imageWidth, _imageHeight);
			}
			else
			{
				// Unsubscribing keeps a repeat call from adding the handler twice. After the last
				// swap, _sourceImage holds the newest result, and _blurredImage, sent inside the
				// Tuple, is the buffer the last pass read.
				TaskCompleted -= TaskCompletedHandler;

				// Everything is done. The source is already in the LabImage
				BlurCompleted?.Invoke(new Tuple<float[][], BilateralBlur>(_blurredImage, this), EventArgs.Empty);
			}
		}

		/// <summary>
		/// Runs once per finished chunk, on that chunk's pool thread; only a call that finds every
		/// flag true swaps and advances.
		/// </summary>
		void TaskCompletedHandler(object sender, EventArgs e)
		{
			bool allDone = true;
			for (int i = 0; i < _completedTasks.Count; i++)
			{
				if (!_completedTasks[i])
				{
					allDone = false;
					break;
				}
			}

			if (allDone)
			{
				// The buffers swap, but the one at hand is always called _sourceImage
				var tempImage = _sourceImage;
				_sourceImage = _blurredImage;
				_blurredImage = tempImage;
				ApplyNextIteration();
			}
		}

		/// <summary>
		/// A single pass: TaskCompletedHandler is not subscribed here, so nothing swaps or repeats.
		/// </summary>
		public void ApplyFilter(float[][] sourceLabImage, int width, int height)
		{
			_sourceImage = sourceLabImage;
			_imageWidth = width;
			_imageHeight = height;
			ApplyFilter();
		}

		void ApplyFilter()
		{
			LabColor.SetDefaultParams();

			int halfKernalSize = _kernalSize / 2;
			int _imageWidth3 = _imageWidth * 3;

			// Allocated once at width*3 by height and reused by every later pass.
			if (_blurredImage == null)
			{
				_blurredImage = GenericTwoDimPlaneUtilities<float>.Initialize2DPlane(_imageWidth3, _imageHeight);
			}

			float[][] domainGaussianKernal = GetDomainGaussianKernal(_kernalSize, _domainSigma, halfKernalSize);
			int processorCount = Environment.ProcessorCount;

			int chunkSize = _imageHeight / processorCount;
			if (processorCount > _imageHeight)
			{
				processorCount = _imageHeight;
				chunkSize = 1;
			}

			_completedTasks = new List<bool>();

			int rowStart, rowStop;
			int index = 0;

			for (int chunkIndex = 0; chunkIndex < processorCount; ++chunkIndex)
			{
				rowStart = chunkIndex * chunkSize;
				rowStop = (chunkIndex + 1) * chunkSize - 1;
				_completedTasks.Add(false);
				int finishedIndex = index++;
				ThreadPool.QueueUserWorkItem(new ProcessImageChunkTask(_sourceImage, _blurredImage, _rangeSigma, halfKernalSize,
					domainGaussianKernal, rowStart, rowStop, _imageWidth, _imageHeight, finishedIndex, _completedTasks, TaskCompleted).ProcessChunk);
			}

			// Takes the rows the integer division left over. With 10 rows on 4 processors, the
			// 2-row chunks cover rows 0-7, so this task takes rows 8-9. When the rows divide
			// exactly, rowStart exceeds rowStop and the task only reports completion.
			if (processorCount != 1 && processorCount % _imageHeight != 0)
			{
				rowStart = processorCount * chunkSize;
				rowStop = _imageHeight - 1;
				int finishedIndex = index;
				_completedTasks.Add(false);
				ThreadPool.QueueUserWorkItem(new ProcessImageChunkTask(_sourceImage, _blurredImage, _rangeSigma, halfKernalSize,
					domainGaussianKernal, rowStart, rowStop, _imageWidth, _imageHeight, finishedIndex, _completedTasks, TaskCompleted).ProcessChunk);
			}
		}

		private sealed class ProcessImageChunkTask
		{
			private readonly float[][] _sourceLabImage;
			private readonly float[][] _blurredImage;
			private readonly float _rangeSigma;
			private readonly int _halfKernalSize;
			private readonly float[][] _domainGaussianKernal;
			private readonly int _rowStart;
			private readonly int _rowStop;
			private readonly int _width;
			private readonly int _height;
			readonly int _finishedIndex;
			private readonly List<bool> _finished;
			readonly EventHandler _taskCompleteEventHandler;

			public ProcessImageChunkTask(float[][] sourceLabImage, float[][] blurredImage, float rangeSigma, int halfKernalSize, float[][] domainGaussianKernal,
				int rowStart, int rowStop, int width, int height, int finishedIndex, List<bool> finished, EventHandler taskCompleteEventHandler)
			{
				_sourceLabImage = sourceLabImage;
				_blurredImage = blurredImage;
				_rangeSigma = rangeSigma;
				_halfKernalSize = halfKernalSize;
				_domainGaussianKernal = domainGaussianKernal;
				_rowStart = rowStart;
				_rowStop = rowStop;
				_width = width;
				_height = height;
				_finishedIndex = finishedIndex;
				_finished = finished;
				_taskCompleteEventHandler = taskCompleteEventHandler;
			}

			/// <summary>
			/// x indexes the interleaved output, three floats per pixel, while x0 counts pixels.
			/// The flag is set before the event, so this task's own handler call already sees it
			/// finished.
			/// </summary>
			public void ProcessChunk(Object dummy)
			{
				int x;
				for (int y = _rowStart; y <= _rowStop; y++)
				{
					x = 0;
					int x0;

					for (x0 = 0; x0 < _width; x0++)
					{
						float l, a, b;
						ProcessKernal(new IntPoint(x0, y), _halfKernalSize, _sourceLabImage, _width, _height,
							_rangeSigma, _domainGaussianKernal, out l, out a, out b);

						_blurredImage[y][x] = l;
						_blurredImage[y][x + 1] = a;
						_blurredImage[y][x + 2] = b;

						x += 3;
					}
				}

				_finished[_finishedIndex] = true;
				_taskCompleteEventHandler?.Invoke(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Each entry is exp(-0.5 * d * d), where d is the larger of the row and column offsets
		/// from the centre divided by domainSigma. The centre gets 1, and an offset of 2 with
		/// domainSigma 2 gets about 0.607.
		/// </summary>
		private float[][] GetDomainGaussianKernal(int kernalSize, float domainSigma, int halfKernalSize)
		{
			float[][] kernal = GenericTwoDimPlaneUtilities<float>.Initialize2DPlane(kernalSize, kernalSize);

			for (int col = 0; col < kernalSize; col++)
			{
				for (int row = 0; row < kernalSize; row++)
				{
					int deltaX = halfKernalSize - row;
					int deltaY = halfKernalSize - col;

					float distance = Math.Max(deltaX, deltaY) / domainSigma;
					float value = (float)Math.Exp(distance * distance * -0.5f);

					kernal[row][col] = value;
				}
			}

			return kernal;
		}

		/// <summary>
		/// Weighted mean of the clipped window. Each neighbour's weight is its spatial kernel entry
		/// times exp(-0.5 * (dMax / colorSigma)^2), where dMax is the largest absolute L, a or b
		/// difference from the centre pixel, so pixels across a strong edge add little.
		/// </summary>
		static void ProcessKernal(IntPoint kernalCenter, int halfKernalSize, float[][] imageInLabColor,
				int width, int height, float colorSigma, float[][] spatialGuassianKernal, out float l, out float a, out float b)
		{
			// Find the center color
			int xCenter = kernalCenter.X;
			int widthCenter = xCenter * 3;

			int yCenter = kernalCenter.Y;
			float lCenter = imageInLabColor[yCenter][widthCenter];
			float aCenter = imageInLabColor[yCenter][widthCenter + 1];
			float bCenter = imageInLabColor[yCenter][widthCenter + 2];

			int xStart = xCenter - halfKernalSize;
			int xStop = xCenter + halfKernalSize;
			int yStart = yCenter - halfKernalSize;
			int yStop = yCenter + halfKernalSize;
			// The unclamped starts keep kernel indices aligned after clipping. With centre x 1 and
			// half size 2, xStart is clamped from -1 to 0, so the kernel column x - xOffset begins
			// at 1.
			int xOffset = xStart;
			int yOffset = yStart;

			if (xStart < 0)
			{
				xStart = 0;
			}
			if (xStop >= width)
			{
				xStop = width - 1;
			}
			if (yStart < 0)
			{
				yStart = 0;
			}
			if (yStop >= height)
			{
				yStop = height - 1;
			}

			float l2 = 0;
			float a2 = 0;
			float b2 = 0;
			float scaler = 0;

			for (int y = yStart; y <= yStop; y++)
			{
				int x2 = xStart * 3;

				for (int x = xStart; x <= xStop; x++)
				{
					float tempL = imageInLabColor[y][x2];
					float tempA = imageInLabColor[y][x2 + 1];
					float tempB = imageInLabColor[y][x2 + 2];

					// Calculate the color difference of this pixel
					float dMax = Math.Abs(tempL - lCenter);
					float temp = Math.Abs(tempA - aCenter);

					if (temp > dMax)
					{
						dMax = temp;
					}

					temp = Math.Abs(tempB - bCenter);
					if (temp > dMax)
					{
						dMax = temp;
					}

					float distance = dMax / colorSigma;
					float lookup = (float)Math.Exp(distance * distance * -0.5f);

					float colorScaler = spatialGuassianKernal[x - xOffset][y - yOffset] * lookup;
					l2 += colorScaler * tempL;
					a2 += colorScaler * tempA;
					b2 += colorScaler * tempB;
					scaler += colorScaler;

					x2 += 3;
				}
			}

			// Keeps the division finite if every weight underflows to zero.
			if (scaler <= 0)
			{
				scaler = 0.0000001f;
			}

			l = (float)Math.Round(l2 / scaler, 4);
			a = (float)Math.Round(a2 / scaler, 4);
			b = (float)Math.Round(b2 / scaler, 4);
		}
	}
}
