/*
 * Returns the natural log of the b/a match ratio at length m divided by that at length m + 1.
 */
using System;

namespace TorvoTro {
	public class SampEnt {
		private const long classId = 33L;
		//---------------------------------------------------------------------
		public static double SaEn(int[] signal, double r, int m) {
			double result;
			EntPoint b = new EntPoint();
			b = Common.pMatch(signal, r, m, signal.Length);
			result = b.b / b.a;
			b = Common.pMatch(signal, r, m + 1, signal.Length);
			result /= b.b / b.a;
			return Math.Log(result, Math.E);
		}
	}
}
