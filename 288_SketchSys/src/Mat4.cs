using System;
using Sketch;

namespace Sketch.Sys
{
    /// <summary>
    /// A 3x3 matrix represents an affine transformation accomplished in two dimensions; a 4x4
    /// matrix is the 3D equivalent and supports all affine operations.
    /// </summary>
    /// <remarks>
    /// Multiple transformations (translate, scale, rotate, etc) can be easily combined into a 
    /// single matrix for best performance.  
    /// </remarks> 
    [Serializable]
    public class Mat4 : IDumpableObject
    {
        /// <summary>
        /// Fields are named row then column, so _03, _13 and _23 hold the translation and _30.._33
        /// the bottom row used for projection.
        /// </summary>
        private double _00, _01, _02, _03,
                       _10, _11, _12, _13,
                       _20, _21, _22, _23,
                       _30, _31, _32, _33;

        #region Constructors
        /// <summary>
        /// Instantiate a new, identity 4x4 matrix.
        /// </summary>
        public Mat4()
        {
            // Every other field keeps its default of zero, which leaves the identity.
            _00     =
            _11     =
            _22     =
            _33     = 1;
        }
        
        public Mat4(Mat4 init) 
        {
            // Copies all sixteen values, so later edits to init do not reach this matrix.
            Set(init);
        }
        #endregion        

        #region Operators
        /// <summary>
        /// Set or get by row and column
        /// </summary>
        public double this[int row, int col]
        {
            set { Set(value, row, col); }
            get { return Get(row, col); }
        }

        private void Set(double value,int row,int col)
        {
            // A row or column outside 0..3 matches no case and the write is silently ignored.
            switch(row)
            {
                case 0:
                {
                    switch(col)
                    {
                        case 0: _00 = value; break;
                        case 1: _01 = value; break;
                        case 2: _02 = value; break;
                        case 3: _03 = value; break;
                    }
                }break;
                case 1:
                {
                    switch(col)
                    {
                        case 0: _10 = value; break;
                        case 1: _11 = value; break;
                        case 2: _12 = value; break;
                        case 3: _13 = value; break;
                    }
                    
                }break;
                case 2:
                {
                    switch(col)
                    {
                        case 0: _20 = value; break;
                        case 1: _21 = value; break;
                        case 2: _22 = value; break;
                        case 3: _23 = value; break;
                    }
                    
                }break;
                case 3:
                {
                    switch(col)
                    {
                        case 0: _30 = value; break;
                        case 1: _31 = value; break;
                        case 2: _32 = value; break;
                        case 3: _33 = value; break;
                    }
                }break;
            }
        }

        /// <summary>
        /// Get's the row as read row major, ie, matrix as it appears on the screen.
        /// </summary>
        /// <param name="row"></param>
        /// <param name="col"></param>
        /// <returns></returns>
        public double Get(int row,int col)
        {

            // A row or column outside 0..3 matches no case and the method returns 0.0.
            double value = 0.0;
            switch(row)
            {
                case 0:
                {
                    switch(col)
                    {
                        case 0: value = _00; break;
                        case 1: value = _01; break;
                        case 2: value = _02; break;
                        case 3: value = _03; break;
                    }
                }break;
                case 1:
                {
                    switch(col)
                    {
                        case 0: value = _10; break;
                        case 1: value = _11; break;
                        case 2: value = _12; break;
                        case 3: value = _13; break;
                    }
                    
                }break;
                case 2:
                {
                    switch(col)
                    {
                        case 0: value = _20; break;
                        case 1: value = _21; break;
                        case 2: value = _22; break;
                        case 3: value = _23; break;
                    }
                    
                }break;
                case 3:
                {
                    switch(col)
                    {
                        case 0: value = _30; break;
                        case 1: value = _31; break;
                        case 2: value = _32; break;
                        case 3: value = _33; break;
                    }
                }break;
            }
            return value;
        }
        #endregion

        #region Dump and operator overrides

        /// <summary>
        /// ToString overridden to show the current transform
        /// </summary>
        public override string ToString() 
        {
            // The last column is printed wider because it holds the translation, which tends to be
            // larger than the rotation and scale terms.
            return String.Format("Mat4: \n\t"+
                "<{0,7:F2} {1,7:F2} {2,7:F2} {3,10:F2}>\n\t"+
                "<{4,7:F2} {5,7:F2} {6,7:F2} {7,10:F2}>\n\t"+
                "<{8,7:F2} {9,7:F2} {10,7:F2} {11,10:F2}>\n\t"+
                "<{12,7:F2} {13,7:F2} {14,7:F2} {15,10:F2}>" ,
                _00, _01, _02, _03,
                _10, _11, _12, _13,
                _20, _21, _22, _23,
                _30, _31, _32, _33);
        }
        #endregion

        #region Operations
        /// <summary>
        /// Sets data from an existing Mat4.
        /// </summary>
        public void Set(Mat4 src)
        {
            _00 = src._00;
            _01 = src._01;
            _02 = src._02;
            _03 = src._03;
            _10 = src._10;
            _11 = src._11;
            _12 = src._12;
            _13 = src._13;
            _20 = src._20;
            _21 = src._21;
            _22 = src._22;
            _23 = src._23;
            _30 = src._30;
            _31 = src._31;
            _32 = src._32;
            _33 = src._33;
        }
        
        /// <summary>
        /// Sets just the 3x3 portion of the matrix, using COLUMN major values.
        /// </summary>
        public void Set3x3Col(PointD c0,PointD c1, PointD c2)
        {
            // Each argument becomes a column, so c0 is where the X axis maps to; row 3 and the
            // translation column are left as they were.
            _00 = c0.X;
            _01 = c1.X;
            _02 = c2.X;
            
            _10 = c0.Y;
            _11 = c1.Y;
            _12 = c2.Y;
            
            _20 = c0.Z;
            _21 = c1.Z;
            _22 = c2.Z;
        }

        /// <summary>
        /// Sets just the 3x4 portion of the matrix, using COLUMN major values.  
        /// </summary>
        public void Set3x4Col(PointD c0,PointD c1, PointD c2,PointD c3)
        {
            // The fourth column c3 becomes the translation; row 3 is not touched.
            _00 = c0.X;     _01 = c1.X;     _02 = c2.X;     _03 = c3.X;
            _10 = c0.Y;     _11 = c1.Y;     _12 = c2.Y;     _13 = c3.Y;
            _20 = c0.Z;     _21 = c1.Z;     _22 = c2.Z;     _23 = c3.Z;
        }

