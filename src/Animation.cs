/*
 * Plays a looping sprite-sheet animation whose frames sit side by side in one row of a single
 * texture. Update adds up elapsed milliseconds and moves to the next frame once 100 have built up,
 * then sets the source rectangle for that frame. Draw copies that rectangle to the given screen
 * position at frame size, so it depends on Update having run at least once.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;


namespace WindowsGame3
{
    public class Animation
    {
        private int _frameCount;
        private Texture2D _texture;
        private Rectangle _sourceRect;
        private Rectangle _destRect;
        private float _elapsedTime;
        /// <summary>
        /// Milliseconds per frame. Time beyond this is dropped when the frame changes, because
        /// _elapsedTime is reset to 0 rather than reduced.
        /// </summary>
        private float _delay = 100;
        private int _frameHeight;
        private int _frameWidth;
        private int _numberOfFrames;

        public Animation(ContentManager content, string asset, int frameWidth, int frameHeight, int numberOfFrames)
        {
            _texture = content.Load<Texture2D>(asset);
            _frameWidth = frameWidth;
            _frameHeight = frameHeight;
            _numberOfFrames = numberOfFrames;
        }

        public void Update(GameTime gameTime)
        {
            _elapsedTime += (float)gameTime.ElapsedGameTime.TotalMilliseconds;
            if (_elapsedTime >= _delay)
            {
                if (_frameCount < _numberOfFrames - 1)
                {
                    _frameCount++;
                }
                else
                {
                    _frameCount = 0;
                }
                _elapsedTime = 0;
            }
            // For example, frame 2 of a sheet 291 pixels wide per frame starts at x = 582.
            _sourceRect = new Rectangle(_frameCount * _frameWidth, 0, _frameWidth, _frameHeight);
        }
        public void Draw(SpriteBatch spriteBatch, Vector2 pos)
        {
            _destRect = new Rectangle((int)pos.X, (int)pos.Y, _frameWidth, _frameHeight);
            spriteBatch.Draw(_texture, _destRect,
                             _sourceRect, Color.White);
        }
    }
}
