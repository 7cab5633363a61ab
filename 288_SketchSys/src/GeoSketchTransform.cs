using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Sketch.CoreEnumerations;

namespace Sketch.Sys
{
/// <summary>
/// Holds the sketch-to-UTM and UTM-to-sketch matrices for one image. Valid is false when the
/// metadata is missing or invalid, when no UTM zone can be settled, or when the matrix cannot be
/// inverted; the transform methods do not check it.
/// </summary>
public class GeoSketchTransform
{
    private ImageMetadata _imageMetadata;
    private PointD _geoLocation;
    private double _degreesFromNorth; // Camera rotation from North
    private double _levelElevation; // level Elevation
    private int _utmZone; // utm zone to which the sketch belongs
    #region TransformationMatrices
    private Mat4 _sketchToUTM; // Calculated during Spatial Reference Process
    private Mat4 _UTMtoSketch;  //This is the inverse of the sketchToUTM
    #endregion
    public bool Valid { get; private set; }
    /// <summary>
    /// To be used for both Ortho and Droned Photos
    /// For ortho the UTM zone is obtained from the Image Metadata. Another check to 
    /// confirm that all images in the sequence belongs to same UTM zone can be made using 
    /// <code>GetUTMZoneFromGeoSketchTransform</code>
    /// For droned image they send the UTM zone separately and hence the additional parameter
    /// </summary>
    /// <param name="metadata"></param>
    /// <param name="geoLocation"></param>
    /// <param name="degreesFromNorth"></param>
    /// <param name="levelElevation"></param>
    /// <param name="utmZone"></param> UTM zone from session created
    public GeoSketchTransform(ImageMetadata metadata, PointD geoLocation, double degreesFromNorth, double levelElevation, int utmZone)
    {
        Valid = true;
        _imageMetadata = metadata;
        _geoLocation = geoLocation;
        _degreesFromNorth = degreesFromNorth;
        _levelElevation = levelElevation;
        _utmZone = utmZone;
        CalculateTransforms();
    }

    /// <summary>
    /// Only the Direct mode skips the zone lookup. For a drone image the zone must come from the
    /// metadata. For ortho, the zone passed to the constructor is used, but only after the metadata
    /// accepts it.
    /// </summary>
    private void CalculateTransforms()
    {
        if (_imageMetadata == null || !_imageMetadata.Valid)
        {
            Valid = false;
            return;
        }

        ImageMetadata.Mode mode = _imageMetadata.GetProjectionMode();
        if (mode == ImageMetadata.Mode.Direct)
        {
            CalculateTransformForDirect();
            return;
        }

        int utmZone;
        if(!_imageMetadata.GetZone(out utmZone))
        {
            if (mode != ImageMetadata.Mode.Ortho) // drone
            {
                Valid = false;
                return;
            }
            // Ortho - Verify using the utm zone send to GeoSketchTransform 
            _imageMetadata.UTMzoneInput = _utmZone;
            _imageMetadata.ZoneMatchCheckIfOrthoValidation();
            if (!_imageMetadata.Valid)
            {
                Valid = false;
                return;
            }
            utmZone = _utmZone;
        }
        
        // Calculate sketchToUTM, UTMtoSketch
        Mat4 rotation = new Mat4();
        // The matrices apply right to left: the reference point is moved to the origin, then
        // scaled by 5000, then lifted by the level elevation, then rotated. Changing this order
        // changes every sketch coordinate.
        rotation.RotateXY(Angle.ToTurnDegrees(_degreesFromNorth));

        Mat4 textExportReferencePointTranslationToOrigin = new Mat4();
        PointD geoPtUTM = ImageMetadata.Conversion.LonLatToUTM(_geoLocation, utmZone);
        // SketchOperator gives an elevation in feet above sea level. The GeoReferences sketches are in meters
        // above sea level, so convert and add
        PointD geoPt = geoPtUTM.SetZ(_geoLocation.Z * 0.3048);
        textExportReferencePointTranslationToOrigin.Translate(-geoPt);

        Mat4 levelElevationTranslation = new Mat4();
        // Note the sketch uses the standard 3D coordinate system where x = right, y = out of the
        // screen, and z = up, so the elevation occurs along the z axis.
        levelElevationTranslation.Translate(new PointD(0, 0, _levelElevation));

        Mat4 scale = new Mat4();
        scale.Scale(new PointD(5000, 5000, 5000));

        // The elevation translation comes after the scale, so _levelElevation is in sketch units
        // and is not scaled. The 5000 factor here must match the 5000 in TransformSketchToPixel.
        _UTMtoSketch = rotation * levelElevationTranslation * scale * textExportReferencePointTranslationToOrigin;
        if (!_UTMtoSketch.Inverse4x4(out _sketchToUTM))
        {
            Valid = false;
        }
    }

