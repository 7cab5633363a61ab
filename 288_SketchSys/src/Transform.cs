/*
 * Pairs a Mat4 with flags recording which kinds of operation went into it, so callers can ask
 * whether it translates, scales, rotates or reflects. Each operation updates both the flags and
 * the matrix. Translate, scale and rotate bits only accumulate until Identity clears them, while
 * the reflect bits toggle so that reflecting twice on one axis clears the bit. The static helper
 * builds a forward and a reverse transform for a tilted surface.
 */
using System;
using Sketch.CoreInterface;
using Sketch.Interface.Extras;

namespace Sketch.Sys
{
    [Serializable]
    public class Transform
    {
        /// <summary>
        /// Kept alongside Matrix rather than derived from it; Set(Mat4, flags) can make them
        /// disagree.
        /// </summary>
        [Flags]
        public enum TransformFlags : uint
        {
            SCALE = (1<<0),
            TRANSLATE = (1<<1),
            ROTATE = (1<<2),
            REFLECT_X = (1 << 3),
            REFLECT_Y = (1 << 4)
        };

        private TransformFlags _flags;

        #region GETTERS

        public bool DoesReflect()
        {
            return DoesReflect(false);
        }

        /// <summary>
        /// With onlyFlag false, reflecting in both X and Y counts as no reflection, since two
        /// mirror flips make a 180 degree turn. With onlyFlag true either bit is enough: for
        /// REFLECT_X|REFLECT_Y, DoesReflect() is false and DoesReflect(true) is true.
        /// </summary>
        public bool DoesReflect(bool onlyFlag)
        {
            if (onlyFlag)
            {
                return SktMath.IsFlagOn((uint)_flags, (uint)TransformFlags.REFLECT_X) || SktMath.IsFlagOn((uint)_flags, (uint)TransformFlags.REFLECT_Y);
            }

            // either x or y reflection
            bool reflectFlag = SktMath.IsFlagOn((uint)_flags, (uint)TransformFlags.REFLECT_X) || SktMath.IsFlagOn((uint)_flags, (uint)TransformFlags.REFLECT_Y);
            // but not both x and y reflect
            bool reflectTrickFlag = SktMath.IsFlagOn((uint)_flags, (uint)TransformFlags.REFLECT_X) &&
                                    SktMath.IsFlagOn((uint)_flags, (uint)TransformFlags.REFLECT_Y);
            return reflectFlag && !reflectTrickFlag;
        }

        public bool DoesReflectX()
        {
            return DoesReflectX(false);
        }

        /// <summary>
        /// onlyFlag asks whether REFLECT_X is the sole flag: for REFLECT_X|TRANSLATE,
        /// DoesReflectX() is true but DoesReflectX(true) is false. DoesReflectY, DoesRotate,
        /// DoesScale and DoesTranslate follow the same rule.
        /// </summary>
        public bool DoesReflectX(bool onlyFlag)
        {
            if (onlyFlag)
            {
                return _flags == TransformFlags.REFLECT_X;
            }
            return SktMath.IsFlagOn((uint)_flags, (uint)TransformFlags.REFLECT_X);
        }

        public bool DoesReflectY()
        {
            return DoesReflectY(false);
        }

        public bool DoesReflectY(bool onlyFlag)
        {
            if (onlyFlag)
            {
                return _flags == TransformFlags.REFLECT_Y;
            }
            return SktMath.IsFlagOn((uint)_flags, (uint)TransformFlags.REFLECT_Y);
        }

        public bool DoesRotate()
        {
            return DoesRotate(false);
        }

        public bool DoesRotate(bool onlyFlag)
        {
            if (onlyFlag)
            {
                return _flags == TransformFlags.ROTATE;
            }
            return SktMath.IsFlagOn((uint)_flags, (uint)TransformFlags.ROTATE);
        }

        public bool DoesScale()
        {
            return DoesScale(false);
        }

        public bool DoesScale(bool onlyFlag)
        {
            if (onlyFlag)
            {
                return _flags == TransformFlags.SCALE;
            }
            return SktMath.IsFlagOn((uint)_flags, (uint)TransformFlags.SCALE);
        }

        public bool DoesTranslate()
        {
            return DoesTranslate(false);
        }

        public bool DoesTranslate(bool onlyFlag)
        {
            if (onlyFlag)
            {
                return _flags == TransformFlags.TRANSLATE;
            }
            return SktMath.IsFlagOn((uint)_flags, (uint)TransformFlags.TRANSLATE);
        }

        /// <summary>
        /// Multiply and Set(Mat4, flags) assign a different Mat4 here; the other operations call
        /// methods on the current one.
        /// </summary>
        public Mat4 Matrix { get; private set; }

        #endregion

        #region CONSTRUCTORS

        public Transform()
        {
            _flags = 0;
            Matrix = new Mat4();
        }

        /// <summary>
        /// Gives the copy a Mat4 object of its own and loads init's matrix into it with Set.
        /// </summary>
        public Transform(Transform init)
        {
            _flags = init._flags;
            Matrix = new Mat4();
            Matrix.Set(init.Matrix);
        }

        #endregion
        
        public override string ToString()
        {
            return string.Format("Transform matrix: {0}, flags: {1}", this.Matrix, this._flags);
        }

        #region OPERATIONS

        /// <summary>
        /// Clears every flag, the reflection bits included, along with resetting the matrix.
        /// </summary>
        public void Identity()
        {
            _flags = 0;
            Matrix.Identity();
        }

