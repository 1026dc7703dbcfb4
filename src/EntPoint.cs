/*
 * Holds the two counts that pMatch accumulates, as doubles.
 */
namespace TorvoTro {
	public class EntPoint{
		public double a;
		public double b;
	}

}
