/*
 * Compares every pair of length-m windows in the first n samples, returning an EntPoint with how
 * many pairs were compared and how many matched within r.
 */
using System;

namespace TorvoTro{

	public class Common {
		/// <summary>
		/// This is the original methodID, not certain of a specific use
		/// </summary>
		private const long classId = 4;
		
		public static EntPoint pMatch(int[] signal, double r, int m, int n){
			int[] template = new int[m];
			EntPoint ret = new EntPoint();
			bool matching = false;
			ret.a = 0;
			ret.b = 0;
			for (int i=0; i<=(n-m); i++){
				for (int j=0; j<m; j++){
					template[j] = signal[i+j];
				}
				// Only later windows are compared: n=4, m=2 gives the pairs (0,1), (0,2), (1,2),
				// so a ends at 3.
				for (int k=i+1; k<=(n-m); k++){
					ret.a = ret.a + 1;
					matching = true;
					for (int j=0; j<m; j++){
						// A pair matches only if every element differs by at most r.
						if (Math.Abs(template[j] - signal[k+j]) > r){
							matching = false;
						}
					}
					if (matching == true){
						ret.b = ret.b + 1;
					}
				}
			}
			return ret;
		}

	}

}
