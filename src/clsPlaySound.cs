/*
 * Plays one sound file through DirectX AudioVideoPlayback and blocks the calling thread until
 * playback finishes.
 */
using System;
using System.IO;
using System.Threading;

using Microsoft.DirectX.AudioVideoPlayback;

namespace DraraLin
{
    class clsPlaySound
    {
        string strSoundFile;
        Audio Sound;

        public clsPlaySound(string strFile)
        {
            // The path is resolved against the current directory at construction time.
            strSoundFile = Path.GetFullPath(strFile);
        }

        public void PlaySound()
        {
            Sound = new Audio(strSoundFile);
            Sound.Play();

            // Polls every 100 ms until CurrentPosition reaches StopPosition divided by
            // TicksPerSecond, then disposes the Audio object.
            while((Sound.CurrentPosition) < (Sound.StopPosition/TimeSpan.TicksPerSecond))
            {
                Thread.Sleep(100);
            }
            Sound.Dispose();
        }
    }
}
