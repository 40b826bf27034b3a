/*
 * Builds a translation matrix that keeps a followed point centred on screen while clamping that
 * centre so the view does not pass the map's edges. Update must be called with the target position
 * and the map's pixel size before ScreenMatix is read.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace WindowsGame3
{
    /// <summary>
    /// Follows a point but keeps the view inside a map of mapWidth by mapHeight pixels.
    /// </summary>
    class Camera
    {
        private Matrix _cameraMatrix;
        private Vector2 _centrePoint;
        private Viewport _viewport;

        public Matrix ScreenMatix
        {
            get { return _cameraMatrix; }
            set { _cameraMatrix = value; }
        }

        public Camera(Viewport Screen) 
        {
            _viewport = Screen;
        }

        /// <summary>
        /// Example with an 800-wide viewport and a 2000-wide map: X = 100 clamps the centre to 400,
        /// X = 1900 clamps it to 1600, and X = 900 is used as is. If the map is smaller than the
        /// viewport, X resolves the conflict by testing the right edge first, while Y tests the top
        /// edge first.
        /// </summary>
        public void Update(Vector2 position, int mapWidth, int mapHeight)
        {
            if (position.X > mapWidth - (_viewport.Width / 2))
            {
                _centrePoint.X = mapWidth - (_viewport.Width / 2);
            }
            else if (position.X < (_viewport.Width / 2))
            {
                _centrePoint.X = _viewport.Width / 2;
            }
            else
            {
                _centrePoint.X = position.X;
            }

            if (position.Y < (_viewport.Height / 2))
            {
                _centrePoint.Y = (_viewport.Height / 2);
            }
            else if (position.Y > mapHeight - (_viewport.Height / 2))
            {
                _centrePoint.Y = mapHeight - (_viewport.Height / 2);
            }
            else
            {
                _centrePoint.Y = position.Y;
            }

            // The translation is the screen centre minus the clamped centre, so the clamped point
            // lands in the middle of the viewport.
            _cameraMatrix = Matrix.CreateTranslation(new Vector3(-_centrePoint.X + (_viewport.Width / 2), -_centrePoint.Y + (_viewport.Height / 2), 0));
        }
    }   
}
