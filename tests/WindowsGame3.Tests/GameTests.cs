/*
 * Plays Game1 from its start screen through to winning and losing, and checks what a player would
 * meet: the window and menu, walking and the camera, shooting, enemies and the boss, spikes,
 * checkpoints, flasks, death, pause, the minimap and the HUD. Each test gets the game at a stage
 * from Play and lets frames pass. Input goes in through Mouse.SetState and Keyboard.SetKey, or
 * through Play.Press and Play.Click. Results come from the game's fields, some fetched by name
 * with Play.Get, and from ARGB pixels of the drawn frame, compared with Play.Colour for a content
 * name. Keys here are the Windows Forms codes that Keyboard.SetKey takes.
 */
using System.Windows.Forms;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using WindowsGame3;
using Xunit;
using Keys = System.Windows.Forms.Keys;

namespace WindowsGame3.Tests
{
    /// <summary>
    /// What a player does in Game1, each played on the real game from the shipped level and content.
    /// </summary>
    public class GameTests
    {
        [Fact]
        public void StartOpensABorderlessWindowAndShowsTheMenuOnceTheIntroHasRun()
        {
            using (Game1 game = Play.Start())
            {
                // GameWindow gives only a handle, so the Form behind it is found through
                // Control.FromHandle.
                Form form = (Form)Control.FromHandle(game.Window.Handle);
                Assert.Equal(FormBorderStyle.None, form.FormBorderStyle);
                // ApplyChanges fits the client area to the back buffer, so 1024 by 576 is the size
                // the game asked for.
                Assert.Equal(new System.Drawing.Size(1024, 576), form.ClientSize);

                // Just after the intro's frames the game is not playing yet and the screen is
                // still black; the very next frame is the first to show the menu background.
                Play.Frames(game, Play.IntroFrames(game));
                Assert.False(game.isPlaying);
                Assert.Equal(System.Drawing.Color.Black.ToArgb(), Play.Pixel(game, 10, 10));

                Play.Frames(game, 1);
                Assert.True(game.isPlaying);
                Assert.Equal(Play.Colour(game, "MainMenubackground"), Play.Pixel(game, 10, 10));
            }
        }

        [Fact]
        public void MenuButtonsLightUpOptionsStartsHighScoresAndPlayStartsTheLevel()
        {
            using (Game1 game = Play.StartMenu())
            {
                // The pointer rests on the Play button with no button held, so that button shows
                // its hover image while Options, below it, stays normal.
                Microsoft.Xna.Framework.Input.Mouse.SetState(500, 200, false);
                Play.Frames(game, 1);
                Assert.Equal(Play.Colour(game, "Buttons/playHover"), Play.Pixel(game, 430, 180));
                Assert.Equal(Play.Colour(game, "Buttons/optionsNormal"), Play.Pixel(game, 430, 280));

                // A click at y 300 hits Options, which must launch HighScores.exe exactly once, as
                // Assert.Single checks over the captured lines.
                string output = Play.Output(() => Play.Click(game, 500, 300), "HighScores.exe");
                Assert.Single(output.Split('\n'), line => line.StartsWith("HighScores.exe (stand-in)"));
                Play.Frames(game, 1);

                Play.Click(game, 500, 200);
                // A click at y 200 hits Play; the state is read as object and matched by its name.
                Assert.Equal("Playing", Play.Get<object>(game, "CurrentGameState").ToString());
            }
        }

        [Fact]
        public void MenuExitClosesTheGame()
        {
            using (Game1 game = Play.StartMenu())
            {
                // y 400 is where the menu's Exit button lies; _exited is the flag that Game.Exit
                // sets.
                Play.Click(game, 500, 400);
                Assert.True(game._exited);
            }
        }

