/*
 * Declares an empty class whose only member, its constructor, does nothing.
 */
using System.Windows.Forms;

namespace TorvoTro
{
	class Constants
	{
		public Constants ()
		{
		}
	}
}
