// Stand-in for Unity IAP's receipt validation: the store stand-in signs its receipts with the Google Play key (HMAC), the validator checks that signature and the bundle id.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

namespace UnityEngine.Purchasing.Security
{
	public interface IPurchaseReceipt { }

	public class IAPSecurityException : Exception
	{
		public IAPSecurityException(string message) : base(message) { }
	}

	public class CrossPlatformValidator
	{
		private class Receipt : IPurchaseReceipt { }

		private readonly byte[] _googleKey;
		private readonly string _bundleId;

		/// <summary>
		/// appleRootCert is ignored and any store but GooglePlay throws here, while Unity IAP
		/// validates Apple receipts with it.
		/// </summary>
		public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, string appBundleId)
		{
			_googleKey = googlePublicKey;
			_bundleId = appBundleId;
		}

		public IPurchaseReceipt[] Validate(string unityIAPReceipt)
		{
			if (Field(unityIAPReceipt, "Store") != "GooglePlay") throw new IAPSecurityException("Unsupported store");
			string payload = Field(unityIAPReceipt, "Payload"), json = Field(payload, "json");
			if (Field(payload, "signature") != Sign(_googleKey, json)) throw new IAPSecurityException("Invalid signature");
			if (Field(json, "packageName") != _bundleId) throw new IAPSecurityException("Invalid bundle id");
			return new IPurchaseReceipt[] { new Receipt() };
		}

		internal static string MakeReceipt(string productId, string packageName, byte[] key)
		{
			string orderId = Guid.NewGuid().ToString();
			string json = Json("orderId", orderId, "packageName", packageName, "productId", productId);
			return Json("Store", "GooglePlay", "TransactionID", orderId, "Payload", Json("json", json, "signature", Sign(key, json)));
		}

		/// <summary>
		/// HMAC-SHA256 over the json, where Google Play signs receipts with RSA that Unity IAP
		/// verifies with the public key.
		/// </summary>
		private static string Sign(byte[] key, string text) { return Convert.ToBase64String(HMACSHA256.HashData(key, Encoding.UTF8.GetBytes(text))); }

		private static string Json(params string[] pairs)
		{
			Dictionary<string, string> d = new Dictionary<string, string>();
			for (int i = 0; i < pairs.Length; i += 2) d[pairs[i]] = pairs[i + 1];
			return JsonSerializer.Serialize(d);
		}

		private static string Field(string json, string key)
		{
			try { return JsonSerializer.Deserialize<Dictionary<string, string>>(json)[key]; }
			catch (Exception) { throw new IAPSecurityException("Malformed receipt"); }
		}
	}
}
