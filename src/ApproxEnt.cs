using System;
namespace TorvoTro
{
	public class ApproxEnt
	{
		
		public static double ApEn(int[] signal, double r, int m)
		{
			double Cratio;
			EntPoint results = new EntPoint();
			
			results = Common.pMatch (signal, r, m, signal.Length);

			// Each pMatch count is doubled and the window count added; with 100 samples and m=2
			// this adds 99, and 98 at m+1.
			results.a=2*results.a + signal.Length - m + 1;
			results.b=2*results.b + signal.Length - m + 1;
			Cratio = results.b/results.a;
			
			results = Common.pMatch (signal, r, m+1, signal.Length);
					results.a = 2*results.a + signal.Length - m;
					results.b = 2*results.b + signal.Length - m;
			Cratio = Cratio/(results.b/results.a);
			
			return System.Math.Log(Cratio);
		}
	}
}
