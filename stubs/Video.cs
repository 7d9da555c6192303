// Stand-in for XNA's Video and VideoPlayer: MonoGame's throw "not implemented on this platform" on DesktopGL.
// A video here is its length and size only: the player "plays" it for its duration, reporting Playing and
// then Stopped, and hands out a blank frame. Its .xnb names VideoReader below as its content reader.
using System.Diagnostics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework.Media
{
    /// <summary>
    /// A video: its duration and a blank frame of its size.
    /// </summary>
    public class Video
    {
        internal Video(System.TimeSpan duration, Texture2D frame)
        {
            Duration = duration;
            Frame = frame;
        }

        /// <summary>
        /// How long the video plays.
        /// </summary>
        public System.TimeSpan Duration { get; private set; }

        internal Texture2D Frame { get; private set; }
    }

    /// <summary>
    /// Plays a video for its duration.
    /// </summary>
    public class VideoPlayer
    {
        Video video;
        readonly Stopwatch clock = new Stopwatch();

        /// <summary>
        /// Starts playing the video from its beginning.
        /// </summary>
        public void Play(Video video)
        {
            this.video = video;
            clock.Restart();
        }

        /// <summary>
        /// Playing until the video's duration has passed, then Stopped.
        /// </summary>
        public MediaState State
        {
            get
            {
                return video != null && clock.Elapsed < video.Duration ? MediaState.Playing : MediaState.Stopped;
            }
        }

        /// <summary>
        /// The current frame: blank.
        /// </summary>
        public Texture2D GetTexture()
        {
            return video.Frame;
        }
    }

    /// <summary>
    /// Reads a video .xnb: duration in milliseconds, width and height.
    /// </summary>
    public class VideoReader : ContentTypeReader<Video>
    {
        /// <summary>
        /// Reads the video and makes its blank frame.
        /// </summary>
        protected override Video Read(ContentReader input, Video existingInstance)
        {
            System.TimeSpan duration = System.TimeSpan.FromMilliseconds(input.ReadInt32());
            int width = input.ReadInt32();
            int height = input.ReadInt32();
            IGraphicsDeviceService graphics = (IGraphicsDeviceService)
                input.ContentManager.ServiceProvider.GetService(typeof(IGraphicsDeviceService));
            Texture2D frame = new Texture2D(graphics.GraphicsDevice, width, height);
            frame.SetData(new Color[width * height]);
            return new Video(duration, frame);
        }
    }
}
