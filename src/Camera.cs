using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace WindowsGame3
{
    /// <summary>
    /// Follows a point but keeps the view inside the map; screenWidth and screenHeight are the map
    /// size in pixels.
    /// </summary>
    class Camera
    {
        private Matrix _cameraMatrix;
        private Vector2 _centrePoint;
        private Viewport _camera;

        public Matrix ScreenMatix
        {
            get { return _cameraMatrix; }
            set { _cameraMatrix = value; }
        }

        public Camera(Viewport Screen) 
        {
            _camera = Screen;
        }

        /// <summary>
        /// The horizontal checks run right edge first: on a map narrower than the viewport the
        /// right clamp wins, so the view shows negative x.
        /// </summary>
        public void Update(Vector2 position, int screenWidth, int screenHeight)
        {
            if (position.X > screenWidth - (_camera.Width / 2))
            {
                _centrePoint.X = screenWidth - (_camera.Width / 2);
            }
            else if (position.X < (_camera.Width / 2))
            {
                _centrePoint.X = _camera.Width / 2;
            }
            else
            {
                _centrePoint.X = position.X;
            }

            if (position.Y < (_camera.Height / 2))
            {
                _centrePoint.Y = (_camera.Height / 2);
            }
            else if (position.Y > screenHeight - (_camera.Height / 2))
            {
                _centrePoint.Y = screenHeight - (_camera.Height / 2);
            }
            else
            {
                _centrePoint.Y = position.Y;
            }

            // Moves the world so the clamped centre is in the middle of the viewport; pass
            // ScreenMatix to SpriteBatch.Begin.
            _cameraMatrix = Matrix.CreateTranslation(new Vector3(-_centrePoint.X + (_camera.Width / 2), -_centrePoint.Y + (_camera.Height / 2), 0));
        }
    }   
}
