using System;
using System.IO;
using System.Media;

namespace SlyPictures
{
	/// <summary>
	/// A wave sound that is played asynchronously through the system's sound player.
	/// </summary>
	public class Sound
	{
		private byte[] waveData;

		public Sound(Stream waveStream)
		{
			waveData = new byte[waveStream.Length];
			waveStream.Read(waveData, 0, waveData.Length);
			waveStream.Close();
		}

		/// <summary>
		/// A player keeps its sound device between plays, and under Mono a play again on it is cut
		/// short, so every Play gets a new player on the whole sound.
		/// </summary>
		public void Play()
		{
			new SoundPlayer(new MemoryStream(waveData)).Play();
		}
	}
}
