/*
 * Stand-in for the Util.Noise library that the camera shake samples: smooth 3D value noise, in
 * 0..1 and continuous in its inputs. No served package has it.
 */
using System;

namespace Util {
	public static class Noise {
		public static float GetNoise(double x, double y, double z) {
			int x0 = (int)Math.Floor(x), y0 = (int)Math.Floor(y), z0 = (int)Math.Floor(z);
			double u = Fade(x - x0), v = Fade(y - y0), w = Fade(z - z0);
			double result = 0;
			for (int corner = 0; corner < 8; ++corner) {
				int dx = corner & 1, dy = (corner >> 1) & 1, dz = corner >> 2;
				double weight = (dx == 1 ? u : 1 - u) * (dy == 1 ? v : 1 - v) * (dz == 1 ? w : 1 - w);
				result += weight * Lattice(x0 + dx, y0 + dy, z0 + dz);
			}
			return (float)result;
		}

		private static double Fade(double t) {
			return t * t * (3 - 2 * t);
		}

		/// <summary>A fixed pseudo-random value in 0..1 for each lattice point.</summary>
		private static double Lattice(int x, int y, int z) {
			uint h = (uint)(x * 374761393 + y * 668265263 + z * 1274126177);
			h = (h ^ (h >> 13)) * 1274126177;
			return (h ^ (h >> 16)) / (double)uint.MaxValue;
		}
	}
}
