/*
 * Builds a scaled-down copy of a level from a character grid, offset 45 pixels right and 458
 * pixels down. It keeps collision tiles, enemies and spikes and skips every other marker.
 * CreateMap loads no file: charArray, _mapWidth and _mapHeight must be set from outside before it
 * runs. The lists are appended to on each call, and Draw shows only the collision tiles, leaving
 * the enemy and spike lists to the caller.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace WindowsGame3
{
    class MiniMap
    {
        /// <summary>
        /// Indexed as [column, row]; it must cover at least _mapWidth by _mapHeight entries.
        /// </summary>
        public char[,] charArray;
        private int _pixelWidth;
        private int _pixelHeight;

        public int _mapWidth;
        public int _mapHeight;

        public bool visible;

       

        List<CollisionTiles> _collsionTileList = new List<CollisionTiles>();
        public List<Enemy> enemies = new List<Enemy>();
        public List<Spike> spikes = new List<Spike>();
        public MiniMap() 
        { 
        
        }

        #region Create Map
        public void CreateMap(int size)//map
        {
            for (int y = 0; y < _mapHeight; y++)
            {
                for (int x = 0; x < _mapWidth; x++)
                {
                    char c = charArray[x, y];

                    if (c != '.')   // not blank tile
                    {
                        // The marker set matches the full map's, so 'p', '$', '@' and '%' produce
                        // nothing here.
                        if (c != 'p' && c != '#' && c != '$' && c != '^' && c != 'v' && c != '@' && c != '%')
                        {
                            // Here size is the mini-map cell size; for example, size 2 puts column
                            // 10, row 3 at (65, 464).
                            _collsionTileList.Add(new CollisionTiles(new Rectangle(x * size + 45, y * size + 458, size, size), c.ToString()));
                        }
                        else if (c == '#')
                        {
                            Enemy enemy = new Enemy(new Vector2(x * size + 45, y * size + 458));
                            enemies.Add(enemy);
                        }
                        else if (c == '^')
                        {
                            Spike spike = new Spike(new Vector2(x * size + 45, y * size + 458), "spikes");
                            spikes.Add(spike);
                        }
                        else if (c == 'v')
                        {
                            Spike spike = new Spike(new Vector2(x * size + 45, y * size + 458), "HangingSpikes");
                            spikes.Add(spike);
                        }

                     
                    }

                    // These pixel sizes measure only the grid and leave out the 45 and 458
                    // offsets.
                    _pixelWidth = (x + 1) * size;
                    _pixelHeight = (y + 1) * size;
                }
            }
        }
        #endregion
        #region Draw Map
        public void Draw(SpriteBatch spriteBatch)
        {
            foreach (CollisionTiles newRect in _collsionTileList)
            {
                newRect.Draw(spriteBatch);
            }
        }
        #endregion
    }
}
