/*
 * Shows a 64x64 flag whose colour reflects its state: green while _current, yellow once _checked,
 * red otherwise. The rectangle is fixed in LoadTexture from the position at that moment, so
 * changing _position later does not move the flag.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace WindowsGame3
{
    class CheckPoint
    {
        public bool _current;
        public bool _checked = false;
        public Vector2 _position;
        public Texture2D _yellowTexture;
        public Texture2D _greenTexture;
        public Texture2D _redTexture;
        public Rectangle _rect;
        public CheckPoint(Vector2 pos)
        {
            _position = pos;
        }
        public void LoadTexture(ContentManager Content)
        {
            _yellowTexture = Content.Load<Texture2D>("yellowflag");
            _greenTexture = Content.Load<Texture2D>("greenflag");
            _redTexture = Content.Load<Texture2D>("redflag");
            _rect = new Rectangle((int)_position.X, (int)_position.Y, 64, 64);
        }
        public void Draw(SpriteBatch spritebatch)
        {
            // _current is tested first, so a current flag stays green even when it is also
            // checked.
            if (_current)
            {
                spritebatch.Draw(_greenTexture, _rect, Color.White);
            }
            else if (_checked)
            {
                spritebatch.Draw(_yellowTexture, _rect, Color.White);                
            }
            else
            {
                spritebatch.Draw(_redTexture, _rect, Color.White);                
            }
            
        }

    }
}
