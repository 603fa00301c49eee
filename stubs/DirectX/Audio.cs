// Stand-in for Managed DirectX audio (Microsoft.DirectX.AudioVideoPlayback), which NuGet does not
// serve; these machines have no sound device. It prints the file that it plays and times it by the
// length that the WAV header gives.
using System;
using System.IO;
using System.Text;

namespace Microsoft.DirectX.AudioVideoPlayback
{
    public class Audio : IDisposable
    {
        string strFile;
        DateTime dtStart;

        // The length in 100-ns units.
        public double StopPosition;

        public Audio(string fileName)
        {
            strFile = fileName;
            byte[] bData = File.ReadAllBytes(fileName);
            int nByteRate = 0;

            // RIFF chunks follow the 12-byte header: id, size, data.
            for (long i = 12; i + 8 <= bData.Length; i += 8 + BitConverter.ToUInt32(bData, (int)i + 4))
            {
                string strChunk = Encoding.ASCII.GetString(bData, (int)i, 4);
                if (strChunk == "fmt ")
                    nByteRate = BitConverter.ToInt32(bData, (int)i + 16);
                else if (strChunk == "data" && nByteRate > 0)
                    StopPosition = BitConverter.ToUInt32(bData, (int)i + 4) * 1e7 / nByteRate;
            }
        }

        // Seconds since Play.
        public double CurrentPosition
        {
            get { return (DateTime.Now - dtStart).TotalSeconds; }
        }

        public void Play()
        {
            dtStart = DateTime.Now;
            Console.WriteLine("Playing " + strFile);
        }

        public void Dispose()
        {
        }
    }
}
