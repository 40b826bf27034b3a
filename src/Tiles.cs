/*
 * A textured rectangle drawn at its stored bounds. Subclasses assign the protected texture, and
 * the static content property is shared by every instance and subclass.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace WindowsGame3
{
    class Tiles
    {
        protected Texture2D texture;

        Rectangle _rectangle;

        public Rectangle rectangle
        {
            get { return _rectangle; }
            set { _rectangle = value; }
        }

        private static ContentManager _content;

        public static ContentManager content
        {
            get { return _content; }
            set { _content = value; }
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            // The texture is stretched to fill the rectangle; it is assigned only by subclasses,
            // so it must be set before Draw is called.
            spriteBatch.Draw(texture, rectangle, Color.White);
        }

    }
}
