/*
 * 2D math helpers. Vector2 is a class with public mutable fields, so assigning one variable to
 * another makes both share a single instance, while every operator returns a new one. Matrix3
 * holds a 3x3 affine matrix for column vectors. Its factories build translate, rotate and scale
 * matrices, * composes them, and TransformPoint and TransformVector apply them. GetGdiMatrix hands
 * the result to GDI+ for drawing.
 */
using System;
using System.Drawing.Drawing2D;

namespace SerialKommunikationAgv
{
    class VectorStuff
    {
        public VectorStuff()
        {

        }

    }

    public class Vector2
    {
        public float x, y;

        /// <summary>
        /// Leaves both fields at 0, which gives the zero vector.
        /// </summary>
        public Vector2()
        {
        }

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 operator +(Vector2 a, Vector2 b)
        {
            return new Vector2(a.x + b.x, a.y + b.y);
        }

        public static Vector2 operator -(Vector2 a, Vector2 b)
        {
            return new Vector2(a.x - b.x, a.y - b.y);
        }

        public static Vector2 operator *(Vector2 v, float s)
        {
            return new Vector2(v.x * s, v.y * s);
        }

        public static Vector2 operator /(Vector2 v, float s)
        {
            return new Vector2(v.x / s, v.y / s);
        }

        public float LengthSquared()
        {
            return x * x + y * y;
        }

        public float Length()
        {
            return (float)Math.Sqrt(LengthSquared());
        }

        public float Dot(Vector2 v)
        {
            return x * v.x + y * v.y;
        }

        /// <summary>
        /// Positive when v lies counter-clockwise of this vector.
        /// </summary>
        public float Cross(Vector2 v)
        {
            return x * v.y - y * v.x;
        }

        /// <summary>
        /// For a zero vector this computes 0 / 0, so both components come out as NaN.
        /// </summary>
        public Vector2 GetNormalized()
        {
            return this / Length();
        }
    }

    /// <summary>
    /// 3x3 affine matrix for column vectors; a new one is the identity.
    /// </summary>
    public class Matrix3
    {
        float[,] m = { { 1, 0, 0 }, { 0, 1, 0 }, { 0, 0, 1 } };

        public static Matrix3 Translate(float x, float y)
        {
            Matrix3 r = new Matrix3();
            r.m[0, 2] = x;
            r.m[1, 2] = y;
            return r;
        }

        /// <summary>
        /// Counter-clockwise: a positive angle turns +x toward +y.
        /// </summary>
        public static Matrix3 Rotate(float radians)
        {
            Matrix3 r = new Matrix3();
            r.m[0, 0] = r.m[1, 1] = (float)Math.Cos(radians);
            // Standard rotation: cos on the diagonal, sin below it and -sin above it.
            r.m[1, 0] = (float)Math.Sin(radians);
            r.m[0, 1] = -r.m[1, 0];
            return r;
        }

        public static Matrix3 Scale(float x, float y)
        {
            Matrix3 r = new Matrix3();
            r.m[0, 0] = x;
            r.m[1, 1] = y;
            return r;
        }

        /// <summary>
        /// (a * b) transforms by b first, then by a.
        /// </summary>
        public static Matrix3 operator *(Matrix3 a, Matrix3 b)
        {
            Matrix3 r = new Matrix3();
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++)
                    r.m[i, j] = a.m[i, 0] * b.m[0, j] + a.m[i, 1] * b.m[1, j] + a.m[i, 2] * b.m[2, j];
            return r;
        }

        public Vector2 TransformPoint(Vector2 p)
        {
            // Points get the translation column added; TransformVector leaves it out, so
            // directions are only rotated and scaled.
            return TransformVector(p) + new Vector2(m[0, 2], m[1, 2]);
        }

        public Vector2 TransformVector(Vector2 v)
        {
            return new Vector2(m[0, 0] * v.x + m[0, 1] * v.y, m[1, 0] * v.x + m[1, 1] * v.y);
        }

        /// <summary>
        /// GDI+ multiplies row vectors, so the elements go in transposed.
        /// </summary>
        public Matrix GetGdiMatrix()
        {
            // GDI+ computes x' = m11*x + m21*y + dx, so m[0, 1] fills the m21 slot. The returned
            // Matrix is IDisposable and belongs to the caller.
            return new Matrix(m[0, 0], m[1, 0], m[0, 1], m[1, 1], m[0, 2], m[1, 2]);
        }
    }
}