        [Fact]
        public void PlayerWalksSprintsJumpsAndTheCameraFollows()
        {
            using (Game1 game = Play.StartLevel())
            {
                Player player = Play.Get<Player>(game, "player1");
                Camera camera = Play.Get<Camera>(game, "camera1");
                // x 2800 is far from both map edges, so the camera centres on the player and M41
                // is 512 - x, as in CameraTests; start is read only after 40 frames, not where he
                // was put.
                player._position = new Vector2(2800, 500);
                Play.Frames(game, 40);
                Vector2 start = player._position;
                // With precision 0, xUnit rounds both values to whole numbers before comparing
                // them.
                Assert.Equal(512 - start.X, camera.ScreenMatix.M41, 0);

                Play.Press(game, Keys.D, 30);
                Play.Frames(game, 1);
                // Thirty frames of D, then one frame with no key, end exactly 100 px to the right.
                Assert.Equal(start.X + 100, player._position.X, 0);
                Assert.Equal(512 - player._position.X, camera.ScreenMatix.M41, 0);

                // With Ctrl held, 15 frames of A cover the same 100 px back, which walking took 30
                // frames to cover.
                Keyboard(Keys.ControlKey, true);
                Play.Press(game, Keys.A, 15);
                Keyboard(Keys.ControlKey, false);
                Play.Frames(game, 1);
                Assert.Equal(start.X, player._position.X, 0);

                // Y grows downward: one frame of W must lift him more than 64 px within 10 frames,
                // and 60 frames later he is back at start.Y with full health, so landing costs
                // nothing.
                Play.Press(game, Keys.W, 1);
                Play.Frames(game, 10);
                Assert.True(player._position.Y < start.Y - 64);
                Play.Frames(game, 60);
                Assert.Equal(start.Y, player._position.Y, 0);
                Assert.Equal(100, player._playerHealth);
            }
        }

        [Fact]
        public void CrosshairAimsAtAnEnemyAndAClickShootsIt()
        {
            using (Game1 game = Play.StartLevel())
            {
                Player player = Play.Get<Player>(game, "player1");
                Camera camera = Play.Get<Camera>(game, "camera1");
                Enemy enemy = Play.Get<Map>(game, "map").enemies.Find(e => e._position.X < 1024);
                Play.Frames(game, 30);
                Assert.False(player._aim);

                // Screen position is world position plus the camera offset, so adding M41 and M42
                // to a point 30 px inside the enemy's rectangle puts the pointer on it.
                Microsoft.Xna.Framework.Input.Mouse.SetState(enemy._enemyRect.X + 30 + (int)camera.ScreenMatix.M41, enemy._enemyRect.Y + 30 + (int)camera.ScreenMatix.M42, false);
                Play.Frames(game, 1);
                Assert.True(player._aim);

                // The left button is held for one frame and then released at (0, 0), and exactly
                // one bullet must be in flight.
                Microsoft.Xna.Framework.Input.Mouse.SetState(Microsoft.Xna.Framework.Input.Mouse.GetState().X, Microsoft.Xna.Framework.Input.Mouse.GetState().Y, true);
                Play.Frames(game, 1);
                Microsoft.Xna.Framework.Input.Mouse.SetState(0, 0, false);
                Assert.Single(player.bullets);
                // Waits for the bullet to reach the enemy, giving up after 120 frames rather than
                // looping forever if it misses.
                for (int i = 0; i < 120 && enemy._enemyHealth == 100; i++)
                {
                    Play.Frames(game, 1);
                }
                // One bullet takes 25 of the enemy's 100 health and is removed on hitting.
                Assert.Equal(75, enemy._enemyHealth);
                Assert.True(enemy._enemyhit);
                Assert.Empty(player.bullets);
            }
        }

        [Fact]
        public void EnemiesPatrolHurtOnTouchThenGiveImmunityAndDieAtNoHealth()
        {
            using (Game1 game = Play.StartLevel())
            {
                Player player = Play.Get<Player>(game, "player1");
                Map map = Play.Get<Map>(game, "map");
                Enemy near = map.enemies.Find(e => e._position.X < 1024);
                Enemy far = map.enemies.Find(e => e._position.X > 8000);
                float start = far._position.X;
                float least = start;
                float most = start;
                // The far enemy is tracked for 202 frames: its x must span exactly 200 px and come
                // back to where it began.
                for (int i = 0; i < 202; i++)
                {
                    Play.Frames(game, 1);
                    least = System.Math.Min(least, far._position.X);
                    most = System.Math.Max(most, far._position.X);
                }
                Assert.Equal(200, most - least);
                Assert.Equal(start, far._position.X);

                // Standing on the near enemy costs 25 health and starts immunity, during which 5
                // more frames of contact cost nothing.
                player._position = near._position;
                Play.Frames(game, 1);
                Assert.Equal(75, player._playerHealth);
                Assert.True(player._immune);
                Play.Frames(game, 5);
                Assert.Equal(75, player._playerHealth);

                // An enemy with no health is gone from map.enemies within two frames.
                far._enemyHealth = 0;
                Play.Frames(game, 2);
                Assert.DoesNotContain(far, map.enemies);
            }
        }

