// Stand-in for the files that Unity IAP's obfuscator generates: the keys that the store stand-in signs with and the validator checks.
using System.Text;

namespace UnityEngine.Purchasing.Security
{
	public class GooglePlayTangle
	{
		public static byte[] Data() { return Encoding.ASCII.GetBytes("stand-in Google Play public key"); }
	}

	public class AppleTangle
	{
		public static byte[] Data() { return Encoding.ASCII.GetBytes("stand-in Apple root certificate"); }
	}
}