    /// <summary>
    /// This mirrors CalculateTransforms but takes the zone straight from UTMzoneInput, with no zone
    /// validation. Keep the two matrix chains identical.
    /// </summary>
    private void CalculateTransformForDirect()
    {
        // Calculate sketchToUTM, UTMtoSketch
        Mat4 rotation = new Mat4();
        rotation.RotateXY(Angle.ToTurnDegrees(_degreesFromNorth));

        Mat4 textExportReferencePointTranslationToOrigin = new Mat4();
        PointD geoPtUTM = ImageMetadata.Conversion.LonLatToUTM(_geoLocation, _imageMetadata.UTMzoneInput);
        // SketchOperator gives an elevation in feet above sea level. The GeoReferences sketches are in meters
        // above sea level, so convert and add
        PointD geoPt = geoPtUTM.SetZ(_geoLocation.Z * 0.3048);
        textExportReferencePointTranslationToOrigin.Translate(-geoPt);

        Mat4 levelElevationTranslation = new Mat4();
        // Note the sketch uses the standard 3D coordinate system where x = right, y = out of the
        // screen, and z = up, so the elevation occurs along the z axis.
        levelElevationTranslation.Translate(new PointD(0, 0, _levelElevation));

        Mat4 scale = new Mat4();
        scale.Scale(new PointD(5000, 5000, 5000));

        _UTMtoSketch = rotation * levelElevationTranslation * scale * textExportReferencePointTranslationToOrigin;
        if (!_UTMtoSketch.Inverse4x4(out _sketchToUTM))
        {
            Valid = false;
        }
    }

    public override string ToString()
    {
        return _imageMetadata.CameraParamsStatus;
    }
    /// <summary>
    /// Returns Image Metadata in Json format
    /// </summary>
    /// <returns></returns>
    public string GetImagemetadata()
    {
        return _imageMetadata.ToString();
    }

    public LineSeg GetCameraForwardRay()
    {
        ImageMetadata.Ray cameraRay = _imageMetadata.GetCameraForwardRay();
        PointD start = _UTMtoSketch.Transform(cameraRay.Start);
        PointD direction = _UTMtoSketch.TransformVector(cameraRay.Direction);
        // Builds a segment of length 1524 from the camera position along the forward direction in
        // sketch space.
        return new LineSeg(start, direction, 1524);
    }

    public ImageMetadata.Mode GetProjectionMode()
    {
        return _imageMetadata.GetProjectionMode();
    }


    /// <summary>
    /// - Camera Look At is on the center of the polygon.
    /// - Camera is placed on the forward ray that is direction multiple of forward distance.
    /// - Up vector is the camera up vector
    /// - For ortho, the forward distance is such that the entire polygon matches the camera
    ///    field of view; furthermore, the pixels are readily identified.
    /// </summary>
    /// <param name="poly"></param>
    /// <param name="eye"> Camera position </param>
    /// <param name="center"> pivotal point </param>
    /// <param name="up"> up vector </param>
    /// <returns></returns>
    public bool GetCameraLookAtGivenPolygon(Polygon poly, out PointD eye, out PointD center, out PointD up)
    {
        if (poly == null)
        {
            eye = PointD.Origin;
            center = PointD.Origin;
            up = PointD.Origin;
            return false;
        }
        PlaneEq polyPlane = poly.CalcPlaneEquation();
        LineSeg cameraForwardRay = GetCameraForwardRay();
        // Reads the camera up vector from the metadata and normalizes it in sketch space.
        up = GetCameraUpVector().Normalize();
        // Note GetCameraForwardRay returns a unit vector.
        eye = cameraForwardRay.P0; // Default eye. Ortho overwrites this
        // The center is where the forward ray meets the polygon's plane. If the ray is parallel to
        // the plane there is no center, and the method fails with eye already set to the ray
        // start.
        if (!polyPlane.LineIntersect(cameraForwardRay.P1 - cameraForwardRay.P0, cameraForwardRay.P0, out center))
        {
            return false;
        }

        // An ROI scale other than 1 moves the eye along the eye-to-center line while center stays
        // fixed. For example, a scale of 2 doubles the viewing distance.
        double roiScale = _imageMetadata.GetROIScaleSample();
        if (roiScale != 1)
        {
            PointD v = eye - center;
            double length = v.Magnitude;
            PointD n = v.Normalize();
            double scaledLength = roiScale * length;
            PointD scaledVector = n * scaledLength;
            eye = center + scaledVector;
        }

        if (_imageMetadata.GetProjectionMode() == ImageMetadata.Mode.Ortho)
        {
            // This points from center toward the eye, so eye = center + viewDirection * distance
            // backs the camera away from the polygon.
            PointD viewDirection = PointD.NormalizedVector(center, eye);
            BoundingCube polyBoundingCube = poly.GetBoundingCube();
            Polygon projected = new Polygon(poly.Count);
            for (int i = 0; i < poly.Count; i++)
            {
                PointD projectedPoint = TransformSketchToPixelNorm(poly[i]);
                projected.AddPoint(projectedPoint);
            }

            BoundingCube projectedBoundingCube = projected.GetBoundingCube();
            // The ratio is half the sketch height over half the normalized image height. For
            // example, a 3000-unit polygon spanning 0.5 of the image gives 1500 / 0.25 = 6000. The
            // 45720 fallback covers a polygon with zero projected height.
            double realHeight = 0.5 * polyBoundingCube.DeltaY; // Positive y is up
            double samples = 0.5 * projectedBoundingCube.DeltaY;
            double distance;
            if (samples <= 0)
            {
                distance = 45720;
            }
            else
            {
                // Geometrically, the camera has a view angle theta, with the image being tan(theta)
                // units high at the focal distance. Note that it only makes sense to calculate theta
                // at the focal distance, which is a constant for this camera. Hence,
                // realHeight = distance * tan(theta), or theta = arctan(distance/realHeight)
                distance = realHeight / samples;
            }

            PointD backup = viewDirection * distance;
            eye = center + backup;
        }

        return true;
    }