        /// <summary>
        /// Sets the 3x3 portion of the matrix using ROW major values
        /// </summary>
        public void Set3x3Row(PointD r0,PointD r1, PointD r2)
        {
            // Each argument becomes a row, which is the transpose of Set3x3Col with the same
            // arguments.
            _00 = r0.X;     _01 = r0.Y;     _02 = r0.Z;
            _10 = r1.X;     _11 = r1.Y;     _12 = r1.Z;
            _20 = r2.X;     _21 = r2.Y;     _22 = r2.Z;
        }

        public void Set3x3(PointD col, PointD row)
        {

            // Writes the outer product col * row into the 3x3 part, so entry [i,j] = col[i] *
            // row[j]; for example col (1,2,0) and row (3,0,0) give _00 = 3 and _10 = 6.
            _00 = col.X * row.X; _10 = col.Y * row.X; _20 = col.Z * row.X;
            _01 = col.X * row.Y; _11 = col.Y * row.Y; _21 = col.Z * row.Y;
            _02 = col.X * row.Z; _12 = col.Y * row.Z; _22 = col.Z * row.Z;

        }
        
        /// <summary>
        /// Sets this matrix to an orthographic projection, in the volume defined by the 
        /// box (left,right,bottom,top,near,far)
        /// </summary>
        public void SetVolume( double left, double right, double bottom, double top, 
                                       double near, double far )
        {

            // A zero width, height or depth divides by zero and gives infinite or NaN entries.
            double width = (right - left);
            double height = (top-bottom);
            double depth = far-near;

            // Maps [left,right] to [-1,1]; for example left 0 and right 10 give _00 = 0.2 and _03
            // = -1, so x = 10 maps to 1.
            _00 = 2.0 / width;  _01 = 0;            _02 = 0;            _03 = -(right+left)/width;
            _10 = 0;            _11 = 2.0/height;   _12 = 0;           _13 = -(top+bottom)/height;
            // Z is negated, so near maps to -1 and far maps to 1.
            _20 = 0;            _21 = 0;            _22 = -2.0/depth;   _23 = -(near+far)/depth;
            _30 = 0;            _31 = 0;            _32 = 0;            _33 = 1;
        }
        
        /// <summary>
        /// Sets this matrix to an orthographic projection, in the volume defined by the
        /// box (left,right,bottom,top,near,far) with an origin of (0,0.0)
        /// </summary>
        public void SetVolumeSymmetric(double halfWidth, double halfHeight, double near, double far)
        {

            double depth = far - near;

            // The box is centred on the origin, so the X and Y offsets are zero and the width
            // 2*halfWidth reduces to 1/halfWidth.
            _00 = 1.0 / halfWidth; _01 = 0; _02 = 0; _03 = 0;
            _10 = 0; _11 = 1.0 / halfHeight; _12 = 0; _13 = 0;
            _20 = 0; _21 = 0; _22 = -2.0 / depth; _23 = -(near + far) / depth;
            _30 = 0; _31 = 0; _32 = 0; _33 = 1;
        }

        /// <summary>
        /// Sets this matrix to a symmetric perspective projection (ii.e. the focus is centered around camera axis)
        /// based on a field-of-view and aspect ratio
        /// </summary>
        /// <param name="field">Angle of field of view in angle turn type</param>
        /// <param name="aspect">Desired aspect ratio</param>
        /// <param name="nearPl">Distance to near clipping plane (should be corresponding to physical camera properties)</param>
        /// <param name="farPl">Distance to far clipping plane (should be corresponding to physical camera properties)</param>
        public void SetPerspective(Angle.Turn field, double aspect, double nearPl, double farPl)
        {
            // A 90 degree field is special-cased to exactly 1, because Math.Tan of pi/4 is close
            // to 1 but not exactly 1.
            var halfHeight = (field.Degrees == 90.0 ? 1.0 : 
                Math.Tan(field.Radians * 0.5)
            ) * nearPl;
            // For example a 90 degree field, aspect 2 and near 1 give halfHeight 1 and halfWidth
            // 2.
            var halfWidth = aspect * halfHeight;

            SetFrustumSymmetric(halfWidth, halfHeight, nearPl, farPl);
        }
        
        /// <summary>
        /// Sets this matrix to a perspective projection
        /// </summary>
        /// <remarks>
        /// Sets this matrix to a perspective projection, given the clipping plane distance 
        /// of the nearest plane, and the positive half of the extents(size) of the rectangle
        /// on this plane.  
        ///
        /// Results are undefined if near == 0 or near &lt; 0.
        /// </remarks>
        /// <param name="near">Distance from projection point (viewer) to the near clipping plane</param>
        /// <param name="far">Distance to the farthest clipping planeue</param>
        /// <param name="halfWidth">Half the width of the rectangle on the near clipping plane</param>
        /// <param name="halfHeight">Half the height of the rectangle on the near clipping plane</param>
        public void SetFrustumSymmetric( double halfWidth,  double halfHeight,
                                         double near,  double far )
        {

            double depth = far-near;
            double near2 = 2.0 * near;
            // With near 1 and halfWidth 2, _00 is 0.5, so a point at x = 2 on the near plane ends
            // up at x/w = 1.
            _00 = near/halfWidth;  _01 = 0;                _02 = 0;                _03 = 0;
            _10 = 0;               _11 = near/halfHeight;  _12 = 0;                _13 = 0;
            _20 = 0;               _21 = 0;                _22 = (-far-near)/depth;_23 = -(near2*far/depth);
            // Copies -z into w, so the perspective divide happens only when the caller divides by
            // the w from TransformAffine.
            _30 = 0;               _31 = 0;                _32 = -1;               _33 = 0;
        }
        
        /// <summary>
        /// Sets this matrix to a camera view matrix
        /// </summary>
        public void SetLookAt( PointD eye, PointD center, PointD up )
        {
            // The translation is built first and then applied after the rotation by the multiply
            // below (view = rotation * translation).
            var matrixEyeTranslation = new Mat4();
            // move world to camera eye; all eye coords relative to cam origin
            matrixEyeTranslation.Translate(-eye); 
            // The argument order sets which way forward points, and that decides the sign of the Z
            // axis in view space.
            var forward = PointD.NormalizedVector(center, eye);
            // The cross product is zero when up is parallel to forward, so the result of Normalize
            // there depends on PointD.
            var side = PointD.CrossProduct(up, forward).Normalize();
            // Forward and side are both unit length and at right angles, so this is already unit
            // length and needs no Normalize.
            var upper = PointD.CrossProduct(forward, side);
            var m = new Mat4();
            // the transposed rotation part of the cameraToWorld matrix is a camera view transformation 
            m.Set3x3Row(side, upper, forward);
            // Overwrites all sixteen values of this matrix, so whatever it held before is ignored.
            Multiply(m, matrixEyeTranslation, this);
        }

