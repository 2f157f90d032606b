// Stand-in for the OpenSimplex library: seeded 3-D simplex noise with values in about -1..1.
using System;

namespace OpenSimplex
{
    public class OpenSimplexNoise
    {
        static readonly int[] gradients = { 1,1,0, -1,1,0, 1,-1,0, -1,-1,0, 1,0,1, -1,0,1, 1,0,-1, -1,0,-1, 0,1,1, 0,-1,1, 0,1,-1, 0,-1,-1 };
        readonly int[] perm = new int[512];

        public OpenSimplexNoise(float seed)
        {
            var order = new int[256];
            for (int i = 0; i < 256; i++) order[i] = i;
            var random = new Random(BitConverter.SingleToInt32Bits(seed));
            for (int i = 255; i > 0; i--)
            {
                int j = random.Next(i + 1);
                (order[i], order[j]) = (order[j], order[i]);
            }
            for (int i = 0; i < 512; i++) perm[i] = order[i & 255];
        }

        /// <summary>
        /// Classic simplex noise over a seeded shuffle here, so values differ from OpenSimplex's
        /// own algorithm at the same seed and point.
        /// </summary>
        public double Evaluate(double x, double y, double z)
        {
            double s = (x + y + z) / 3.0;
            int i = (int)Math.Floor(x + s), j = (int)Math.Floor(y + s), k = (int)Math.Floor(z + s);
            double t = (i + j + k) / 6.0;
            double x0 = x - i + t, y0 = y - j + t, z0 = z - k + t;
            int i1, j1, k1, i2, j2, k2;
            if (x0 >= y0)
            {
                if (y0 >= z0) { i1 = 1; j1 = 0; k1 = 0; i2 = 1; j2 = 1; k2 = 0; }
                else if (x0 >= z0) { i1 = 1; j1 = 0; k1 = 0; i2 = 1; j2 = 0; k2 = 1; }
                else { i1 = 0; j1 = 0; k1 = 1; i2 = 1; j2 = 0; k2 = 1; }
            }
            else
            {
                if (y0 < z0) { i1 = 0; j1 = 0; k1 = 1; i2 = 0; j2 = 1; k2 = 1; }
                else if (x0 < z0) { i1 = 0; j1 = 1; k1 = 0; i2 = 0; j2 = 1; k2 = 1; }
                else { i1 = 0; j1 = 1; k1 = 0; i2 = 1; j2 = 1; k2 = 0; }
            }
            i &= 255; j &= 255; k &= 255;
            return 32.0 * (Corner(x0, y0, z0, i, j, k)
                + Corner(x0 - i1 + 1.0 / 6, y0 - j1 + 1.0 / 6, z0 - k1 + 1.0 / 6, i + i1, j + j1, k + k1)
                + Corner(x0 - i2 + 1.0 / 3, y0 - j2 + 1.0 / 3, z0 - k2 + 1.0 / 3, i + i2, j + j2, k + k2)
                + Corner(x0 - 0.5, y0 - 0.5, z0 - 0.5, i + 1, j + 1, k + 1));
        }

        double Corner(double x, double y, double z, int i, int j, int k)
        {
            double t = 0.6 - x * x - y * y - z * z;
            if (t < 0) return 0;
            int g = perm[i + perm[j + perm[k]]] % 12 * 3;
            t *= t;
            return t * t * (gradients[g] * x + gradients[g + 1] * y + gradients[g + 2] * z);
        }
    }
}
