/*
 * A tile that loads its own texture by asset name through the inherited content member and keeps
 * the rectangle it covers.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace WindowsGame3
{
    class CollisionTiles : Tiles
    {
        public CollisionTiles(Rectangle newRectangle, string assetName)
        {
            texture = content.Load<Texture2D>(assetName);
            rectangle = newRectangle;
        }
    }
}