        /// <summary>
        /// Defines the portion of the screen that this Mat4 will render to
        /// </summary>
        public void SetViewPort( double left, double right, double bottom, double top )
        {
            // The default depth range runs from 0 to 1.
            SetViewPort(left, right, bottom, top, 0.0, 1.0);
        }

        /// <summary>
        /// Defines the portion of the screen that this Mat4 will render to
        /// </summary>
        public void SetViewPort( double left, double right, double bottom, double top,
                                double near, double far )
        {

            // Maps the normalised range [-1,1] onto [left,right]; for example left 0 and right 800
            // give scale 400 and offset 400.
            _00 = (right-left)/2;  _01 = 0;                _02 = 0;                _03 = (right+left)/2;
            _10 = 0;               _11 = (top-bottom)/2;   _12 = 0;                _13 = (top+bottom)/2;
            _20 = 0;               _21 = 0;                _22 = (far-near)/2;     _23 = (far+near)/2;
            _30 = 0;               _31 = 0;                _32 = 0;                _33 = 1;

        }

        /// <summary>
        /// Sets this matrix to identity
        /// </summary>
        public void Identity()
        {
            _00         = _11         = _22         = _33         = 1;
            _01         = _02         = _03         = _10         = _12         = _13         = _20         = _21         = _23         = _30         = _31         = _32         = 0;
        }
        
        /// <summary>
        /// Creates new vectors containing the 3x3 matrix data, in column major format.
        /// </summary>
        public void Get3x3Col( out PointD c0, out PointD c1, out PointD c2 )
        {
            // Each PointD holds one column, so c0 is the image of the X axis.
            c0 = new PointD(_00, _10, _20);
            c1 = new PointD(_01, _11, _21);
            c2 = new PointD(_02, _12, _22);
        }
        
        public void Get3x4Col( out PointD c0, out PointD c1, out PointD c2 , out PointD c3)
        {
            c0 = new PointD(_00, _10, _20);
            c1 = new PointD(_01, _11, _21);
            c2 = new PointD(_02, _12, _22);
            c3 = new PointD(_03, _13, _23);
        }
        #endregion
    
        #region Static Operations
        /// <summary>
        /// Returns (a + b), without modifying b or a's contents.
        /// </summary>
        public static Mat4 operator +(Mat4 a, Mat4 b)
        {
            // The initializer sets every field, so the identity values written by the constructor
            // are all replaced.
            var ret = new Mat4 {
                _00 = a._00 + b._00, _01 = a._01 + b._01, _02 = a._02 + b._02, _03 = a._03 + b._03,
                _10 = a._10 + b._10, _11 = a._11 + b._11, _12 = a._12 + b._12, _13 = a._13 + b._13,
                _20 = a._20 + b._20, _21 = a._21 + b._21, _22 = a._22 + b._22, _23 = a._23 + b._23,
                _30 = a._30 + b._30, _31 = a._31 + b._31, _32 = a._32 + b._32, _33 = a._33 + b._33
            };
            return ret;
        }

        /// <summary>
        /// Creates a new matrix equal to multiplying a and b.
        /// </summary>
        public static Mat4 operator *(Mat4 a, Mat4 b)
        {
            // Results go into a fresh matrix, so a and b can be the same instance.
            var c = new Mat4();
            Multiply(a, b, c);
            return c;
        }

        /// <summary>
        /// Returns a transformed point
        /// </summary>
        public PointD Transform(PointD point)
        {
            // Row 3 is ignored and w is taken as 1, so a projection matrix gives the result before
            // the perspective divide.
            var x = _00 * point.X + _01 * point.Y + _02 * point.Z + _03;
            var y = _10 * point.X + _11 * point.Y + _12 * point.Z + _13;
            var z = _20 * point.X + _21 * point.Y + _22 * point.Z + _23;
            return new PointD(x, y, z);
        }

        /// <summary>
        /// Returns a transformed vector
        /// </summary>
        public PointD TransformVector(PointD point)
        {
            // Leaves out the translation column, so directions are not moved by offsets.
            var x = _00 * point.X + _01 * point.Y + _02 * point.Z;
            var y = _10 * point.X + _11 * point.Y + _12 * point.Z;
            var z = _20 * point.X + _21 * point.Y + _22 * point.Z;
            return new PointD(x, y, z);
        }

        /// <summary>
        /// Gets a transformed point, including w
        /// </summary>
        public void TransformAffine(PointD point, double w, out PointD pointout, out double wout)
        {
            var x = _00 * point.X + _01 * point.Y + _02 * point.Z + _03 * w;
            var y = _10 * point.X + _11 * point.Y + _12 * point.Z + _13 * w;
            var z = _20 * point.X + _21 * point.Y + _22 * point.Z + _23 * w;
            // w is returned apart from the point so the caller can do the perspective divide.
            wout = _30 * point.X + _31 * point.Y + _32 * point.Z + _33 * w;
            pointout = new PointD(x, y, z);
        }
        #endregion
    
        #region Transformation/General Operations
        /// <summary>
        /// Translates the matrix.
        /// </summary>
        public void Translate(PointD offset)
        {
            // This left-multiplies by a translation, so the offset applies after the existing
            // transform. Each column gains offset times its bottom-row value, which for an affine
            // matrix is 0 except in column 3.
            _00 += (offset.X * _30);
            _10 += (offset.Y * _30);
            _20 += (offset.Z * _30);
            
            _01 += (offset.X * _31);
            _11 += (offset.Y * _31);
            _21 += (offset.Z * _31);

            _02 += (offset.X * _32);
            _12 += (offset.Y * _32);
            _22 += (offset.Z * _32);
            
            _03 += (offset.X * _33);
            _13 += (offset.Y * _33);
            _23 += (offset.Z * _33);
        }

