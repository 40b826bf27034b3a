/*
 * Fires a projectile that travels horizontally from a spawn point. The constructor picks the
 * direction by comparing the mouse x and the spawn x with 512. LoadTexure must then be called to
 * load the matching left or right sprite. Each Update moves the bullet 9 pixels and refreshes its
 * 47x9 hit rectangle.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace WindowsGame3
{
    class Bullet
    {
        public Vector2 _position;
        public Animation bulletAnimation;
        public bool _side;
        public bool visible = true;
        public Rectangle bulletRect;
        public Bullet( Vector2 pos, MouseState m)
        {
            _position = pos;
            _position.Y = pos.Y + 45;
            // Only a mouse left of 512 together with a spawn right of 512 sets _side true, which
            // means leftward. Every other case, including either value being exactly 512, leaves
            // it false, so the bullet goes right.
            if ( m.X > 512 && _position.X < 512)
            {
                _side = false;
            }
            else if (m.X < 512 && _position.X < 512)
            {
                _side = false;
            }
            else if (m.X < 512 && _position.X > 512)
            {
                _side = true;
            }
            else if (m.X > 512 && _position.X > 512)
            {
                _side = false;
            }
            // The bullet starts 30 pixels ahead in its direction of travel and 45 pixels below the
            // given point.
            if (_side)
            {
                _position.X -= 30;
            }
            else
            {
                _position.X += 30;
            }
        }

        public void LoadTexure(ContentManager Content)
        {
            if (_side)
            {
                bulletAnimation = new Animation(Content, "bulletsLeft", 47, 9, 2);   
            }
            else
            {
                bulletAnimation = new Animation(Content, "bulletsRight", 47, 9, 2);
            }
        }

        public void Update(GameTime gametime)
        {
            if (_side)
            {
                _position.X -= 9;
            }
            else
            {
                _position.X += 9;
            }
            bulletAnimation.Update(gametime);
            bulletRect = new Rectangle((int)_position.X, (int)_position.Y, 47, 9);
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            bulletAnimation.Draw(spriteBatch, _position);
        }
    }
}