        [Fact]
        public void BossHurtsShowsItsHealthBarFromTheFirstCheckpointAndGoesWhenDead()
        {
            using (Game1 game = Play.StartLevel())
            {
                Player player = Play.Get<Player>(game, "player1");
                Map map = Play.Get<Map>(game, "map");
                Boss boss = map.finalBoss;
                // A point 100 px into the boss's rectangle is inside it, and touching the boss
                // costs 25.
                player._position = new Vector2(boss._bossRect.X + 100, boss._bossRect.Y + 100);
                Play.Frames(game, 1);
                Assert.Equal(75, player._playerHealth);

                // Immunity from that touch is cleared so the next hit counts; with the boss in
                // bossState 3 at bombTime 80, standing in _bossAttackRect costs another 25.
                player._immune = false;
                boss.bossState = 3;
                boss.bombTime = 80;
                player._position = new Vector2(boss._bossAttackRect.X + 10, boss._bossAttackRect.Y + 10);
                Play.Frames(game, 1);
                Assert.Equal(50, player._playerHealth);

                // Reaching checkpoint 0 shows the boss's bar; at half health the pixel at x 280 is
                // BossHealthBar and the one at x 670 is BossMissingHealthBar.
                player._position = new Vector2(map.checkPoints[0]._position.X, map.checkPoints[0]._position.Y - 30);
                boss._bossHealth = 50;
                Play.Frames(game, 2);
                Assert.True(boss.healthbarShow);
                Assert.Equal(Play.Colour(game, "Boss/BossHealthBar"), Play.Pixel(game, 280, 532));
                Assert.Equal(Play.Colour(game, "Boss/BossMissingHealthBar"), Play.Pixel(game, 670, 532));

                // With no health left the boss is removed from the map, leaving finalBoss null.
                boss._bossHealth = 0;
                Play.Frames(game, 1);
                Assert.Null(map.finalBoss);
            }
        }

        [Fact]
        public void SpikesKillOnTouch()
        {
            using (Game1 game = Play.StartLevel())
            {
                Player player = Play.Get<Player>(game, "player1");
                // Putting the player at the first spike's position kills him within one frame.
                player._position = Play.Get<Map>(game, "map").spikes[0]._position;
                Play.Frames(game, 1);
                Assert.False(player._alive);
            }
        }

        [Fact]
        public void TheCheckpointTouchedIsCurrentAndGreenThoseBeforeYellowTheRestRed()
        {
            using (Game1 game = Play.StartLevel())
            {
                Player player = Play.Get<Player>(game, "player1");
                Map map = Play.Get<Map>(game, "map");
                CheckPoint first = map.checkPoints[1];
                CheckPoint second = map.checkPoints[2];
                // Each checkpoint is touched by standing 30 px above its position, first [1] and
                // then [2], a frame apiece.
                player._position = new Vector2(first._position.X, first._position.Y - 30);
                Play.Frames(game, 1);
                player._position = new Vector2(second._position.X, second._position.Y - 30);
                Play.Frames(game, 1);

                // Only the latest checkpoint is current; the earlier one stays checked,
                // game.currentPoint takes the latest's position, and the untouched checkpoint 0
                // stays red.
                Assert.True(second._current);
                Assert.False(first._current);
                Assert.True(first._checked);
                Assert.Equal(second._position, game.currentPoint);
                Assert.Equal(Play.Colour(game, "greenflag"), Drawn(second));
                Assert.Equal(Play.Colour(game, "yellowflag"), Drawn(first));
                Assert.Equal(Play.Colour(game, "redflag"), Drawn(map.checkPoints[0]));
            }
        }

        /// <summary>
        /// The colour that the checkpoint draws in the middle of its flag.
        /// </summary>
        private static int Drawn(CheckPoint checkPoint)
        {
            GraphicsDevice device = new GraphicsDevice(64, 64);
            SpriteBatch spriteBatch = new SpriteBatch(device);
            // A separate 64 by 64 device leaves the game's own frame alone; translating by minus
            // the checkpoint's position puts that position at pixel (0, 0), so (32, 32) lies 32 px
            // right of it and 32 px down.
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, null, Matrix.CreateTranslation(new Vector3(-checkPoint._position.X, -checkPoint._position.Y, 0)));
            checkPoint.Draw(spriteBatch);
            spriteBatch.End();
            return device._backBuffer.GetPixel(32, 32).ToArgb();
        }