        /// <summary>
        /// Translates the X and Y coordinates.
        /// </summary>
        public void TranslateXY(PointD offset)
        {
            // Same as Translate with Z left unchanged.
            _00 += (offset.X * _30);
            _10 += (offset.Y * _30);

            _01 += (offset.X * _31);
            _11 += (offset.Y * _31);


            _02 += (offset.X * _32);
            _12 += (offset.Y * _32);

            _03 += (offset.X * _33);
            _13 += (offset.Y * _33);
        }

        /// <summary>
        /// Scales the matrix
        /// </summary>
        public void Scale(PointD scale)
        {
            // This left-multiplies by a scale: row i is multiplied by component i, so the scale
            // applies after the existing transform and row 3 is left as it is.
            _00 = scale.X * _00;
            _10 = scale.Y * _10;
            _20 = scale.Z * _20;
            
            _01 = scale.X * _01;
            _11 = scale.Y * _11;
            _21 = scale.Z * _21;
            
            _02 = scale.X * _02;
            _12 = scale.Y * _12;
            _22 = scale.Z * _22;
            
            _03 = scale.X * _03;
            _13 = scale.Y * _13;
            _23 = scale.Z * _23;
        }

        /// <summary>
        /// Rotates the X and Y
        /// </summary>
        /// <param name="amount">Angle of rotation</param>
        public void RotateXY( Angle.Turn amount )
        {
            // Holds radians for a moment so the sine and cosine come from the same angle.
            var cosTheta = amount.Radians;
            var sinTheta = Math.Sin(cosTheta);
            cosTheta = Math.Cos(cosTheta);
            RotateXY(cosTheta, sinTheta);
        }

        /// <summary>
        /// Rotates the X and Y.  
        /// </summary>
        /// <remarks>
        /// Assumes cosTheta = cos( angle of rotation ),
        /// sinTheta = sin( angle of rotation ).
        /// </remarks>
        public void RotateXY( double cosTheta, double sinTheta ) 
        {
            // This left-multiplies by a rotation in the XY plane, so it applies after the existing
            // transform and only rows 0 and 1 change.
            var negSinTheta = -sinTheta;
            
            // Row 0 is saved first because it is overwritten before row 1 is computed from its old
            // value.
            var m00 = _00;
            var m01 = _01;
            var m02 = _02;
            var m03 = _03;
            
            _00 = cosTheta * m00 + negSinTheta * _10;
            _10 = sinTheta * m00 + cosTheta * _10;
            _01 = cosTheta * m01 + negSinTheta * _11;
            _11 = sinTheta * m01 + cosTheta * _11;
            _02 = cosTheta * m02 + negSinTheta * _12;
            _12 = sinTheta * m02 + cosTheta * _12;
            _03 = cosTheta * m03 + negSinTheta * _13;
            _13 = sinTheta * m03 + cosTheta * _13;
        }

        /// <summary>
        /// Rotates the Y and Z
        /// </summary>
        /// <param name="amount">Angle of rotation</param>
        public void RotateYZ( Angle.Turn amount )
        {
            
            var cosTheta = amount.Radians;
            var sinTheta = Math.Sin(cosTheta);
            cosTheta = Math.Cos(cosTheta);
            RotateYZ(cosTheta, sinTheta);
        }

        /// <summary>
        /// Rotates the Y and Z.
        /// </summary>
        /// <remarks>
        /// Assumes cosTheta = cos( angle of rotation ),
        /// sinTheta = sin( angle of rotation ).
        /// </remarks>
        public void RotateYZ( double cosTheta, double sinTheta ) 
        {
            var negSinTheta = -sinTheta;
            
            // Row 1 is saved first for the same reason as in RotateXY.
            var m10 = _10;
            var m11 = _11;
            var m12 = _12;
            var m13 = _13;
            
            _10 = cosTheta * m10 + negSinTheta * _20;
            _20 = sinTheta * m10 + cosTheta * _20;
            _11 = cosTheta * m11 + negSinTheta * _21;
            _21 = sinTheta * m11 + cosTheta * _21;
            _12 = cosTheta * m12 + negSinTheta * _22;
            _22 = sinTheta * m12 + cosTheta * _22;
            _13 = cosTheta * m13 + negSinTheta * _23;
            _23 = sinTheta * m13 + cosTheta * _23;
        }

        /// <summary>
        /// Rotates the X and Z
        /// </summary>
        /// <param name="amount">Angle of rotation</param>
        public void RotateXZ( Angle.Turn amount )
        {
            var cosTheta = amount.Radians;
            var sinTheta = Math.Sin(cosTheta);
            cosTheta = Math.Cos(cosTheta);
            RotateXZ(cosTheta, sinTheta);
        }

        /// <summary>
        /// Rotates the X and Z.
        /// </summary>
        /// <remarks>
        /// Assumes cosTheta = cos( angle of rotation ),
        /// sinTheta = sin( angle of rotation ).
        /// </remarks>
        public void RotateXZ( double cosTheta, double sinTheta ) 
        {
            var negSinTheta = -sinTheta;
            
            // The signs are the reverse of the other planes, which gives the usual right-handed
            // rotation about Y.
            var m00 = _00;
            var m01 = _01;
            var m02 = _02;
            var m03 = _03;
            
            _00 = cosTheta * m00 + sinTheta * _20;
            _20 = negSinTheta * m00 + cosTheta * _20;
            _01 = cosTheta * m01 + sinTheta * _21;
            _21 = negSinTheta * m01 + cosTheta * _21;
            _02 = cosTheta * m02 + sinTheta * _22;
            _22 = negSinTheta * m02 + cosTheta * _22;
            _03 = cosTheta * m03 + sinTheta * _23;
            _23 = negSinTheta * m03 + cosTheta * _23;
        }

        /// <summary>
        /// Rotate the matrix around a specific axis by an amount.
        /// </summary>
        /// <remarks>Uses the axis-angle rotation matrix defined here: 
        /// http://en.wikipedia.org/wiki/Rotation_matrix 
        /// </remarks>
        public void Rotate( Angle.Turn amount, PointD axis ) 
        {
            var cosTheta = amount.Radians;
            var sinTheta = Math.Sin(cosTheta);
            cosTheta = Math.Cos(cosTheta);
            Rotate(cosTheta, sinTheta, axis);
        }

