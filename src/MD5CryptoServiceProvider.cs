/*
 * Creates MD5 objects; Create(string) accepts only the exact name "MD5" and throws
 * NotSupportedException for any other name.
 */
using System;

namespace SlyPictures
{
	/// <summary>
	/// Summary description for MD5CryptoServiceProvider.
	/// </summary>
	public class MD5CryptoServiceProvider
	{
		public static MD5 Create(string hashName) 
		{	
			if (hashName == "MD5")
				return new MD5();

			throw new NotSupportedException();
		}

		public static MD5 Create() 
		{	
			return new MD5();
		}

		public MD5CryptoServiceProvider()
		{
		}
	}
}
