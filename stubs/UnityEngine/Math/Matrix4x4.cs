// Stand-in for the engine's UnityEngine.Matrix4x4.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Only a Vector4 product exists: `matrix * vector3` goes through Vector3 -> Vector4 (w = 0), so the
    /// translation is left out, as in the engine. MultiplyPoint3x4 includes it.
    /// </summary>
    [Serializable]
    public struct Matrix4x4
    {
        public float m00, m01, m02, m03;
        public float m10, m11, m12, m13;
        public float m20, m21, m22, m23;
        public float m30, m31, m32, m33;

        public float this[int row, int column]
        {
            get
            {
                // Only the combined row * 4 + column is range-checked here, so [0, 4] reads m10
                // and [1, -1] reads m03; Unity computes row + column * 4 and throws
                // IndexOutOfRangeException for both pairs.
                switch (row * 4 + column)
                {
                    case 0: return m00; case 1: return m01; case 2: return m02; case 3: return m03;
                    case 4: return m10; case 5: return m11; case 6: return m12; case 7: return m13;
                    case 8: return m20; case 9: return m21; case 10: return m22; case 11: return m23;
                    case 12: return m30; case 13: return m31; case 14: return m32; case 15: return m33;
                    default: throw new IndexOutOfRangeException("Invalid matrix index!");
                }
            }
            set
            {
                // Writes use the same loose check as reads, so an out-of-range pair can change
                // another element instead of throwing.
                switch (row * 4 + column)
                {
                    case 0: m00 = value; break; case 1: m01 = value; break; case 2: m02 = value; break; case 3: m03 = value; break;
                    case 4: m10 = value; break; case 5: m11 = value; break; case 6: m12 = value; break; case 7: m13 = value; break;
                    case 8: m20 = value; break; case 9: m21 = value; break; case 10: m22 = value; break; case 11: m23 = value; break;
                    case 12: m30 = value; break; case 13: m31 = value; break; case 14: m32 = value; break; case 15: m33 = value; break;
                    default: throw new IndexOutOfRangeException("Invalid matrix index!");
                }
            }
        }

        public static Matrix4x4 identity => Scale(Vector3.one);

        public static Matrix4x4 Translate(Vector3 v)
        {
            var m = identity;
            m.m03 = v.x;
            m.m13 = v.y;
            m.m23 = v.z;
            return m;
        }

        public static Matrix4x4 Scale(Vector3 v)
        {
            return new Matrix4x4 { m00 = v.x, m11 = v.y, m22 = v.z, m33 = 1 };
        }

        public static Matrix4x4 Rotate(Quaternion q)
        {
            float x = q.x, y = q.y, z = q.z, w = q.w;
            return new Matrix4x4
            {
                m00 = 1 - 2 * (y * y + z * z), m01 = 2 * (x * y - w * z), m02 = 2 * (x * z + w * y),
                m10 = 2 * (x * y + w * z), m11 = 1 - 2 * (x * x + z * z), m12 = 2 * (y * z - w * x),
                m20 = 2 * (x * z - w * y), m21 = 2 * (y * z + w * x), m22 = 1 - 2 * (x * x + y * y),
                m33 = 1
            };
        }

        public static Matrix4x4 TRS(Vector3 position, Quaternion rotation, Vector3 scale)
        {
            return Translate(position) * Rotate(rotation) * Scale(scale);
        }

        public Matrix4x4 inverse
        {
            get
            {
                // Gauss-Jordan elimination with partial pivoting.
                var a = this;
                var result = identity;
                for (int c = 0; c < 4; c++)
                {
                    int pivot = c;
                    for (int r = c + 1; r < 4; r++)
                    {
                        if (Math.Abs(a[r, c]) > Math.Abs(a[pivot, c]))
                        {
                            pivot = r;
                        }
                    }
                    if (Math.Abs(a[pivot, c]) < 1e-12f)
                    {
                        return new Matrix4x4();
                    }
                    for (int k = 0; k < 4; k++)
                    {
                        float t = a[c, k]; a[c, k] = a[pivot, k]; a[pivot, k] = t;
                        t = result[c, k]; result[c, k] = result[pivot, k]; result[pivot, k] = t;
                    }
                    float d = a[c, c];
                    for (int k = 0; k < 4; k++)
                    {
                        a[c, k] /= d;
                        result[c, k] /= d;
                    }
                    for (int r = 0; r < 4; r++)
                    {
                        float f = a[r, c];
                        if (r == c || f == 0)
                        {
                            continue;
                        }
                        for (int k = 0; k < 4; k++)
                        {
                            a[r, k] -= f * a[c, k];
                            result[r, k] -= f * result[c, k];
                        }
                    }
                }
                return result;
            }
        }

        public Vector3 MultiplyPoint3x4(Vector3 p)
        {
            return new Vector3(
                m00 * p.x + m01 * p.y + m02 * p.z + m03,
                m10 * p.x + m11 * p.y + m12 * p.z + m13,
                m20 * p.x + m21 * p.y + m22 * p.z + m23);
        }

        public Vector3 MultiplyVector(Vector3 v)
        {
            return new Vector3(
                m00 * v.x + m01 * v.y + m02 * v.z,
                m10 * v.x + m11 * v.y + m12 * v.z,
                m20 * v.x + m21 * v.y + m22 * v.z);
        }

        public static Matrix4x4 operator *(Matrix4x4 a, Matrix4x4 b)
        {
            var m = new Matrix4x4();
            for (int r = 0; r < 4; r++)
            {
                for (int c = 0; c < 4; c++)
                {
                    m[r, c] = a[r, 0] * b[0, c] + a[r, 1] * b[1, c] + a[r, 2] * b[2, c] + a[r, 3] * b[3, c];
                }
            }
            return m;
        }

        public static Vector4 operator *(Matrix4x4 m, Vector4 v)
        {
            return new Vector4(
                m.m00 * v.x + m.m01 * v.y + m.m02 * v.z + m.m03 * v.w,
                m.m10 * v.x + m.m11 * v.y + m.m12 * v.z + m.m13 * v.w,
                m.m20 * v.x + m.m21 * v.y + m.m22 * v.z + m.m23 * v.w,
                m.m30 * v.x + m.m31 * v.y + m.m32 * v.z + m.m33 * v.w);
        }
    }
}