        /// <summary>
        /// Rotate the matrix around a specific axis with a set of (cos, sin) values 
        /// </summary>
        /// <remarks>
        /// Uses the axis-angle rotation matrix defined here: 
        /// http://en.wikipedia.org/wiki/Rotation_matrix 
        /// Assumes cosTheta = cos( angle of rotation ),
        /// sinTheta = sin( angle of rotation ).
        /// </remarks>
        public void Rotate( double cosTheta,  double sinTheta,  PointD axis ) 
        {

            // The axis is normalised, so its length has no effect; a zero axis gives whatever
            // Normalize returns for it.
            var unit = axis.Normalize();

            // c2, s2 and t2 are the squared components x², y² and z²; the names xz and xy below
            // are swapped relative to what they hold.
            double c2 = unit.X * unit.X;
            double s2 = unit.Y * unit.Y;
            double t2 = unit.Z * unit.Z;

            double negCos = 1.0 - cosTheta;
            double xs = unit.X * sinTheta;
            double ys = unit.Y * sinTheta;
            double zs = unit.Z * sinTheta;

            double xz = unit.X * unit.Y;
            double xy = unit.X * unit.Z;
            double yz = unit.Y * unit.Z;
            
            // This is the diagonal term x² + cos*(y² + z²), which equals cos + x²(1 - cos) for a
            // unit axis.
            double r00 = c2 + cosTheta * (s2 + t2);
            double r01 = xz * negCos - zs;
            double r02 = xy * negCos + ys;
            
            double r10 = xz * negCos + zs;
            double r11 = s2 + cosTheta * (c2 + t2);
            double r12 = yz * negCos - xs;
            
            double r20 = xy * negCos - ys;
            double r21 = yz * negCos + xs;
            double r22 = t2 + cosTheta * (c2 + s2);

            // Rows 0 and 1 are saved because they are overwritten before row 2 is computed; row 2
            // can be read in place because it is the last row written in each column.
            double m10       = _00;
            double m11       = _10;
            double m20       = _01;
            double m21       = _11;
            double m30       = _02;
            double m31       = _12;
            double m40       = _03;
            double m41       = _13;

            // This left-multiplies by the rotation, column by column; row 3 is left unchanged.
            _00    = r00 * m10 + r01 * m11 + r02 * _20;
            _10    = r10 * m10 + r11 * m11 + r12 * _20;
            _20    = r20 * m10 + r21 * m11 + r22 * _20;
            _01    = r00 * m20 + r01 * m21 + r02 * _21;
            _11    = r10 * m20 + r11 * m21 + r12 * _21;
            _21    = r20 * m20 + r21 * m21 + r22 * _21;
            _02    = r00 * m30 + r01 * m31 + r02 * _22;
            _12    = r10 * m30 + r11 * m31 + r12 * _22;
            _22    = r20 * m30 + r21 * m31 + r22 * _22;
            _03    = r00 * m40 + r01 * m41 + r02 * _23;
            _13    = r10 * m40 + r11 * m41 + r12 * _23;
            _23    = r20 * m40 + r21 * m41 + r22 * _23;
            
        }
        
        /// <summary>
        /// Reflect on the x axis
        /// </summary>
        public void ReflectX() 
        {
            // Negates row 1, which flips the output Y and so mirrors across the X axis.
            _10 = -_10;
            _11 = -_11;
            _12 = -_12;
            _13 = -_13;
        }

        /// <summary>
        /// Reflect on the Y axis
        /// </summary>
        public void ReflectY()
        {
            // Negates row 0, which flips the output X and so mirrors across the Y axis.
            _00 = -_00;
            _01 = -_01;
            _02 = -_02;
            _03 = -_03;
        }
        
        /// <summary>
        /// Transposes this matrix in place.
        /// </summary>
        public void Transpose()
        {   
            // The diagonal stays where it is; each of the six pairs above and below it is swapped.
            double swap = _01;
            _01 = _10;
            _10 = swap;
            
            swap = _02;
            _02 = _20;
            _20 = swap;
            
            swap = _03;
            _03 = _30;
            _30 = swap;
            
            swap = _12;
            _12 = _21;
            _21 = swap;
            
            swap = _13;
            _13 = _31;
            _31 = swap;
            
            swap = _23;
            _23 = _32;
            _32 = swap;
        }

        /// <summary>
        /// Inverts the 3x3 submatrix of this 4x4 matrix.  Only inverts the rows (the part of the matrix that performs scale translation and rotation)
        /// </summary>
        /// <param name="inverse">The 4x4 matrix with the inverse of the 3x3</param>
        /// <returns>True if the inverse was set properly; false otherwise</returns>
        public bool Inverse3x3(out Mat4 inverse)
        {
            // Starts as a copy, so the translation column and row 3 come through unchanged; only
            // the 3x3 block is replaced.
            inverse = new Mat4(this);
            PointD side,upper,forward;
            Get3x3Col(out side,out upper,out forward);
            // The scalar triple product gives the determinant of the 3x3 block.
            var det = side.DotProduct(PointD.CrossProduct(upper, forward));

            // A singular block returns false, and inverse is then left as a plain copy of this
            // matrix.
            if (det == 0 || double.IsNaN(det))
            {
                return false;
            }

            // invert
            var scale = 1 / det;
            // The rows of the inverse are the cross products of pairs of columns divided by the
            // determinant (adjugate / det).
            var invSide = PointD.CrossProduct(upper, forward) * scale;
            var invUpper = PointD.CrossProduct(forward,side) * scale;
            var invForward = PointD.CrossProduct(side,upper) * scale;
            inverse.Set3x3Row(invSide, invUpper, invForward);
            return true;
        }