    public PointD GetCameraUpVector()
    {
        PointD imageUp = _imageMetadata.GetCameraUpVector();
        return _UTMtoSketch.TransformVector(imageUp);
    }

    public PointD TransformSketchToPixel(PointD sketchCoord)
    {
        // getSketchToUtmTransform().transform(sketchCoord) returns the coordinate in UTM space.
        PointD utmCoord = _sketchToUTM.Transform(sketchCoord);
        // the resulting x and y will be the same as in world space apart from a scaling factor.
        PointD xyCoord = TransformWorldToPixel(utmCoord);
        // now we have x and y in pixel space.
        // now we must unfilter the z from the world z as well.
        return xyCoord.SetZ(xyCoord.Z * 5000);
    }

    /// <summary>
    /// modelSketchPoints and pixelPoints are passed on as parallel lists. Only the sketch points
    /// are converted, so the pixel points must already be in raster pixels.
    /// </summary>
    public ImageMetadata.SpatialResectionResult SpatialResectionProcess(List<PointD> modelSketchPoints, List<PointD> pixelPoints)
    {
        // Measured walls are drawn in Sketch space. To Spatial resection, the wall points need to be
        // in UTM. Convert them before call SpatialResect.
        List<PointD> utmPoints = new List<PointD>(modelSketchPoints.Count);
        foreach (PointD sketchPoint in modelSketchPoints)
        {
            utmPoints.Add(_sketchToUTM.Transform(sketchPoint));
        }

        return _imageMetadata.SpatialResectionProcess(utmPoints, pixelPoints);
    }

    private PointD TransformWorldToPixel(PointD utm)
    {
        return _imageMetadata.TransformWorldToPixel(utm);
    }

    private ImageMetadata.Ray TransformPixelToWorld(PointD pixel)
    {
        return _imageMetadata.TransformPixelToWorld(pixel);
    }

    /// <summary>
    /// This is needed for the web and mobile clients
    /// </summary>
    /// <param name="sketchCoord"></param>
    /// <returns> PointD - pixel coords normalized betw 0 and 1</returns>
    public PointD TransformSketchToPixelNorm(PointD sketchCoord)
    {
        PointD xyCoord = TransformSketchToPixel(sketchCoord);
        PointD imageSize = _imageMetadata.GetRasterSize();
        // Dividing by the raster size gives 0..1 for points inside the image. Points off the image
        // fall outside that range, and Z is left unscaled.
        return new PointD(xyCoord.X / imageSize.X, xyCoord.Y / imageSize.Y, xyCoord.Z);
    }

    /// <summary>
    /// The normalized coordinate is always written. The return value only reports whether the point
    /// lies in front of the camera, meaning a positive dot product with the forward ray.
    /// </summary>
    public bool TransformSketchToPixelNormWithBehindCheck(PointD sketchCoord, out PointD pixelNormCoord)
    {
        pixelNormCoord = TransformSketchToPixelNorm(sketchCoord);
        LineSeg cameraRay = GetCameraForwardRay();
        PointD forwardCameraDirection = cameraRay.P1 - cameraRay.P0;
        PointD sketchPointDirection = sketchCoord - cameraRay.P0;
        double dotProduct = forwardCameraDirection.DotProduct(sketchPointDirection);
        return dotProduct > 0;
    }

