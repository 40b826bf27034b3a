/*
 * Exercises the game's rules one class at a time: the four rectangle touch tests and the player's
 * collision response to them, and the map-edge clamps. It also covers bullet direction and fire
 * rate, enemy patrol and hit freeze, the boss state cycle, the flask bob, button latching,
 * health-bar width and animation stepping. All tests share one content manager, a
 * one-sixtieth-second frame and a 100-pixel tile at (100, 100), so every expected number is
 * counted in whole frames against tile edges at 100 and 200.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using WindowsGame3;
using Xunit;

namespace WindowsGame3.Tests
{
    /// <summary>
    /// The rules the game rests on, class by class.
    /// </summary>
    public class RulesTests
    {
        private static readonly ContentManager Content = new ContentManager(null) { RootDirectory = "Content" };
        private static readonly GameTime Frame = new GameTime(TimeSpan.FromTicks(TimeSpan.TicksPerSecond / 60));
        /// <summary>
        /// Its edges are at 100 and 200, and its middle three-fifths runs from 120 to 180.
        /// </summary>
        private static readonly Rectangle Tile = new Rectangle(100, 100, 100, 100);

        /// <summary>
        /// A player-sized rectangle at (left, top).
        /// </summary>
        private static Rectangle At(int left, int top)
        {
            // 46 by 82 matches the frame size the animation test loads for the player.
            return new Rectangle(left, top, 46, 82);
        }

        [Fact]
        public void TopTouchNeedsTheBottomFromJustAboveToHalfwayDownAndTheMiddleThreeFifths()
        {
            // At top 30 the bottom edge is 112, and the bottom may run from 99 to 150. The
            // player's right edge must also reach 120 while its left edge stays at or before 180.
            Assert.True(At(100, 30).TopTouch(Tile));
            Assert.True(At(100, 17).TopTouch(Tile));
            Assert.True(At(100, 68).TopTouch(Tile));
            Assert.True(At(74, 30).TopTouch(Tile));
            Assert.True(At(180, 30).TopTouch(Tile));
            Assert.False(At(100, 16).TopTouch(Tile));
            Assert.False(At(100, 69).TopTouch(Tile));
            Assert.False(At(73, 30).TopTouch(Tile));
            Assert.False(At(181, 30).TopTouch(Tile));
        }

        [Fact]
        public void BottomTouchNeedsTheTopFromJustInsideToAFifthBelowAndTheMiddleThreeFifths()
        {
            // The player's top may run from 199 to 220 against the tile's bottom edge at 200, with
            // the same 120-to-180 horizontal rule.
            Assert.True(At(100, 205).BottomTouch(Tile));
            Assert.True(At(100, 199).BottomTouch(Tile));
            Assert.True(At(100, 220).BottomTouch(Tile));
            Assert.True(At(74, 205).BottomTouch(Tile));
            Assert.True(At(180, 205).BottomTouch(Tile));
            Assert.False(At(100, 198).BottomTouch(Tile));
            Assert.False(At(100, 221).BottomTouch(Tile));
            Assert.False(At(73, 205).BottomTouch(Tile));
            Assert.False(At(181, 205).BottomTouch(Tile));
        }

        [Fact]
        public void LeftTouchNeedsTheRightEdgeFromFiveBeforeToTheTileAndAQuarterOverlap()
        {
            // The player's right edge may run from 95 to 200, and at least 25 pixels of height
            // must overlap: top 175 overlaps rows 175 to 200, while top 176 overlaps only 24.
            Assert.True(At(80, 100).LeftTouch(Tile));
            Assert.True(At(49, 100).LeftTouch(Tile));
            Assert.True(At(154, 100).LeftTouch(Tile));
            Assert.True(At(80, 175).LeftTouch(Tile));
            Assert.True(At(80, 43).LeftTouch(Tile));
            Assert.False(At(48, 100).LeftTouch(Tile));
            Assert.False(At(155, 100).LeftTouch(Tile));
            Assert.False(At(80, 176).LeftTouch(Tile));
            Assert.False(At(80, 42).LeftTouch(Tile));
        }

        [Fact]
        public void RightTouchNeedsTheLeftEdgeFromTheTileToFivePastAndAQuarterOverlap()
        {
            // This mirrors the left touch: the player's left edge may run from 100 to 205, with
            // the same 25-pixel vertical overlap.
            Assert.True(At(150, 100).RightTouch(Tile));
            Assert.True(At(100, 100).RightTouch(Tile));
            Assert.True(At(205, 100).RightTouch(Tile));
            Assert.True(At(150, 175).RightTouch(Tile));
            Assert.True(At(150, 43).RightTouch(Tile));
            Assert.False(At(99, 100).RightTouch(Tile));
            Assert.False(At(206, 100).RightTouch(Tile));
            Assert.False(At(150, 176).RightTouch(Tile));
            Assert.False(At(150, 42).RightTouch(Tile));
        }

        [Fact]
        public void LandingRestsThePlayerOnTheTileClearsTheJumpAndHurtsOnlyAboveSpeed15()
        {
            Player player = new Player();
            player.Jump = true;
            player._velocity.Y = 15;
            player._playerRect = At(100, 30);
            player.Collision(Tile, 6400, 832);
            // Landing sets Y to 100 - 83.01 = 16.99, so the 82-pixel-tall player's bottom rests at
            // 98.99, 1.01 above the tile's top.
            Assert.Equal(100 - 83.01f, player._position.Y);
            Assert.False(player.Jump);
            Assert.Equal(0, player._velocity.Y);
            Assert.Equal(100, player._playerHealth);

            // The rectangle is unchanged, so this is a second landing; at speed 20 it takes 8
            // health, while speed 15 took none.
            player._velocity.Y = 20;
            player.Collision(Tile, 6400, 832);
            Assert.Equal(92, player._playerHealth);
        }

        [Fact]
        public void WallsPushThePlayerOutAndACeilingEndsTheJump()
        {
            Player player = new Player();
            player._playerRect = At(50, 120);
            player.Collision(Tile, 6400, 832);
            // A right edge of 96 is a left touch, so X becomes 100 - 46 - 5 = 49.
            Assert.Equal(100 - 46 - 5, player._position.X);

            player._playerRect = At(196, 120);
            player.Collision(Tile, 6400, 832);
            // A left edge of 196 is a right touch; the expected X of 168 is the tile's left edge
            // plus the player width plus 22.
            Assert.Equal(100 + 46 + 22, player._position.X);

            player._velocity.Y = -5;
            player._playerRect = At(100, 205);
            player.Collision(Tile, 6400, 832);
            // A head hit while rising sets the vertical speed to 1, so the player starts falling.
            Assert.Equal(1, player._velocity.Y);
        }

        [Fact]
        public void TheMapEdgesHoldThePlayerInAndTheBottomKills()
        {
            Player player = new Player();
            player._alive = true;
            player._position = new Vector2(-10, -10);
            // This rectangle touches nothing, so only the edge clamps act.
            player._playerRect = At(-10, -10);
            player.Collision(Tile, 6400, 832);
            // Negative coordinates clamp to zero without killing the player.
            Assert.Equal(new Vector2(0, 0), player._position);
            Assert.True(player._alive);

            // The bottom edge at 750 + 82 = 832 lies exactly on the map's height and still counts
            // as alive, while X clamps to 6400 - 46.
            player._position = new Vector2(6400, 832 - 82);
            player.Collision(Tile, 6400, 832);
            Assert.Equal(6400 - 46, player._position.X);
            Assert.True(player._alive);

            player._position.Y = 832 - 81;
            player.Collision(Tile, 6400, 832);
            // One pixel lower puts the bottom at 833, past the map, which kills the player.
            Assert.False(player._alive);
        }

        [Fact]
        public void ABulletFliesLeftOnlyWhenTheMouseIsLeftOfMiddleAndTheShooterRight()
        {
            Bullet left = new Bullet(new Vector2(600, 100), new MouseState(100, 0, ButtonState.Pressed));
            Assert.True(left._side);
            // The bullet spawns 30 pixels toward its flying side and 45 pixels below the shooter's
            // position.
            Assert.Equal(new Vector2(570, 145), left._position);
            left.LoadTexure(Content);
            left.Update(Frame);
            // One frame moves it 9 pixels to the left.
            Assert.Equal(561, left._position.X);

            Assert.False(new Bullet(new Vector2(100, 100), new MouseState(600, 0, ButtonState.Pressed))._side);
            // The mouse alone does not decide the direction: with the shooter at 100, a click at
            // 100 still flies right.
            Assert.False(new Bullet(new Vector2(100, 100), new MouseState(100, 0, ButtonState.Pressed))._side);
            Bullet right = new Bullet(new Vector2(600, 100), new MouseState(900, 0, ButtonState.Pressed));
            Assert.False(right._side);
            Assert.Equal(630, right._position.X);
        }

        [Fact]
        public void AnAimedClickFiresThenThePlayerWaits26FramesToFireAgain()
        {
            Player player = new Player();
            player.LoadTextures(Content);
            player._aim = true;
            // The mouse state is shared and static, so the finally block releases it for later
            // tests.
            Mouse.SetState(700, 300, true);
            try
            {
                // With aim on and the button held, the first update fires.
                player.Update(Frame);
                Assert.Single(player.bullets);
                // Updates 2 to 26 still show one bullet with shooting blocked; update 27 is the
                // 26th after the shot and fires again.
                for (int i = 0; i < 25; i++)
                {
                    player.Update(Frame);
                }
                Assert.Single(player.bullets);
                Assert.False(player._canShoot);
                player.Update(Frame);
                Assert.Equal(2, player.bullets.Count);
            }
            finally
            {
                Mouse.SetState(0, 0, false);
            }
        }

        [Fact]
        public void AnEnemyWalks200PixelsRightTurnsAndWalksBack()
        {
            Enemy enemy = new Enemy(new Vector2(0, 0));
            enemy.LoadTextures(Content);
            for (int i = 0; i < 100; i++)
            {
                enemy.Update(Frame);
            }
            // At 2 pixels per update, 100 updates reach the 200-pixel turn point.
            Assert.Equal(200, enemy._position.X);
            enemy.Update(Frame);
            // The turning update moves nothing and flips FaceSide; movement back starts on the
            // next update.
            Assert.Equal(200, enemy._position.X);
            Assert.False(enemy.FaceSide);
            enemy.Update(Frame);
            Assert.Equal(198, enemy._position.X);
        }

        [Fact]
        public void AHitEnemyFreezesFor16UpdatesAndDiesAtNoHealth()
        {
            Enemy enemy = new Enemy(new Vector2(0, 0));
            enemy.LoadTextures(Content);
            enemy._enemyhit = true;
            // While hit, the enemy stays put for 16 updates, and the 16th update also clears the
            // flag.
            for (int i = 0; i < 16; i++)
            {
                enemy.Update(Frame);
            }
            Assert.Equal(0, enemy._position.X);
            Assert.False(enemy._enemyhit);
            Assert.True(enemy._alive);
            enemy.Update(Frame);
            // The 17th update walks again at 2 pixels.
            Assert.Equal(2, enemy._position.X);

            enemy._enemyHealth = 0;
            // Death is checked during an update, not when health is set.
            enemy.Update(Frame);
            Assert.False(enemy._alive);
        }

        [Fact]
        public void TheBossRunsItsEightStatesBackToItsStartAndDrawsEveryBombFrame()
        {
            Boss boss = new Boss(new Vector2(1000, 0));
            boss.LoadTextures(Content);
            SpriteBatch spriteBatch = new SpriteBatch(new GraphicsDevice(1024, 576));
            // The list starts at state 1 and gains an entry only when the state changes, so one
            // full cycle ends at nine entries.
            List<int> states = new List<int> { 1 };
            spriteBatch.Begin();
            // The 2000-update cap stops the loop if the boss never completes its cycle.
            for (int i = 0; i < 2000 && states.Count < 9; i++)
            {
                boss.Update(Frame);
                // Drawing on every update puts each bomb frame through Draw while the states run.
                boss.Draw(spriteBatch);
                if (boss.bossState != states[states.Count - 1])
                {
                    states.Add(boss.bossState);
                }
            }
            spriteBatch.End();
            Assert.Equal(new List<int> { 1, 2, 3, 4, 5, 6, 7, 8, 1 }, states);
            // The cycle ends back at the boss's starting X.
            Assert.Equal(1000, boss._position.X);
        }

        [Fact]
        public void AFlaskBobsUpAbout10PixelsAndBack()
        {
            Beaker flask = new Beaker(new Vector2(0, 0));
            flask.LoadTexture(Content, "Objects/Flask");
            float start = flask._position.Y;
            // 35 updates lift the flask 10.5 pixels, 0.3 per update, and 36 more bring it back;
            // the comparisons allow three decimals of float drift.
            for (int i = 0; i < 35; i++)
            {
                flask.Update(Frame);
            }
            Assert.Equal(start - 10.5f, flask._position.Y, 3);
            for (int i = 0; i < 36; i++)
            {
                flask.Update(Frame);
            }
            Assert.Equal(start, flask._position.Y, 3);
            // The rectangle follows the position, truncated to whole pixels.
            Assert.Equal((int)start, flask._rect.Y);
        }

        [Fact]
        public void AButtonLightsUpUnderThePointerAndLatchesAClick()
        {
            Texture2D texture = Content.Load<Texture2D>("Buttons/playNormal");
            Button button = new Button(texture, texture, null);
            button.setPosition(new Vector2(100, 100));
            // A press away from the button neither highlights nor clicks it.
            button.Update(new MouseState(0, 0, ButtonState.Pressed));
            Assert.False(button._hover);
            Assert.False(button.isClicked);

            // With the button placed at (100, 100), the point (280, 161) counts as over it.
            button.Update(new MouseState(280, 161, ButtonState.Released));
            Assert.True(button._hover);
            Assert.False(button.isClicked);
            button.Update(new MouseState(280, 161, ButtonState.Pressed));
            // A press while hovering sets the click.
            Assert.True(button.isClicked);
            button.Update(new MouseState(0, 0, ButtonState.Released));
            Assert.False(button._hover);
            // Moving away clears the highlight, but the click stays latched.
            Assert.True(button.isClicked);
        }

        [Fact]
        public void AHealthBarIsAsWideAsTheShareOfHealthLeft()
        {
            HealthBar bar = new HealthBar();
            bar.LoadContent(Content, "Player/PlayerHealth");
            bar.Update(Frame, new Vector2(10, 20), 50, 46);
            // Half health gives half of the 46-pixel width, 23, and the bar's Y sits 10 above the
            // given 20.
            Assert.Equal(new Rectangle(10, 10, 23, bar._borderTex.Height), bar._healthRect);
            Assert.Equal(46, bar._borderRect.Width);
            bar.Update(Frame, new Vector2(10, 20), 100, 46);
            // Full health fills the whole width.
            Assert.Equal(46, bar._healthRect.Width);
        }

        [Fact]
        public void AnAnimationStepsAFrameEvery100MillisecondsAndWraps()
        {
            Animation animation = new Animation(Content, "Player/WalkRight", 46, 82, 6);
            GameTime step = new GameTime(TimeSpan.FromMilliseconds(100));
            // A one-sixtieth-second update is too short to leave the first of the six 46-by-82
            // frames.
            animation.Update(Frame);
            Assert.Equal(new Rectangle(0, 0, 46, 82), Play.Get<Rectangle>(animation, "_sourceRect"));
            for (int i = 0; i < 5; i++)
            {
                animation.Update(step);
            }
            // Each 100-millisecond update advances one frame, so five updates reach the last frame
            // at X 230.
            Assert.Equal(5 * 46, Play.Get<Rectangle>(animation, "_sourceRect").X);
            animation.Update(step);
            // The sixth step wraps back to the first frame.
            Assert.Equal(0, Play.Get<Rectangle>(animation, "_sourceRect").X);
        }
    }
}
