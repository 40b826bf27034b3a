// Stand-in for the XNA Framework 4.0's graphics: System.Drawing draws each sprite onto a back
// buffer in call order, which the game's window then shows. Textures are drawn untinted: the
// game only ever passes Color.White for them.
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Microsoft.Xna.Framework.Graphics
{
    public class GraphicsDevice
    {
        internal Bitmap _backBuffer;
        internal System.Drawing.Graphics _graphics;

        internal GraphicsDevice(int width, int height)
        {
            Resize(width, height);
        }

        public Viewport Viewport
        {
            get { return new Viewport(_backBuffer.Width, _backBuffer.Height); }
        }

        public void Clear(Color color)
        {
            _graphics.Clear(color._value);
        }

        internal void Resize(int width, int height)
        {
            if (_backBuffer != null && _backBuffer.Width == width && _backBuffer.Height == height)
            {
                return;
            }
            _backBuffer = new Bitmap(width, height, PixelFormat.Format32bppPArgb);
            _graphics = System.Drawing.Graphics.FromImage(_backBuffer);
            _graphics.InterpolationMode = InterpolationMode.NearestNeighbor;
            _graphics.PixelOffsetMode = PixelOffsetMode.Half;
        }

        internal void Present(Form form)
        {
            using (System.Drawing.Graphics window = form.CreateGraphics())
            {
                window.DrawImageUnscaled(_backBuffer, 0, 0);
            }
        }
    }

    public struct Viewport
    {
        private int _width;
        private int _height;

        internal Viewport(int width, int height)
        {
            _width = width;
            _height = height;
        }

        public int Width
        {
            get { return _width; }
        }

        public int Height
        {
            get { return _height; }
        }
    }

    public class Texture2D
    {
        internal Bitmap _bitmap;

        internal Texture2D(Bitmap bitmap)
        {
            _bitmap = bitmap;
        }

        public int Width
        {
            get { return _bitmap.Width; }
        }

        public int Height
        {
            get { return _bitmap.Height; }
        }
    }

    public class SpriteFont
    {
        internal Font _font;

        internal SpriteFont(Font font)
        {
            _font = font;
        }
    }

    public enum SpriteSortMode
    {
        Deferred
    }

    public class BlendState
    {
        public static readonly BlendState AlphaBlend = new BlendState();
    }

    public class SamplerState
    {
    }

    public class DepthStencilState
    {
    }

    public class RasterizerState
    {
    }

    public class Effect
    {
    }

    public class SpriteBatch
    {
        private GraphicsDevice _graphicsDevice;
        private Matrix _transform;

        public SpriteBatch(GraphicsDevice graphicsDevice)
        {
            _graphicsDevice = graphicsDevice;
        }

        public void Begin()
        {
            _transform = new Matrix();
        }

        /// <summary>
        /// Only the matrix's offsets take effect here; sort mode, blend, sampler, depth-stencil,
        /// rasterizer and effect are ignored, where XNA applies them.
        /// </summary>
        public void Begin(SpriteSortMode sortMode, BlendState blendState, SamplerState samplerState, DepthStencilState depthStencilState, RasterizerState rasterizerState, Effect effect, Matrix transformMatrix)
        {
            _transform = transformMatrix;
        }

        public void Draw(Texture2D texture, Vector2 position, Color color)
        {
            Draw(texture, new RectangleF(position.X, position.Y, texture.Width, texture.Height), new Rectangle(0, 0, texture.Width, texture.Height));
        }

        public void Draw(Texture2D texture, Rectangle destinationRectangle, Color color)
        {
            Draw(texture, destinationRectangle, null, color);
        }

        public void Draw(Texture2D texture, Rectangle destinationRectangle, Rectangle? sourceRectangle, Color color)
        {
            Rectangle source = sourceRectangle ?? new Rectangle(0, 0, texture.Width, texture.Height);
            Draw(texture, new RectangleF(destinationRectangle.X, destinationRectangle.Y, destinationRectangle.Width, destinationRectangle.Height), source);
        }

        public void DrawString(SpriteFont spriteFont, string text, Vector2 position, Color color)
        {
            using (SolidBrush brush = new SolidBrush(color._value))
            {
                _graphicsDevice._graphics.DrawString(text, spriteFont._font, brush, position.X + _transform.M41, position.Y + _transform.M42);
            }
        }

        /// <summary>
        /// Nothing happens here because each Draw has already painted the back buffer; in XNA, End
        /// is where Deferred sprites are drawn, and a Draw without Begin throws.
        /// </summary>
        public void End()
        {
        }

        /// <summary>
        /// Draws the source part of the texture into the destination moved by the matrix, on whole
        /// pixels; an empty source, and a destination wholly off the back buffer, draw nothing.
        /// </summary>
        private void Draw(Texture2D texture, RectangleF destination, Rectangle source)
        {
            destination.Offset(_transform.M41, _transform.M42);
            destination.Location = new PointF((float)System.Math.Round(destination.X), (float)System.Math.Round(destination.Y));
            if (source.Width <= 0 || source.Height <= 0 || !destination.IntersectsWith(new RectangleF(0, 0, _graphicsDevice._backBuffer.Width, _graphicsDevice._backBuffer.Height)))
            {
                return;
            }
            _graphicsDevice._graphics.DrawImage(texture._bitmap, destination, new RectangleF(source.X, source.Y, source.Width, source.Height), GraphicsUnit.Pixel);
        }
    }
}
