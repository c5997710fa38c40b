// Stand-in for XNA's audio on the phone. The speaker is standard output: a played sound is
// written there with its length.
using System;
using System.IO;
using System.Text;

namespace Microsoft.Xna.Framework
{
    public static class FrameworkDispatcher
    {
        internal static bool Updated;

        public static void Update()
        {
            Updated = true;
        }
    }
}

namespace Microsoft.Xna.Framework.Audio
{
    public class SoundEffect
    {
        SoundEffect(TimeSpan duration)
        {
            Duration = duration;
        }

        public TimeSpan Duration { get; }

        // Reads a RIFF/WAVE PCM stream.
        public static SoundEffect FromStream(Stream stream)
        {
            // Keeps only the sound's length: the data chunk's size divided by the fmt chunk's
            // bytes per second. No samples are kept.
            var reader = new BinaryReader(stream);
            try
            {
                string riff = Encoding.ASCII.GetString(reader.ReadBytes(4));
                reader.ReadInt32();
                if (riff != "RIFF" || Encoding.ASCII.GetString(reader.ReadBytes(4)) != "WAVE")
                    throw new ArgumentException("The stream is not a RIFF/WAVE file.");
                int bytesPerSecond = 0;
                while (true)
                {
                    string chunk = Encoding.ASCII.GetString(reader.ReadBytes(4));
                    int size = reader.ReadInt32();
                    if (chunk == "fmt ")
                    {
                        if (reader.ReadInt16() != 1)
                            throw new ArgumentException("The sound is not PCM.");
                        reader.ReadBytes(6);
                        bytesPerSecond = reader.ReadInt32();
                        reader.ReadBytes(size - 12);
                    }
                    else if (chunk == "data" && bytesPerSecond > 0)
                        return new SoundEffect(TimeSpan.FromSeconds((double)size / bytesPerSecond));
                    else
                        reader.ReadBytes(size + size % 2);
                }
            }
            catch (EndOfStreamException)
            {
                throw new ArgumentException("The WAVE stream ends before its sound data.");
            }
        }

        public bool Play()
        {
            if (!FrameworkDispatcher.Updated)
                throw new InvalidOperationException("FrameworkDispatcher.Update has not been called.");
            Console.WriteLine("(sound plays, " + Duration.TotalSeconds.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture) + " s)");
            // Always true here; the real Play can return false when too many sounds already play.
            return true;
        }
    }
}
