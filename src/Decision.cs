/*
 * Three integers, amplitude, slope and time, forming one PeakDetector beat template.
 */
namespace TorvoTro
{
	public class Decision
	{
		public int amp;

		public int slope;

		public int time;

		public Decision()
		{
		}
	}
}
