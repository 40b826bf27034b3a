// Stand-in for the XNA Framework 4.0 (no registry serves it): a plain game loop that shows what
// the game draws in a Windows Forms form, with only the members that WindowsGame3 calls.
using System;
using System.Diagnostics;
using System.Windows.Forms;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Microsoft.Xna.Framework
{
    public class Game : IDisposable
    {
        private static readonly TimeSpan FrameTime = TimeSpan.FromTicks(TimeSpan.TicksPerSecond / 60);
        private Form _form;
        private GameWindow _window;
        private ContentManager _content;
        private bool _isMouseVisible = true;
        internal GraphicsDeviceManager _graphicsDeviceManager;
        internal bool _exited;

        public Game()
        {
            _form = new Form();
            _form.Text = "WindowsGame3";
            _form.KeyPreview = true;
            _form.KeyDown += delegate(object sender, KeyEventArgs e) { Keyboard.SetKey(e.KeyCode, true); };
            _form.KeyUp += delegate(object sender, KeyEventArgs e) { Keyboard.SetKey(e.KeyCode, false); };
            _form.MouseMove += delegate(object sender, MouseEventArgs e) { Mouse.SetState(e.X, e.Y, e.Button == MouseButtons.Left); };
            _form.MouseDown += delegate(object sender, MouseEventArgs e) { Mouse.SetState(e.X, e.Y, e.Button == MouseButtons.Left); };
            _form.MouseUp += delegate(object sender, MouseEventArgs e) { Mouse.SetState(e.X, e.Y, false); };
            _form.FormClosed += delegate(object sender, FormClosedEventArgs e) { _exited = true; };
            _window = new GameWindow(_form);
            _content = new ContentManager(this);
        }

        public ContentManager Content
        {
            get { return _content; }
        }

        public GameWindow Window
        {
            get { return _window; }
        }

        public GraphicsDevice GraphicsDevice
        {
            get { return _graphicsDeviceManager.GraphicsDevice; }
        }

        public bool IsMouseVisible
        {
            get { return _isMouseVisible; }
            set
            {
                if (value != _isMouseVisible)
                {
                    if (value)
                    {
                        Cursor.Show();
                    }
                    else
                    {
                        Cursor.Hide();
                    }
                }
                _isMouseVisible = value;
            }
        }

        public bool IsActive
        {
            get { return _form.ContainsFocus; }
        }

        /// <summary>
        /// Makes the device at the preferred back-buffer size, initializes the game, then updates
        /// and draws it 60 times a second until Exit or the window closes.
        /// </summary>
        public void Run()
        {
            BeginRun();
            Stopwatch clock = Stopwatch.StartNew();
            TimeSpan nextFrame = TimeSpan.Zero;
            while (!_exited)
            {
                Application.DoEvents();
                // A frame is due every 1/60 s; one that runs late delays the next rather than
                // bunching them up.
                if (clock.Elapsed < nextFrame)
                {
                    System.Threading.Thread.Sleep(1);
                }
                else if (!_exited)
                {
                    nextFrame += FrameTime;
                    if (nextFrame < clock.Elapsed)
                    {
                        nextFrame = clock.Elapsed;
                    }
                    Tick();
                }
            }
        }

        internal void BeginRun()
        {
            _graphicsDeviceManager.ApplyChanges();
            Initialize();
            _form.Show();
        }

        /// <summary>
        /// One frame: Update, then Draw, then the back buffer shown in the window.
        /// </summary>
        internal void Tick()
        {
            // Every frame reports exactly 1/60 s as elapsed, whatever time really passed, and a
            // late frame is never made up; XNA's fixed time step instead calls Update extra times
            // without Draw to catch up.
            GameTime gameTime = new GameTime(FrameTime);
            Update(gameTime);
            if (!_exited)
            {
                Draw(gameTime);
                GraphicsDevice.Present(_form);
            }
        }

        public void Exit()
        {
            _exited = true;
            _form.Close();
        }

        protected virtual void Initialize()
        {
            LoadContent();
        }

        protected virtual void LoadContent()
        {
        }

        protected virtual void Update(GameTime gameTime)
        {
        }

        protected virtual void Draw(GameTime gameTime)
        {
        }

        public void Dispose()
        {
            _form.Dispose();
        }
    }

    public class GameWindow
    {
        private Form _form;

        internal GameWindow(Form form)
        {
            _form = form;
        }

        public IntPtr Handle
        {
            get { return _form.Handle; }
        }

        internal Form Form
        {
            get { return _form; }
        }
    }

    public class GraphicsDeviceManager
    {
        private Game _game;
        private GraphicsDevice _graphicsDevice;

        public GraphicsDeviceManager(Game game)
        {
            _game = game;
            _game._graphicsDeviceManager = this;
            PreferredBackBufferWidth = 800;
            PreferredBackBufferHeight = 480;
        }

        public int PreferredBackBufferWidth { get; set; }

        public int PreferredBackBufferHeight { get; set; }

        public GraphicsDevice GraphicsDevice
        {
            get { return _graphicsDevice; }
        }

        /// <summary>
        /// Makes the device (or a new back buffer) at the preferred size and fits the window to it.
        /// </summary>
        public void ApplyChanges()
        {
            if (_graphicsDevice == null)
            {
                _graphicsDevice = new GraphicsDevice(PreferredBackBufferWidth, PreferredBackBufferHeight);
            }
            else
            {
                _graphicsDevice.Resize(PreferredBackBufferWidth, PreferredBackBufferHeight);
            }
            _game.Window.Form.ClientSize = new System.Drawing.Size(PreferredBackBufferWidth, PreferredBackBufferHeight);
        }
    }

    public class GameTime
    {
        private TimeSpan _elapsedGameTime;

        internal GameTime(TimeSpan elapsedGameTime)
        {
            _elapsedGameTime = elapsedGameTime;
        }

        public TimeSpan ElapsedGameTime
        {
            get { return _elapsedGameTime; }
        }
    }

    public static class TitleContainer
    {
        public static System.IO.Stream OpenStream(string name)
        {
            return System.IO.File.OpenRead(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name));
        }
    }
}
