/*
 * A fixed hazard sized to its texture. LoadTexture loads the asset named at construction and sets
 * the hit rectangle from the image's width and height, and Draw uses that same rectangle.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace WindowsGame3
{
    class Spike
    {
        public Vector2 _position;
        public Texture2D _texture;
        public Rectangle _rect;
        public string _assest;
        public bool visible = true;

        public Spike(Vector2 pos, string assest)
        {
            _position = pos;
            _assest = assest;
        }
        public void LoadTexture(ContentManager Content)
        {
            _texture = Content.Load<Texture2D>(_assest);
            // The rectangle is fixed here, so later changes to _position do not move it.
            _rect = new Rectangle((int)_position.X, (int)_position.Y, _texture.Width, _texture.Height);
        }
        public void Draw(SpriteBatch spritebatch)
        {
            spritebatch.Draw(_texture, _rect, Color.White);
        }
    }
}
