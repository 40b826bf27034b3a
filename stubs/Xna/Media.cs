// Stand-in for the XNA Framework 4.0's video playback: nothing is decoded. A video is its length,
// read from its placeholder file, and every frame of it is blank.
using System;
using System.Drawing;
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework.Media
{
    public class Video
    {
        private TimeSpan _duration;
        internal int _width;
        internal int _height;

        internal Video(TimeSpan duration, int width, int height)
        {
            _duration = duration;
            _width = width;
            _height = height;
        }

        public TimeSpan Duration
        {
            get { return _duration; }
        }
    }

    public class VideoPlayer
    {
        private Video _video;
        private Texture2D _frame;

        public bool IsLooped { get; set; }

        public void Play(Video video)
        {
            _video = video;
        }

        /// <summary>
        /// A blank (black) frame the size of the video playing.
        /// </summary>
        public Texture2D GetTexture()
        {
            if (_frame == null || _frame.Width != _video._width || _frame.Height != _video._height)
            {
                Bitmap bitmap = new Bitmap(_video._width, _video._height);
                using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(bitmap))
                {
                    graphics.Clear(System.Drawing.Color.Black);
                }
                _frame = new Texture2D(bitmap);
            }
            return _frame;
        }
    }
}
