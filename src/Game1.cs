/*
 * Runs a 2D game on the XNA framework in a borderless 1024x576 window: an intro video plays, then
 * a main menu, then a level built by Map in which the player shoots enemies and a final boss,
 * avoids spikes, touches checkpoints and picks up twenty beakers. Update and Draw both switch on
 * CurrentGameState, and Update writes the shared fields Draw reads, such as pause, beakerShowing,
 * relativeMouse and deathAnimation. Initialize creates the player, map and camera, and
 * LoadContent, which base.Initialize calls, builds the level and minimap and loads textures, so
 * those objects must exist first. In the Playing state each Update handles input, collisions and
 * damage, then removes hidden beakers, hidden bullets and dead enemies. Dying spends a life and
 * respawns at the last checkpoint, and winning or losing starts a separate executable and closes
 * the game.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System.Windows.Forms;
using Keys = Microsoft.Xna.Framework.Input.Keys;

namespace WindowsGame3
{
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;

        /// <summary>
        /// The twenty level backgrounds, loaded as bg1 to bg20 and handed to the map in
        /// LoadContent.
        /// </summary>
        Texture2D[] background;
        Map map;
        MiniMap minimap;
        Player player1;
        Camera camera1;

        /// <summary>
        /// Beakers picked up so far; reaching 20 wins, and Draw uses collected - 1 to choose the
        /// article for the latest pickup.
        /// </summary>
        int collected;
        SpriteFont hud;
        Texture2D crosshair;
        Texture2D crosshairAimed;
        Texture2D death;
        Texture2D heart;

        /// <summary>
        /// Only MainMenu, Playing and GameOver have cases in Update and Draw.
        /// </summary>
        enum GameState { Loading, MainMenu, Options, Playing, GameOver, Highscores }
        GameState CurrentGameState = GameState.MainMenu;

        //Lives
        Rectangle[] lives;

        public bool gameover;
        /// <summary>
        /// Frames spent dead before respawning; Update counts it up to 60 and then resets it.
        /// </summary>
        public int deathAnimation;

        Rectangle crosshairRect;
        Vector2 mousePosition;
        Vector2 relativeMouse;
        public Texture2D minimapBackground;
        public Texture2D minimapPlayer;

        /// <summary>
        /// M and Escape debouncing: the KeyUp flags record that the key was released since it was
        /// last seen down, and the delay counters make a toggle depend on more than one held frame,
        /// as traced in Update.
        /// </summary>
        public int MkeyDelay;
        public int EsckeyDelay;
        public bool MkeyUp;
        public bool EscKeyUp;

        /// <summary>
        /// Respawn point, set to the top-left corner of the last checkpoint touched.
        /// </summary>
        public Vector2 currentPoint;

        //MenuButtons
        Button btnPlay;
        Button btnExit;
        Button btnOptions;
        Button btnResume;

        //Pause
        public bool pause;
        public Texture2D pauseBackground;
        public Texture2D pauseBackgroundText;

        /// <summary>
        /// Written by Update when a collected beaker is removed and read by Draw, which opens the
        /// matching article and pauses.
        /// </summary>
        public int element;
        public bool beakerShowing;

        /// <summary>
        /// Intro video and its player; Update sets both to null once the intro has run its length.
        /// </summary>
        Video video;
        VideoPlayer videoPlayer;
        Texture2D vidTexture;

        /// <summary>
        /// Background music, loaded as a Video and played on a looping VideoPlayer during Playing.
        /// </summary>
        Video song;
        VideoPlayer songPlayer;

        /// <summary>
        /// Turns true when the intro ends and switches both Update and Draw from the video to the
        /// menu.
        /// </summary>
        public bool isPlaying;
        public int vidTime;

        /// <summary>
        /// Set after the Options button launches HighScores; menu buttons ignore input until this
        /// window is active again.
        /// </summary>
        public bool menuPause;

        /// <summary>
        /// Sets up the graphics device manager and content root, then the window size and border.
        /// </summary>
        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";

            // 1024x576 is the layout every full-screen rectangle and fixed button position in this
            // class assumes.
            graphics.PreferredBackBufferHeight = 576;
            graphics.PreferredBackBufferWidth = 1024;

            // Reaches the Windows Forms form hosting the game window through its handle and
            // removes its border, giving a borderless window.
            IntPtr hWld = this.Window.Handle;
            Control ctrl = Control.FromHandle(hWld);
            Form frm = ctrl.FindForm();
            frm.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
        }

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            // Objects created here must exist before LoadContent, which base.Initialize below
            // calls; LoadContent fills the map and loads the player's textures.
            player1 = new Player();
            player1._alive = true;

            map = new Map();

            // The camera takes the viewport so it can build the matrix Update and Draw use to
            // convert between screen and level coordinates.
            camera1 = new Camera(GraphicsDevice.Viewport);

            videoPlayer = new VideoPlayer();
            songPlayer = new VideoPlayer();

            // Calls LoadContent, so everything LoadContent touches has to be created above this
            // line.
            base.Initialize();
        }

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            // Repeats the constructor's size and applies it so the device matches the 1024x576
            // layout before anything is drawn.
            graphics.PreferredBackBufferWidth = 1024;
            graphics.PreferredBackBufferHeight = 576;
            graphics.ApplyChanges();

            this.IsMouseVisible = true;

            // Resume and Play share one position; Resume is drawn only on the pause screen and
            // Play only on menu screens, so they never appear together.
            btnResume = new Button(Content.Load<Texture2D>("Buttons/resumeNormal"), Content.Load<Texture2D>("Buttons/resumeHover"), graphics.GraphicsDevice);
            btnResume.setPosition(new Vector2(422, 175));

            btnPlay = new Button(Content.Load<Texture2D>("Buttons/playNormal"), Content.Load<Texture2D>("Buttons/playHover"), graphics.GraphicsDevice);
            btnPlay.setPosition(new Vector2(422, 175));

            btnExit = new Button(Content.Load<Texture2D>("Buttons/exitNormal"), Content.Load<Texture2D>("Buttons/exitHover"), graphics.GraphicsDevice);
            btnExit.setPosition(new Vector2(422, 375));

            btnOptions = new Button(Content.Load<Texture2D>("Buttons/optionsNormal"), Content.Load<Texture2D>("Buttons/optionsHover"), graphics.GraphicsDevice);
            btnOptions.setPosition(new Vector2(422, 275));

            hud = Content.Load<SpriteFont>("HUD");

            video = Content.Load<Video>("Intro");
            song = Content.Load<Video>("Untitled");

            spriteBatch = new SpriteBatch(GraphicsDevice);

            // The loop index is shifted by one so the files read are bg1 through bg20.
            background = new Texture2D[20];
            for (int i = 0; i < background.Length; i++)
            {
                background[i] = Content.Load<Texture2D>("Background/bg" + (i+1));
            }
            map.Background = background;

            // Tiles gets the content manager through a static field, set ahead of CreateMap, which
            // builds the level.
            Tiles.content = Content;
            // 64 goes to the map and 3 to the minimap, and Draw scales the player's position by
            // 3/64, so every 64 level pixels become 3 minimap pixels.
            map.CreateMap(64, player1);

            // The minimap copies the map's size and character grid, so it must be built after
            // map.CreateMap has filled them.
            minimap = new MiniMap();
            minimap._mapHeight = map._mapHeight;
            minimap._mapWidth = map.MapWidth;
            minimap.charArray = map.charArray;
            minimap.CreateMap(3);

            // The enemy, spike, beaker and checkpoint lists and finalBoss are read from the map,
            // so texture loading has to follow CreateMap.
            player1.LoadTextures(Content);

            foreach (Enemy e in map.enemies)
            {
                e.LoadTextures(Content);
            }

            foreach (Spike s in map.spikes)
            {
                s.LoadTexture(Content);
            }

            foreach (Beaker b in map.beakers)
            {
                b.LoadTexture(Content, "Objects/Flask");
            }

            foreach (CheckPoint x in map.checkPoints)
            {
                x.LoadTexture(Content);
            }

            // finalBoss is used here without a null check; Update sets it to null only later,
            // after the boss dies.
            map.finalBoss.LoadTextures(Content);

            crosshair = Content.Load<Texture2D>("crosshair");
            crosshairAimed = Content.Load<Texture2D>("crosshairAimed");

            death = Content.Load<Texture2D>("Dead");
            heart = Content.Load<Texture2D>("life");

            // Three heart slots 55 pixels apart in the top right corner; Draw fills as many of
            // them as player1._lives holds, from 1 to 3.
            lives = new Rectangle[3];
            lives[0] = new Rectangle(854, 25, 39, 38);
            lives[1] = new Rectangle(909, 25, 39, 38);
            lives[2] = new Rectangle(964, 25, 39, 38);
            minimapBackground = Content.Load<Texture2D>("minimapBackground");
            minimapPlayer = Content.Load<Texture2D>("minimapPlayer");
            pauseBackground = Content.Load<Texture2D>("pauseScreen");
            pauseBackgroundText = Content.Load<Texture2D>("pauseScreenText");
        }

        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {
            // Input is read once per frame; mouse feeds the button updates and the aim test, and
            // kb feeds the M and Escape toggles.
            MouseState mouse = Mouse.GetState();
            KeyboardState kb = Keyboard.GetState();

            Process[] p;

            switch (CurrentGameState)
            {
                case GameState.MainMenu:
                    // Finds any running HighScores process so that the Options button starts at
                    // most one copy.
                    p = Process.GetProcessesByName("HighScores");
                    // isPlaying stays false until the intro has played its length, and until then
                    // only the video branch below runs.
                    if (isPlaying)
                    {
                        // While menuPause is set the buttons are not updated, so clicks are
                        // ignored while the launched HighScores program has focus.
                        if (!menuPause)
                        {
                            btnPlay.Update(mouse);
                            btnExit.Update(mouse);
                            btnOptions.Update(mouse);

                            // No level reset happens here, so Playing continues with the level
                            // built in LoadContent.
                            if (btnPlay.isClicked == true) { CurrentGameState = GameState.Playing; }
                            if (btnExit.isClicked == true) this.Exit();
                            if (btnOptions.isClicked == true)
                            {
                                if (p.Length == 0)
                                {
                                    Process.Start(System.IO.Directory.GetCurrentDirectory() + "\\HighScores.exe");
                                }
                                btnOptions.isClicked = false;
                                menuPause = true;
                            }
                        }
                        else
                        {
                            // IsActive turns true when this window regains focus, which ends the
                            // menu pause started by launching HighScores.
                            if (this.IsActive)
                                menuPause = false;
                        }
                    }
                    else
                    {
                        if (video != null && videoPlayer != null)
                        {
                            videoPlayer.Play(video);
                            // vidTime counts Update calls, not milliseconds. Times the frame's
                            // length it is the time played, so the intro ends once its whole
                            // duration has passed.
                            if (vidTime * gameTime.ElapsedGameTime.TotalMilliseconds <= video.Duration.TotalMilliseconds)
                            {
                                vidTime++;
                            }
                            else
                            {
                                // Clearing videoPlayer and video ends the intro for good. The null
                                // check above then skips this branch, and Draw takes the menu
                                // branch because isPlaying is now true.
                                isPlaying = true;
                                videoPlayer = null;
                                video = null;
                            }
                        }
                    }
                    break;
                case GameState.Playing:
                    songPlayer.IsLooped = true;
                    songPlayer.Play(song);
                    base.Update(gameTime);

                    // Twenty beakers is the win count shown in the HUD; reaching it starts Win.exe
                    // from the working directory and closes the game.
                    if (collected == 20)
                    {
                        Process.Start(System.IO.Directory.GetCurrentDirectory() + "\\Win.exe");
                        this.Exit();
                    }

                    // All play logic runs while the player is alive; the else branch at the end
                    // handles the wait after death, respawn and losing.
                    if (player1._alive)
                    {
                        // The system cursor is hidden during play and the crosshair texture drawn
                        // instead; Draw shows the cursor while paused, and this line hides it
                        // again on the first frame after resuming.
                        this.IsMouseVisible = false;
                        if (!pause) player1.Update(gameTime);

                        // For each collision tile the player is pushed against it and the camera
                        // follows the player, and bullets overlapping a tile are hidden so the
                        // cleanup loop below removes them.
                        foreach (CollisionTiles tile in map.CollsionTileList)
                        {
                            player1.Collision(tile.rectangle, map.PixelWidth, map.PixelHeight);
                            camera1.Update(player1.Position, map.PixelWidth, map.PixelHeight);

                            foreach (Bullet b in player1.bullets)
                            {

                                if (b.bulletRect.Intersects(tile.rectangle))
                                {
                                    b.visible = false;

                                }

                            }

                        }

                        // A bullet overlapping the boss takes 5 off its health and is hidden;
                        // hidden bullets are removed later in this same Update, so one bullet
                        // lands at most one hit on the boss, and four bullets take 60 health down
                        // to 40.
                        foreach (Bullet b in player1.bullets)
                        {

                            if (map.finalBoss != null && b.bulletRect.Intersects(map.finalBoss._bossRect))
                            {
                                b.visible = false;
                                map.finalBoss._bossHealth = map.finalBoss._bossHealth - 5;
                            }
                        }

                        // A toggle needs M held for two frames after a release: the first raises
                        // MkeyDelay to 1 while MkeyUp is still true, the second sees the delay at
                        // 1, flips minimap.visible and zeroes the delay. MkeyUp is cleared while M
                        // is down, so holding M longer does not toggle again until it is released.
                        if (kb.IsKeyUp(Keys.M)) MkeyUp = true;
                        if (kb.IsKeyUp(Keys.Escape)) EscKeyUp = true;
                        if (kb.IsKeyDown(Keys.M))
                        {

                            //set minimap not visible
                            if (minimap.visible == true && MkeyDelay < 1)
                            {
                                if (MkeyUp == true)
                                {
                                    MkeyDelay = MkeyDelay + 1;
                                }

                            }
                            else if (minimap.visible == true && MkeyDelay >= 1)
                            {
                                MkeyDelay = 0;
                                minimap.visible = false;
                            }
                            //set minimap visible
                            else if (minimap.visible == false && MkeyDelay < 1)
                            {
                                if (MkeyUp == true)
                                {
                                    MkeyDelay = MkeyDelay + 1;
                                }

                            }
                            else if (minimap.visible == false && MkeyDelay >= 1)
                            {
                                MkeyDelay = 0;
                                minimap.visible = true;
                            }

                            MkeyUp = false;
                        }
                        // Escape pauses on the first held frame after a release: the first branch
                        // raises EsckeyDelay to 1, and the second, seeing pause false and a delay
                        // of 1, sets pause and zeroes the delay. Resuming takes a second held
                        // frame, since the first only raises the delay and the next, with pause
                        // still true, clears pause. EscKeyUp, cleared while the key is down, keeps
                        // a held key from toggling again.
                        if (kb.IsKeyDown(Keys.Escape))
                        {
                            //set pause not visible
                            if (EsckeyDelay < 1)
                            {
                                if (EscKeyUp == true)
                                {
                                    EsckeyDelay = EsckeyDelay + 1;
                                }

                            }
                            else if (pause == true && EsckeyDelay >= 1)
                            {
                                EsckeyDelay = 0;
                                pause = false;
                            }

                            //set pause visible
                            if (pause == false && EsckeyDelay < 1)
                            {
                                if (EscKeyUp == true)
                                {
                                    EsckeyDelay = EsckeyDelay + 1;
                                }

                            }
                            else if (pause == false && EsckeyDelay >= 1)
                            {
                                EsckeyDelay = 0;
                                pause = true;
                            }

                            EscKeyUp = false;
                        }

                        // On the pause screen Exit moves down to 450, below Resume at 175;
                        // isClicked is read before btnExit.Update, so it acts on the state set by
                        // the previous frame's update.
                        if (pause)
                        {
                            btnExit.setPosition(new Vector2(422, 450));
                            if (btnExit.isClicked == true) { this.Exit(); }

                            btnExit.Update(mouse);

                            btnResume.Update(mouse);
                            // Resume clears pause and its own click flag so that the click is not
                            // seen again on the next pause.
                            if (btnResume.isClicked == true) { pause = false; btnResume.isClicked = false; }
                        }

                        if (!pause)
                        {
                            // Enemies move only when not paused; every bullet overlapping an enemy
                            // costs it 25 health, sets _enemyhit and is hidden, and _hitSide is
                            // false when the player is left of the enemy, true when right, and
                            // unchanged at equal X.
                            foreach (Enemy e in map.enemies)
                            {
                                e.Update(gameTime);

                                foreach (Bullet b in player1.bullets)
                                {
                                    if (e._enemyRect.Intersects(b.bulletRect))
                                    {
                                        e._enemyHealth = e._enemyHealth - 25;
                                        e._enemyhit = true;
                                        b.visible = false;

                                        if (player1._position.X < e._position.X)
                                        {
                                            e._hitSide = false;
                                        }

                                        else if (player1._position.X > e._position.X)
                                        {
                                            e._hitSide = true;
                                        }
                                        

                                    }
                                }


                                //collision (player takes damage)
                                if (e._enemyRect.Intersects(player1._playerRect) && !player1._immune)
                                {
                                    // Enemy contact costs 25 health and starts immunity so that
                                    // the same touch does not cost health again on the next frame.
                                    player1._playerHealth = player1._playerHealth - 25;
                                    player1._immune = true;
                                }
                                // Immunity of the character
                                else if (e._enemyRect.Intersects(player1._playerRect) && player1._immune)
                                {
                                    // Immunity wears off only while the player keeps overlapping
                                    // an enemy: each such frame adds 1 to _immunityDelay, and on
                                    // the frame after it reaches 20 immunity ends and the counter
                                    // resets, so a player standing in an enemy loses 25 every 22
                                    // frames. The counter is shared by all enemies and the boss.
                                    if (player1._immunityDelay < 20)
                                    {
                                        player1._immunityDelay = player1._immunityDelay + 1;
                                    }
                                    else
                                    {
                                        player1._immune = false;
                                        player1._immunityDelay = 0;
                                    }

                                }
                            }
                        }

                        if (!pause)
                        {
                            // Every use of map.finalBoss in this class after the boss dies checks
                            // for null first, so the fight is skipped once it is gone.
                            if (map.finalBoss != null)
                            {
                                map.finalBoss.Update(gameTime);

                                // The boss health bar turns on when the player touches the first
                                // checkpoint while it is current; this reads checkPoints[0], so
                                // the list must hold an entry whenever a boss exists.
                                if (player1._playerRect.Intersects(map.checkPoints[0]._rect) && map.checkPoints[0]._current)
                                {
                                    map.finalBoss.healthbarShow = true;
                                }

                                // Body contact with the boss uses the same 25 damage and 20-frame
                                // immunity rule as enemies, and is checked first, so the attack
                                // box below counts only when the body is not touching.
                                if (map.finalBoss._bossRect.Intersects(player1._playerRect) && !player1._immune)
                                {
                                    player1._playerHealth = player1._playerHealth - 25;
                                    player1._immune = true;
                                }
                                // Immunity of the character
                                else if (map.finalBoss._bossRect.Intersects(player1._playerRect) && player1._immune)
                                {
                                    if (player1._immunityDelay < 20)
                                    {
                                        player1._immunityDelay = player1._immunityDelay + 1;
                                    }
                                    else
                                    {
                                        player1._immune = false;
                                        player1._immunityDelay = 0;
                                    }

                                }
                                else if (map.finalBoss._bossAttackRect.Intersects(player1._playerRect) && !player1._immune && (map.finalBoss.bossState == 3 || map.finalBoss.bossState == 7) && map.finalBoss.bombTime > 70)
                                {
                                    // The attack box hurts only when bossState is 3 or 7 and
                                    // bombTime is above 70.
                                    player1._playerHealth = player1._playerHealth - 25;
                                    player1._immune = true;
                                }
                                else if (map.finalBoss._bossAttackRect.Intersects(player1._playerRect) && player1._immune && (map.finalBoss.bossState == 3 || map.finalBoss.bossState == 7))
                                {
                                    // Immunity gained from the attack box lasts 50 overlapping
                                    // frames instead of 20; the bombTime test is not part of this
                                    // branch.
                                    if (player1._immunityDelay < 50)
                                    {
                                        player1._immunityDelay = player1._immunityDelay + 1;
                                    }
                                    else
                                    {
                                        player1._immune = false;
                                        player1._immunityDelay = 0;
                                    }
                                }

                            }
                        }

                        // Spikes kill on contact, whatever the player's health.
                        foreach (Spike s in map.spikes)
                        {
                            if (player1._playerRect.Intersects(s._rect))
                            {
                                player1._alive = false;
                            }
                        }

                        // Touching a checkpoint clears _current on all of them and sets it on this
                        // one; if two overlap the player, the one later in the list wins.
                        foreach (CheckPoint x in map.checkPoints)
                        {
                            if (player1._playerRect.Intersects(x._rect))
                            {
                                foreach (CheckPoint c in map.checkPoints)
                                {
                                    c._current = false;
                                }
                                x._current = true;
                                x._checked = true;
                                // Until any checkpoint is touched, currentPoint keeps its default
                                // of (0, 0), which is where respawn then places the player.
                                currentPoint = new Vector2(x._rect.Left, x._rect.Top);
                            }
                        }

                        // Bullets freeze in place while paused.
                        foreach (Bullet b in player1.bullets)
                        {
                            if (!pause) b.Update(gameTime);
                        }

                        // Beakers keep updating while paused; picking one up hides it and counts
                        // it, and the removal loop below passes it to Draw.
                        foreach (Beaker b in map.beakers)
                        {
                            b.Update(gameTime);
                            if (player1._playerRect.Intersects(b._rect))
                            {
                                b.visible = false;
                                collected++;
                                // A life is added only from 1 or 2, so lives top out at 3: 2
                                // becomes 3, while 3 stays 3.
                                if (player1._lives != 0 && player1._lives <= 2)
                                {
                                    player1._lives++;
                                }
                            }
                        }

                        // The cleanup loops remove marked items in place: the postfix i-- removes
                        // item i and then steps back, so after the loop's i++ the item that slid
                        // into slot i is checked next. With A, B hidden and C, removing B at i = 1
                        // leaves i at 0, then 1, so C is checked.
                        for (int i = 0; i < map.beakers.Count; i++)
                        {
                            if (map.beakers[i].visible == false)
                            {
                                // element records the index the beaker had before removal;
                                // beakerShowing makes the next Draw pause the game and open the
                                // article.
                                element = i;
                                beakerShowing = true;
                                map.beakers.Remove(map.beakers[i--]);
                            }
                        }

                        for (int i = 0; i < player1.bullets.Count; i++)
                        {
                            if (player1.bullets[i].visible == false)
                            {
                                player1.bullets.Remove(player1.bullets[i--]);
                            }
                        }

                        // Enemies are removed once their own _alive flag is false, so no further
                        // collisions or drawing happen for them.
                        for (int i = 0; i < map.enemies.Count; i++)
                        {
                            if (map.enemies[i]._alive == false)
                            {
                                map.enemies.Remove(map.enemies[i--]);
                            }
                        }

                        //crosshair
                       
                        mousePosition = new Vector2(Mouse.GetState().X, Mouse.GetState().Y);

                        // The mouse's screen position is mapped into level coordinates through the
                        // inverse camera matrix so it can be tested against level rectangles; Draw
                        // later draws the crosshair here under the same matrix, which puts it back
                        // under the pointer.
                        relativeMouse = Vector2.Transform(mousePosition, Matrix.Invert(camera1.ScreenMatix));

                        // A 1x1 rectangle makes the mouse point usable with Rectangle.Intersects.
                        crosshairRect = new Rectangle((int)relativeMouse.X, (int)relativeMouse.Y, 1, 1);

                        // Aim is reset every frame and set only when the crosshair is on the boss
                        // or on an enemy that passes the tests below.
                        player1._aim = false;

                        if (map.finalBoss != null && map.finalBoss._bossRect.Intersects(crosshairRect) && !player1.Jump)
                        {
                            player1._aim = true;
                        }

                        foreach (Enemy e in map.enemies)
                        {
                            // An enemy counts as aimed at only when the player is not jumping, the
                            // player's top plus 43 is below the enemy's top, and the mouse's
                            // screen Y is above 250.
                            if (e._enemyRect.Intersects(crosshairRect) && !player1.Jump && (player1._playerRect.Top + 43) > e._enemyRect.Top && mouse.Y > 250)
                            {
                                player1._aim = true;
                            }
                        }
                        
                        

                        // Once the boss reports itself dead it is dropped from the map, and the
                        // null checks elsewhere skip it from then on.
                        if (map.finalBoss != null && !map.finalBoss._alive)
                        {
                            map.finalBoss = null;
                        }
                    }
                    else
                    {
                        // With one life or fewer, death starts Lose.exe and exits; otherwise the
                        // player waits and respawns. Dying with 2 lives respawns with 1, and the
                        // next death loses.
                        if (player1._lives <= 1)
                        {
                            Process.Start(System.IO.Directory.GetCurrentDirectory() + "\\Lose.exe");
                            this.Exit();
                        }
                        else
                        {
                            // The wait lasts 60 Update calls, during which Draw shows the death
                            // screen.
                            if (deathAnimation < 60)
                            {
                                deathAnimation++;
                            }
                            else
                            {
                                // Respawn puts the player at the saved checkpoint corner, takes a
                                // life, restores health to 100, and zeroes deathAnimation for the
                                // next death.
                                player1._position = currentPoint;
                                // 25 pixels up from the checkpoint's top edge.
                                player1._position.Y = player1._position.Y - 25;
                                player1._lives--;
                                player1._alive = true;
                                player1._playerHealth = 100;

                                deathAnimation = 0;
                            }

                        }
                    }
                    break;
                case GameState.GameOver:
                    break;
            }
        }

        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            // Drawing follows the same state as Update, and reads the fields Update left for it
            // this frame.
            switch (CurrentGameState)
            {
                case GameState.MainMenu:
                    spriteBatch.Begin();
                    if (isPlaying)
                    {
                        // Once the intro has finished, the menu background and its three buttons
                        // are drawn at full window size.
                        spriteBatch.Draw(Content.Load<Texture2D>("MainMenubackground"), new Rectangle(0, 0, 1024, 576), Color.White);
                        btnPlay.Draw(spriteBatch);
                        btnExit.Draw(spriteBatch);
                        btnOptions.Draw(spriteBatch);
                    }
                    else
                    {
                        // videoPlayer is read only while isPlaying is false, and Update sets
                        // isPlaying in the same step that nulls videoPlayer, so a cleared player
                        // is never read here.
                        vidTexture = videoPlayer.GetTexture();
                        spriteBatch.Draw(vidTexture, new Rectangle(0, 0, 1024, 576), Color.White);
                    }
                    spriteBatch.End();
                    break;
                case GameState.Playing:

                    // base.Draw runs before this class draws the level.
                    base.Draw(gameTime);

                    if (player1._alive)
                    {
                        GraphicsDevice.Clear(Color.CornflowerBlue);

                        // World pass: this batch goes through the camera matrix, so everything in
                        // it is placed in level coordinates.
                        spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, null, camera1.ScreenMatix);
                        map.Draw(spriteBatch);

                        foreach (Spike s in map.spikes)
                        {
                            s.Draw(spriteBatch);
                        }

                        // While paused only the map, spikes and bullets are drawn in the world
                        // pass; enemies, beakers, boss, checkpoints and the player are left out
                        // under the pause screen.
                        if (!pause)
                        {
                            foreach (Enemy e in map.enemies)
                            {
                                e.Draw(spriteBatch);
                            }

                            foreach (Beaker b in map.beakers)
                            {
                                b.Draw(spriteBatch);
                            }

                            if (map.finalBoss != null)
                            {
                                if (map.finalBoss._alive)
                                {
                                    map.finalBoss.Draw(spriteBatch);
                                }
                            }

                            foreach (CheckPoint c in map.checkPoints)
                            {
                                c.Draw(spriteBatch);
                            }

                            player1.Draw(gameTime, spriteBatch);
                        }

                        // Bullets are drawn whether or not the game is paused.
                        foreach (Bullet b in player1.bullets)
                        {
                            b.Draw(spriteBatch);
                        }
                        spriteBatch.End();

                        // Screen pass with no transform, for overlays placed in fixed window
                        // coordinates.
                        spriteBatch.Begin();
                        if (pause)
                        {
                            spriteBatch.Draw(pauseBackground, new Rectangle(0, 0, 1024, 576), Color.White);
                            // The pause text image is drawn 50 pixels higher than the backdrop
                            // under it.
                            spriteBatch.Draw(pauseBackgroundText, new Rectangle(0, -50, 1024, 576), Color.White);
                        }

                        // The minimap dot maps a level position by 3/64 plus an offset: a player
                        // at (1280, 640) is drawn at (1280*3/64+45, 640*3/64+458), which is (105,
                        // 488).
                        if (minimap.visible)
                        {
                            spriteBatch.Draw(minimapBackground, new Rectangle(0, 0, 1024, 576), Color.White); 
                            minimap.Draw(spriteBatch);
                            // The dot is 3x3 pixels, the size of one minimap cell.
                            spriteBatch.Draw(minimapPlayer, new Rectangle((int)((player1._position.X) * 3 / 64f + 45), (int)((player1._position.Y) * 3 / 64f + 458), 3, 3), Color.White);
                        }

                        //Boss Healthbar
                        if (map.finalBoss != null && map.finalBoss.healthbarShow && map.finalBoss._bossHealth < 100)
                        {
                            // 277 - start of boss HealthBar
                            // 396 - size of boss HealthBar
                            map.finalBoss.BossHealthBar.DrawBoss(spriteBatch, map.finalBoss._missingHealthTex, map.finalBoss._healthTex, map.finalBoss._borderTex, map.finalBoss._bossHealth, new Rectangle(277, 527, (map.finalBoss._bossHealth * 396) / 100, 11));
                        }

                        // Four black copies offset 2 pixels left, right, up and down, with the
                        // colored copy drawn last on top, give the text a black outline.
                        spriteBatch.DrawString(hud, "Beakers collected: " + collected + "/20", new Vector2(8, 10), Color.Black);
                        spriteBatch.DrawString(hud, "Beakers collected: " + collected + "/20", new Vector2(12, 10), Color.Black);
                        spriteBatch.DrawString(hud, "Beakers collected: " + collected + "/20", new Vector2(10, 8), Color.Black);
                        spriteBatch.DrawString(hud, "Beakers collected: " + collected + "/20", new Vector2(10, 12), Color.Black);
                        spriteBatch.DrawString(hud, "Beakers collected: " + collected + "/20", new Vector2(10, 10), Color.LimeGreen);

                        // Same outline technique for the lives label.
                        spriteBatch.DrawString(hud, "Lives left:", new Vector2(732, 27), Color.Black);
                        spriteBatch.DrawString(hud, "Lives left:", new Vector2(736, 27), Color.Black);
                        spriteBatch.DrawString(hud, "Lives left:", new Vector2(734, 25), Color.Black);
                        spriteBatch.DrawString(hud, "Lives left:", new Vector2(734, 29), Color.Black);
                        spriteBatch.DrawString(hud, "Lives left:", new Vector2(734, 27), Color.Red);
                        // One heart per remaining life in the fixed slots set up in LoadContent;
                        // with 0 lives no heart is drawn.
                        if (player1._lives == 3)
                        {
                            spriteBatch.Draw(heart, lives[0], Color.White);
                            spriteBatch.Draw(heart, lives[1], Color.White);
                            spriteBatch.Draw(heart, lives[2], Color.White);
                        }
                        else if (player1._lives == 2)
                        {
                            spriteBatch.Draw(heart, lives[0], Color.White);
                            spriteBatch.Draw(heart, lives[1], Color.White);
                        }
                        else if (player1._lives == 1)
                        {
                            spriteBatch.Draw(heart, lives[0], Color.White);
                        }

                        // Consumes the pickup flag set by Update: the game pauses and the article
                        // for the beaker just collected opens once.
                        if (beakerShowing)
                        {
                            pause = true;
                            // collected was already raised by the pickup, so collected - 1 is the
                            // zero-based number of that beaker: the first beaker gives case 0 and
                            // the twentieth case 19, each opening an article on a chemical element
                            // in an external browser process.
                            switch (collected - 1)
                            {
                                case 0:
                                    Process.Start("chrome.exe", "http://en.wikipedia.org/wiki/Gold");
                                    break;
                                case 1:
                                    Process.Start("chrome.exe", "http://en.wikipedia.org/wiki/Silver");
                                    break;
                                case 2:
                                    Process.Start("chrome.exe", "http://en.wikipedia.org/wiki/Sodium");
                                    break;
                                case 3:
                                    Process.Start("chrome.exe", "http://en.wikipedia.org/wiki/Oxygen");
                                    break;
                                case 4:
                                    Process.Start("chrome.exe", "http://en.wikipedia.org/wiki/Neon");
                                    break;
                                case 5:
                                    Process.Start("chrome.exe", "http://en.wikipedia.org/wiki/Calcium");
                                    break;
                                case 6:
                                    Process.Start("chrome.exe", "http://en.wikipedia.org/wiki/Potassium");
                                    break;
                                case 7:
                                    Process.Start("chrome.exe", "http://en.wikipedia.org/wiki/Copper");
                                    break;
                                case 8:
                                    Process.Start("chrome.exe", "http://en.wikipedia.org/wiki/Nickel");
                                    break;
                                case 9:
                                    Process.Start("chrome.exe", "http://en.wikipedia.org/wiki/Iron");
                                    break;
                                case 10:
                                    Process.Start("chrome.exe", "http://en.wikipedia.org/wiki/Zirconium");
                                    break;
                                case 11:
                                    Process.Start("chrome.exe", "http://en.wikipedia.org/wiki/Platinum");
                                    break;
                                case 12:
                                    Process.Start("chrome.exe", "http://en.wikipedia.org/wiki/Hydrogen");
                                    break;
                                case 13:
                                    Process.Start("chrome.exe", "http://en.wikipedia.org/wiki/Silicon");
                                    break;
                                case 14:
                                    Process.Start("chrome.exe", "http://en.wikipedia.org/wiki/Sulfur");
                                    break;
                                case 15:
                                    Process.Start("chrome.exe", "http://en.wikipedia.org/wiki/Arsenic");
                                    break;
                                case 16:
                                    Process.Start("chrome.exe", "http://en.wikipedia.org/wiki/Krypton");
                                    break;
                                case 17:
                                    Process.Start("chrome.exe", "http://en.wikipedia.org/wiki/Helium");
                                    break;
                                case 18:
                                    Process.Start("chrome.exe", "http://en.wikipedia.org/wiki/Fluorine");
                                    break;
                                case 19:
                                    Process.Start("chrome.exe", "http://en.wikipedia.org/wiki/Mercury_(element)");
                                    break;
                            }

                            // Clearing the flag keeps the article from opening again on later
                            // frames; pause stays set until the player resumes.
                            beakerShowing = false;
                        }
                        spriteBatch.End();

                        // The crosshair batch uses the camera matrix because relativeMouse is in
                        // level coordinates.
                        spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, null, camera1.ScreenMatix);
                        if (!pause)
                        {
                            if (!player1._aim)
                            {
                                spriteBatch.Draw(crosshair, relativeMouse, Color.White);
                            }
                            else
                            {
                                spriteBatch.Draw(crosshairAimed, relativeMouse, Color.White);
                            }
                        }
                        else
                        {
                            // The cursor is shown while paused so the Resume and Exit buttons can
                            // be clicked.
                            this.IsMouseVisible = true;
                        }
                        spriteBatch.End();

                        // Pause buttons are drawn last, in screen coordinates, so they sit on top
                        // of every overlay.
                        if (pause)
                        {
                            spriteBatch.Begin();
                            btnResume.Draw(spriteBatch);
                            btnExit.Draw(spriteBatch);
                            spriteBatch.End();
                        }
                    }
                    else
                    {
                        // The death image covers the window while the player waits to respawn.
                        if (!player1._alive)
                        {
                            // Update resets deathAnimation when it reaches 60, so while the player
                            // is dead this test stays true and the image shows for the whole wait.
                            if (deathAnimation < 120)
                            {
                                spriteBatch.Begin();
                                spriteBatch.Draw(death, new Rectangle(0, 0, 1024, 576), Color.White);
                                spriteBatch.End();
                            }
                        }
                    }
                    break;
                // Draws the main menu look again; Update's GameOver case reads no input, so these
                // buttons are only drawn.
                case GameState.GameOver:
                    spriteBatch.Begin();
                    spriteBatch.Draw(Content.Load<Texture2D>("MainMenubackground"), new Rectangle(0, 0, 1024, 576), Color.White);
                    btnPlay.Draw(spriteBatch);
                    btnExit.Draw(spriteBatch);
                    btnOptions.Draw(spriteBatch);
                    spriteBatch.End();
                    break;
            }
        }
    }
}
