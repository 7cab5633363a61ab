/*
 * Holds one image's camera model and maps between world points and image pixels. The model is its
 * position, omega/phi/kappa angles, focal length and pixel size, distortion terms, ROI, and ortho
 * bounds, rotation and lean. It is read from JSON through DataClass, or from the attributes of the
 * first rdf:Description element of an XML string. GetProjectionMode picks the mapping: ortho
 * images go through bounds, rotation, scale and lean, while processed and direct images go through
 * the exterior-orientation matrix ext and back through its transpose extInverse as a ray. The
 * Inject methods and SpatialResectionProcess move the camera, the latter by iterated least squares
 * over ground points and their normalized pixels. Conversion supplies the WGS84 UTM, lon/lat and
 * spherical Mercator transforms, and ToString writes the state back to JSON that the string
 * constructor can read again.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Text.RegularExpressions;

namespace Sketch.Sys
{
	public class ImageMetadata
	{
		/// <summary>
		/// Returned by GetProjectionMode to choose the transform pair; Invalid is 0, so a default
		/// Mode value means Invalid.
		/// </summary>
		public enum Mode
		{
			Invalid = 0,
			Processed = 1,
			Ortho = 2,
			Direct = 3,
		}

		/// <summary>
		/// JSON transfer shape; Newtonsoft reads and writes these public fields under their own
		/// names, so renaming a field changes the JSON keys.
		/// </summary>
		public class DataClass
		{
			public int id;
			public string image_id;
			public int? batch_id;
			//Camera
			public double camera_pos_x;     //camera position X coordinate (matrix) in metres
			public double camera_pos_y;     //camera position Y coordinate (matrix) in metres
			public double camera_z;         //camera position Z coordinate (matrix) in metres
			public double focal_Length;     //in mm
			public double ground_z;
			public double b1;
			public double b2;
			public double k0;
			public double k1;
			public double k2;
			public double k3;
			public double p1;
			public double p2;
			//Column matrix
			public double kappa;            //rotation Kappa
			public double omega;            //rotation Phi(Omega)
			public double phi;              //rotation Phi

			public double pixel_size;       //in mm

			public double pp0_x;            //Destortion center X in mm
			public double pp0_y;            //Destortion center Y in mm


			public double raster_size_height; //in pixels
			public double raster_size_width;  //in pixels

			public double roi_offset_x;     //in ROI pixels
			public double roi_offset_y;     //in ROI pixels
			public double roi_size_width;   //in ROI pixels
			public double roi_size_height;  //in ROI pixels
			public string utm_zone;
			public string camera_params_status;
			public string orientation;      //H or V
			public string projection;       //needed to transform from source UTM to matrix coords for ortho/provisory images

			public double bounds_lf;        //geographic bounds for ortho in UTM
			public double bounds_rt;        //geographic bounds for ortho in UTM
			public double bounds_tp;        //geographic bounds for ortho in UTM
			public double bounds_bt;        //geographic bounds for ortho in UTM
			public double lean_z0;          //ortho images may 'Lean', this is the z plane that intersects at zero
			public double leanVector_x;     //Lean Intersection XY at Z0
			public double leanVector_y;     //Lean Intersection XY at Z0
			public double rotAngle;         //degrees rotated clockwise (zero = do not rotate), afterwards translate by left&top bounds

			public bool isFromImageDirectly; //do not use for structure purposes, used by client to know where this came from (directly or by .json)
			public string make;
			public string model;

			/// <summary>
			/// Newtonsoft builds this class through its only constructor and passes null for src
			/// because no JSON property matches it; the null check lets deserialization start from
			/// all-default fields that are then filled from the JSON.
			/// </summary>
			public DataClass(ImageMetadata src)
			{
				if (src != null) CopyFrom(src);
			}

			// Exchanges content from a source
			public void CopyFrom(ImageMetadata src)
			{
				// Reads the private fields of src directly, so it must stay inside ImageMetadata;
				// id and batch_id are not copied here and keep their defaults.
				image_id = src.imageId;

				orientation = src.orientation;              // H or V
				utm_zone = src.utmZone;
				camera_params_status = src.cameraParamsStatus;
				
				// Camera
				camera_pos_x = src.cameraPos.X;             // camera position X coordinate (matrix) in metres
				camera_pos_y = src.cameraPos.Y;             // camera position Y coordinate (matrix) in metres
				camera_z = src.cameraPos.Z;                 // camera position Z coordinate (matrix) in metres

				kappa = src.kappa;
				omega = src.omega;
				phi = src.phi;

				focal_Length = src.focalLength;
				b1 = src.b1;
				b2 = src.b2;
				// k0..k3 are copied only when src.k holds at least four values; otherwise they
				// stay as they were (0 for a new instance).
				if (src.k != null && src.k.Length >= 4)
				{
					k0 = src.k[0];
					k1 = src.k[1];
					k2 = src.k[2];
					k3 = src.k[3];
				}
				p1 = src.p1;
				p2 = src.p2;
				pixel_size = src.pixelSize;
				pp0_x = src.pp0.X;
				pp0_y = src.pp0.Y;
				raster_size_width = src.rasterSize.X;
				raster_size_height = src.rasterSize.Y;
				roi_offset_x = src.roiOffset.X;
				roi_offset_y = src.roiOffset.Y;
				roi_size_width = src.roiSize.X;
				roi_size_height = src.roiSize.Y;

				ground_z = src.groundZ;
				projection = src.projection;
				bounds_bt = src.bounds_bt;                  // Used for ortho
				bounds_lf = src.bounds_lf;                  // geographic bounds for ortho in UTM
				bounds_rt = src.bounds_rt;                  // geographic bounds for ortho in UTM
				bounds_tp = src.bounds_tp;                  // geographic bounds for ortho in UTM

				leanVector_x = src.lean.X;                  // Ortho images may 'Lean', this is the intersection
				leanVector_y = src.lean.Y;
				lean_z0 = src.lean.Z;                       // at Z0
				rotAngle = src.rotAngle;                    // If Ortho is rotated

				isFromImageDirectly = src.isFromImageDirectly;
				make = src.make;
				model = src.model;
			}
		}	//class DataClass

		/// <summary>
		/// Both in millimetres; GetFrameSizeMMxy multiplies pixelSize by the raster size to get the
		/// sensor size in mm.
		/// </summary>
		public double focalLength { get; set; }
		public double pixelSize { get; set; }
		/// <summary>
		/// Set to true at the end of a JSON load; set to false for null data, an empty JSON result,
		/// XML without rdf:Description, or a failed zone check.
		/// </summary>
		public bool Valid { get; private set; }
		public PointD CameraPos { get { return cameraPos; } }
		/// <summary>
		/// Packs the angles as X = omega, Y = phi, Z = kappa in a new PointD each call;
		/// SpatialResection adds its angle corrections in this same order.
		/// </summary>
		public PointD OmegaPhiKappa { get { return new PointD(omega, phi, kappa); } }

		/// <summary>
		/// Changes only the position; ext does not depend on position, so the matrices need no
		/// rebuild here.
		/// </summary>
		public void SetCameraPosition(PointD value)
		{
			cameraPos = value;
		}

		/// <summary>
		/// Refines position and angles in place from matched ground points and normalized pixels,
		/// returning a status code instead of throwing.
		/// </summary>
		public SpatialResectionResult SpatialResectionProcess(List<PointD> modelSketchPoints, List<PointD> pixelPoints)
		{
			return SpatialResection.SpatialResectionProcess(this, modelSketchPoints, pixelPoints);
		}

		/// <summary>
		/// Gauss–Newton style camera fit: each pass linearizes around the current estimate, solves
		/// six corrections and adds them until they become small.
		/// </summary>
		private class SpatialResection
		{
			/// <summary>
			/// Needs a Valid input and equal-length lists of at least three points;
			/// normalizedPixels are fractions of the raster size, not pixels.
			/// </summary>
			public static SpatialResectionResult SpatialResectionProcess(ImageMetadata input, List<PointD> models, List<PointD> normalizedPixels)
			{
				// Invalid input returns early before anything in input is read or changed.
				if (input == null || !input.Valid) { return SpatialResectionResult.SR_RESULT_ERROR_SOURCE_OR_RESECTION_IMAGE_ARE_NULL; }
				if (models == null || normalizedPixels == null || models.Count != normalizedPixels.Count) { return SpatialResectionResult.SR_RESULT_ERROR_POINT_DATA_INVALID; }
				// Each point gives two equations (x and y) against six unknowns, so three points
				// give the minimum six rows.
				if (models.Count < 3) { return SpatialResectionResult.SR_RESULT_ERROR_NOT_ENOUGH_POINTS; }
				int numcol = 6;
				int numrows = 2 * normalizedPixels.Count;
				if (numrows < numcol) { return SpatialResectionResult.SR_RESULT_ERROR_NOT_ENOUGH_POINTS_NUM_ROWS; }

				// Focal length and photo coordinates are both converted to metres so the equation
				// terms share units with the world coordinates.
				double focal = input.focalLength / 1000;       // convert from mm to metres
				PointD rasterPixels = input.GetRasterSize();
				PointD initialCameraPos = input.CameraPos;
				PointD omegaPhiKappa = input.OmegaPhiKappa;

				// Example: raster 4000×3000 and normalized (0.75, 0.25) give pixel (3000, 750).
				List<PointD> denormalizedPixels = new List<PointD>();
				for (int i = 0; i < normalizedPixels.Count; i++)
				{
					PointD normalized = normalizedPixels[i];
					denormalizedPixels.Add(new PointD(normalized.X * rasterPixels.X, normalized.Y * rasterPixels.Y, 0));
				}

				// te counts passes; the check below fires when te reaches 20, so at most 19
				// systems are solved before the error is returned.
				int te = 0;
				bool ciclo = true;
				while (ciclo)
				{
					te++;
					if (te >= 20) { return SpatialResectionResult.SR_RESULT_ERROR_REACHED_20TH_ITERATION; }

					// Same rotation rows as CalcExteriorOrientationMatrix, recomputed from the
					// current angle estimate on every pass.
					PointD sinVector = new PointD(Math.Sin(omegaPhiKappa.X), Math.Sin(omegaPhiKappa.Y), Math.Sin(omegaPhiKappa.Z));
					PointD cosVector = new PointD(Math.Cos(omegaPhiKappa.X), Math.Cos(omegaPhiKappa.Y), Math.Cos(omegaPhiKappa.Z));
					PointD m11 = new PointD(cosVector.Y * cosVector.Z, cosVector.X * sinVector.Z + sinVector.X * sinVector.Y * cosVector.Z, sinVector.X * sinVector.Z - cosVector.X * sinVector.Y * cosVector.Z);
					PointD m12 = new PointD(-cosVector.Y * sinVector.Z, cosVector.X * cosVector.Z - sinVector.X * sinVector.Y * sinVector.Z, sinVector.X * cosVector.Z + cosVector.X * sinVector.Y * sinVector.Z);
					PointD m13 = new PointD(sinVector.Y, -sinVector.X * cosVector.Y, cosVector.X * cosVector.Y);
					
					// A fresh solver is needed on each pass because MuxMatrix adds into its output
					// matrices and they must start at zero.
					LeastSquares leastSquares = new LeastSquares(numrows, numcol);
					for (int i = 0; i < models.Count; i++)
					{
						// Point i fills row 2i with its x equation and row 2i+1 with its y
						// equation.
						int lsqrRownum1 = 2 * i;
						int lsqrRownum2 = lsqrRownum1 + 1;
						PointD diff = models[i] - initialCameraPos;
					
						// Photo coordinates in mm relative to pp0, with the distortion model
						// applied when AllowDistortion is true.
						PointD photoCoordXY = input.TransformPixelToPhotoCoord(denormalizedPixels[i]);

						double x = photoCoordXY.X / 1000;   // convert from mm to metres
						double y = photoCoordXY.Y / 1000;   // convert from mm to metres

						double m13DOTdiff = m13.DotProduct(diff);
						double m11DOTdiff = m11.DotProduct(diff);
						double m12DOTdiff = m12.DotProduct(diff);


						// Coefficients of the x equation; columns 0–2 pair with the position
						// correction and 3–5 with the angle corrections, matching how
						// GetCameraOffset and GetOmegaPhiKappaOffset read xm.
						PointD dAX = (m13 * x + m11 * focal) / m13DOTdiff;
						double dAY = x / m13DOTdiff * (-diff.Y * m13.Z + diff.Z * m13.Y) + focal / m13DOTdiff * (-diff.Y * m11.Z + diff.Z * m11.Y);
						double dAZ = (
							x / m13DOTdiff * (
									diff.X * cosVector.Y +
									diff.Y * sinVector.X * sinVector.Y +
									diff.Z * -cosVector.X * sinVector.Y
								) + (
									focal / m13DOTdiff * (
										diff.X * (-sinVector.Y * cosVector.Z) +
										diff.Y * sinVector.X * cosVector.Y * cosVector.Z +
										diff.Z * (-cosVector.X * cosVector.Y * cosVector.Z)
									)
								)
							);
						double dAOMEGA = focal / m13DOTdiff * m12DOTdiff;
						double dAPHI = (m13DOTdiff * x + focal * m11DOTdiff) / m13DOTdiff;

						// Same layout as the x equation above, built for the y photo coordinate
						// with m12 in place of m11.
						PointD dBX = (m13 * y + m12 * focal) / m13DOTdiff;
						double dBY = y / m13DOTdiff * (-diff.Y * m13.Z + diff.Z * m13.Y) + focal / m13DOTdiff * (-diff.Y * m12.Z + diff.Z * m12.Y);
						double dBZ = (
								y / m13DOTdiff * (
									diff.X * cosVector.Y +
									diff.Y * sinVector.X * sinVector.Y +
									diff.Z * -cosVector.X * sinVector.Y
								) + (
									focal / m13DOTdiff * (
										diff.X * sinVector.Y * sinVector.Z +
										diff.Y * (-sinVector.X * cosVector.Y * sinVector.Z) +
										diff.Z * cosVector.X * cosVector.Y * sinVector.Z
									)
								)
							);

						double dBOMEGA = -(focal / m13DOTdiff) * m11DOTdiff;
						double dBPHI = (m13DOTdiff * y + focal * m12DOTdiff) / m13DOTdiff;

						// The position derivatives are negated because diff is model point minus
						// camera, so moving the camera changes diff with the opposite sign.
						leastSquares.am[lsqrRownum1][0] = -dAX.X;
						leastSquares.am[lsqrRownum1][1] = -dAX.Y;
						leastSquares.am[lsqrRownum1][2] = -dAX.Z;
						leastSquares.am[lsqrRownum1][3] = dAY;
						leastSquares.am[lsqrRownum1][4] = dAZ;
						leastSquares.am[lsqrRownum1][5] = dAOMEGA;

						leastSquares.am[lsqrRownum2][0] = -dBX.X;
						leastSquares.am[lsqrRownum2][1] = -dBX.Y;
						leastSquares.am[lsqrRownum2][2] = -dBX.Z;
						leastSquares.am[lsqrRownum2][3] = dBY;
						leastSquares.am[lsqrRownum2][4] = dBZ;
						leastSquares.am[lsqrRownum2][5] = dBOMEGA;

						// Right-hand side of each row; with r = 1 lm has a single column.
						leastSquares.lm[lsqrRownum1][0] = -dAPHI;
						leastSquares.lm[lsqrRownum2][0] = -dBPHI;
					}

					leastSquares.SolveSys();
					// A singular normal matrix divides by zero in Invert and gives NaN or
					// infinity; this stops before such values reach the camera.
					if (!leastSquares.IsSolvedValid()) { return SpatialResectionResult.SR_RESULT_ERROR_SOLVING_LEAST_SQUARES; }
					// The loop flag is taken before the corrections are added, so the last, small
					// correction is still applied.
					ciclo = leastSquares.ShouldLoopAgain();
					var offsetPos = leastSquares.GetCameraOffset();
					var offsetRot = leastSquares.GetOmegaPhiKappaOffset();
					initialCameraPos += offsetPos;
					omegaPhiKappa += offsetRot;
				}

				// Results are written only on success; every error return leaves the input camera
				// unchanged.
				input.InjectCameraExtrinsics(initialCameraPos, omegaPhiKappa);
				return SpatialResectionResult.SR_RESULT_SUCCESS;
			}

			/// <summary>
			/// Solves the overdetermined system am·x = lm by normal equations, x = (amᵀam)⁻¹amᵀlm,
			/// using jagged arrays.
			/// </summary>
			public class LeastSquares
			{
				/// <summary>
				/// n is the number of equations (rows), m the number of unknowns, r the number of
				/// right-hand-side columns.
				/// </summary>
				private readonly int n;
				private readonly int m;
				private readonly int r;

				/// <summary>
				/// am and lm are filled by the caller before SolveSys; xm holds the solution
				/// afterwards.
				/// </summary>
				public double[][] am;
				private double[][] amt;
				private double[][] cm;
				private double[][] dm;
				private double[][] em;
				public double[][] lm;
				public double[][] xm;
				private double[][] ax;
				private double[][] v;
				private double[][] vt;
				private double[][] vtv;
				public double[][] desv;
				public double varr;
				public double globalDesv;

				/// <summary>
				/// All work matrices are allocated zeroed here; dm has one extra column that Invert
				/// uses as scratch space.
				/// </summary>
				public LeastSquares(int n, int m, int rin = 1)
				{
					this.n = n;
					this.m = m;
					r = rin;
					am = CreateMatrix(n, m);
					amt = CreateMatrix(m, n);
					cm = CreateMatrix(m, m);
					dm = CreateMatrix(m, m + 1);
					em = CreateMatrix(m, n);

					lm = CreateMatrix(n, r);
					xm = CreateMatrix(m, r);
					ax = CreateMatrix(n, r);
					v = CreateMatrix(n, r);
					vt = CreateMatrix(r, n);
					vtv = CreateMatrix(r, r);
					desv = CreateMatrix(m, r);
				}

				private double[][] CreateMatrix(int rows, int columns)
				{
					double[][] m = new double[rows][];
					for (int i = 0; i < rows; i++)
					{
						m[i] = new double[columns];
					}
					return m;
				}

				/// <summary>
				/// Call once per instance: the MuxMatrix products add into cm, em and xm, so a
				/// second call would add to the first results.
				/// </summary>
				public void SolveSys(bool calculateErrorDebug = false)
				{
					for (int i = 0; i < n; i++)
					{
						for (int j = 0; j < m; j++)
						{
							amt[j][i] = am[i][j];
						}
					}

					// cm = amᵀ·am, the m×m normal matrix.
					MuxMatrix(cm, amt, am, m, n, m);

					// Copies cm into dm so the inversion does not overwrite cm and has the scratch
					// column it needs.
					for (int i = 0; i < m; i++)
					{
						for (int j = 0; j < m; j++)
						{
							dm[i][j] = cm[i][j];
						}
					}

					Invert(dm);
					MuxMatrix(em, dm, amt, m, m, n);
					// em = (amᵀam)⁻¹amᵀ, then xm = em·lm gives the least-squares corrections.
					MuxMatrix(xm, em, lm, m, n, r);

					// Optional statistics: residuals v = am·xm − lm, variance vᵀv/(n−m), and
					// per-unknown deviation from the inverse's diagonal.
					if (calculateErrorDebug)
					{
						MuxMatrix(ax, am, xm, n, m, r);

						for (int i = 0; i < n; i++)
						{
							for (int j = 0; j < r; j++)
							{
								v[i][j] = ax[i][j] - lm[i][j];
							}
						}

						for (int i = 0; i < n; i++)
						{
							for (int j = 0; j < r; j++)
							{
								vt[j][i] = v[i][j];
							}
						}

						MuxMatrix(vtv, vt, v, r, n, r);
						// With n equal to m this divides by zero, so the statistics need more
						// equations than unknowns.
						varr = vtv[0][0] / (n - m);
						globalDesv = Math.Sqrt(varr);

						for (int i = 0; i < m; i++)
						{
							desv[i][0] = globalDesv * Math.Sqrt(dm[i][i]);
						}
					}
				}

				/// <summary>
				/// In-place Gauss–Jordan inversion of the leading m×m block. For each diagonal k,
				/// column m is set to the unit vector e_k and row k is divided by its pivot. Column
				/// k is then eliminated from every other row, and the scratch column is copied into
				/// column k. Example with m = 1: [4] becomes [1, 0.25] after the division, then
				/// column 0 takes 0.25 = 1/4.
				/// </summary>
				private void Invert(double[][] matrix)
				{
					double pivot;
					int diagonalIndex;
					for (diagonalIndex = 0; diagonalIndex < m; diagonalIndex++)
					{
						//Init values of column
						for (int i = 0; i < m; i++)
						{
							matrix[i][m] = 0;
						}
						matrix[diagonalIndex][m] = 1;

						// No row swaps are made, so a zero on the diagonal divides by zero and
						// yields infinity or NaN, which IsSolvedValid then sees.
						pivot = matrix[diagonalIndex][diagonalIndex];
						for (int j = 0; j < m + 1; j++)
						{
							//Divide row by pivot
							matrix[diagonalIndex][j] /= pivot;
						}
						//Run row operations
						for (int i = 0; i < m; i++)
						{
							//Ignore the pivot row
							if (diagonalIndex != i)
							{
								pivot = matrix[i][diagonalIndex];
								for (int j = 0; j < m + 1; j++)
								{
									matrix[i][j] -= matrix[diagonalIndex][j] * pivot;
								}
							}
						}

						//Copy the result from the created column into our array
						for (int i = 0; i < m; i++)
						{
							// After this copy, column diagonalIndex holds the inverse's column
							// while the other columns are still mid-elimination.
							matrix[i][diagonalIndex] = matrix[i][m];
						}
					}
				}

				/// <summary>
				/// Tests each entry of the first row of xm; with r = 1 that is xm[0][0], the X
				/// position correction.
				/// </summary>
				public bool IsSolvedValid()
				{
					for (int i = 0; i < xm[0].Length; i++)
					{
						double val = xm[0][i];
						if (double.IsNaN(val) || double.IsInfinity(val))
						{
							return false;
						}
					}

					return true;
				}

				/// <summary>
				/// Loops again while any correction is at or above its limit: 0.01 for the three
				/// position entries and 0.00001 for the three angle entries. Example: (0.005,
				/// 0.002, 0.009, 2e-6, 0, 0) stops the loop, but an angle correction of 3e-5 keeps
				/// it going.
				/// </summary>
				public bool ShouldLoopAgain()
				{
					for (int i = 0; i < m; i++)
					{
						if (Math.Abs(xm[i][0]) >= (i % 6 < 3 ? 0.01 : 0.00001))
						{
							return true;
						}
					}

					return false;
				}

				public PointD GetCameraOffset()
				{
					return new PointD(xm[0][0], xm[1][0], xm[2][0]);
				}

				public PointD GetOmegaPhiKappaOffset()
				{
					return new PointD(xm[3][0], xm[4][0], xm[5][0]);
				}

				/// <summary>
				/// C = A·B with A n×m and B m×r; results are added into C, so C must be all zero
				/// beforehand.
				/// </summary>
				private void MuxMatrix(double[][] C, double[][] A, double[][] B, int n, int m, int r)
				{
					for (int i = 0; i < n; i++)
					{
						var arowi = A[i];
						var crowi = C[i];
						for (int k = 0; k < m; k++)
						{
							var arowiColumnk = arowi[k];
							var browk = B[k];

							for (int j = 0; j < r; j++)
							{
								crowi[j] += arowiColumnk * browk[j];
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Status of SpatialResectionProcess; SR_RESULT_SUCCESS is 0, so a default value of this
		/// enum reads as success.
		/// </summary>
		public enum SpatialResectionResult
		{
			SR_RESULT_SUCCESS = 0,
			SR_RESULT_ERROR_NOT_ENOUGH_POINTS_NUM_ROWS = 1,
			SR_RESULT_ERROR_NOT_ENOUGH_POINTS = 2,                              // 3 points needed for resection //
			SR_RESULT_ERROR_NO_IMAGES_NODES_BINDED = 3,
			SR_RESULT_ERROR_REACHED_20TH_ITERATION = 4,
			SR_RESULT_ERROR_SOLVING_LEAST_SQUARES = 5,
			SR_RESULT_ERROR_NOT_ENOUGH_POINTS_FOR_RESECTION = 6,                //3 or more points needed for resection//
			SR_RESULT_ERROR_SOURCE_OR_RESECTION_IMAGE_ARE_NULL = 7,
			SR_RESULT_ERROR_POINT_DATA_INVALID = 8,
			SR_RESULT_ERROR_IMAGE_SOURCE_NOT_ALLOWED_IN_THIS_MODE = 9,
			SR_RESULT_ERROR_BAD_PROJECTION = 10,
			SR_RESULT_ERROR_NOT_ENOUGH_MANUALLY_ORIENTED_IMAGES = 11,
			SR_RESULT_ERROR_NOT_ENOUGH_NOT_MANUALLY_IMAGES = 12,
		}

		// class private variables

		private readonly double DISTORTION_THRESHOLD = 0.5;


		/// <summary>
		/// The JSON or XML text passed to the constructor; kept so the loaders can parse it.
		/// </summary>
		private string originalData;

		private int id;
		private int? batchId;
		private string imageId;

		/// <summary>
		/// World (UTM) camera position; TransformWorldToPixel subtracts it and the perspective rays
		/// start from it.
		/// </summary>
		private PointD cameraPos;
		private double kappa;
		private double omega;
		private double phi;

		/// <summary>
		/// Degrees, summed from the Gimbal and Flight XML attributes before conversion to
		/// omega/phi/kappa.
		/// </summary>
		private double yaw;
		private double pitch;
		private double roll;

		private bool isFromImageDirectly;
		private string make;
		private string model;

		/// <summary>
		/// Distortion terms shared by TransformPhotoCoordToPixel and TransformPixelToPhotoCoord; k
		/// must hold four values when AllowDistortion is true.
		/// </summary>
		private double b1;
		private double b2;
		private double[] k;
		private double p1;
		private double p2;
		private Vec2 pp0;               // destortion center
		private Vec2 rasterSize;        // in pixels
		private Vec2 roiOffset;         // in ROI pixels
		private Vec2 roiSize;           // in ROI pixel

		private double groundZ;
		private string orientation;         // H or V
		private string utmZone;
		private string cameraParamsStatus;  // MATRIX or PROVISORIO (just means pass or get params from json document)
		private string projection;          // needed to transform from source UTM to matrix coords for ortho/provisory images

		private double bounds_lf;        // geographic bounds for ortho in UTM
		private double bounds_rt;        // geographic bounds for ortho in UTM
		private double bounds_tp;        // geographic bounds for ortho in UTM
		private double bounds_bt;        // geographic bounds for ortho in UTM
		private PointD lean;            // ortho images may 'Lean', this is the z plane that intersects at zero
		private double rotAngle;        // degrees rotated clockwise (zero = do not rotate), afterwards translate by left&top bounds

		/// <summary>
		/// ext turns camera-relative world vectors into photo axes; extInverse is its transpose and
		/// turns photo directions back into world directions.
		/// </summary>
		private Mat4 ext;
		private Mat4 extInverse;

		/// <summary>
		/// Zone used by the ortho reprojections and by ZoneMatchCheckIfOrthoValidation;
		/// UpdateXMLDependantVariables sets it from the camera position.
		/// </summary>
		public int UTMzoneInput;

		/// <summary>
		/// Raw XML values: X is longitude, Y latitude, Z the summed altitudes; they become
		/// cameraPos only in UpdateXMLDependantVariables.
		/// </summary>
		private double cameraPosX;
		private double cameraPosY;
		private double cameraPosZ;

		/// <summary>
		/// Static, so one setting covers every instance; distortion steps run only while it is
		/// true, and it defaults to false.
		/// </summary>
		private static bool AllowDistortion;

		// Construct from string
		// data is JSON or XML (XML only when isFromImage = true)
		public ImageMetadata(string data, bool isFromImage)
		{
			// Null data leaves the instance invalid without parsing; malformed JSON or XML throws
			// from the parser instead of setting Valid.
			originalData = data;
			if (originalData == null) { Valid = false; return; }
			isFromImageDirectly = isFromImage;
			// isFromImage selects the parser; for JSON the flag is later replaced by the value
			// stored in the JSON.
			if (isFromImage)
			{
				ConstructFromXML();
			}
			else
			{
				ConstructFromJSON();
			}
		}

		public ImageMetadata(string data) : this(data, false)
		{
		}

		// Reconstruct from JSON data
		private void ConstructFromJSON()
		{
			// Null JSON values are skipped, so those fields keep DataClass defaults (0, null,
			// false) instead of raising errors.
			JsonSerializerSettings jsonConvertSettings = new JsonSerializerSettings();
			jsonConvertSettings.NullValueHandling = NullValueHandling.Ignore;

			DataClass deserialized = JsonConvert.DeserializeObject<DataClass>(originalData, jsonConvertSettings);

			// Empty or "null" JSON text deserializes to null.
			if (deserialized == null) { Valid = false; return; }
			id = deserialized.id;
			imageId = deserialized.image_id;
			batchId = deserialized.batch_id;
			orientation = deserialized.orientation;
			utmZone = deserialized.utm_zone;
			cameraParamsStatus = deserialized.camera_params_status;

			// Camera
			cameraPos = new PointD(deserialized.camera_pos_x, deserialized.camera_pos_y, deserialized.camera_z);
			kappa = deserialized.kappa;
			omega = deserialized.omega;
			phi = deserialized.phi;

			focalLength = deserialized.focal_Length;
			b1 = deserialized.b1;
			b2 = deserialized.b2;
			// Always a four-element array after a JSON load, as the distortion code indexes
			// k[0]..k[3].
			k = new double[4] { deserialized.k0, deserialized.k1, deserialized.k2, deserialized.k3 };
			p1 = deserialized.p1;
			p2 = deserialized.p2;
			pixelSize = deserialized.pixel_size;
			pp0 = new Vec2(deserialized.pp0_x, deserialized.pp0_y);
			SetRasterSize(deserialized.raster_size_width, deserialized.raster_size_height);
			roiOffset = new Vec2(deserialized.roi_offset_x, deserialized.roi_offset_y);
			roiSize = new Vec2(deserialized.roi_size_width, deserialized.roi_size_height);

			groundZ = deserialized.ground_z;
			projection = deserialized.projection;
			bounds_bt = deserialized.bounds_bt;                  // used by ortho
			bounds_lf = deserialized.bounds_lf;                  // geographic bounds for ortho in UTM
			bounds_rt = deserialized.bounds_rt;                  // geographic bounds for ortho in UTM
			bounds_tp = deserialized.bounds_tp;                  // geographic bounds for ortho in UTM
			lean = new PointD(deserialized.leanVector_x, deserialized.leanVector_y, deserialized.lean_z0); // Ortho images may 'Lean', this is the intersection
																																		   // at Z0
			rotAngle = deserialized.rotAngle;                    // If Ortho is rotated CW by some amount
			// The stored flag replaces the constructor argument, so JSON written from an XML-built
			// image is still treated as Direct.
			isFromImageDirectly = deserialized.isFromImageDirectly;
			// Gives direct images a projection so the StartsWith calls in the ortho code and zone
			// check do not meet null.
			if (projection == null && isFromImageDirectly)
			{
				projection = "LatLon";
			}

			make = deserialized.make;
			model = deserialized.model;

			// Rebuilds ext and extInverse from the loaded angles before any transform uses them.
			AssignOrientationMatrices();
			Valid = true;
		}

		//Reconstruct from XML
		private void ConstructFromXML()
		{
			XmlDocument doc = new XmlDocument();
			// With no resolver, XmlDocument does not fetch external DTDs or entities referenced by
			// the text.
			doc.XmlResolver = null;
			doc.LoadXml(originalData);

			// Only the first rdf:Description element is read; its attributes carry the camera
			// values.
			XmlNodeList descriptions = doc.GetElementsByTagName("rdf:Description");
			if (descriptions == null || descriptions.Count < 1)
			{
				Valid = false;
				return;
			}

			var desc = descriptions[0];

			// Marks the parameters as coming straight from the image.
			cameraParamsStatus = "Direct";
			foreach (XmlAttribute key in desc.Attributes)
			{
				// LocalName drops the namespace prefix, so a prefixed attribute still matches its
				// case in HandleXMLField.
				HandleXMLField(key.LocalName, key.Value);
			}

			// Converts the collected raw values once every attribute has been read.
			UpdateXMLDependantVariables();
		}

		/// <summary>
		/// Turns the raw lon/lat/altitude and yaw/pitch/roll into cameraPos, UTMzoneInput and the
		/// omega/phi/kappa fields. CalculateZone returns a positive zone, so LonLatToUTM adds no
		/// 10,000,000 m false northing here. The angles are written through out parameters, not
		/// SetCameraRotation, so ext and extInverse are not rebuilt by this method.
		/// </summary>
		public void UpdateXMLDependantVariables()
		{
			// Get UTM info
			int autoZone = Conversion.CalculateZone(cameraPosX, cameraPosY);
			PointD pos = ImageMetadata.Conversion.LonLatToUTM(cameraPosX, cameraPosY, autoZone);

			UTMzoneInput = autoZone;
			cameraPos = pos.SetZ(cameraPosZ);
			CalculateOmegaPhiKappaForDirect(yaw, pitch, roll, out omega, out phi, out kappa);
		}

		/// <summary>
		/// Unknown field names are ignored. A value that fails to parse gives 0: the summed fields
		/// then add nothing, but Latitude and Longitude are set to 0.
		/// </summary>
		public void HandleXMLField(string field, string value)
		{
			switch (field)
			{
				case "Make": make = value; break;
				case "Model": model = value; break;
				// InvariantCulture makes "45.5" parse the same on every locale; NumberStyles.Any
				// also accepts signs, exponents and thousands separators.
				case "Latitude": double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out cameraPosY); break;
				case "Longitude": double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out cameraPosX); break;
				// Used when some of the altitudes are not recorded (addition is done)
				case "AbsoluteAltitude":
				// Both altitude fields add into cameraPosZ, so when both are present the result is
				// their sum, e.g. 100 + 30 = 130.
				case "RelativeAltitude": double newZ; double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out newZ); cameraPosZ += newZ; break;
				case "GimbalRollDegree":
				// Gimbal and flight angles of one axis add together, e.g. gimbal yaw 10 and flight
				// yaw 5 give yaw 15.
				case "FlightRollDegree": double newRoll; double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out newRoll); roll += newRoll; break;
				case "GimbalYawDegree":
				case "FlightYawDegree": double newYaw; double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out newYaw); yaw += newYaw; break;
				case "GimbalPitchDegree":
				case "FlightPitchDegree": double newPitch; double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out newPitch); pitch += newPitch; break;
			}
		}

		//Set JSON data from imagemetadata content
		public override string ToString()
		{
			// Indented JSON in DataClass form, readable by the string constructor.
			return JsonConvert.SerializeObject(new DataClass(this), Newtonsoft.Json.Formatting.Indented);
		}

		// Inject Camera (from workbench)
		public void InjectCameraExtrinsics(PointD position, PointD omegaPhiKappa)
		{
			// Sets the position and goes through SetCameraRotation so ext and extInverse match the
			// new angles.
			cameraPos = position;
			SetCameraRotation(omegaPhiKappa.X, omegaPhiKappa.Y, omegaPhiKappa.Z);
		}

		// Moves the camera sideways and up/down by a drag in normalized image coordinates
		public void InjectPan(PointD fromImageNormed, PointD toImageNormed)
		{
			// The drag is scaled by 5 into world units. Example: a drag of (0.1, 0.02) gives delta
			// (0.5, 0.1), so the camera moves 0.1 along up and 0.5 against the right vector.
			PointD delta = (toImageNormed - fromImageNormed) * 5.0;
			Ray forwardRay = GetCameraForwardRay();
			PointD upVector = GetCameraUpVector();
			// Right is forward × up, normalized so the pan step length does not depend on the
			// vectors' lengths.
			PointD rightVector = PointD.CrossProduct(forwardRay.Direction, upVector).Normalize();
			PointD upOffset = upVector * delta.Y;
			PointD rightOffset = rightVector * -delta.X;
			PointD newPosition = CameraPos + upOffset + rightOffset;
			SetCameraPosition(newPosition);
		}

		// Moves the camera along its viewing direction by a vertical drag
		public void InjectZoom(PointD fromImageNormed, PointD toImageNormed)
		{
			// Only the vertical drag counts: a drag of 0.1 moves the camera 0.3 along the forward
			// ray direction.
			double amount = ((toImageNormed - fromImageNormed) * 3.0).Y;
			PointD offset = GetCameraForwardRay().Direction.ScaledVector(amount);
			PointD newPosition = CameraPos + offset;
			SetCameraPosition(newPosition);
		}

		// Changes omega and phi by a drag
		public void InjectRotate(PointD fromImageNormed, PointD toImageNormed)
		{
			PointD delta = toImageNormed - fromImageNormed;
			double newKappa = kappa;
			// Drag values are added straight to the angles in radians; a horizontal drag of 0.5
			// turns phi by 0.5 rad (about 28.6°).
			double newPhi = phi + delta.X;
			double newOmega = omega + delta.Y;
			SetCameraRotation(newOmega, newPhi, newKappa);
		}

		// Changes kappa by a horizontal drag
		public void InjectRotateRoll(PointD fromImageNormed, PointD toImageNormed)
		{
			PointD delta = toImageNormed - fromImageNormed;
			// Only the horizontal drag is used, added to kappa in radians.
			double newKappa = kappa + delta.X;
			double newPhi = phi;
			double newOmega = omega;
			SetCameraRotation(newOmega, newPhi, newKappa);
		}

		/// <summary>
		/// Every change of the angles should go through here so ext and extInverse stay consistent
		/// with omega, phi and kappa.
		/// </summary>
		private void SetCameraRotation(double omega_in, double phi_in, double kappa_in)
		{
			omega = omega_in;
			phi = phi_in;
			kappa = kappa_in;
			AssignOrientationMatrices();
		}

		/// <summary>
		/// Raster size in pixels; the ROI scale, sensor size in mm and ortho scales are all derived
		/// from it.
		/// </summary>
		public void SetRasterSize(double width, double height) { rasterSize = new Vec2(width, height); }

		/// <summary>
		/// Called when we create a new imaged from there importing basemap, we need to check that UTM of client, and image match
		/// </summary>
		public void ZoneMatchCheckIfOrthoValidation()
		{
			// Projection must be non-null here. LatLon and SphericalMercator images pass
			// unchanged; a UTM projection must name the same zone as UTMzoneInput, and any other
			// projection clears Valid. The method never sets Valid to true.
			string projectionFlag = projection;
			if (projectionFlag.StartsWith("LatLon"))
			{
				return;
			}

			if (projectionFlag == "SphericalMercator")
			{
				return;
			}

			if (projectionFlag.StartsWith("UTM"))
			{
				// "UTM32N" becomes "32N", which GetZone reads as 32; "UTM33S" gives −33.
				projectionFlag = projectionFlag.Substring("UTM".Length);
				int tempZone;
				// The success flag is ignored; a failed parse leaves tempZone 0, which fails the
				// comparison unless UTMzoneInput is also 0.
				GetZone(projectionFlag, out tempZone);
				if (tempZone != this.UTMzoneInput)
				{
					Valid = false;
					return;
				}
			}
			else
			{
				Valid = false;
			}
		}

		// Output zone index (-60 to 60)
		public bool GetZone(out int zone) { return GetZone(utmZone, out zone); }
		/// <summary>
		/// Returns false with outzone 0 for blank text or text with no digits or N/S. The first
		/// match must be the number, and a following S makes it negative. Example: "32S" gives −32,
		/// while "S32" starts with "S" and returns false.
		/// </summary>
		private bool GetZone(string zone, out int outzone)
		{
			if (string.IsNullOrWhiteSpace(zone)) { outzone = 0; return false; }
			MatchCollection matches = Regex.Matches(zone, @"(\d+)|(N|S)");
			if (matches.Count < 1) { outzone = 0; return false; }
			if (!int.TryParse(matches[0].Value, out outzone)) { return false; }
			if (matches.Count > 1 && matches[1].Value.ToLower().Equals("s")) { outzone = outzone * -1; }
			return true;
		}

		////////////////////////////////////////////////////
		///// Conversions

		/// <summary>

		/// The main purpose of this class is to convert from UTM to latitude and longitude, and vice versa

		/// </summary>
		public static class Conversion
		{
			//WGS84
			const double MAJOR_SEMI_AXIS = 6378137;
			/// <summary>
			/// WGS84 semi-major axis in metres and first eccentricity squared; the prime value is
			/// e²/(1−e²).
			/// </summary>
			const double ECCENTRICITY_SQUARED = 0.00669438;
			const double ECCENTRICITY_PRIME_SQUARED = ECCENTRICITY_SQUARED / (1 - ECCENTRICITY_SQUARED);

			/// <summary>

			/// Transform latlong coordinate in utm coordinate with WGS84

			/// </summary>

			public static PointD LonLatToUTM(PointD lonlat, int zone)
			{
				// Argument order is lon, lat (X, Y).
				return LonLatToUTM(lonlat.X, lonlat.Y, zone);
			}

			public static PointD LonLatToUTM(double lon, double lat, int zone)
			{
				// Longitude is wrapped into [−180, 180] first, e.g. 190 becomes −170.
				while (lon < -180)
					lon += 360;

				while (lon > 180)
					lon -= 360;

				// Zone 0 means the zone is derived from the point itself.
				if (zone == 0)
				{
					zone = CalculateZone(lon, lat);
				}

				// Central meridian of the zone: zone 32 gives (32−1)·6 − 180 + 3 = 9°. a0..a6 are
				// the series coefficients for the meridian arc length.
				var conversionStuff = new
				{
					center = (Math.Abs(zone) - 1) * 6 - 180 + 3,

					a0 = 1 - (ECCENTRICITY_SQUARED / 4.0 + 3.0 / 64.0 * (ECCENTRICITY_SQUARED * ECCENTRICITY_SQUARED) + 5.0 / 256.0 * (ECCENTRICITY_SQUARED * ECCENTRICITY_SQUARED * ECCENTRICITY_SQUARED)),
					a2 = 3.0 / 8.0 * (ECCENTRICITY_SQUARED + (ECCENTRICITY_SQUARED * ECCENTRICITY_SQUARED) / 4.0 + 15.0 / 128.0 * (ECCENTRICITY_SQUARED * ECCENTRICITY_SQUARED * ECCENTRICITY_SQUARED)),
					a4 = 15.0 / 256.0 * (ECCENTRICITY_SQUARED * ECCENTRICITY_SQUARED + 3.0 / 4.0 * (ECCENTRICITY_SQUARED * ECCENTRICITY_SQUARED * ECCENTRICITY_SQUARED)),
					a6 = 35.0 / 3072.0 * (ECCENTRICITY_SQUARED * ECCENTRICITY_SQUARED * ECCENTRICITY_SQUARED),
				};

				lon = Angle.DegToRad(lon);

				lat = Angle.DegToRad(lat);

				double centerZoneAsRadians = Angle.DegToRad(conversionStuff.center);

				double verticalProjection = Math.Sin(lat);
				double horizontalProjection = Math.Cos(lat);
				double tgLat = Math.Tan(lat);

				// n is the prime-vertical radius of curvature at this latitude.
				double n = MAJOR_SEMI_AXIS / Math.Sqrt(1 - ECCENTRICITY_SQUARED * verticalProjection * verticalProjection);
				double p = tgLat * tgLat;
				double q = ECCENTRICITY_PRIME_SQUARED * (horizontalProjection * horizontalProjection);

				// Longitude offset from the central meridian scaled by cos(lat); every series term
				// below uses its powers.
				double delta = horizontalProjection * (lon - centerZoneAsRadians);
				double delta2 = delta * delta;
				double delta3 = delta2 * delta;
				double delta4 = delta3 * delta;
				double delta5 = delta4 * delta;
				double delta6 = delta5 * delta;

				// Meridian arc length from the equator to lat, in metres.
				double lats = MAJOR_SEMI_AXIS * (
					conversionStuff.a0 * lat -
					conversionStuff.a2 * Math.Sin(2 * lat) +
					conversionStuff.a4 * Math.Sin(4 * lat) - conversionStuff.a6 * Math.Sin(6 * lat));

				// Transverse Mercator easting with scale factor 0.9996 and a 500,000 m false
				// easting; on the central meridian delta is 0, so utmx is exactly 500000.
				double utmx = 0.9996 * n * (
					delta + (
						1 - p + q) * delta3 / 6 + (
						5 - 18 * p + p * p + 72 * q - 58 * ECCENTRICITY_PRIME_SQUARED) * delta5 / 120)
					+ 500000;

				// Northing from the arc length plus the series terms, with the same 0.9996 scale.
				double utmy = 0.9996 * (
					lats + n * Math.Tan(lat) * (
						delta2 / 2 + (
							5 - p + 9 * q + 4 * q * q) * delta4 / 24 + (
							61 - 58 * p + p * p + 600 * q - 330 * ECCENTRICITY_PRIME_SQUARED) * delta6 / 720));
				// Negative zones mark the southern hemisphere and get the 10,000,000 m false
				// northing.
				if (zone < 0)
				{
					utmy += 10000000;
				}

				return new PointD(utmx, utmy, 0);
			}

			/// <summary>
			/// Standard 6° zones, with overrides that return 32 and 31/33/35/37 in fixed lon/lat
			/// boxes. Example: lon 4, lat 60 gives 32 where the formula would give 31, and lon 10,
			/// lat 78 gives 33 where the formula would give 32.
			/// </summary>
			public static int CalculateZone(double longitude, double latitude)
			{
				int calculatedZone;

				double longitudeDegrees = longitude;

				if (longitudeDegrees >= 8.0 &&
					longitudeDegrees <= 13.0 &&
					latitude > 54.5 &&
					latitude < 58.0)
				{
					calculatedZone = 32;
				}
				else if (latitude >= 56.0 &&
					latitude < 64.0 &&
					longitudeDegrees >= 3.0 &&
					longitudeDegrees < 12.0)
				{
					calculatedZone = 32;
				}
				else
				{
					// (lon + 180) / 6 is truncated, then 1 is added: lon 9 gives 31 + 1 = 32.
					calculatedZone = (int)((longitudeDegrees + 180.0) / 6.0) + 1;

					if (latitude >= 72.0 && latitude < 84.0)
					{
						if (longitudeDegrees >= 0.0 && longitudeDegrees < 9.0)
						{
							calculatedZone = 31;
						}
						else if (longitudeDegrees >= 9.0 && longitudeDegrees < 21.0)
						{
							calculatedZone = 33;
						}
						else if (longitudeDegrees >= 21.0 && longitudeDegrees < 33.0)
						{
							calculatedZone = 35;
						}
						else if (longitudeDegrees >= 33.0 && longitudeDegrees < 42.0)
						{
							calculatedZone = 37;
						}
					}
				}

				return calculatedZone;
			}

			/// <summary>
			/// Inverse of LonLatToUTM for the same signed zone; returns (lon, lat) in degrees.
			/// </summary>
			public static PointD UTMtolonLat(PointD utm, int zone)
			{
				// Removes the false easting and, for negative zones, the false northing, so both
				// axes are measured from the zone origin.
				double x = utm.X - 500000;
				double y = utm.Y;
				if (zone < 0)
				{
					y -= 10000000;
				}

				// Same central meridian as LonLatToUTM, e.g. 9° for zone 32.
				double longOrigin = (Math.Abs(zone) - 1) * 6 - 180 + 3;
				double k0 = 0.9996;

				// Footpoint latitude: the arc length divided by the scale factor, converted to an
				// angle and corrected by the e1 series.
				double M = y / k0;
				double mu = M / (MAJOR_SEMI_AXIS * (1 - ECCENTRICITY_SQUARED / 4 - 3 * ECCENTRICITY_SQUARED * ECCENTRICITY_SQUARED / 64 - 5 * ECCENTRICITY_SQUARED * ECCENTRICITY_SQUARED * ECCENTRICITY_SQUARED / 256));

				double e1 = (1 - Math.Sqrt(1 - ECCENTRICITY_SQUARED)) / (1 + Math.Sqrt(1 - ECCENTRICITY_SQUARED));

				double phi1Rad = mu + (3 * e1 / 2 - 27 * Math.Pow(e1, 3) / 32) * Math.Sin(2 * mu) + (21 * e1 * e1 / 16 - 55 * Math.Pow(e1, 4) / 32) * Math.Sin(4 * mu) + (151 * Math.Pow(e1, 3) / 96) * Math.Sin(6 * mu);

				double sinphi1 = Math.Sin(phi1Rad);
				double sinphi1squared = sinphi1 * sinphi1;
				double cosphi1 = Math.Cos(phi1Rad);
				double tanphi1 = Math.Tan(phi1Rad);
				var tanphi1squared = tanphi1 * tanphi1;
				var c1 = ECCENTRICITY_PRIME_SQUARED * cosphi1 * cosphi1;

				double N1 = MAJOR_SEMI_AXIS / Math.Sqrt(1 - ECCENTRICITY_SQUARED * sinphi1squared);
				double R1 = MAJOR_SEMI_AXIS * (1 - ECCENTRICITY_SQUARED) / Math.Pow(1 - ECCENTRICITY_SQUARED * sinphi1squared, 1.5);
				// With x equal to the false easting D is 0, and Longitude is exactly the central
				// meridian.
				double D = x / (N1 * k0);

				double Longitude = longOrigin + Angle.RadToDeg((D - (1 + 2 * tanphi1squared + c1) * (D * D * D) / 6 + (5 - 2 * c1 + 28 * tanphi1squared - 3 * c1 * c1 + 8 * ECCENTRICITY_PRIME_SQUARED + 24 * tanphi1squared * tanphi1squared) * (D * D * D * D * D) / (120)) / cosphi1);
				double Latitude = Angle.RadToDeg(phi1Rad - (N1 * tanphi1 / R1) * (D * D / 2 - (5 + 3 * tanphi1squared + 10 * c1 - 4 * c1 * c1 - 9 * ECCENTRICITY_PRIME_SQUARED) * (D * D * D * D) / 24 + (61 + 90 * tanphi1squared + 298 * c1 + 45 * tanphi1squared * tanphi1squared - 252 * ECCENTRICITY_PRIME_SQUARED - 3 * c1 * c1) * (D * D * D * D * D * D) / 720));
				return new PointD(Longitude, Latitude, 0);
			}

			public static PointD LonLatToSphericalMercator(PointD lonlat)
			{
				return LonLatToSphericalMercator(lonlat.X, lonlat.Y);
			}

			public static PointD LonLatToSphericalMercator(double lon, double lat)
			{
				// Easting is the longitude in radians times the semi-major axis: lon 180 gives
				// about 20,037,508 m.
				double utmx = lon / 180.0 * Math.PI * MAJOR_SEMI_AXIS;
				// ln(tan(π/4 + lat/2)) written as (1 + lat/90)·π/4; lat 0 gives ln(1) = 0.
				double utmy = Math.Log(Math.Tan((1.0 + lat / 90.0) * Math.PI / 4.0)) * MAJOR_SEMI_AXIS;

				return new PointD(utmx, utmy, 0);
			}

			public static PointD SphericalMercatorToLonLat(PointD spherical)
			{
				double utmx = spherical.X / MAJOR_SEMI_AXIS / Math.PI * 180.0;
				// Exact inverse of the line above: y 0 gives atan(1) = π/4, so lat = 90·(1 − 1) =
				// 0.
				double utmy = 90.0 * (4.0 / Math.PI * Math.Atan(Math.Exp(spherical.Y / MAJOR_SEMI_AXIS)) - 1.0);

				return new PointD(utmx, utmy, 0);
			}
		}

		/////////
		/// Math class
		private struct Vec2
		{
			/// <summary>
			/// Immutable 2-D value used for mm and pixel arithmetic; every operator builds a new
			/// Vec2.
			/// </summary>
			public readonly double X;
			public readonly double Y;

			public Vec2(double x, double y)
			{
				X = x;
				Y = y;
			}

			// Element-wise addition
			public static Vec2 operator +(Vec2 u, Vec2 v)
			{
				return new Vec2(u.X + v.X, u.Y + v.Y);
			}

			// Element-wise subtraction
			public static Vec2 operator -(Vec2 u, Vec2 v)
			{
				return new Vec2(u.X - v.X, u.Y - v.Y);
			}

			// Element-wise multiplication
			public static Vec2 operator *(Vec2 u, Vec2 v)
			{
				return new Vec2(u.X * v.X, u.Y * v.Y);
			}

			// Scalar multiplication
			public static Vec2 operator *(double s, Vec2 v)
			{
				// Only the scalar-on-the-left form exists, so expressions must be written like s *
				// v.
				return new Vec2(s * v.X, s * v.Y);
			}

			// Element-wise division
			public static Vec2 operator /(Vec2 u, Vec2 v)
			{
				return new Vec2(u.X / v.X, u.Y / v.Y);
			}

			// scalar division
			public static Vec2 operator /(Vec2 u, double s)
			{
				return new Vec2(u.X / s, u.Y / s);
			}

			public override string ToString()
			{
				return $"{X} {Y}";
			}
		}

		/// <summary>
		/// World ray; the perspective transforms give unit directions from the camera, and the
		/// ortho transform gives a straight-down ray.
		/// </summary>
		public class Ray : IDumpableObject
		{
			public readonly PointD Start;
			public readonly PointD Direction;

			public Ray(PointD start, PointD direction)
			{
				Start = start;
				Direction = direction;
			}
		}

		//////
		// Helper funcs
		private void AssignOrientationMatrices()
		{
			// extInverse is a transposed copy of ext; the transpose inverts a rotation matrix, and
			// the copy leaves ext unchanged.
			ext = CalcExteriorOrientationMatrix();
			var extCopy = new Mat4(ext);
			extCopy.Transpose();
			extInverse = extCopy;
		}

		/// <summary>
		/// Rotation from the omega, phi and kappa fields, with the same rows as m11, m12 and m13 in
		/// SpatialResection. All angles 0 give the identity.
		/// </summary>
		private Mat4 CalcExteriorOrientationMatrix()
		{
			double sinW = Math.Sin(omega);
			double sinP = Math.Sin(phi);
			double sinK = Math.Sin(kappa);

			double cosW = Math.Cos(omega);
			double cosP = Math.Cos(phi);
			double cosK = Math.Cos(kappa);

			PointD Row0 = new PointD(
				cosP * cosK,
				cosW * sinK + sinW * sinP * cosK,
				sinW * sinK - cosW * sinP * cosK);

			PointD Row1 = new PointD(
				-cosP * sinK,
				cosW * cosK - sinW * sinP * sinK,
				sinW * cosK + cosW * sinP * sinK);

			PointD Row2 = new PointD(
				sinP,
				-sinW * cosP,
				cosW * cosP);

			// Only the 3×3 rotation part is set.
			Mat4 ext = new Mat4();
			ext.Set3x3Row(Row0, Row1, Row2);

			return ext;
		}

		/// <summary>
		/// Converts yaw, pitch and roll in degrees into omega, phi and kappa in radians; the
		/// branches below choose the arctangent quadrant. Example: all three 0 give cX1 = 0, cY1 =
		/// 0, cZ1 = −1, cX2 = 1 and cY2 = 0. That makes phi = 0 and omega = atan(0) = 0. Yaw 0
		/// takes the else branch and atan(1/0) = π/2, so kappa = π.
		/// </summary>
		private void CalculateOmegaPhiKappaForDirect(double yaw, double pitch, double roll, out double omega, out double phi, out double kappa)
		{
			var yawRadians = Angle.DegToRad(yaw);
			var pitchRadians = Angle.DegToRad(pitch);
			var rollRadians = Angle.DegToRad(roll);

			var sinYaw = Math.Sin(yawRadians);
			var sinPitch = Math.Sin(pitchRadians);
			var sinRoll = Math.Sin(rollRadians);

			var cosYaw = Math.Cos(yawRadians);
			var cosPitch = Math.Cos(pitchRadians);
			var cosRoll = Math.Cos(rollRadians);

			// Terms of the yaw–pitch–roll rotation that the angle formulas below read.
			var cX1 = sinYaw * sinPitch * cosRoll - cosYaw * sinRoll;
			var cY1 = cosYaw * sinPitch * cosRoll + sinYaw * sinRoll;
			var cZ1 = -cosPitch * cosRoll;
			var cX2 = sinYaw * sinPitch * sinRoll + cosYaw * cosRoll;
			var cY2 = sinYaw * cosPitch;

			// Asin needs cX1 in [−1, 1], which holds for these sine and cosine products.
			phi = -Math.Asin(cX1);
			// A negative yaw such as −90 becomes 270 for the quadrant tests below; the rotation
			// terms above already used the original value.
			if (yaw < 0)
			{
				// change -180..180 to 0..360
				yaw = 360.0 + yaw;
			}

			// Past 90° of roll the arctangent alone lands in the wrong half-turn, so π is added or
			// subtracted depending on yaw.
			if (Math.Abs(roll) > 90.0)
			{
				if (yaw > 90.0 && yaw < 270.0)
				{
					omega = Math.Atan((-cY1) / cZ1) + Math.PI;
				}
				else
				{
					omega = Math.Atan((-cY1) / cZ1) - Math.PI;
				}
			}
			else
			{
				omega = Math.Atan((-cY1) / cZ1);
			}

			// Atan returns only ±π/2, so a shift of −π/2 for yaw in (0, 180) and +π/2 otherwise
			// sets the kappa quadrant.
			if (yaw > 0.0 && yaw < 180.0)
			{
				kappa = Math.Atan(cX2 / cY2) - Math.PI / 2.0;
			}
			else
			{
				kappa = Math.Atan(cX2 / cY2) + Math.PI / 2.0;
			}
		}

		/// <summary>
		/// The order of the checks matters: orientation "V" gives Ortho even for an invalid or
		/// direct image. A direct image comes next, also when not Valid, and only then does Valid
		/// decide between Invalid and Processed.
		/// </summary>
		public Mode GetProjectionMode()
		{

			if (orientation == "V")
			{
				return Mode.Ortho;
			}
			else if (isFromImageDirectly)
			{
				return Mode.Direct;
			}
			else if (!Valid)
			{
				return Mode.Invalid;
			}
			else
			{
				return Mode.Processed;
			}
		}

		/// <summary>
		/// Returns (pixel X, pixel Y, depth) for an image-space point.
		/// </summary>
		public PointD TransformWorldToPixel(PointD utm)
		{
			switch (GetProjectionMode())
			{
				case Mode.Ortho:
					return TransformWorldToPixelOrtho(utm);
				case Mode.Processed:
					return TransformWorldToPixelPerspective(utm);
				case Mode.Direct:
					return TransformWorldToPixelPerspectiveDirect(utm);
			}

			// An Invalid mode gives the origin.
			return PointD.Origin;
		}

		/// <summary>
		/// Same math as TransformWorldToPixelPerspective, but it first sets pixelSize to 0.002 mm
		/// on the instance. That size then stays in place for later calls, including
		/// TransformPixelToPhotoCoord.
		/// </summary>
		private PointD TransformWorldToPixelPerspectiveDirect(PointD utm)
		{
			// To local coordinates aka apply the translation vector
			pixelSize = 0.002;
			// Camera-relative world vector; ext then rotates it into photo axes.
			PointD lp = utm - cameraPos;
			PointD rotatedLocalPoint = ext.Transform(lp);
			Vec2 localXY = new Vec2(rotatedLocalPoint.X, rotatedLocalPoint.Y);
			// Central projection: photo = −f·(x, y)/z in mm. Example: identity rotation, camera at
			// (0, 0, 100), point (4, 3, 0) and f = 100 mm give z = −100 and photo (4, 3) mm.
			Vec2 photoMillimeters = -focalLength * localXY / rotatedLocalPoint.Z;
			Vec2 pixel = TransformPhotoCoordToPixel(photoMillimeters);

			//ROI (region of interest RIO selection)
			Vec2 roiScale = GetROIScale();
			// Full-raster pixels become ROI pixels: subtract the offset, then divide by the
			// ROI/raster ratio.
			Vec2 pixelInROICoord = (pixel - roiOffset) / roiScale;

			// Depth = −101 − 100/z. Example: z = −50 gives −99, z = −100 gives −100, and distant
			// points approach −101, so farther points get lower values.
			double pixelToCamera = 100.0 / rotatedLocalPoint.Z; //Distance conversion from the ray to the pixel (sort of)
			double pixelDepth = -101.0 - pixelToCamera;			//ray was 100 units long, we need to convert that somewhat to keep our ordering intact

			//Returns Pixel, and distance of this pixel to camera
			return new PointD(pixelInROICoord.X, pixelInROICoord.Y, pixelDepth);
		}

		/// <summary>
		/// Perspective world-to-pixel for processed images; TransformPixelToWorldPerspective is its
		/// inverse for the X and Y values.
		/// </summary>
		private PointD TransformWorldToPixelPerspective(PointD utm)
		{
			// to local coordinates aka apply the translation vector
			PointD lp = utm - CameraPos;
			// ext must be current, so it relies on AssignOrientationMatrices having run after the
			// last change of the angles.
			PointD rotated = ext.Transform(lp);
			Vec2 localXY = new Vec2(rotated.X, rotated.Y);
			Vec2 photo = ((-focalLength) * localXY) / rotated.Z;
			Vec2 pixel = TransformPhotoCoordToPixel(photo);

			//roi selection
			Vec2 roiScale = GetROIScale();
			// Example without ROI: scale (1, 1) and offset (0, 0), so the pixel is returned
			// unchanged.
			Vec2 pixelCoord = (pixel - roiOffset) / roiScale;

			//Get the pixel (in ROI coordinates), and it's depth (how far was it from this camera, along the ray)
			double pixelToCamera = 100.0 / rotated.Z;
			double pixelDepth = -101.0 - pixelToCamera; //our ray was 100 units long, we need to convert that somewhat to keep our ordering intact
			return new PointD(pixelCoord.X, pixelCoord.Y, pixelDepth);
		}

		/// <summary>
		/// Ortho world-to-pixel: reproject into the image's own coordinate system, measure from the
		/// left/top bound, rotate, scale to pixels and add lean. Z is passed through as the third
		/// value.
		/// </summary>
		private PointD TransformWorldToPixelOrtho(PointD utm)
		{
			// convert UTM to mercator or latlon or (UTM) depending on client (projection string is NOT client's projection string
			PointD matrixPoint = utm;
			string projectionFlag = projection;
			// Projection must be non-null here. A "UTM…" projection takes no branch and uses the
			// UTM input directly.
			if (projectionFlag.StartsWith("LatLon"))
			{
				matrixPoint = Conversion.UTMtolonLat(utm, UTMzoneInput);
			}
			else if (projectionFlag == "SphericalMercator")
			{
				// Goes through lon/lat first because there is no direct UTM-to-Mercator
				// conversion.
				matrixPoint = Conversion.UTMtolonLat(utm, UTMzoneInput);
				matrixPoint = Conversion.LonLatToSphericalMercator(matrixPoint);
			}

			// To local coordinates aka apply the translation vector
			matrixPoint = new PointD(matrixPoint.X - bounds_lf, matrixPoint.Y - bounds_tp, utm.Z);

			Mat4.Mat2x3 rotationMatrix = new Mat4.Mat2x3();
			// rotAngle is stored in degrees and converted to radians for Cos and Sin.
			rotationMatrix.RotateXY(Math.Cos(Angle.DegToRad(rotAngle)), Math.Sin(Angle.DegToRad(rotAngle)));
			// Rotates about the left/top bound corner by rotAngle degrees, after the bounds have
			// been subtracted.
			matrixPoint = rotationMatrix.Transform(matrixPoint);

			//Scale matrix coordinates to image pixel
			Vec2 scaleVec = GetSizeScaleForWorldToPixel();

			// Example: raster 1000×1000, bounds_lf 500000, bounds_rt 500500, bounds_tp 4000500 and
			// bounds_bt 4000000 give scales (2, −2). A point 100 m below the top then lands on
			// pixel row 200.
			double pixelPosX = matrixPoint.X * scaleVec.X;
			double pixelPosY = matrixPoint.Y * scaleVec.Y;

			//Calculate the lean
			if ((lean.X != 0) || (lean.Y != 0))
			{
				// Lean shifts a pixel by lean.X/Y pixels per unit of height above lean.Z; at Z =
				// lean.Z there is no shift.
				pixelPosX += lean.X * (utm.Z - lean.Z);
				pixelPosY += lean.Y * (utm.Z - lean.Z);
			}

			// Currently ROI checks are not done for Ortho, return pixel with depth set to zero 
			return new PointD(pixelPosX - roiOffset.X, pixelPosY - roiOffset.Y, utm.Z);
		}

		//////////////
		/// Purpose: converts photo coordinates (mm, relative to the principal point) to raster pixels
		private Vec2 TransformPhotoCoordToPixel(Vec2 photo)
		{
			// Photo mm to raster pixels: optional distortion, then the pp0 shift and normalization
			// by the sensor size in mm.
			Vec2 sensorSizeInMM = GetFrameSizeMMxy();
			double Op = photo.X;
			double Oq = photo.Y;

			//Distort
			if (AllowDistortion)
			{
				//Outside the photos we stop distorting (avoids diverging solutions for points outside the image, bad bad destorted image!)
				double ux = DISTORTION_THRESHOLD;
				// Distortion is applied only inside a window of ±DISTORTION_THRESHOLD (0.5) of the
				// sensor size, shifted by pp0; at 0.5 this is the frame itself.
				double photoLowX = -ux * sensorSizeInMM.X - pp0.X;
				double photoMaxX = ux * sensorSizeInMM.X - pp0.X;

				double photoLowY = -ux * sensorSizeInMM.Y - pp0.Y;
				double photoMaxY = ux * sensorSizeInMM.Y - pp0.Y;

				if (photoLowX <= Op && Op <= photoMaxX &&
					photoLowY <= Oq && Oq <= photoMaxY)
				{
					double xPowFour = (photo.X * photo.X);
					double yPowFour = (photo.Y * photo.Y);
					double Opt = photo.X - b1 * photo.X - b2 * photo.Y;
					double Oqt = photo.Y;

					double Opp = Opt - 2.0 * p2 * photo.X * photo.Y;
					double Oqp = Oqt - 2.0 * p1 * photo.X * photo.Y;

					// Four fixed-point passes solve the distortion model backwards. Each pass
					// divides the corrected point by (1 + f), with f recomputed from the latest
					// estimate.
					for (int i = 0; i < 4; i++)
					{
						double r2 = Op * Op + Oq * Oq;
						double r4 = r2 * r2;
						double r6 = r4 * r2;
						double f = k[0] + k[1] * r2 + k[2] * r4 + k[3] * r6;

						double rotatedVectorX = Opp - p1 * (r2 + 2.0 * xPowFour);
						double rotatedVectorY = Oqp - p2 * (r2 + 2.0 * yPowFour);

						Op = rotatedVectorX / (1.0 + f);
						Oq = rotatedVectorY / (1.0 + f);
					}
				}
			}

			// Example: raster 4000×3000 and pixel size 0.004 mm give a 16×12 mm sensor. Photo (4,
			// 3) mm with pp0 (0, 0) gives (0.25, 0.25), then pixel (3000, 750).
			double px = (Op + pp0.X) / sensorSizeInMM.X;
			double py = (Oq + pp0.Y) / sensorSizeInMM.Y;

			//From photo to clip coordinates,then flip Xs and Ys to go twards Zs (3d) in the render space
			double ax = rasterSize.X * (0.5 + px);
			// Rows grow downward, so positive photo Y maps to a smaller pixel Y.
			double tempy = rasterSize.Y * (0.5 - py);

			return new Vec2(ax, tempy);
		}

		/// <summary>
		/// Pixel to world ray, dispatched by the same mode rules as TransformWorldToPixel.
		/// </summary>
		public Ray TransformPixelToWorld(PointD pixel)
		{
			switch (GetProjectionMode())
			{
				case Mode.Ortho:			return TransformPixelToWorldOrtho(pixel);
				case Mode.Processed:		return TransformPixelToWorldPerspective(pixel);
				case Mode.Direct:			return TransformPixelToWorldPerspectiveDirect(pixel);
			}

			// An Invalid mode gives a zero-length ray at the origin.
			return new Ray(PointD.Origin, PointD.Origin);
		}

		/// <summary>
		/// Ray from the camera through the pixel. Example: pixel (3000, 750) with the camera above
		/// gives photo (4, 3, −100), which points back at world (4, 3, 0).
		/// </summary>
		private Ray TransformPixelToWorldPerspective(PointD pixel)
		{
			PointD PhotoInMMs = TransformPixelToPhotoCoord(pixel);
			// extInverse rotates the photo-axis vector into world axes; its length still depends
			// on the focal length, so it is normalized below.
			PointD PhotoInWorld = extInverse.Transform(PhotoInMMs);

			return new Ray(CameraPos, PhotoInWorld.Normalize());
		}

		private Ray TransformPixelToWorldPerspectiveDirect(PointD pixel)
		{
			PointD PhotoInMMs = TransformPixelToPhotoCoord(pixel);
			PointD PhotoInWorld = extInverse.Transform(PhotoInMMs);

			return new Ray(cameraPos, PhotoInWorld.Normalize());
		}

		/// <summary>
		/// Ortho pixel to world: undoes the ROI offset, scale, rotation, bounds and reprojection of
		/// TransformWorldToPixelOrtho. Lean is not reversed.
		/// </summary>
		private Ray TransformPixelToWorldOrtho(PointD pixel)
		{
			// Set pixel coordinate back into ROI coordinates by adding roi offset (in pixels)
			PointD roiPix = new PointD(pixel.X + roiOffset.X, pixel.Y + roiOffset.Y, 0);

			// Simplified version
			Vec2 scaleVec = GetSizeScaleForPixelToWorld();
			// Multiplies by the world-per-pixel scale, the reciprocal of
			// GetSizeScaleForWorldToPixel.
			PointD matrixPoint = new PointD(roiPix.X * scaleVec.X, roiPix.Y * scaleVec.Y, 0);

			//Rotate in opposite direction to get back to unrotated matrix point
			Mat4.Mat2x3 rotationMatrix = new Mat4.Mat2x3();
			// The negated angle undoes the rotation applied in TransformWorldToPixelOrtho.
			rotationMatrix.RotateXY(Math.Cos(-Angle.DegToRad(rotAngle)), Math.Sin(-Angle.DegToRad(rotAngle)));

			PointD ishPoint = rotationMatrix.Transform(matrixPoint);

			//Add bounding box UTM amounts
			PointD utmPoint = new PointD(ishPoint.X + bounds_lf, ishPoint.Y + bounds_tp, 0);

			//Check projection type with current client UTM projection, and perform reprojection if necessary
			string projectionFlag = projection;
			// Projection must be non-null here; for LatLon the bounds are in degrees, so the point
			// is turned into UTM in UTMzoneInput.
			if (projectionFlag.StartsWith("LatLon"))
			{
				utmPoint = Conversion.LonLatToUTM(utmPoint, UTMzoneInput);
			}

			// Spherical Mercator points go to lon/lat first and then to UTM in the same zone.
			if (projectionFlag == "SphericalMercator")
			{
				utmPoint = Conversion.SphericalMercatorToLonLat(utmPoint);
				utmPoint = Conversion.LonLatToUTM(utmPoint, UTMzoneInput);
			}

			// The ray starts 100 units above groundZ and points straight down, so it always
			// reaches the ground plane.
			PointD orginOrtho = new PointD(utmPoint.X, utmPoint.Y, groundZ + 100);
			PointD directionOrtho = new PointD(0, 0, -1);

			// Not checking projection mode
			return new Ray(orginOrtho, directionOrtho);
		}

		/// <summary>
		/// Centre of the ROI in full-raster pixels when an ROI is set, otherwise the raster centre.
		/// </summary>
		private PointD GetCenterPixel()
		{
			if (roiSize.X == 0 || roiSize.Y == 0)
			{
				return new PointD(rasterSize.X * 0.5, rasterSize.Y * 0.5, 0);
			}

			double x = roiSize.X * 0.5 + roiOffset.X;
			double y = roiSize.Y * 0.5 + roiOffset.Y;
			return new PointD(x, y, 0);
		}

		/// <summary>
		/// The camera's viewing ray through the centre pixel; pan and zoom move along it.
		/// </summary>
		public Ray GetCameraForwardRay()
		{
			PointD center = GetCenterPixel();
			return TransformPixelToWorld(center);
		}

		/// <summary>
		/// Rays through the centre and 10 rows higher (lower row numbers are higher in the photo).
		/// The difference of their points at unit distance, normalized, gives the up vector.
		/// </summary>
		public PointD GetCameraUpVector()
		{
			// Get rays to pixels above and below the center and get the world-distance between them
			PointD center = GetCenterPixel();
			PointD above = new PointD(center.X, center.Y - 10, 0);
			Ray centerRiy = TransformPixelToWorld(center);
			Ray aboveRay = TransformPixelToWorld(above);
			// For perspective rays both starts are the camera, so the starts cancel and only the
			// direction difference remains.
			return (aboveRay.Start + aboveRay.Direction - centerRiy.Start - centerRiy.Direction).Normalize();
		}

		/// <summary>
		/// ROI pixel to photo coordinates in mm. Z = −focalLength, so the result is a 3-D direction
		/// in camera axes.
		/// </summary>
		private PointD TransformPixelToPhotoCoord(PointD pixel)
		{
			Vec2 roiScale = GetROIScale();
			Vec2 sensorSizeInMM = GetFrameSizeMMxy();

			// Inverse of the ROI step in the world-to-pixel transforms: multiply by the ROI/raster
			// ratio, then add the offset.
			Vec2 fullResPixel = new Vec2(pixel.X, pixel.Y) * roiScale + roiOffset;
			// Example: pixel (3000, 750) on a 4000×3000 raster gives (0.25, 0.25). With a 16×12 mm
			// sensor that becomes (4, 3) mm, minus pp0.
			Vec2 photo = new Vec2(fullResPixel.X / rasterSize.X - 0.5, 0.5 - fullResPixel.Y / rasterSize.Y) * sensorSizeInMM - pp0;

			double Op = photo.X;
			double Oq = photo.Y;

			// Applies the forward distortion model directly; TransformPhotoCoordToPixel undoes it
			// by iteration.
			if (AllowDistortion)
			{
				double r2 = (Op * Op + Oq * Oq);
				double r4 = r2 * r2;
				double r6 = r4 * r2;

				double f = k[0] + k[1] * r2 + k[2] * r4 + k[3] * r6;
				double Opt;
				Opt = Op * (1 + f) + p1 * (r2 + 2 * Op * Op) + 2 * p2 * Op * Oq + b1 * Op + b2 * Oq;
				double Oqt = Oq * (1 + f) + p2 * (r2 + 2 * Oq * Oq) + 2 * p1 * Op * Oq;
				return new PointD(Opt, Oqt, -focalLength);
			}
			else
			{
				return new PointD(Op, Oq, -focalLength);
			}
		}

		/// <summary>
		/// Sensor size in mm. A pixelSize of 0 gives a zero size, and the divisions in
		/// TransformPhotoCoordToPixel then fail.
		/// </summary>
		private Vec2 GetFrameSizeMMxy()
		{
			return new Vec2(rasterSize.X * pixelSize, rasterSize.Y * pixelSize);
		}

		/// <summary>
		/// Ratio of ROI size to raster size per axis. Example: ROI 2000 wide on a 4000 raster gives
		/// 0.5; no ROI gives (1, 1).
		/// </summary>
		private Vec2 GetROIScale()
		{
			if (roiSize.X == 0 || roiSize.Y == 0)
			{
				return new Vec2(1.0, 1.0);
			}
			else
			{
				return new Vec2(roiSize.X / rasterSize.X, roiSize.Y / rasterSize.Y);
			}
		}

		/// <summary>
		/// Single uniform factor, the smaller axis ratio. Example: ROI 2000×1000 on 4000×3000 gives
		/// min(0.5, 0.333) = 0.333.
		/// </summary>
		public double GetROIScaleSample()
		{
			if (roiSize.X == 0 || roiSize.Y == 0)
			{
				return 1.0;
			}
			else
			{
				return Math.Min(roiSize.X / rasterSize.X, roiSize.Y / rasterSize.Y);
			}
		}

		/// <summary>
		/// Raster size as a PointD with Z = 0; the resection uses it to turn normalized pixels into
		/// pixels.
		/// </summary>
		public PointD GetRasterSize()
		{
			return new PointD(rasterSize.X, rasterSize.Y, 0);
		}

		/// <summary>
		/// Pixels per world unit across the ortho bounds; Y is negative when bounds_tp is greater
		/// than bounds_bt.
		/// </summary>
		private Vec2 GetSizeScaleForWorldToPixel()
		{
			double sizeScaleX = rasterSize.X / (bounds_rt - bounds_lf);
			double sizeScaleY = rasterSize.Y / (bounds_bt - bounds_tp);
			return new Vec2(sizeScaleX, sizeScaleY);
		}

		private Vec2 GetSizeScaleForPixelToWorld()
		{
			double sizeScaleX = (bounds_rt - bounds_lf) / rasterSize.X;
			double sizeScaleY = (bounds_bt - bounds_tp) / rasterSize.Y;
			return new Vec2(sizeScaleX, sizeScaleY);
		}

		/// <summary>
		/// "Direct" after an XML load, otherwise the JSON value.
		/// </summary>
		public string CameraParamsStatus { get { return cameraParamsStatus; } }

		public string ImageName { get { return imageId; } }
	}
}
