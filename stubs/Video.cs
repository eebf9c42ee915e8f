// Stand-in over MonoGame's Microsoft.Xna.Framework.Media.Video and VideoPlayer, which throw
// NotImplementedException on DesktopGL. A Video is read from its xnb by VideoReader (width, height,
// duration in milliseconds); the player plays it as a plain stand-in: Play makes State Playing until
// the duration has passed, GetTexture gives a blank texture of the video's size.
using System;
using System.Diagnostics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework.Media
{
    public sealed class Video
    {
        public int Width { get; internal set; }
        public int Height { get; internal set; }
        public TimeSpan Duration { get; internal set; }
        internal Texture2D Frame;
    }

    public class VideoReader : ContentTypeReader<Video>
    {
        protected override Video Read(ContentReader input, Video existingInstance)
        {
            Video video = new Video { Width = input.ReadInt32(), Height = input.ReadInt32() };
            video.Duration = TimeSpan.FromMilliseconds(input.ReadInt32());
            IGraphicsDeviceService graphics = (IGraphicsDeviceService)input.ContentManager.ServiceProvider.GetService(typeof(IGraphicsDeviceService));
            video.Frame = new Texture2D(graphics.GraphicsDevice, video.Width, video.Height);
            video.Frame.SetData(new Color[video.Width * video.Height]);
            return video;
        }
    }

    public sealed class VideoPlayer : IDisposable
    {
        readonly Stopwatch clock = new Stopwatch();
        Video video;
        float volume = 1;

        public float Volume
        {
            get => volume;
            set => volume = MathHelper.Clamp(value, 0, 1);
        }

        public MediaState State
        {
            get
            {
                if (video == null || !clock.IsRunning || clock.Elapsed >= video.Duration)
                    return MediaState.Stopped;
                return MediaState.Playing;
            }
        }

        public void Play(Video video)
        {
            this.video = video;
            clock.Restart();
        }

        public void Stop()
        {
            clock.Reset();
        }

        public Texture2D GetTexture()
        {
            if (video == null)
                throw new InvalidOperationException("No video is playing.");
            return video.Frame;
        }

        public void Dispose()
        {
            Stop();
        }
    }
}
