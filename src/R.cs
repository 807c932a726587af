using System;
using System.Text;
using Microsoft.Win32;

namespace SlyPictures
{
	/// <summary>
	/// Registration and trial state, kept under a key of HKEY_LOCAL_MACHINE.
	/// </summary>
	public class R
	{
		/// <summary>
		/// The runs a new install starts with.
		/// </summary>
		private const int firstRunTimes = 9;

		private bool isR;
		private int runTimesLeft;

		/// <summary>
		/// Reads the serial stored as "r" under regPath. An unregistered start uses one of the runs
		/// left, which are kept there as "t".
		/// </summary>
		public R(string regPath)
		{
			RegistryKey key = Registry.LocalMachine.CreateSubKey(regPath);
			isR = CheckRValidity((string)key.GetValue("r"));
			if(!isR)
			{
				runTimesLeft = Convert.ToInt32(key.GetValue("t", firstRunTimes));
				if(runTimesLeft > 0)
				{
					key.SetValue("t", runTimesLeft - 1);
					key.Flush();
				}
			}
			key.Close();
		}

		public bool IsR
		{
			get
			{
				return isR;
			}
		}

		/// <summary>
		/// The runs left after this one; 0 when no run is left.
		/// </summary>
		public int RunTimesLeft
		{
			get
			{
				return runTimesLeft;
			}
		}

		/// <summary>
		/// Made from this machine's name, so it is the same on every run.
		/// </summary>
		public static string UniqueID
		{
			get
			{
				return HashText(Environment.MachineName);
			}
		}

		/// <summary>
		/// The serial that belongs to this machine is made from its UniqueID.
		/// </summary>
		public static bool CheckRValidity(string serial)
		{
			return serial != null && serial == HashText(frmMain.strAssemblyName + UniqueID);
		}

		/// <summary>
		/// The first eight bytes of the text's MD5 in hex, in four groups, e.g. "1A2B-3C4D-5E6F-7A8B".
		/// </summary>
		private static string HashText(string text)
		{
			byte[] hash = MD5CryptoServiceProvider.Create().ComputeHash(Encoding.UTF8.GetBytes(text));
			StringBuilder sb = new StringBuilder();
			for(int i = 0; i < 8; i++)
			{
				if(i > 0 && i % 2 == 0)
				{
					sb.Append('-');
				}
				sb.Append(hash[i].ToString("X2"));
			}
			return sb.ToString();
		}
	}
}