        /// <summary>
        /// Flags from other are merged in, and each reflection other carries toggles the matching
        /// bit, so multiplying two X-reflected transforms leaves REFLECT_X off. The product is
        /// built in a new Mat4 that then becomes Matrix.
        /// </summary>
        public void Multiply(Transform other)
        {
            // Translate, scale and rotate flags accumulate.
            if (other.DoesTranslate()) _flags |= TransformFlags.TRANSLATE;
            if (other.DoesScale()) _flags |= TransformFlags.SCALE;
            if (other.DoesRotate()) _flags |= TransformFlags.ROTATE;

            if (other.DoesReflectX()) _flags ^= TransformFlags.REFLECT_X;
            if (other.DoesReflectY()) _flags ^= TransformFlags.REFLECT_Y;

            Mat4 output = new Mat4();
            Mat4.Multiply(Matrix, other.Matrix, output);
            Matrix = output;
        }
        
        public void ReflectX()
        {
            // Toggling keeps the bit in step with repeated calls: two ReflectX calls leave
            // REFLECT_X off.
            _flags ^= TransformFlags.REFLECT_X;
            Matrix.ReflectX();
        }

        public void ReflectY()
        {
            _flags ^= TransformFlags.REFLECT_Y;
            Matrix.ReflectY();
        }

        public void Rotate( Angle.Turn amount, PointD axis )
        {
            // Sets ROTATE for any amount, zero included, unlike RotateXY.
            _flags |= TransformFlags.ROTATE;
            Matrix.Rotate( amount, axis );
        }

        public void Rotate(double c, double s, PointD axis)
        {
            _flags |= TransformFlags.ROTATE;
            Matrix.Rotate( c, s, axis );
        }

        public void RotateXY(Angle.Turn amount)
        {
            // Uses a tolerance of 0.001 degrees.
            RotateXY(amount, Angle.ToTurnDegrees(0.001));
        }
        
        public void RotateXY(Angle.Turn amount, Angle.Turn eps)
        {
            // An angle SktMath.DoubleEQ finds equal to 0 within eps changes neither flags nor
            // Matrix; with the default eps, 0.0005 degrees is ignored.
            if (!SktMath.DoubleEQ(amount.Degrees, 0, eps.Degrees))
            {
                _flags |= TransformFlags.ROTATE;
                Matrix.RotateXY(amount);
            }
        }

        public void Scale(PointD scale)
        {
            // A scale equal to PointD.Scale is skipped, so it neither sets SCALE nor touches
            // Matrix.
            if (scale != PointD.Scale)
            {
                _flags |= TransformFlags.SCALE;
                Matrix.Scale(scale);
            }
        }

        public void Set(Transform src)
        {
            // Loads src's matrix into this transform's existing Mat4 rather than assigning src's.
            _flags = src._flags;
            Matrix.Set(src.Matrix);
        }

        public void Set(Mat4 matrix, TransformFlags flags)
        {
            // The flags are taken as given and never checked against the matrix. Unlike
            // Set(Transform), the passed Mat4 becomes Matrix itself.
            _flags = flags;
            Matrix = matrix;
        }

        public void Translate(PointD offset)
        {
            // TRANSLATE is set even for a zero offset; TranslateXY does the same.
            _flags |= TransformFlags.TRANSLATE;
            Matrix.Translate(offset);
        }

        public void TranslateXY(PointD offset)
        {
            _flags |= TransformFlags.TRANSLATE;
            Matrix.TranslateXY(offset);
        }

        /// <summary>
        /// In some cases we need a transform for the items
        /// whose normal vector was not purely vertical.
        /// </summary>
        public static void DeprecatedGetXYTransforms(PointD surfaceNormal, in BoundingCube bc, out Transform trans, out Transform revTrans)
        {
            // Both transforms work about the bounding cube's center with Z dropped to 0.
            var cpRef = bc.CenterPoint.SetZ(0);
            
            // surfaceNormal should be unit length, since Math.Acos returns NaN outside -1 to 1.
            // For (0,1,0) the XY angle is acos(1) = 0 and the XZ angle below is acos(0) = π/2.
            var xyNormalRotationAngle =
                Angle.ToTurnRadians(Math.Acos(surfaceNormal.Y));

            if (surfaceNormal.X.LT0())
            {
                xyNormalRotationAngle = -xyNormalRotationAngle;
            }

            var xzNormalRotationAngle =
                Angle.ToTurnRadians(Math.Acos(surfaceNormal.Z));

            if (surfaceNormal.Z.LT0())
            {
                xzNormalRotationAngle = -xzNormalRotationAngle;
            }

            var mat = new Mat4();
            var revMat = new Mat4();

            // mat moves by -cpRef, turns in XY, then turns in YZ by the negated XZ angle. revMat
            // lists the opposite steps in reverse order: YZ by the XZ angle, XY by the negated XY
            // angle, then a move by cpRef.
            mat.Translate(-cpRef);
            mat.RotateXY(xyNormalRotationAngle);
            mat.RotateYZ(-xzNormalRotationAngle);
            
            revMat.RotateYZ(xzNormalRotationAngle);
            revMat.RotateXY(-xyNormalRotationAngle);
            revMat.Translate(cpRef);

            trans = new Transform();
            revTrans = new Transform();

            // Both are flagged ROTATE and TRANSLATE whatever the angles turned out to be.
            trans.Set(mat, TransformFlags.ROTATE | TransformFlags.TRANSLATE);
            revTrans.Set(revMat, TransformFlags.ROTATE | TransformFlags.TRANSLATE);
        }

        #endregion
    }
}
