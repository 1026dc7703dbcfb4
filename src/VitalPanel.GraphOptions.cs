/*
 * Static graph settings shared by every VitalPanel: gridlines, sweep, scale, zero line.
 */
using System.Windows.Forms;

namespace TorvoTro {
	partial class VitalPanel: IPanelOptimized {
		public static bool _bGridlines = false;
		public static bool _bFullSweep = true;
		public static bool _bFullScale = true;
		public static int _zeroLine = 20;
	}
}
