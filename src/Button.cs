/*
 * A menu button that swaps to a hover texture while the cursor is over it and records a left
 * click. Update tests the cursor against a fixed 181 by 62 rectangle at the position given to
 * setPosition. Draw uses the rectangle Update last built, so Update must run before the button
 * appears in the right place.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;


namespace WindowsGame3
{
    class Button
    {
        Texture2D texture;
        Texture2D hovorTexture;
        Vector2 position;
        Rectangle rectangle;

        public bool _hover;

        public Vector2 size;
        #region isClicked
        /// <summary>
        /// Set to true on a left press over the button; nothing in this class sets it back to
        /// false, so the caller must reset it.
        /// </summary>
        public bool isClicked;
        #endregion
        
        /// <summary>
        /// The size is fixed at 181 by 62 whatever the textures' own sizes are, and Draw stretches
        /// both textures to that size.
        /// </summary>
        public Button(Texture2D Texture, Texture2D HovorTexture, GraphicsDevice graphics)
        {
            texture = Texture;
            hovorTexture = HovorTexture;
            size = new Vector2(181, 62);
            
        }

        public void Update(MouseState mouse)
        {
            rectangle = new Rectangle((int)position.X, (int)position.Y, (int)size.X, (int)size.Y);

            // A 1 by 1 rectangle at the cursor lets the hit test reuse Rectangle.Intersects.
            Rectangle mouseRect = new Rectangle(mouse.X, mouse.Y, 1, 1);

            if (mouseRect.Intersects(rectangle))
            {
                _hover = true;
                if (mouse.LeftButton == ButtonState.Pressed)
                       isClicked = true;
                       
            }

            else
            {
                _hover = false;
            }
        }

        public void setPosition(Vector2 newPosition)
        {
            position = newPosition;
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            if (_hover)
            {
                spriteBatch.Draw(hovorTexture, rectangle, Color.White);
            }
            else
            {
                spriteBatch.Draw(texture, rectangle, Color.White);
            }
        }

    }
}
