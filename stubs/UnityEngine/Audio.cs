// Stands in for Unity's audio classes: AudioClip (name and length read from a PCM .wav file, loaded
// through Resources) and AudioSource (plays a clip in game time: isPlaying until its length has
// passed in Time.time, unless it loops).
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public delegate void PCMReaderCallback(float[] data);
        public delegate void PCMSetPositionCallback(int position);

        public float length { get; private set; }
        public int samples { get; private set; }
        public int channels { get; private set; }
        public int frequency { get; private set; }

        // Resources.Load gives a .wav file as an AudioClip.
#pragma warning disable CA2255
        [ModuleInitializer]
#pragma warning restore CA2255
        internal static void RegisterLoader()
        {
            Resources.Loaders[".wav"] = (path, type) => type.IsAssignableFrom(typeof(AudioClip)) ? FromWav(Path.GetFileNameWithoutExtension(path), File.ReadAllBytes(path)) : null;
        }

        /// <summary>Reads a RIFF/WAVE file's "fmt " and "data" chunks; null when it is not one.</summary>
        internal static AudioClip FromWav(string name, byte[] bytes)
        {
            if (bytes.Length < 12 || Encoding.ASCII.GetString(bytes, 0, 4) != "RIFF" || Encoding.ASCII.GetString(bytes, 8, 4) != "WAVE")
                return null;
            int channels = 0, rate = 0, blockAlign = 0, dataSize = -1;
            for (int pos = 12; pos + 8 <= bytes.Length;)
            {
                string id = Encoding.ASCII.GetString(bytes, pos, 4);
                int size = BitConverter.ToInt32(bytes, pos + 4);
                if (id == "fmt " && size >= 16)
                {
                    channels = BitConverter.ToInt16(bytes, pos + 10);
                    rate = BitConverter.ToInt32(bytes, pos + 12);
                    blockAlign = BitConverter.ToInt16(bytes, pos + 20);
                }
                else if (id == "data")
                    dataSize = Math.Min(size, bytes.Length - pos - 8);
                pos += 8 + size + (size & 1);
            }
            if (channels <= 0 || rate <= 0 || blockAlign <= 0 || dataSize < 0) return null;
            int frames = dataSize / blockAlign;
            return new AudioClip { name = name, channels = channels, frequency = rate, samples = frames, length = (float)frames / rate };
        }
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        /// <summary>
        /// The volume is only stored in this stub, and no sound is mixed.
        /// </summary>
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }

        bool m_Playing, m_Paused;
        double m_StartTime, m_OneShotEnd = double.MinValue;

        public bool isPlaying
        {
            get
            {
                if (!isActiveAndEnabled || m_Paused) return false;
                double now = Time.s_Time;
                if (now < m_OneShotEnd) return true;
                if (!m_Playing || clip == null) return false;
                return loop || now < m_StartTime + clip.length - 1e-5;
            }
        }

        public void Play()
        {
            m_Playing = clip != null;
            m_Paused = false;
            m_StartTime = Time.s_Time;
        }

        public void Stop()
        {
            m_Playing = false;
            m_Paused = false;
            m_OneShotEnd = double.MinValue;
        }

        public void Pause()
        {
            if (m_Paused || !isPlaying) return;
            m_Paused = true;
        }

        public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
        /// <summary>
        /// This stub ignores volumeScale and makes no sound. The one-shot only keeps isPlaying true
        /// until the clip's length has passed in Time.time. Unity instead plays the clip at volume
        /// times volumeScale.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip == null) return;
            m_OneShotEnd = Math.Max(m_OneShotEnd, Time.s_Time + clip.length - 1e-5);
        }
    }
}