        /// <summary>
        /// Inverts the entire 4x4 matrix.
        /// </summary>
        /// <param name="inverse">The 4x4 matrix with the inverse</param>
        /// <returns>True if the inverse was set; false if something went wrong (inverse=0)</returns>
        public bool Inverse4x4(out Mat4 inverse)
        {
            // This is a block inverse: the 3x3 inverse A⁻¹ is combined with the translation t and
            // bottom row b through the Schur complement d = _33 - b·A⁻¹·t.
            Mat4 inv3x3;
            if (!Inverse3x3(out inv3x3))
            {
                inverse = new Mat4();
                return false;
            }
            var trans = new PointD(_03, _13, _23);
            var bottom = new PointD(_30, _31, _32);
            PointD invSide, invUpper, invForward;
            inv3x3.Get3x3Col(out invSide, out invUpper, out invForward);
            // Works out the row vector b·A⁻¹.
            var invTrans = new PointD(
                                   bottom.DotProduct(invSide),
                                   bottom.DotProduct(invUpper),
                                   bottom.DotProduct(invForward));
            var denom = invTrans.X * trans.X + invTrans.Y * trans.Y + invTrans.Z * trans.Z;
            // For an affine matrix b is zero, so this is just _33, normally 1.
            var invDenom = _33 - denom;

            // A zero complement means the full matrix is singular even though the 3x3 block is
            // invertible.
            if (invDenom == 0)
            {
                inverse = new Mat4();
                return false;
            }

            var invDenomInv = 1 / invDenom;
            // s is A⁻¹·t.
            var s30 = inv3x3._00 * trans.X + inv3x3._01 * trans.Y + inv3x3._02 * trans.Z;
            var s31 = inv3x3._10 * trans.X + inv3x3._11 * trans.Y + inv3x3._12 * trans.Z;
            var s32 = inv3x3._20 * trans.X + inv3x3._21 * trans.Y + inv3x3._22 * trans.Z;
            var s = new PointD(s30, s31, s32);
            var s33 = invDenomInv;
            var invRow = invTrans * -invDenomInv;
            var invCol = s * -invDenomInv;

            var m2 = new Mat4();
            // Adds the correction (A⁻¹t)(bA⁻¹)/d to the top-left block; Scale on m2 multiplies
            // only rows 0 to 2, so its row 3 stays as identity values, but those are overwritten
            // just below.
            m2.Set3x3(s, invTrans);
            m2.Scale(new PointD(invDenomInv, invDenomInv, invDenomInv));
            inverse = inv3x3 + m2;
            // The last column becomes -A⁻¹t/d, the bottom row -bA⁻¹/d, and the corner 1/d.
            inverse._03 = invCol.X;
            inverse._13 = invCol.Y;
            inverse._23 = invCol.Z;
            inverse._30 = invRow.X;
            inverse._31 = invRow.Y;
            inverse._32 = invRow.Z;
            inverse._33 = s33;

            return true;

        }
        
        /// <summary>
        /// Multiplies a and b, placing the result in the instance this matrix
        /// </summary>
        public static void Multiply( Mat4 a,  Mat4 b,  Mat4 result )
        {

            // result is written while a and b are still being read, so passing result as the same
            // instance as a or b gives wrong values; use the * operator for that case.
            result._00 = a._00 * b._00 + a._01 * b._10 + a._02 * b._20 + a._03 * b._30;
            result._10 = a._10 * b._00 + a._11 * b._10 + a._12 * b._20 + a._13 * b._30;
            result._20 = a._20 * b._00 + a._21 * b._10 + a._22 * b._20 + a._23 * b._30;
            result._30 = a._30 * b._00 + a._31 * b._10 + a._32 * b._20 + a._33 * b._30;
            
            result._01 = a._00 * b._01 + a._01 * b._11 + a._02 * b._21 + a._03 * b._31;
            result._11 = a._10 * b._01 + a._11 * b._11 + a._12 * b._21 + a._13 * b._31;
            result._21 = a._20 * b._01 + a._21 * b._11 + a._22 * b._21 + a._23 * b._31;
            result._31 = a._30 * b._01 + a._31 * b._11 + a._32 * b._21 + a._33 * b._31;
            
            result._02 = a._00 * b._02 + a._01 * b._12 + a._02 * b._22 + a._03 * b._32;
            result._12 = a._10 * b._02 + a._11 * b._12 + a._12 * b._22 + a._13 * b._32;
            result._22 = a._20 * b._02 + a._21 * b._12 + a._22 * b._22 + a._23 * b._32;
            result._32 = a._30 * b._02 + a._31 * b._12 + a._32 * b._22 + a._33 * b._32;
            
            result._03 = a._00 * b._03 + a._01 * b._13 + a._02 * b._23 + a._03 * b._33;
            result._13 = a._10 * b._03 + a._11 * b._13 + a._12 * b._23 + a._13 * b._33;
            result._23 = a._20 * b._03 + a._21 * b._13 + a._22 * b._23 + a._23 * b._33;
            result._33 = a._30 * b._03 + a._31 * b._13 + a._32 * b._23 + a._33 * b._33;
        }

        public static bool IsMat4Valid(Mat4 mat)
        {

            // A null matrix counts as invalid here, the same as any entry that is NaN or infinite.
            if (mat == null || 
                double.IsInfinity(mat._00) || double.IsNaN(mat._00) || double.IsInfinity(mat._01) || double.IsNaN(mat._01) ||
                double.IsInfinity(mat._02) || double.IsNaN(mat._02) || double.IsInfinity(mat._03) || double.IsNaN(mat._03) ||
                double.IsInfinity(mat._10) || double.IsNaN(mat._10) || double.IsInfinity(mat._11) || double.IsNaN(mat._11) ||
                double.IsInfinity(mat._12) || double.IsNaN(mat._12) || double.IsInfinity(mat._13) || double.IsNaN(mat._13) ||
                double.IsInfinity(mat._20) || double.IsNaN(mat._20) || double.IsInfinity(mat._21) || double.IsNaN(mat._21) ||
                double.IsInfinity(mat._22) || double.IsNaN(mat._22) || double.IsInfinity(mat._23) || double.IsNaN(mat._23) ||
                double.IsInfinity(mat._30) || double.IsNaN(mat._30) || double.IsInfinity(mat._31) || double.IsNaN(mat._31) ||
                double.IsInfinity(mat._32) || double.IsNaN(mat._32) || double.IsInfinity(mat._33) || double.IsNaN(mat._33))
            {
                return false;
            }
            return true;
        }
        #endregion
    
        #region Helper Functions
        /// <summary>
        /// Get's a matrix that, when the points it modifies are run through this 
        /// transform, the PlaneEq given as an argument ends up make the XY plane 
        /// or Z = 0 (ie, all points at rest on the new plane will have a 
        /// Z coordinate of zero).  
        /// 
        /// This is useful if you have a chain of XY operations to do, then "flop"
        /// into a new plane and apply more XY operations, you can simply this
        /// to
        /// Mat4 flop = Mat4.GetFlopXYMatrix( PlaneEq );
        /// Mat4 finalTransform = rotationMatrix * flop;
        /// </summary>
        /// <param name="eq">The plane to flop onto</param>
        /// <returns>A Mat4 that will flop unto the plane XY plane</returns>
        public static Mat4 GetFlopXYMatrix( PlaneEq eq )
        {
            var ret = new Mat4();
            // A null inverse asks for the transform only.
            GetFlopXYMatrix(eq, ret, null);
            return ret;
        }

