/*
 * Loads the shipped level text into a Map and checks where each kind of character lands. It then
 * builds a minimap from the map's dimensions and characters and samples the pixels it draws.
 * Tiles.content is static and must be set before CreateMap loads textures.
 */
using System.Drawing;
using System.IO;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using WindowsGame3;
using Xunit;

namespace WindowsGame3.Tests
{
    public class MapTests
    {
        [Fact]
        public void CreateMapPlacesTheShippedLevelAndTheMinimapCopiesIt()
        {
            string[] lines = File.ReadAllLines(Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "MainMap.txt"));
            string text = string.Join("", lines);
            int playerIndex = text.IndexOf('p');
            Tiles.content = new ContentManager(null) { RootDirectory = "Content" };
            Player player = new Player();
            Map map = new Map();

            map.CreateMap(64, player);

            // With 64-pixel tiles, a 'p' at index 250 in 100-wide rows is column 50, row 2, so it
            // lands at (3200, 128).
            Assert.Equal(playerIndex % lines[0].Length * 64, player._position.X);
            Assert.Equal(playerIndex / lines[0].Length * 64, player._position.Y);
            Assert.Equal(20, map.beakers.Count);
            Assert.Equal(text.Split('#').Length - 1, map.enemies.Count);
            Assert.Equal(text.Split('^', 'v').Length - 1, map.spikes.Count);
            Assert.Equal(text.Split('%').Length - 1, map.checkPoints.Count);
            Assert.NotNull(map.finalBoss);
            // Every character except the eight listed counts as a solid tile, because the split
            // yields one more piece than the listed characters it finds.
            Assert.Equal(text.Length - text.Split('.', 'p', '#', '$', '^', 'v', '@', '%').Length + 1, map.CollsionTileList.Count);
            Assert.Equal(lines[0].Length * 64, map.PixelWidth);
            Assert.Equal(lines.Length * 64, map.PixelHeight);

            MiniMap minimap = new MiniMap();
            minimap._mapHeight = map._mapHeight;
            minimap._mapWidth = map.MapWidth;
            minimap.charArray = map.charArray;
            minimap.CreateMap(3);
            GraphicsDevice device = new GraphicsDevice(1024, 576);
            SpriteBatch spriteBatch = new SpriteBatch(device);
            spriteBatch.Begin();
            minimap.Draw(spriteBatch);
            spriteBatch.End();

            Color tile = Tiles.content.Load<Texture2D>("X")._bitmap.GetPixel(0, 0);
            int bottom = lines.Length - 1;
            // Cells are 3 pixels wide, starting at (45, 458), and adding one samples inside a
            // cell. So the bottom-left cell must show the tile colour, while the top-left cell and
            // the cell past the right edge stay transparent.
            Assert.Equal(tile.ToArgb(), device._backBuffer.GetPixel(45 + 1, 458 + bottom * 3 + 1).ToArgb());
            Assert.Equal(0, device._backBuffer.GetPixel(45 + 1, 458 + 1).A);
            Assert.Equal(0, device._backBuffer.GetPixel(45 + lines[0].Length * 3 + 1, 458 + bottom * 3 + 1).A);
        }
    }
}
