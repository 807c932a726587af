using System;
using System.Diagnostics;

namespace SlyPictures
{
	/// <summary>
	/// Opens help pages, web addresses and mail messages in the device's own programs.
	/// </summary>
	public class ShowHelp
	{
		public static void RunProcess(string program, string argument)
		{
			// Quoted, so the program gets the whole argument as one, spaces and all.
			ProcessStartInfo psi = new ProcessStartInfo(program, "\"" + argument + "\"");
			psi.UseShellExecute = false;
			Process.Start(psi);
		}
	}
}
