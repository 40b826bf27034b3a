/*
 * Extension tests on Rectangle that report which side of rect2 rect1 is touching. Each test uses
 * insets so that contact only at a corner does not count.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace WindowsGame3
{
    static class RectangleCollision
    {
        public static bool TopTouch( this Rectangle rect1, Rectangle rect2)
        {
            // rect1's bottom must lie between 1 pixel above rect2's top and rect2's middle, and
            // rect1 must overlap rect2's middle three fifths. For rect2 (0,0,64,64) that means
            // bottom from -1 to 32, right at least 12, left at most 52.
            if (rect1.Bottom >= rect2.Top -1  &&
                rect1.Bottom <= rect2.Top + rect2.Height/2  &&
                rect1.Right >= rect2.Left + rect2.Width/5 &&
                rect1.Left <= rect2.Right - rect2.Width/5)
            {
                return true;
            }
            return false;
        }
        public static bool BottomTouch(this Rectangle rect1, Rectangle rect2)
        {
            // rect1's top must lie between 1 pixel above rect2's bottom and a fifth of rect2's
            // height below it.
            if (rect1.Top <= rect2.Bottom + rect2.Height/5 &&
                rect1.Top >= rect2.Bottom -1 &&
                rect1.Right >= rect2.Left + rect2.Width/5 &&
                rect1.Left <= rect2.Right - rect2.Width/5)
            {
                return true;
            }
            return false;
        }
        public static bool LeftTouch(this Rectangle rect1, Rectangle rect2)
        {
            if (rect1.Right <= rect2.Right  &&
                rect1.Right >= rect2.Left -5 &&
                rect1.Top <= rect2.Bottom - rect2.Width/4  &&
                rect1.Bottom >= rect2.Top + rect2.Width/4) 
            {
                return true;
            }
            return false;
        }
        public static bool RightTouch(this Rectangle rect1, Rectangle rect2)
        {
            if (rect1.Left >= rect2.Left  &&
                rect1.Left <= rect2.Right + 5 &&
                rect1.Top <= rect2.Bottom - rect2.Width/4 &&
                rect1.Bottom >= rect2.Top + rect2.Width/4)
            {
                return true;
            }
            return false;
        }
    }
}
