/*
 * Pairs an IP address string with an index; construction and Clear reset them to an empty string
 * and zero.
 */
namespace TorvoTro
{
	public class IpAddressTag
	{
		#region Global variables
		public string _ipAddress;
		public int _index;
		#endregion

		public IpAddressTag()
		{
			Clear();
		}
		#region Public methods
		public void SetIpAddress(string ipaddress, int index)
		{
			_ipAddress = ipaddress;
			_index = index;
		}

		public void Clear()
		{
			_ipAddress = string.Empty;
			_index = 0;
		}
		#endregion
	}
}
