/*
 * Gaussian helpers: a normalized square blur kernel with sigma fixed at 1, and the height of a
 * bell curve at a point.
 */
using UnityEngine;

namespace NorvaLio.Mathematics
{
    public class Gaussian
    {
        public static float[,] Create2DKernel(int size)
        {
            double[,] kernel = new double[size, size];
            // For size 3 the radius is 1 and offsets run from -1 to 1; with an even size the last
            // row and column are never written and stay zero.
            int radius = (size - 1) / 2;
            double sigma = 1;
            double twoSigmaSquared = 2 * sigma * sigma;
            double sum = 0;
            for (int i = -radius; i <= radius; i++)
            {
                for (int j = -radius; j <= radius; j++)
                {
                    double distance = System.Math.Sqrt(i * i + j * j);
                    double weight = System.Math.Exp(-(distance * distance) / twoSigmaSquared) / (System.Math.PI * twoSigmaSquared);
                    kernel[i + radius, j + radius] = weight;
                    sum += weight;
                }
            }

            float[,] normalizedKernel = new float[size, size];
            for (int i = 0; i < kernel.GetLength(0); i++)
                for (int j = 0; j < kernel.GetLength(1); j++)
                    normalizedKernel[i, j] = (float)(kernel[i, j] / sum);
            return normalizedKernel;
        }

        public static float CalculateGaussianValue(float x, float peakHeight, float mean, float deviation)
        {
            // At x equal to mean this gives peakHeight; one deviation away it gives about 0.607 of
            // it.
            return peakHeight * Mathf.Exp(-(Mathf.Pow(x - mean, 2.0f) / (2 * Mathf.Pow(deviation, 2.0f))));
        }
    }
}