        /// <summary>
        /// Calculates a flop transformation which moves the PlaneEq to the XY plane, 
        /// sets optionally the inverse of this transformation (undoes the flop transform)
        /// </summary>
        /// <param name="eq">Plane equation to flop onto</param>
        /// <param name="transform">Transform to flop plane onto XY</param>
        /// <param name="inverse">Inverse the transform (undoes transform)</param>
        public static void GetFlopXYMatrix( PlaneEq eq, out Mat4 transform, out Mat4 inverse )
        {
            transform = new Mat4();
            inverse = new Mat4();
            GetFlopXYMatrix(eq, transform, inverse);
        }

        /// <summary>
        /// Calculates a flop transformation which moves the PlaneEq to the XY plane, 
        /// and sets optionally the inverse of this transformation (this undoes the flop transform)
        /// </summary>
        /// <param name="eq">Plane equation to flop onto</param>
        /// <param name="transform">Transform to flop plane onto XY</param>
        /// <param name="inverse">Inverse the transform (undoes transform)</param>
        public static void GetFlopXYMatrix( PlaneEq eq, Mat4 transform, Mat4 inverse )
        {
            // If neither output is given there is nothing to do; otherwise both outputs start as
            // identity, so an invalid plane gives identity.
            if (transform == null && inverse == null) return;
            transform?.Identity();
            inverse?.Identity();
            
            if (!eq.IsValid) return;

            // find the AXIS and ANGLE we need to rotate this plane by to get it on to
            // the XY plane.  this is accomplished by getting a line made by the
            // intersection of the planes then rotating around that line so our
            // plane ends up on the xy plane
            PointD lineP, lineV;
            // Intersects with the plane z = 0 to get the hinge line to rotate around.
            if (!eq.CalcIntersection(new PlaneEq(0, 0, 1, 0), out lineV, out lineP))
            {
                // the planes are parallel
                // assumes all faces are parallel...
                var normal = eq.GetNormal() * eq.D;
                transform?.Translate(normal);
                inverse?.Translate(-normal);
                return;
            }
            // the final rotation
            var rotationNormal = eq.GetNormal();
            // For a unit normal, Z and the XY length are the cosine and sine of the tilt, so they
            // go to the (cos, sin) overload of Rotate instead of an angle.
            var theta = rotationNormal.Z; // the angle
            var xy = rotationNormal.MagnitudeXY; // just pythaogrean formula to project normal onto XY plane
            // Moves the hinge to the origin, then rotates about it; because each call applies
            // after what came before, the order here is translate then rotate.
            transform?.Translate(-lineP);
            transform?.Rotate(theta, xy, lineV); // rotate the guy using the intersection line as the axis and the normal as a vector towards the yz plane
            
            // The inverse rotates by the negated sine first and then undoes the translation, the
            // reverse order of the transform.
            inverse?.Rotate(theta, -xy, lineV); // inverse the rotation
            inverse?.Translate(lineP); // undo th translation
        }
        #endregion

        #region 2D Affine Transformation Matrix
        /// <summary>
        /// A 2D affine matrix with rows (_00 _01 _02) and (_10 _11 _12); the implied third row is 0
        /// 0 1.
        /// </summary>
        public class Mat2x3
        {
            #region Constructor and Get
            double _00 = 0.0, _01 = 0.0, _02 = 0.0, _10 = 0.0, _11 = 0.0, _12 = 0.0;

            /// <summary>
            /// Creates a Mat2x3 and initializes it to the 2x3 identity.
            /// </summary>
            public Mat2x3()
            {
                _00 = 1;
                _11 = 1;
            }

            public Mat2x3(Mat2x3 init)
            {
                Set(init);
            }

            /// <summary>
            /// Get the value at the specified row and column
            /// </summary>
            public double this[int row, int col]
            {
                get { return Get(row, col); }
            }

            /// <summary>
            /// A row or column out of range returns 0.0.
            /// </summary>
            private double Get(int row, int col)
            {
                var value = 0.0;
                switch (row)
                {
                    case 0:
                        {
                            switch (col)
                            {
                                case 0: value = _00; break;
                                case 1: value = _01; break;
                                case 2: value = _02; break;
                            }
                            break;
                        }
                    case 1:
                        {
                            switch (col)
                            {
                                case 0: value = _10; break;
                                case 1: value = _11; break;
                                case 2: value = _12; break;
                            }
                            break;
                        }
                }
                return value;
            }
            #endregion

            #region Operations

            public void Set(Mat2x3 src)
            {
                _00 = src._00;
                _01 = src._01;
                _02 = src._02;

                _10 = src._10;
                _11 = src._11;
                _12 = src._12;
            }
            #endregion

            #region Operators
            public static Mat2x3 operator *(Mat2x3 a, Mat2x3 b)
            {
                var ret = new Mat2x3();
                Multiply(a, b, ret);
                return ret;
            }
            #endregion 

            #region Point (Affine) Transformations

            /// <summary>
            /// Returns a transformed point 
            /// </summary>
            public PointD Transform(PointD point)
            {
                var x = _00 * point.X + _01 * point.Y + _02;
                var y = _10 * point.X + _11 * point.Y + _12;
                return new PointD(x, y, point.Z);
            }

            /// <summary>
            /// Translates the X and Y.
            /// </summary>
            public void Translate(PointD offset)
            {
                // The translation is added straight onto the offsets, so like the 4x4 version it
                // applies after the existing transform.
                _02 = (offset.X + _02);
                _12 = (offset.Y + _12);
            }

            /// <summary>
            /// Scales the X and Y
            /// </summary>
            public void Scale(PointD scale)
            {
                // The translation is scaled too, so the scale applies after the existing
                // transform.
                _00 *= scale.X; _01 *= scale.X; _02 *= scale.X;
                _10 *= scale.Y; _11 *= scale.Y; _12 *= scale.Y;
            }

            /// <summary>
            /// Rotates the X and Y
            /// </summary>
            /// <param name="amount">Angle of rotation</param>
            public void RotateXY(Angle.Turn amount)
            {
                var theta = amount.Radians;
                var cosTheta = Math.Cos(theta);
                var sinTheta = Math.Sin(theta);
                RotateXY(cosTheta, sinTheta);
            }

