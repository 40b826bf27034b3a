/*
 * Checks, on a 1024 by 576 view of a 6400 by 2496 map, that the camera's offset centres the
 * followed point and stops at the map's edges.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using WindowsGame3;
using Xunit;

namespace WindowsGame3.Tests
{
    public class CameraTests
    {
        [Fact]
        public void KeepsTheViewInsideTheMap()
        {
            Camera camera = new Camera(new Viewport(1024, 576));

            camera.Update(new Vector2(10, 10), 6400, 2496);
            Assert.Equal(0, camera.ScreenMatix.M41);
            Assert.Equal(0, camera.ScreenMatix.M42);

            camera.Update(new Vector2(3000, 1000), 6400, 2496);
            Assert.Equal(512 - 3000, camera.ScreenMatix.M41);
            Assert.Equal(288 - 1000, camera.ScreenMatix.M42);

            // Centring x 6390 would give 512 - 6390 = -5878, past the right edge, so the offset
            // stops at 1024 - 6400 = -5376.
            camera.Update(new Vector2(6390, 2490), 6400, 2496);
            Assert.Equal(1024 - 6400, camera.ScreenMatix.M41);
            Assert.Equal(576 - 2496, camera.ScreenMatix.M42);
        }
    }
}
