// Stand-in for the AvoEx EncryptPrefs library: stores ints, floats and bools in PlayerPrefs as
// AES-encrypted base64 strings; a missing key reads 0 / 0f / false.
using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

namespace AvoEx {
	public static class EncryptPrefs {
		static readonly byte[] key = Encoding.UTF8.GetBytes("DrivingGameKey16");

		public static void SetInt(string name, int value) {
			Set(name, value.ToString(CultureInfo.InvariantCulture));
		}

		public static int GetInt(string name) {
			string text = Get(name);
			return text == null ? 0 : int.Parse(text, CultureInfo.InvariantCulture);
		}

		public static void SetFloat(string name, float value) {
			Set(name, value.ToString("R", CultureInfo.InvariantCulture));
		}

		public static float GetFloat(string name) {
			string text = Get(name);
			return text == null ? 0f : float.Parse(text, CultureInfo.InvariantCulture);
		}

		public static void SetBool(string name, bool value) {
			Set(name, value ? "1" : "0");
		}

		public static bool GetBool(string name) {
			return Get(name) == "1";
		}

		static void Set(string name, string text) {
			using (Aes aes = Aes.Create()) {
				aes.Key = key;
				byte[] plain = Encoding.UTF8.GetBytes(text);
				PlayerPrefs.SetString(name, Convert.ToBase64String(aes.EncryptEcb(plain, PaddingMode.PKCS7)));
			}
		}

		static string Get(string name) {
			if (!PlayerPrefs.HasKey(name)) {
				return null;
			}
			using (Aes aes = Aes.Create()) {
				aes.Key = key;
				byte[] cipher = Convert.FromBase64String(PlayerPrefs.GetString(name));
				return Encoding.UTF8.GetString(aes.DecryptEcb(cipher, PaddingMode.PKCS7));
			}
		}
	}
}
