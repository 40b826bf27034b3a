/*
 * A collectible sprite that bobs slowly up and down on the spot. LoadTexture must run before
 * Update, because it moves the spawn point so the texture is centred on a point 32 pixels right of
 * and below it, and Update reads the texture's size to build the draw rectangle. Draw uses
 * whatever rectangle Update last built and skips drawing while visible is false.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace WindowsGame3
{
    class Beaker
    {
        public Vector2 _position;

        public Texture2D _texture;

        public Rectangle _rect;

        public bool visible = true;

        /// <summary>
        /// False means moving up (Y decreasing) and true means moving down; Update flips it each
        /// time moveTime reaches 35.
        /// </summary>
        public bool direction;
        public int moveTime;

        public Beaker(Vector2 pos)
        {
            _position = pos;
        }

        public void LoadTexture(ContentManager Content, string assest)
        {
            _texture = Content.Load<Texture2D>(assest);

            _position.X += 32 - (_texture.Width / 2);
            _position.Y += 32 - (_texture.Height / 2);
        }

        public void Update(GameTime gameTime)
        {
            // Each leg is 35 moving calls plus one call that only resets, so the beaker travels 35
            // × 0.3 = 10.5 pixels each way and a full cycle takes 72 calls.
            if (direction == false)
            {
                if (moveTime < 35)
                {
                    moveTime++;
                    _position.Y -= 0.3f;
                }
                else
                {
                    moveTime = 0;
                    direction = true;
                }
            }
            else
            {
                if (moveTime < 35)
                {
                    moveTime++;
                    _position.Y += 0.3f;

                }
                else
                {
                    moveTime = 0;
                    direction = false;
                }
            }

            // The rectangle is rebuilt on every call from the position truncated to whole pixels,
            // so Draw always shows the latest updated position.
            _rect = new Rectangle((int)_position.X, (int)_position.Y, _texture.Width, _texture.Height);
        }

        public void Draw(SpriteBatch spritebatch)
        {
            if (visible)
            {
                spritebatch.Draw(_texture, _rect, Color.White);
            }
        }
    }
}