        [Fact]
        public void AFlaskCountsGivesALifeUpToThreePausesAndOpensItsElementsPage()
        {
            using (Game1 game = Play.StartLevel())
            {
                Player player = Play.Get<Player>(game, "player1");
                Map map = Play.Get<Map>(game, "map");
                // In the shipped level, beakers[5] opens the Gold page, as the captured command
                // line shows.
                Beaker flask = map.beakers[5];
                player._lives = 2;
                string output = Play.Output(() => Touch(game, player, flask._rect), "wiki/Gold");
                Assert.Contains("chrome.exe (stand-in) started with arguments: http://en.wikipedia.org/wiki/Gold", output);
                Assert.Equal(1, Play.Get<int>(game, "collected"));
                Assert.Equal(3, player._lives);
                // A flask adds one to the count, raises lives from 2 to 3, pauses the game and is
                // removed from map.beakers.
                Assert.True(game.pause);
                Assert.DoesNotContain(flask, map.beakers);

                Play.Press(game, Keys.Escape, 2);
                Assert.False(game.pause);
                // Removing the flask shifted the list, so beakers[5] is now the next flask,
                // Silver; lives stay at 3, the most they go.
                output = Play.Output(() => Touch(game, player, map.beakers[5]._rect), "wiki/Silver");
                Assert.Contains("http://en.wikipedia.org/wiki/Silver", output);
                Assert.Equal(3, player._lives);
            }
        }

        [Fact]
        public void ADeathShowsTheDeathScreenThenRespawnsAtTheCurrentCheckpointWithALifeLess()
        {
            using (Game1 game = Play.StartLevel())
            {
                Player player = Play.Get<Player>(game, "player1");
                CheckPoint checkPoint = Play.Get<Map>(game, "map").checkPoints[2];
                player._position = new Vector2(checkPoint._position.X, checkPoint._position.Y - 30);
                Play.Frames(game, 1);
                player._playerHealth = 0;
                // Two frames after health reaches 0 the player is dead and the Dead image shows at
                // (500, 300).
                Play.Frames(game, 2);
                Assert.False(player._alive);
                Assert.Equal(Play.Colour(game, "Dead"), Play.Pixel(game, 500, 300));

                // He stays dead for 59 frames more, and the next frame respawns him 25 px above
                // the current checkpoint with full health and one life fewer.
                Play.Frames(game, 59);
                Assert.False(player._alive);
                Play.Frames(game, 1);
                Assert.True(player._alive);
                Assert.Equal(new Vector2(checkPoint._position.X, checkPoint._position.Y - 25), player._position);
                Assert.Equal(100, player._playerHealth);
                Assert.Equal(2, player._lives);
            }
        }

        [Fact]
        public void ADeathOnTheLastLifeStartsLoseAndClosesTheGame()
        {
            using (Game1 game = Play.StartLevel())
            {
                Player player = Play.Get<Player>(game, "player1");
                // On the last life a death launches Lose.exe and exits within two frames.
                player._lives = 1;
                player._playerHealth = 0;
                string output = Play.Output(() => Play.Frames(game, 2), "Lose.exe");
                Assert.Contains("Lose.exe (stand-in) started", output);
                Assert.True(game._exited);
            }
        }

        [Fact]
        public void TheTwentiethFlaskStartsWinAndClosesTheGame()
        {
            using (Game1 game = Play.StartLevel())
            {
                Player player = Play.Get<Player>(game, "player1");
                // With 19 flasks collected, touching beakers[0] (Mercury) makes the twentieth,
                // which launches Win.exe and exits.
                Play.Set(game, "collected", 19);
                string output = Play.Output(() => { Touch(game, player, Play.Get<Map>(game, "map").beakers[0]._rect); Play.Frames(game, 1); }, "Win.exe");
                Assert.Contains("wiki/Mercury_(element)", output);
                Assert.Contains("Win.exe (stand-in) started", output);
                Assert.True(game._exited);
            }
        }