    public bool TransformPixelNormToSketchGivenPlane(PointD pixelNormed, PlaneEq sketchPlane, out PointD sketchCoord)
    {
        double discard;
        return TransformPixelNormToSketchGivenPlane(pixelNormed, sketchPlane, out sketchCoord, out discard);
    }
    public bool TransformPixelNormToSketchGivenPlaneWithBehindCheck(PointD pixelNormed, PlaneEq sketchPlane, out PointD sketchCoord)
    {
        double t;
        return TransformPixelNormToSketchGivenPlane(pixelNormed, sketchPlane, out sketchCoord,out t)
            && t > 0;
    }
    /// <summary>
    /// The ray direction is normalized, so t is the signed sketch distance from the ray start.
    /// sketchCoord is computed even when the intersection fails, so it is only meaningful when the
    /// method returns true.
    /// </summary>
    public bool TransformPixelNormToSketchGivenPlane(PointD pixelNormed, PlaneEq sketchPlane, out PointD sketchCoord, out double t)
    {
        PointD imageSize = _imageMetadata.GetRasterSize();
        PointD pixel = new PointD(pixelNormed.X * imageSize.X, pixelNormed.Y * imageSize.Y, 0);
        ImageMetadata.Ray utmRay = TransformPixelToWorld(pixel);
        PointD startPoint = _UTMtoSketch.Transform(utmRay.Start);
        PointD endPoint = _UTMtoSketch.TransformVector(utmRay.Direction).Normalize();
        bool result = sketchPlane.LineIntersect(endPoint, startPoint, out t);
        sketchCoord = startPoint + endPoint * t;
        return result;
    }

    public PointD GetRasterSize()
    {
        return _imageMetadata.GetRasterSize();
    }

    public string ImageName => _imageMetadata.ImageName;

    public string CameraParamsStatus => _imageMetadata.CameraParamsStatus;

    /// <summary>
    /// Only these four status strings count as good. Any other value, including null, returns
    /// false.
    /// </summary>
    public bool IsCameraStatusGood()
    {
        if (_imageMetadata == null) // For Back wards compatibility
            return false;
        string status = _imageMetadata.CameraParamsStatus;
        switch (status)
        {
            case "ManuallyOriented":
            case "DroneAerotriangulated":
            case "Orthorectified":
            case "Direct":
                return true;
        }
        return false;
    }

    #region Transform per Image Manipulation

    /// <summary>
    /// This is called from Video Session only
    /// </summary>
    /// <param name="fromImageNormed"></param>
    /// <param name="toImageNormed"></param>
    public void InjectPanAdjustment(PointD fromImageNormed, PointD toImageNormed)
    {
        _imageMetadata.InjectPan(fromImageNormed, toImageNormed);
    }

    /// <summary>
    /// This is called from Video Session only
    /// </summary>
    /// <param name="fromImageNormed"></param>
    /// <param name="toImageNormed"></param>
    public void InjectZoom(PointD fromImageNormed, PointD toImageNormed)
    {
        _imageMetadata.InjectZoom(fromImageNormed, toImageNormed);
    }

    /// <summary>
    /// This is called from Video Session only
    /// </summary>
    /// <param name="fromImageNormed"></param>
    /// <param name="toImageNormed"></param>
    public void InjectRotate(PointD fromImageNormed, PointD toImageNormed)
    {
        _imageMetadata.InjectRotate(fromImageNormed, toImageNormed);
    }

    /// <summary>
    /// </summary>
    /// <param name="fromImageNormed"></param>
    /// <param name="toImageNormed"></param>
    public void InjectRotateRoll(PointD fromImageNormed, PointD toImageNormed)
    {
        _imageMetadata.InjectRotateRoll(fromImageNormed, toImageNormed);
    }
    #endregion

    /// <summary>
    /// The four image corners are projected onto the plane in this order: top-left, top-right,
    /// bottom-right, bottom-left. If any corner misses the plane or lies behind the camera, the
    /// result is null.
    /// </summary>
    public static Polygon GetImageInspectionRectangleFor3d(GeoSketchTransform transform, PlaneEq plane)
    {
        if (transform == null)
        {
            return null;
        }
        PointD topLeft = PointD.Origin;
        PointD topRight = new PointD(1, 0, 0);
        PointD bottomRight = new PointD(1, 1, 0);
        PointD bottomLeft = new PointD(0, 1, 0);
        if (!transform.TransformPixelNormToSketchGivenPlaneWithBehindCheck(topLeft, plane, out topLeft))
        {
            return null;
        }

        if (!transform.TransformPixelNormToSketchGivenPlaneWithBehindCheck(topRight, plane, out topRight))
        {
            return null;
        }

        if (!transform.TransformPixelNormToSketchGivenPlaneWithBehindCheck(bottomRight, plane, out bottomRight))
        {
            return null;
        }

        if (!transform.TransformPixelNormToSketchGivenPlaneWithBehindCheck(bottomLeft, plane, out bottomLeft))
        {
            return null;
        }

        return new Polygon(topLeft, topRight, bottomRight, bottomLeft);
    }
}
}
