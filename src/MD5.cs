using System;

namespace SlyPictures
{
	/// <summary>
	/// MD5 hash, as made by MD5CryptoServiceProvider.Create.
	/// </summary>
	public class MD5
	{
		public byte[] ComputeHash(byte[] buffer)
		{
			using(System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create())
			{
				return md5.ComputeHash(buffer);
			}
		}
	}
}
