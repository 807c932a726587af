/*
 * Loads the interface strings from a language file into a static table indexed by the Messages
 * enum. The file's first line names its text encoding. GetMessagesFromFile reads that line through
 * GetCodePage, then reopens the file in that encoding and stores each line in order, so line n
 * answers to enum value n. GetMessagesFromFile must run before GetMessage, or lookups return null.
 */
using System;
using System.IO;

namespace SlyPictures
{
	/// <summary>
	/// Summary description for Localization.
	/// </summary>
	public class Localization
	{
		public static string GetMessage(Localization.Messages index) 
		{
			return langArray[(int)index];
		}
		/// <summary>
		/// Holds 99 entries; a file with more lines makes GetMessagesFromFile throw
		/// IndexOutOfRangeException.
		/// </summary>
		private static string[] langArray = new string[99];

		public static void GetMessagesFromFile(string fName)
		{
			// The first line is read before the real encoding is known, so it must be readable
			// with the reader's default encoding.
			string sValue = GetCodePage(fName);
			System.Text.Encoding _encoding = System.Text.Encoding.GetEncoding(sValue);
			StreamReader LngFile = new StreamReader(fName, _encoding);
			string sLine = LngFile.ReadLine();

			int i = 0;

			while(sLine != null)
			{
				langArray[i] = sLine;
				i++;
				sLine = LngFile.ReadLine();
			}
			LngFile.Close();
		}

		public static string GetCodePage(string fName) 
		{
			string sLine;
			try
			{
				// Открываем файл
				StreamReader LngFile = new StreamReader(fName);
				sLine = LngFile.ReadLine();
				LngFile.Close();
				return sLine;
			}
			catch (Exception ex)
			{
				throw new Exception("The file could not be read. " + ex.Message);
			}
		}

		public enum Messages
		{
			codePage,
			msg_mnuGame,
			msg_mnuGameNew,
			msg_mnuGameExit,
			msg_mnuGameSound,
			msg_mnuGameLanguage,
			msg_mnuGameHighScores,
			msg_mnuHelp,
			msg_mnuHelpAbout,
			msg_mnuHelpContents,
			msg_Time,
			msg_CutTo,
			msg_pieces,
			msg_Themes,
			msg_UseStaticPiece,
			msg_LoadFile,
			msg_None,
			msg_OK,
			msg_Cancel,
			msg_Version,
			msg_DesignedBy,
			msg_ToTakePicApart,
			msg_WellDone,
			msg_TakenTime,
			msg_HighScores,
			msg_Size,
			msg_Games,
			msg_BestScores,
			msg_Registration,
			msg_HowToRegister,
		};
	}
}
