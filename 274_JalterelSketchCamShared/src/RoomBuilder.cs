/*
 * Collects room corners from camera yaw and pitch readings and turns them into floor polygons.
 * Each corner's distance is FlatDistance, the camera height divided by the tangent of the pitch,
 * plus DistanceFromUser, so CameraHeight must be set before corners are added. Calibration mode
 * swaps in a separate corner list and calls CalibrationHandle after the first, second and fourth
 * corner. CalibrateCameraHeight then derives the height from a wall length the user typed, which
 * SetEnteredWalMagnitude parses into feet. GetPoly squares the corners through SquareIt, while
 * GetPolygonForScene builds an unsquared polygon and caches it until DisplayPolygonDirty is set
 * again.
 */
using Sketch.Sys;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalterel.SketchCam.Shared
{
    public class RoomBuilder
    {
        private List<Corner> _corners = new List<Corner>();
        /// <summary>
        /// Every member that reads or edits Corners works on the active list, so Clear and
        /// AddCorner in calibration mode leave the normal corners untouched.
        /// </summary>
        public List<Corner> Corners { get { return CalibrationMode ? _calibrationCorners : _corners; } }

        private List<Corner> _calibrationCorners = new List<Corner>();
        /// <summary>
        /// Cached result of GetPolygonForScene, replaced only while DisplayPolygonDirty is true.
        /// </summary>
        private Sketch.Sys.Polygon _displayPolygon = new Sketch.Sys.Polygon();

        public double CameraHeight { get; set; }
        public double OldCameraHeight { set { _oldCameraHeight = value; } }
        public double DistanceA { set { _distanceA = value; } }

        public double DistanceFromUser { get; set; }
        public double OldDistanceFromUser { set { _oldDistanceFromUser = value; } }

        public double Yaw { get; set; }
        public double Pitch { get; set; }
        public bool DisplayPolygonDirty { get; set; }

        public double UserWallMagnitude { get; set; }
        public Action CalibrationHandle;

        /// <summary>
        /// Raised by CalibrateCameraHeight with the new height.
        /// </summary>
        public event Action<double> CalibratedHeightChanged;

        private bool _calibrationMode;
        public bool CalibrationMode
        {
            get { return _calibrationMode; }
            set
            {
                // Setting the mode either way empties the calibration list, so each calibration
                // starts with no corners; the normal list is kept.
                _calibrationCorners.Clear();
                _calibrationMode = value;
            }
        }

        private bool _isMetric;

        private double _oldCameraHeight;
        private double _distanceA;
        private double _oldDistanceFromUser;

        public RoomBuilder(bool isMetric)
        {
            // Decides whether typed wall lengths are read as meters or as feet-and-inches text.
            _isMetric = isMetric;

            // The default height lies inside the 2.5 to 6.5 range that IsCameraHeightValid
            // accepts.
            CameraHeight = 4.5;
            DistanceFromUser = 1;
            // Not dirty yet, so GetPolygonForScene returns the empty initial polygon until a
            // corner is added or Clear runs.
            DisplayPolygonDirty = false;
        }

        public void Clear()
        {
            this.Corners.Clear();
            DisplayPolygonDirty = true;
        }

        public void AddCorner()
        {
            // The stored distance is computed once here from the current CameraHeight, Pitch and
            // DistanceFromUser.
            Corners.Add(new Corner
            {
                Yaw = Yaw,
                Pitch = Pitch,
                AdjustmentAngle = 0,
                MeasuredDistance = FlatDistance() + DistanceFromUser
            });
            DisplayPolygonDirty = true;

            //If we are in calibration mode and added a corner, check to see if we need to calibrate
            if (CalibrationMode &&
                (Corners.Count == 1 || Corners.Count == 2 || Corners.Count == 4))
            {
                // Called after the new corner is already in the list, so the handler sees a count
                // of 1, 2 or 4.
                this.CalibrationHandle();
            }
        }

        //Always converts to sketch units
        public Sketch.Sys.Polygon GetPoly()
        {
            // Passing true makes SquareIt multiply lengths by 1524; null comes back when
            // CornersToWalls yields no walls.
            return SquareIt.Poly(Corners, true);
        }

        //Conversions are done and variable set within
        public bool SetEnteredWalMagnitude(string inputFromUser)
        {
            // Either branch leaves UserWallMagnitude in feet, or at -1 when the text cannot be
            // read.
            if (!_isMetric)
            {
                UserWallMagnitude = ParseInput(inputFromUser);
            }
            else
            {
                UserWallMagnitude = ConvertMetersToFeet(inputFromUser);
            }

            // -1 is the failure value shared by all the parsing helpers; UserWallMagnitude keeps
            // it even when false is returned.
            if (UserWallMagnitude == -1)
                return false;

            return true;
        }


        public void SetOldInformation()
        {
            OldCameraHeight = CameraHeight;
            OldDistanceFromUser = DistanceFromUser;
        }
        private double ConvertMetersToFeet(string userInput)
        {
            var num = 0.0;
            if (double.TryParse(userInput, out num))
            {
                // Example: "2" gives 2 × 3.28084 = 6.56168 feet.
                double tmp = num * 3.28084;
                return tmp;
            }
            return -1;
        }

        /// <summary>
        /// Parse user input and return it as a number of feet
        /// </summary>
        private double ParseInput(string input)
        {
            // Examples: "12" gives 12, "12 6" gives 12.5, "12'" gives 12, "12'6" and "12'6\"" both
            // give 12.5, and "6\"" gives 0.5.
            var feetMarkIdx = input.IndexOf('\'');
            var inchMarkIdx = input.IndexOf('\"');

            //No quotes
            if (feetMarkIdx == -1 && inchMarkIdx == -1)
            {
                // A space separates feet from inches; only the first two pieces are read.
                if (input.IndexOf(' ') != -1)//Inch Include fractional
                {
                    var valuesInInches = input.Split(' ');
                    return ConvertInputToDecimal(valuesInInches);
                }
                else //Assumed to be whole number of feet
                {
                    return IsNum(input);
                }
            }

            if (feetMarkIdx != -1 && inchMarkIdx == -1) //Just feet
            {
                var feet = input.Split('\'');
                // Text after the feet mark is read as inches; a bare trailing mark falls back to
                // whole feet.
                if (feet.Length > 1 && feet[1].Trim().Length > 0)
                    return ConvertInputToDecimal(feet);
                return IsNum(feet[0]);
            }

            if (feetMarkIdx == -1 && inchMarkIdx != -1) //Just inches
            {
                var inches = input.Split('\"');
                // Only the number before the inch mark counts, divided by 12 to get feet.
                return IsNum(inches[0]) / 12;
            }

            if (feetMarkIdx != -1 && inchMarkIdx != -1) //feet and inches
            {
                var feetAndInches = input.Split('\'', '\"');
                return ConvertInputToDecimal(feetAndInches);
            }

            return -1;
        }
        private double ConvertInputToDecimal(string[] values)
        {
            // Every caller splits on a separator found in the text, so at least two pieces exist.
            var feet = values[0].Trim();
            var inches = values[1].Trim();

            if (IsNum(feet) != -1 && IsNum(inches) != -1)
            {
                // Example: feet "5" and inches "3" give 5 + 3/12 = 5.25.
                return (double.Parse(feet)) + (double.Parse(inches) / 12.0);
            }

            return -1;

        }

        private double IsNum(string input)
        {
            var output = 0.0;
            if (double.TryParse(input, out output))
            {
                return output;
            }

            return -1;
        }

        /// <summary>
        /// Builds the polygon shown in the scene, reusing the last one while nothing has changed
        /// </summary>
        public Sketch.Sys.Polygon GetPolygonForScene()
        {
            if (!DisplayPolygonDirty)
                return _displayPolygon;

            var ppWalls = CornersToWalls.Process(Corners);

            // Returning here leaves the dirty flag set, so the next call tries again.
            if (ppWalls == null)
            {
                return null;
            }

            // Built without unit conversion, so lengths stay in the wall data's own units, unlike
            // GetPoly.
            _displayPolygon = MakePPPoly(ppWalls, true, false);
            DisplayPolygonDirty = false;

            return _displayPolygon;
        }

        /// <summary>
        /// Lays walls end to end from the origin, each end being the start plus WallVector ×
        /// length, scaled by 1524 when convertToSketchUnits is set; no squaring or length balancing
        /// is done.
        /// </summary>
        public static Sketch.Sys.Polygon MakePPPoly(List<PPWall> walls, bool removeDuplicatePoints, bool convertToSketchUnits = false)
        {
            Sketch.Sys.Polygon polygon = new Sketch.Sys.Polygon();

            for (int i = 0; i < walls.Count; i++)
            {
                var w = walls[i];
                double wallLength = w.WallLengthFromSAS * (convertToSketchUnits ? 1524.0 : 1.0);

                if (i == 0)
                {
                    var startPoint = new PointD();
                    var endPoint = startPoint.Add(w.WallVector.Multiply(wallLength));

                    polygon.AddPoint(startPoint);
                    polygon.AddPoint(endPoint);
                }
                else
                {
                    var startPoint = polygon.GetPoint(polygon.Count - 1);
                    var endPoint = startPoint.Add(w.WallVector.Multiply(wallLength));

                    // For the last of three or more walls, the first side is lengthened backward
                    // and the last forward by 4572 units; their crossing replaces the first vertex
                    // and is also added as the last, closing the outline.
                    if (walls.Count > 2 && i == walls.Count - 1)
                    {
                        var firstWall = polygon.GetSide(0);

                        var last = new LineSeg(startPoint, w.WallVector, wallLength);

                        var firstWall1 = firstWall.Extend(4572.0, LineSeg.ExtendDirection.End0);
                        last = last.Extend(4572.0, LineSeg.ExtendDirection.End1);

                        uint numIntersections;
                        bool coincident;
                        PointD intersections;
                        if (firstWall1.IntersectsXY(last, out numIntersections, out coincident, out intersections))
                        {
                            polygon.SetPoint(0, intersections);
                            polygon.AddPoint(intersections);
                        }
                        else
                        {
                            // With no crossing, the last wall ends where its own length puts it.
                            polygon.AddPoint(endPoint);
                        }
                    }
                    else
                    {
                        polygon.AddPoint(endPoint);
                    }


                }
            }

            if (removeDuplicatePoints)
                polygon.RemoveDuplicatePoints(true, 1.0 / 12.0);

            return polygon;
        }

        public double FlatDistance()
        {
            // Pitch is in radians. Example: height 4.5 and pitch -π/4 give 4.5 / -1 = -4.5,
            // returned as 4.5; a pitch of 0 divides by zero and gives infinity.
            var distance = CameraHeight / Math.Tan(Pitch);
            return Math.Abs(distance);
        }

        /// <summary>
        /// CameraHeight calculated via magnitude input by user and pitch. d = h / tan(pitch) ::: h = d * tan(pitch)
        /// </summary>
        public void CalibrateCameraHeight()
        {
            // Outside calibration mode nothing changes and no event fires.
            if (CalibrationMode)
            {
                if (Corners.Count > 0)
                {


                    //Theta (pitch) will be the same for the first two calibration points. Only one pitch will be calculated.
                    //The magnitude given by the user is AC
                    var theta = Corners[0].Pitch;

                    //If we want to solve for CameraHeight, we use the formula height = tan(pitch) * distanceC. 
                    //Distance C is the distance from the user to the projected point on the ground
                    //The magnitude given by the user is the distance from distnaceC to B, our calculated projected point on the plane.
                    //Since distanceC is unknown we use the hypotenuse as a substitute.

                    CameraHeight = Math.Tan(theta) * UserWallMagnitude;

                    if (!IsCameraHeightValid())
                    {
                        CoerceCameraHeight();
                    }

                    // Recomputed from the clamped height, so it matches the final CameraHeight.
                    DistanceA = CameraHeight / Math.Tan(theta);
                }

                // Fires in calibration mode even with no corners, when the height is unchanged.
                CalibratedHeightChanged?.Invoke(CameraHeight);
            }
        }

        public bool IsCameraHeightValid()
        {
            var lower = 2.50;  //2.5
            var upper = 6.50;  //6.5

            // Both bounds are inclusive and match those in CoerceCameraHeight.
            return (lower <= CameraHeight && CameraHeight <= upper);
        }

        private void CoerceCameraHeight()
        {
            var lower = 2.50;
            var upper = 6.50;
            if (CameraHeight < lower)
                CameraHeight = lower;

            if (CameraHeight > upper)
                CameraHeight = upper;
        }
    }
}
