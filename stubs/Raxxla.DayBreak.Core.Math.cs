// Stand-in for the outside library Raxxla.DayBreak.Core.Math, which no package registry serves:
// only the Matrix4 and Vector4 members that ArmControl3d calls, doing the real maths.
namespace Raxxla.DayBreak.Core.Math
{
    /// <summary>
    /// 4x4 matrix for column vectors; mRC is row R, column C.
    /// </summary>
    public struct Matrix4
    {
        public float m00, m01, m02, m03, m10, m11, m12, m13, m20, m21, m22, m23, m30, m31, m32, m33;

        public static Matrix4 Identity
        {
            get { return new Matrix4 { m00 = 1, m11 = 1, m22 = 1, m33 = 1 }; }
        }

        float[,] ToArray()
        {
            return new float[,] { { m00, m01, m02, m03 }, { m10, m11, m12, m13 }, { m20, m21, m22, m23 }, { m30, m31, m32, m33 } };
        }

        static Matrix4 FromArray(float[,] a)
        {
            return new Matrix4
            {
                m00 = a[0, 0], m01 = a[0, 1], m02 = a[0, 2], m03 = a[0, 3],
                m10 = a[1, 0], m11 = a[1, 1], m12 = a[1, 2], m13 = a[1, 3],
                m20 = a[2, 0], m21 = a[2, 1], m22 = a[2, 2], m23 = a[2, 3],
                m30 = a[3, 0], m31 = a[3, 1], m32 = a[3, 2], m33 = a[3, 3]
            };
        }

        /// <summary>
        /// Gauss-Jordan elimination with partial pivoting; a singular matrix gives infinities.
        /// </summary>
        public Matrix4 Inverse()
        {
            float[,] a = ToArray(), inv = Identity.ToArray();
            for (int c = 0; c < 4; c++)
            {
                int pivot = c;
                for (int r = c + 1; r < 4; r++)
                    if (System.Math.Abs(a[r, c]) > System.Math.Abs(a[pivot, c]))
                        pivot = r;
                for (int k = 0; k < 4; k++)
                {
                    float t = a[c, k]; a[c, k] = a[pivot, k]; a[pivot, k] = t;
                    t = inv[c, k]; inv[c, k] = inv[pivot, k]; inv[pivot, k] = t;
                }
                float d = a[c, c];
                for (int k = 0; k < 4; k++)
                {
                    a[c, k] /= d;
                    inv[c, k] /= d;
                }
                for (int r = 0; r < 4; r++)
                {
                    float f = a[r, c];
                    if (r == c || f == 0)
                        continue;
                    for (int k = 0; k < 4; k++)
                    {
                        a[r, k] -= f * a[c, k];
                        inv[r, k] -= f * inv[c, k];
                    }
                }
            }
            return FromArray(inv);
        }

        public static Matrix4 operator *(Matrix4 a, Matrix4 b)
        {
            float[,] x = a.ToArray(), y = b.ToArray(), r = new float[4, 4];
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                    for (int k = 0; k < 4; k++)
                        r[i, j] += x[i, k] * y[k, j];
            return FromArray(r);
        }

        public static Vector4 operator *(Matrix4 m, Vector4 v)
        {
            return new Vector4(
                m.m00 * v.x + m.m01 * v.y + m.m02 * v.z + m.m03 * v.w,
                m.m10 * v.x + m.m11 * v.y + m.m12 * v.z + m.m13 * v.w,
                m.m20 * v.x + m.m21 * v.y + m.m22 * v.z + m.m23 * v.w,
                m.m30 * v.x + m.m31 * v.y + m.m32 * v.z + m.m33 * v.w);
        }
    }

    public struct Vector4
    {
        public float x, y, z, w;

        public Vector4(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Vector4 operator +(Vector4 a, Vector4 b)
        {
            return new Vector4(a.x + b.x, a.y + b.y, a.z + b.z, a.w + b.w);
        }

        public static Vector4 operator *(Vector4 v, float s)
        {
            return new Vector4(v.x * s, v.y * s, v.z * s, v.w * s);
        }
    }
}
