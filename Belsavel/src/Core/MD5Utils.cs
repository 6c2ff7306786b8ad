using System.Security.Cryptography;
using System.Text;

namespace Belsavel.Core
{
	public static class MD5Utils
	{
		/// <summary>
		/// The MD5 digest of the text's UTF-8 bytes, as 32 lower-case hex digits.
		/// </summary>
		public static string EncryptString(string text)
		{
			byte[] hash;
			using (MD5 md5 = MD5.Create())
			{
				hash = md5.ComputeHash(Encoding.UTF8.GetBytes(text ?? string.Empty));
			}

			StringBuilder hex = new StringBuilder(hash.Length * 2);
			foreach (byte b in hash)
			{
				hex.Append(b.ToString("x2"));
			}
			return hex.ToString();
		}
	}
}
