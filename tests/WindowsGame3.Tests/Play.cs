using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using WindowsGame3;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WindowsGame3.Tests
{
    /// <summary>
    /// Runs the real Game1, as Program.Main does, one frame at a time, with keys and the mouse
    /// handed to the stand-in's window state as a player would give them.
    /// </summary>
    static class Play
    {
        public static Game1 Start()
        {
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
            foreach (System.Windows.Forms.Keys key in new[] { System.Windows.Forms.Keys.A, System.Windows.Forms.Keys.D, System.Windows.Forms.Keys.W, System.Windows.Forms.Keys.M, System.Windows.Forms.Keys.Escape, System.Windows.Forms.Keys.ControlKey })
            {
                Keyboard.SetKey(key, false);
            }
            Mouse.SetState(0, 0, false);
            Game1 game = new Game1();
            game.BeginRun();
            return game;
        }

        /// <summary>
        /// Starts the game and plays the intro's last frame, which shows the menu. (The menu looks
        /// for a running HighScores program every frame, which makes the whole intro slow.)
        /// </summary>
        public static Game1 StartMenu()
        {
            Game1 game = Start();
            Set(game, "vidTime", IntroFrames(game));
            Frames(game, 1);
            return game;
        }

        /// <summary>
        /// How many frames the intro plays: its length in whole 1/60 s frames, and one more.
        /// </summary>
        public static int IntroFrames(Game1 game)
        {
            return (int)(game.Content.Load<Microsoft.Xna.Framework.Media.Video>("Intro").Duration.Ticks / (TimeSpan.TicksPerSecond / 60)) + 1;
        }

        /// <summary>
        /// Starts the game at the menu and clicks Play.
        /// </summary>
        public static Game1 StartLevel()
        {
            Game1 game = StartMenu();
            Click(game, 500, 200);
            Frames(game, 1);
            return game;
        }

        public static void Frames(Game1 game, int count)
        {
            for (int i = 0; i < count && !game._exited; i++)
            {
                System.Windows.Forms.Application.DoEvents();
                game.Tick();
            }
        }

        /// <summary>
        /// The colour of the back buffer's pixel, as the last frame drew it.
        /// </summary>
        public static int Pixel(Game1 game, int x, int y)
        {
            return game.GraphicsDevice._backBuffer.GetPixel(x, y).ToArgb();
        }

        /// <summary>
        /// The colour of a placeholder texture.
        /// </summary>
        public static int Colour(Game1 game, string asset)
        {
            return game.Content.Load<Texture2D>(asset)._bitmap.GetPixel(0, 0).ToArgb();
        }

        /// <summary>
        /// Presses the left button at (x, y) for one frame, then lets it go.
        /// </summary>
        public static void Click(Game1 game, int x, int y)
        {
            Mouse.SetState(x, y, true);
            Frames(game, 1);
            Mouse.SetState(x, y, false);
        }

        /// <summary>
        /// Holds the key for the given frames, then lets it go.
        /// </summary>
        public static void Press(Game1 game, System.Windows.Forms.Keys key, int frames)
        {
            Keyboard.SetKey(key, true);
            Frames(game, frames);
            Keyboard.SetKey(key, false);
        }

        public static T Get<T>(object owner, string field)
        {
            return (T)owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }

        public static void Set(object owner, string field, object value)
        {
            owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(owner, value);
        }

        /// <summary>
        /// Runs the action with this process's standard output sent to a file, which the programs
        /// the game starts inherit, and gives back what was written there once it holds the
        /// expected text (or after ten seconds).
        /// </summary>
        public static string Output(Action action, string expected)
        {
            string path = Path.GetTempFileName();
            using (FileStream file = new FileStream(path, FileMode.Open, FileAccess.Write, FileShare.ReadWrite))
            {
                Console.Out.Flush();
                int standardOutput = dup(1);
                dup2((int)file.SafeFileHandle.DangerousGetHandle(), 1);
                try
                {
                    action();
                    for (int i = 0; i < 100 && !ReadShared(path).Contains(expected); i++)
                    {
                        Thread.Sleep(100);
                    }
                }
                finally
                {
                    dup2(standardOutput, 1);
                    close(standardOutput);
                }
            }
            string output = ReadShared(path);
            File.Delete(path);
            return output;
        }

        private static string ReadShared(string path)
        {
            using (StreamReader reader = new StreamReader(new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            {
                return reader.ReadToEnd();
            }
        }

        [DllImport("libc")]
        private static extern int dup(int fd);

        [DllImport("libc")]
        private static extern int dup2(int oldfd, int newfd);

        [DllImport("libc")]
        private static extern int close(int fd);
    }
}