            /// <summary>
            /// Rotates the X and Y by a (cos, sin) pair of theta.
            /// </summary>
            public void RotateXY(double cosTheta, double sinTheta)
            {
                var nSinTheta = -sinTheta;

                var m00 = _00;
                var m01 = _01;
                var m02 = _02;

                _00 = cosTheta * m00 + nSinTheta * _10;
                _10 = sinTheta * m00 + cosTheta * _10;
                _01 = cosTheta * m01 + nSinTheta * _11;
                _11 = sinTheta * m01 + cosTheta * _11;
                _02 = cosTheta * m02 + nSinTheta * _12;
                _12 = sinTheta * m02 + cosTheta * _12;
            }

            public void Rotate(Angle.Turn amount, PointD axis)
            {
                var theta = amount.Radians;
                var cosTheta = Math.Cos(theta);
                var sinTheta = Math.Sin(theta);
                Rotate(cosTheta, sinTheta, axis);
            }

            public void Rotate(double cosTheta, double sinTheta, PointD axis)
            {
                // The sign order translates by +axis before rotating and by -axis after.
                Translate(axis);
                RotateXY(cosTheta, sinTheta);
                Translate(-axis);
            }

            public void SkewX(Angle.Turn amount)
            {
                var t = Math.Tan(amount.Radians);
                // Adds tan times row 1 to row 0, so x' = x + y·tan applies after the existing
                // transform.
                _00 += (_10 * t);
                _01 += (_11 * t);
                _02 += (_12 * t);
            }

            public void SkewY(Angle.Turn amount)
            {
                var t = Math.Tan(amount.Radians);
                _10 += (_00 * t);
                _11 += (_01 * t);
                _12 += (_02 * t);
            }
            #endregion

            #region 2D Affine Transform specific functions (inversion, setting perspective etc.)
            public bool Inverse(out Mat2x3 inverse)
            {
                // On failure the out value is a copy of this matrix, not an identity.
                inverse = new Mat2x3(this);
                var determinant = _00 * _11 - _01 * _10;
                if (determinant == 0 || double.IsNaN(determinant))
                {
                    return false;
                }

                var invDeterminant = 1 / determinant;
                inverse._00 = _11 * invDeterminant;
                inverse._10 = -_10 * invDeterminant;
                inverse._01 = -_01 * invDeterminant;
                inverse._11 = _00 * invDeterminant;
                // The new translation is -A⁻¹·t, worked out here in closed form.
                inverse._02 = (_01 * _12 - _11 * _02) * invDeterminant;
                inverse._12 = (_02 * _10 - _12 * _00) * invDeterminant;
                return true;
            }

            /// <summary>
            /// Create a 2D transform to other basis from base2d basis where we have: v1 = (x0, y0) and v2 = (x1, y1), v3 = (x2, y2)
            /// and set the translation (2D offset) to point (x2, y2)
            /// </summary>
            /// <remarks>
            /// Given three points v1, v2, v3 create a 2D transformation (at v3) to another base which transforms coordinates of point1 (x0 untransformed) to x0, y0 untransformed
            /// and v2 (x1 untransformed) to x1, y1 untransformed.
            /// </remarks>
            public static Mat2x3 ChangeOfBasisTransformXY(PointD toP0, PointD toP1, PointD toP2)
            {
                // The method takes copies of PointD, so these subtractions do not change the
                // caller's values.
                toP1 -= toP0;
                toP2 -= toP0;
                // Maps (0,0) to toP0, (1,0) to toP1 and (0,1) to toP2; for example P0 (1,1), P1
                // (3,1), P2 (1,2) map (1,0) to (3,1).
                return new Mat2x3
                {
                    _00 = toP1.X, _10 = toP1.Y,
                    _01 = toP2.X, _11 = toP2.Y,
                    _02 = toP0.X, _12 = toP0.Y,
                };
            }

            /// <summary>
            /// Returns a transform which moves base given by points from1..3 to base given by points to1..3
            /// </summary>
            public static Mat2x3 ChangeOfBasisTransformXY(PointD fromP0, PointD fromP1, PointD fromP2,
                                                          PointD toP0, PointD toP1, PointD toP2)
            {
                // transform to base2d
                var fromBasisChangeMatrix = ChangeOfBasisTransformXY(fromP0, fromP1, fromP2);
                Mat2x3 fromInverse;
                if (!fromBasisChangeMatrix.Inverse(out fromInverse))
                {
                    // Null is returned when the from points are collinear, which makes their basis
                    // singular.
                    return null;
                }

                // Reads right to left: from points go to the unit basis, then out to the to
                // points.
                return ChangeOfBasisTransformXY(toP0, toP1, toP2) * fromInverse; // from base -> base2d -> to base
            }
            #endregion

            #region Static operations (matrix multiply, constructor from array etc..)
            /// <summary>
            /// Multiples A and B, placing the result in the instance this matrix
            /// </summary>
            public static void Multiply(Mat2x3 a, Mat2x3 b, Mat2x3 result)
            {
                // Treats both operands as 3x3 with the row 0 0 1 added, so a's translation is
                // added only once; as with the 4x4 version, result must not be the same instance
                // as a or b.
                result._00 = a._00 * b._00 + a._01 * b._10;
                result._10 = a._10 * b._00 + a._11 * b._10;

                result._01 = a._00 * b._01 + a._01 * b._11;
                result._11 = a._10 * b._01 + a._11 * b._11;

                result._02 = a._00 * b._02 + a._01 * b._12 + a._02;
                result._12 = a._10 * b._02 + a._11 * b._12 + a._12;
            }

            /// <summary>
            /// Takes the values of the 2x3 transform from an array (Column Row Order) and populate a Mat2x3.
            /// </summary>
            /// <remarks>Input is in Column Row Order; arrays that are not exactly 6 long
            /// leave the identity.</remarks>
            /// <returns>A new Mat2x3 with the transform values from the passed array</returns>
            public static Mat2x3 DoubleArrayToMat2x3ColumnRowOrder(double[] array)
            {
                var mat2x3 = new Mat2x3();

                if (array == null) return mat2x3;

                if (array.Length == 6)
                {
                    // The array order is columns: (_00,_10), then (_01,_11), then the translation
                    // (_02,_12).
                    mat2x3._00 = array[0];
                    mat2x3._10 = array[1];
                    mat2x3._01 = array[2];
                    mat2x3._11 = array[3];
                    mat2x3._02 = array[4];
                    mat2x3._12 = array[5];
                }
                return mat2x3;
            }
            #endregion
        }
        #endregion
    }
}
