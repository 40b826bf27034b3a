/*
 * Loads the level layout from MainMap.txt, one character per tile. It turns the layout into
 * collision tiles, enemies, beakers, spikes, checkpoints, the boss and the player's start point,
 * all placed on a grid of size-pixel cells. CreateMap fills charArray, the object lists and the
 * tile and pixel dimensions. It only appends to the lists and adds to _mapHeight, so a second call
 * duplicates objects and grows the height. Draw needs Background to hold at least 20 textures; it
 * paints them as a fixed 10 by 2 grid and then draws the collision tiles on top.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.IO;

namespace WindowsGame3
{
    class Map
    {
        /// <summary>
        /// _mapWidth and _mapHeight count characters, that is tiles; PixelWidth and PixelHeight
        /// hold those counts multiplied by the tile size.
        /// </summary>
        public int _mapWidth;
        public int _mapHeight;

        private int _pixelWidth;
        private int _pixelHeight;

        Texture2D[] _background;

        /// <summary>
        /// Assigned only when the layout contains '@'; otherwise it stays null.
        /// </summary>
        public Boss finalBoss;

        StreamReader file;

        /// <summary>
        /// Indexed as [column, row], so the first index runs along a line of the file.
        /// </summary>
        public char[,] charArray;

        List<CollisionTiles> _collsionTileList = new List<CollisionTiles>();
        public List<Enemy> enemies = new List<Enemy>();
        public List<Beaker> beakers = new List<Beaker>();
        public List<Spike> spikes = new List<Spike>();
        public List<CheckPoint> checkPoints = new List<CheckPoint>();

        public Map()
        {

        }

        public List<CollisionTiles> CollsionTileList
        {
            get { return _collsionTileList; }
            set { _collsionTileList = value; }
        }

        public int PixelWidth
        {
            get { return _pixelWidth; }
            set { _pixelWidth = value; }
        }

        public int PixelHeight
        {
            get { return _pixelHeight; }
            set { _pixelHeight = value; }
        }

        public int MapWidth
        {
            get { return _mapWidth; }
            set { _mapWidth = value; }
        }

        public int MapHeight
        {
            get { return _mapHeight; }
            set { _mapHeight = value; }
        }

        public Texture2D[] Background
        {
            get { return _background; }
            set { _background = value; }
        }

        #region Create Map
        public void CreateMap(int size, Player player)//map
        {
            // The layout is opened from title storage through TitleContainer rather than from an
            // arbitrary path.
            file = new StreamReader(TitleContainer.OpenStream("MainMap.txt"));

            string line;

            List<string> lineArray = new List<string>();

            line = file.ReadLine();
            // The width comes from the first line alone. Every later line must be at least this
            // long, or the copy loop throws when it indexes past the end of the line. An empty
            // file gives a null first line, and reading its Length throws here.
            _mapWidth = line.Length;      //will get the length of the string we read in

            while (line != null) //go through entre map, checking length
            {
                // _mapHeight is incremented rather than assigned, so it builds on whatever value
                // it already held.
                _mapHeight++;

                lineArray.Add(line);
                line = file.ReadLine();
            }
            file.Close();

            charArray = new char[_mapWidth, _mapHeight];

            for (int y = 0; y < _mapHeight; y++)
            {
                for (int x = 0; x < _mapWidth; x++)
                {
                    // Characters beyond _mapWidth on longer lines are ignored.
                    charArray[x, y] = lineArray[y][x];
                }
            }

            for (int y = 0; y < _mapHeight; y++)
            {
                for (int x = 0; x < _mapWidth; x++)
                {
                    char c = charArray[x, y];

                    if (c != '.')   // not blank tile
                    {
                        // Any character other than '.' that is not in this marker set becomes a
                        // collision tile, and the tile's type is the character itself as a string.
                        // A new marker character must also be added to this test, or it will
                        // become a solid tile as well.
                        if (c != 'p' && c != '#' && c != '$' && c != '^' && c != 'v' && c != '@' && c != '%')
                        {
                            _collsionTileList.Add(new CollisionTiles(new Rectangle(x * size, y * size, size, size), c.ToString()));
                        }
                        else if (c == 'p')
                        {
                            // The player is placed at the top-left of its cell; if there are
                            // several 'p' markers, the last one in row order wins.
                            player._position.X = x * size;
                            player._position.Y = y * size;
                        }
                        else if (c == '#')
                        {
                            Enemy enemy = new Enemy(new Vector2(x * size, y * size));
                            enemies.Add(enemy);
                        }
                        else if (c == '$')
                        {
                            Beaker beaker = new Beaker(new Vector2(x * size, y * size));
                            beakers.Add(beaker);
                        }
                        else if (c == '^')
                        {
                            Spike spike = new Spike(new Vector2(x * size, y * size), "spikes");
                            spikes.Add(spike);
                        }
                        else if (c == 'v')
                        {
                            Spike spike = new Spike(new Vector2(x * size, y * size), "HangingSpikes");
                            spikes.Add(spike);
                        }
                        else if (c == '@')
                        {
                            // The boss is shifted 65 pixels left of its cell, and a later '@'
                            // replaces an earlier one.
                            finalBoss = new Boss(new Vector2(x * size - 65, y * size));
                        }
                        
                        else if (c == '%')
                        {
                            CheckPoint checkPoint = new CheckPoint(new Vector2(x * size, y * size));
                            checkPoints.Add(checkPoint);
                        }
                    }

                    // These are reassigned for every cell, so after the loops they hold the full
                    // grid size in pixels: for example, 300 columns and 20 rows with size 64 give
                    // 19200 by 1280.
                    _pixelWidth = (x + 1) * size;
                    _pixelHeight = (y + 1) * size;
                }
            }
        }
        #endregion
        #region Draw Map
        public void Draw(SpriteBatch spriteBatch)
        {

            // The background squares are 2048 pixels wide: indices 0 to 9 run across a row
            // starting at y = -1024, and indices 10 to 19 run across a second row at y = 1024,
            // together covering x from 0 to 20480.
            spriteBatch.Draw(_background[0], new Rectangle(0, -1024, 2048, 2048), Color.White);
            spriteBatch.Draw(_background[1], new Rectangle(2048, -1024, 2048, 2048), Color.White);
            spriteBatch.Draw(_background[2], new Rectangle(4096, -1024, 2048, 2048), Color.White);
            spriteBatch.Draw(_background[3], new Rectangle(6144, -1024, 2048, 2048), Color.White);
            spriteBatch.Draw(_background[4], new Rectangle(8192, -1024, 2048, 2048), Color.White);
            spriteBatch.Draw(_background[5], new Rectangle(10240, -1024, 2048, 2048), Color.White);
            spriteBatch.Draw(_background[6], new Rectangle(12288, -1024, 2048, 2048), Color.White);
            spriteBatch.Draw(_background[7], new Rectangle(14336, -1024, 2048, 2048), Color.White);
            spriteBatch.Draw(_background[8], new Rectangle(16384, -1024, 2048, 2048), Color.White);
            spriteBatch.Draw(_background[9], new Rectangle(18432, -1024, 2048, 2048), Color.White);
            spriteBatch.Draw(_background[10], new Rectangle(0, 1024, 2048, 2048), Color.White);
            spriteBatch.Draw(_background[11], new Rectangle(2048, 1024, 2048, 2048), Color.White);
            spriteBatch.Draw(_background[12], new Rectangle(4096, 1024, 2048, 2048), Color.White);
            spriteBatch.Draw(_background[13], new Rectangle(6144, 1024, 2048, 2048), Color.White);
            spriteBatch.Draw(_background[14], new Rectangle(8192, 1024, 2048, 2048), Color.White);
            spriteBatch.Draw(_background[15], new Rectangle(10240, 1024, 2048, 2048), Color.White);
            spriteBatch.Draw(_background[16], new Rectangle(12288, 1024, 2048, 2048), Color.White);
            spriteBatch.Draw(_background[17], new Rectangle(14336, 1024, 2048, 2048), Color.White);
            spriteBatch.Draw(_background[18], new Rectangle(16384, 1024, 2048, 2048), Color.White);
            spriteBatch.Draw(_background[19], new Rectangle(18432, 1024, 2048, 2048), Color.White);

            // The tiles are drawn after the background so that they appear on top of it.
            foreach (CollisionTiles newRect in _collsionTileList)
            {
                
                newRect.Draw(spriteBatch);
            }
        }
        #endregion
    }
}
