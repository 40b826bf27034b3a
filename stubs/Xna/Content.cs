// Stand-in for the XNA Framework 4.0's content manager: it reads plain files where XNA read
// compiled .xnb assets, and keeps each asset by name.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Xml;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;

namespace Microsoft.Xna.Framework.Content
{
    public class ContentManager
    {
        private Game _game;
        private Dictionary<string, object> _assets = new Dictionary<string, object>();

        internal ContentManager(Game game)
        {
            _game = game;
            RootDirectory = "";
        }

        public string RootDirectory { get; set; }

        /// <summary>
        /// Reads &lt;RootDirectory&gt;/&lt;assetName&gt; under the program's folder: a Texture2D from
        /// .png, a SpriteFont from a .spritefont description (FontName, Size), a Video from a
        /// .video file holding its length; an asset loaded before is handed back as it is.
        /// </summary>
        public T Load<T>(string assetName)
        {
            object asset;
            if (!_assets.TryGetValue(assetName, out asset))
            {
                asset = Read(typeof(T), Path.Combine(AppDomain.CurrentDomain.BaseDirectory, RootDirectory, assetName), assetName);
                _assets.Add(assetName, asset);
            }
            return (T)asset;
        }

        private object Read(Type type, string path, string assetName)
        {
            if (type == typeof(Texture2D))
            {
                path += ".png";
            }
            else if (type == typeof(SpriteFont))
            {
                path += ".spritefont";
            }
            else if (type == typeof(Video))
            {
                path += ".video";
            }
            else
            {
                throw new NotSupportedException("No reader for " + type.Name + " asset " + assetName);
            }

            if (!File.Exists(path))
            {
                throw new FileNotFoundException("Asset " + assetName + " not found", path);
            }

            if (type == typeof(Texture2D))
            {
                Bitmap bitmap;
                using (Image image = Image.FromFile(path))
                {
                    bitmap = new Bitmap(image.Width, image.Height, PixelFormat.Format32bppPArgb);
                    using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(bitmap))
                    {
                        graphics.DrawImage(image, 0, 0, image.Width, image.Height);
                    }
                }
                return new Texture2D(bitmap);
            }
            if (type == typeof(SpriteFont))
            {
                XmlDocument description = new XmlDocument();
                description.Load(path);
                string fontName = description.SelectSingleNode("//FontName").InnerText;
                float size = float.Parse(description.SelectSingleNode("//Size").InnerText, System.Globalization.CultureInfo.InvariantCulture);
                return new SpriteFont(new Font(fontName, size));
            }
            Viewport screen = _game.GraphicsDevice.Viewport;
            return new Video(TimeSpan.Parse(File.ReadAllText(path).Trim(), System.Globalization.CultureInfo.InvariantCulture), screen.Width, screen.Height);
        }
    }
}
