/*
 * Draws a health bar from three layered textures: a back for missing health, a fill for current
 * health and a border. LoadContent must run first, because Update reads the border's and the
 * back's texture heights. Update places the bar 10 pixels above a given point, and Draw paints the
 * back, then the fill, then the border so the border overlays both.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace WindowsGame3
{
    class HealthBar
    {
        public Texture2D _borderTex;
        public Texture2D _healthTex;
        public Texture2D _missingHealthTex;

        public Rectangle _borderRect;
        public Rectangle _healthRect;
        public Rectangle _missingHealthRect;

        public HealthBar()
        {

        }

        public void LoadContent(ContentManager content, string _assetName)
        {
            _borderTex = content.Load<Texture2D>("HealthBorder");
            _healthTex = content.Load<Texture2D>(_assetName);
            _missingHealthTex = content.Load<Texture2D>("missingHealth");
        }

        /// <summary>
        /// Health is treated as a percentage of width: health 50 with width 46 gives 50 × 46 / 100
        /// = 23 pixels, worked out in double and then truncated. Health above 100 makes the fill
        /// wider than the border.
        /// </summary>
        public void Update(GameTime gameTime, Vector2 pos, double health, int width)
        {
            _borderRect = new Rectangle((int)pos.X, (int)pos.Y - 10, width, _borderTex.Height);
            // The back sits 1 pixel lower than the border and the fill and uses its own texture's
            // height.
            _missingHealthRect = new Rectangle((int)pos.X, (int)pos.Y - 9, width, _missingHealthTex.Height);
            _healthRect = new Rectangle((int)pos.X, (int)pos.Y - 10, (int)(health * (width) / 100), _borderTex.Height);
        }

        /// <summary>
        /// Fixed screen-space boss bar. The border is drawn last as a 400x15 frame around the
        /// 396x11 back; the health value is not used, so the caller sizes healthRect.
        /// </summary>
        public void DrawBoss(SpriteBatch spriteBatch, Texture2D missingHealthTex, Texture2D healthTex, Texture2D borderTex, int health, Rectangle healthRect)
        {
            // These coordinates are not offset by any argument, so the bar lands at the same spot
            // in whatever space the sprite batch draws in.
            spriteBatch.Draw(missingHealthTex, new Rectangle(277, 527, 396, 11), Color.White);
            spriteBatch.Draw(healthTex, healthRect, Color.White);
            spriteBatch.Draw(borderTex, new Rectangle(275, 525, 400, 15), Color.White);
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(_missingHealthTex, _missingHealthRect, Color.White);
            spriteBatch.Draw(_healthTex, _healthRect, Color.White);
            spriteBatch.Draw(_borderTex, _borderRect, Color.White);
        }
    }
    
}
