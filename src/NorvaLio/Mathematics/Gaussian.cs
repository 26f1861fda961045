using UnityEngine;

namespace NorvaLio.Mathematics
{
    public class Gaussian
    {
        public static float[,] Create2DKernel(int size)
        {
            double[,] kernel = new double[size, size];
            int e = (size - 1) / 2;
            double a = 1;
            double d = 2 * a * a;
            double s = 0;
            for (int i = -e; i <= e; i++)
            {
                for (int u = -e; u <= e; u++)
                {
                    double r = System.Math.Sqrt(i * i + u * u);
                    double j = System.Math.Exp(-(r * r) / d) / (System.Math.PI * d);
                    kernel[i + e, u + e] = j;
                    s += j;
                }
            }

            float[,] kernel0 = new float[size, size];
            for (int i = 0; i < kernel.GetLength(0); i++)
                for (int u = 0; u < kernel.GetLength(1); u++)
                    kernel0[i, u] = (float)(kernel[i, u] / s);
            return kernel0;
        }

        public static float CalculateGaussianValue(float x, float peakHeight, float mean, float deviation)
        {
            return peakHeight * Mathf.Exp(-(Mathf.Pow(x - mean, 2.0f) / (2 * Mathf.Pow(deviation, 2.0f))));
        }
    }
}
