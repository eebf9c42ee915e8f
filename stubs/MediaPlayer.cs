// Stand-in over MonoGame's Microsoft.Xna.Framework.Media.MediaPlayer, which has no
// GetVisualizationData and a read-only IsVisualizationEnabled. Play, Stop, State, PlayPosition and
// IsRepeating are handed on to MonoGame's; visualization is a plain stand-in (decoding spectra is
// beyond any served package), so its data stays zero.
extern alias MonoGame;
using System;
using System.Collections.ObjectModel;

namespace Microsoft.Xna.Framework.Media
{
    public static class MediaPlayer
    {
        public static bool IsVisualizationEnabled { get; set; }

        public static bool IsRepeating
        {
            get => MonoGame::Microsoft.Xna.Framework.Media.MediaPlayer.IsRepeating;
            set => MonoGame::Microsoft.Xna.Framework.Media.MediaPlayer.IsRepeating = value;
        }

        public static MediaState State => MonoGame::Microsoft.Xna.Framework.Media.MediaPlayer.State;

        public static TimeSpan PlayPosition => MonoGame::Microsoft.Xna.Framework.Media.MediaPlayer.PlayPosition;

        public static void Play(Song song) => MonoGame::Microsoft.Xna.Framework.Media.MediaPlayer.Play(song);

        public static void Stop() => MonoGame::Microsoft.Xna.Framework.Media.MediaPlayer.Stop();

        public static void GetVisualizationData(VisualizationData data)
        {
        }
    }

    public sealed class VisualizationData
    {
        public ReadOnlyCollection<float> Frequencies { get; } = Array.AsReadOnly(new float[256]);
        public ReadOnlyCollection<float> Samples { get; } = Array.AsReadOnly(new float[256]);
    }
}