        [Fact]
        public void EscapePausesResumeEndsThePauseAndExitClosesTheGame()
        {
            using (Game1 game = Play.StartLevel())
            {
                // The pointer starts at (10, 10), clear of the buttons, so Resume and Exit show
                // their normal images; moving it to (500, 200) lights Resume.
                Microsoft.Xna.Framework.Input.Mouse.SetState(10, 10, false);
                Play.Press(game, Keys.Escape, 1);
                Assert.True(game.pause);
                Assert.Equal(Play.Colour(game, "Buttons/resumeNormal"), Play.Pixel(game, 430, 180));
                Assert.Equal(Play.Colour(game, "Buttons/exitNormal"), Play.Pixel(game, 430, 455));
                Microsoft.Xna.Framework.Input.Mouse.SetState(500, 200, false);
                Play.Frames(game, 1);
                Assert.Equal(Play.Colour(game, "Buttons/resumeHover"), Play.Pixel(game, 430, 180));

                // Clicking Resume ends the pause; a second Escape pauses again, and a click at y
                // 480 hits Exit, whose effect is checked after one more frame.
                Play.Click(game, 500, 200);
                Assert.False(game.pause);

                Play.Press(game, Keys.Escape, 1);
                Assert.True(game.pause);
                Play.Click(game, 500, 480);
                Play.Frames(game, 1);
                Assert.True(game._exited);
            }
        }

        [Fact]
        public void MTogglesTheMinimapWithItsTilesAndThePlayersDot()
        {
            using (Game1 game = Play.StartLevel())
            {
                Player player = Play.Get<Player>(game, "player1");
                MiniMap minimap = Play.Get<MiniMap>(game, "minimap");
                Play.Frames(game, 20);
                Play.Press(game, Keys.M, 2);
                Assert.True(minimap.visible);
                // The minimap draws each 64 px tile as 3 px from (45, 458); the pixel 1 px into
                // the bottom-left cell, in row _mapHeight - 1, must show tile X.
                Assert.Equal(Play.Colour(game, "X"), Play.Pixel(game, 46, 458 + (minimap._mapHeight - 1) * 3 + 1));
                // The player's dot sits at position * 3 / 64 plus that origin; at x 2800 that is
                // 131.25 + 45, cut to 176, and 1 px further in gives 177.
                Assert.Equal(Play.Colour(game, "minimapPlayer"), Play.Pixel(game, (int)(player._position.X * 3 / 64f + 45) + 1, (int)(player._position.Y * 3 / 64f + 458) + 1));

                Play.Frames(game, 1);
                Play.Press(game, Keys.M, 2);
                Assert.False(minimap.visible);
            }
        }

        [Fact]
        public void HudShowsTheFlaskCountAndAHeartForEachLifeLeft()
        {
            using (Game1 game = Play.StartLevel())
            {
                Player player = Play.Get<Player>(game, "player1");
                int heart = Play.Colour(game, "life");
                // With 3 lives a heart shows at x 980; with 2, the heart at 925 is still there and
                // the one at 980 is gone.
                Assert.Equal(heart, Play.Pixel(game, 980, 40));
                string count = HudText(game);

                player._lives = 2;
                Play.Set(game, "collected", 7);
                Play.Frames(game, 1);
                Assert.Equal(heart, Play.Pixel(game, 925, 40));
                Assert.NotEqual(heart, Play.Pixel(game, 980, 40));
                // Changing the count to 7 must change the lime green pattern that HudText reads.
                Assert.NotEqual(count, HudText(game));
            }
        }

        /// <summary>
        /// Where the flask count is written, as a string of the lime green pixels drawn there.
        /// </summary>
        private static string HudText(Game1 game)
        {
            System.Text.StringBuilder text = new System.Text.StringBuilder();
            // Reads columns x 8 to 319, each from y 8 to 39, as # for a pixel that is exactly
            // LimeGreen and . for any other.
            for (int x = 8; x < 320; x++)
            {
                for (int y = 8; y < 40; y++)
                {
                    text.Append(Play.Pixel(game, x, y) == System.Drawing.Color.LimeGreen.ToArgb() ? '#' : '.');
                }
            }
            // Some lime green must be there, so the test never compares two texts that are both
            // blank.
            Assert.Contains("#", text.ToString());
            return text.ToString();
        }

        /// <summary>
        /// Puts the player on the rectangle and plays a frame.
        /// </summary>
        private static void Touch(Game1 game, Player player, Rectangle rectangle)
        {
            player._position = new Vector2(rectangle.X, rectangle.Y);
            Play.Frames(game, 1);
        }

        private static void Keyboard(Keys key, bool down)
        {
            // Goes straight to Keyboard.SetKey, so the key stays down across frames until the
            // matching call with false.
            Microsoft.Xna.Framework.Input.Keyboard.SetKey(key, down);
        }
    }
}
