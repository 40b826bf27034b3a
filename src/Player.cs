/*
 * Controls the player character: it reads keyboard and mouse input, applies movement and gravity,
 * tracks health, fires bullets on a cooldown and draws a sprite chosen from the keys held.
 * LoadTextures must run before Update or Draw, because it stores the content manager that new
 * bullets load from and loads the health bar's textures. Each Update moves the player by the
 * previous frame's velocity, reads input, then adds gravity. The caller then passes tile
 * rectangles to Collision, which pushes the player out of overlaps and clamps the position to the
 * map.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;

namespace WindowsGame3
{
    class Player
    {
        Animation _rightWalk;
        Animation _leftWalk;

        Texture2D _leftIdle;
        Texture2D _rightIdle;

        Texture2D _leftJump;
        Texture2D _rightJump;

        /// <summary>
        /// True means facing right; it keeps the last horizontal direction so the idle and
        /// standing-jump sprites face that way.
        /// </summary>
        bool _faceSide = true;

        public Vector2 Position
        {
            get { return _position; }
            set { _position = value; }
        }

        public bool FaceSide
        {
            get { return _faceSide; }
            set { _faceSide = value; }
        }

        public bool Jump
        {
            get { return _jump; }
            set { _jump = value; }
        }

        public float TerminalVelocity
        {
            get { return _terminalVelocityY; }
            set { _terminalVelocityY = value; }
        }

        public ContentManager _content;
        public Vector2 _position;
        public Vector2 _velocity;
        public Rectangle _playerRect;
        SpriteFont _velocityFont;
        public int _playerHealth;
        public List<Bullet> bullets = new List<Bullet>();

        float _terminalVelocityY;
        bool _jump;

        public HealthBar playerHealthBar;
        
        public bool _immune;
        public int _immunityDelay;

        /// <summary>
        /// _canShoot and bulletDelay together form the fire cooldown that Update advances.
        /// </summary>
        public bool _canShoot = true;
        public int bulletDelay;
        public int _lives = 3;

        /// <summary>
        /// Shots are fired only while _aim is true, and nothing in this class sets it.
        /// </summary>
        public bool _aim;

        /// <summary>
        /// Update recomputes this from health, and Collision clears it when the player falls below
        /// the map; if health is still above zero, the next Update sets it back to true.
        /// </summary>
        public bool _alive;
        public bool _falling;
        
        public Player()
        {
            // Gravity stops adding to the downward velocity once it reaches 22 pixels per update.
            _terminalVelocityY = 22;
            _playerHealth = 100;

            playerHealthBar = new HealthBar();
        }

        public void LoadTextures(ContentManager Content)
        {
            _content = Content;

            _rightWalk = new Animation(Content, "Player/WalkRight", 46, 82, 6);
            _leftWalk = new Animation(Content, "Player/WalkLeft", 46, 82, 6);

            _leftJump = Content.Load<Texture2D>("Player/JumpLeft");
            _rightJump = Content.Load<Texture2D>("Player/JumpRight");

            _leftIdle = Content.Load<Texture2D>("Player/IdleLeft");
            _rightIdle = Content.Load<Texture2D>("Player/IdleRight");

            playerHealthBar.LoadContent(Content, "Player/PlayerHealth");

            _velocityFont = Content.Load<SpriteFont>("spriteFontVelocity");
        }

        public void Update(GameTime GameTime)
        {
            // The cooldown counts 25 increments and then spends one call resetting, so shots are
            // at least 26 updates apart.
            if (!_canShoot)
            {
                if (bulletDelay < 25)
                {
                    bulletDelay++;
                }
                else
                {
                    bulletDelay = 0;
                    _canShoot = true;
                }
            }

            if (_playerHealth > 0)
            {
                _alive = true;
            }
            else
            {
                _alive = false;
            }

            // The position moves by the velocity left over from the previous frame before Input
            // changes it, so a new key press moves the player one update later.
            _position += _velocity;
            _playerRect = new Rectangle((int)_position.X, (int)_position.Y, 46, 82);

            Input(GameTime);

            // Gravity adds 0.4 per update, so a jump starting at -9 stops rising after about 23
            // updates.
            if (_velocity.Y < _terminalVelocityY)
            {
                _velocity.Y += 0.4f;
            }

            // The bar uses the player's 46-pixel width, so 100 health fills all 46 pixels.
            playerHealthBar.Update(GameTime, _position, _playerHealth, _playerRect.Width);
        }

        void Input(GameTime gameTime) // movement
        {
            KeyboardState keyboard = Keyboard.GetState();

            // right walking and sprint
            if (keyboard.IsKeyDown(Keys.D) && keyboard.IsKeyDown(Keys.LeftControl))
            {
                // Horizontal speed scales with frame time: at about 16.7 ms per frame, sprinting
                // gives about 6.7 pixels per update and walking about 3.3. The sprint tests come
                // first; otherwise the plain D and A branches would match whenever LeftControl is
                // also held.
                _velocity.X = (float)gameTime.ElapsedGameTime.TotalMilliseconds / 2.5f;
                _rightWalk.Update(gameTime);
                _faceSide = true;
            }
            
            // left walking and sprint
            else if (keyboard.IsKeyDown(Keys.A) && keyboard.IsKeyDown(Keys.LeftControl))
            {
                _velocity.X = -(float)gameTime.ElapsedGameTime.TotalMilliseconds / 2.5f;
                _leftWalk.Update(gameTime);
                _faceSide = false;
            }

            // normal right walking
            else if (keyboard.IsKeyDown(Keys.D))
            {
                _velocity.X = (float)gameTime.ElapsedGameTime.TotalMilliseconds / 5;
                _rightWalk.Update(gameTime);
                _faceSide = true;
                
            }

            // normal left walking
            else if (keyboard.IsKeyDown(Keys.A))
            {
                _velocity.X = -(float)gameTime.ElapsedGameTime.TotalMilliseconds / 5;
                _leftWalk.Update(gameTime);
                _faceSide = false;
            }

            // stop moving when not pressed
            else
                _velocity.X = 0;

            // player jumping
            if (keyboard.IsKeyDown(Keys.W) && _jump == false)
            {
                // The jump lifts the player 25 pixels at once and then lets the -9 velocity carry
                // it higher. _jump stays true until Collision lands the player on a tile top,
                // which blocks a second jump in mid-air.
                _position.Y -= 25;
                _velocity.Y = -9.0f;
                _jump = true;
            }

            if (Mouse.GetState().LeftButton == ButtonState.Pressed && _canShoot == true && _aim == true)
            {
                // The bullet starts at the player's top-left position with the current mouse state
                // and loads its texture through the content manager stored by LoadTextures.
                Bullet newBullet = new Bullet(_position, Mouse.GetState());

                newBullet.LoadTexure(_content);
                bullets.Add(newBullet);

                _canShoot = false;
            }
            
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            KeyboardState keyboard = Keyboard.GetState();

            if (_alive)
            {
                
                playerHealthBar.Draw(spriteBatch);               

                // The pose follows the keys held rather than the velocity. The moving-jump sprites
                // show only while LeftControl is also held, so A or D with W alone shows the walk
                // animation. Nothing is drawn, not even the health bar, while _alive is false.
                if (keyboard.IsKeyDown(Keys.A) && keyboard.IsKeyDown(Keys.W) && keyboard.IsKeyDown(Keys.LeftControl))
                {
                    spriteBatch.Draw(_leftJump, _position, Color.White);
                }
                else if (keyboard.IsKeyDown(Keys.D) && keyboard.IsKeyDown(Keys.W) && keyboard.IsKeyDown(Keys.LeftControl))
                {
                    spriteBatch.Draw(_rightJump, _position, Color.White);
                }
                else if (keyboard.IsKeyDown(Keys.LeftControl) && keyboard.IsKeyDown(Keys.D))
                {
                    _rightWalk.Draw(spriteBatch, _position);
                }
                else if (keyboard.IsKeyDown(Keys.LeftControl) && keyboard.IsKeyDown(Keys.A))
                {
                    _leftWalk.Draw(spriteBatch, _position);
                }
                else if (keyboard.IsKeyDown(Keys.D))
                {
                    _rightWalk.Draw(spriteBatch, _position);
                }
                else if (keyboard.IsKeyDown(Keys.A))
                {
                    _leftWalk.Draw(spriteBatch, _position);
                }
                else if (keyboard.IsKeyDown(Keys.W))
                {
                    if (_faceSide == true)
                    {
                        spriteBatch.Draw(_rightJump, _position, Color.White);
                    }
                    else
                    {
                        spriteBatch.Draw(_leftJump, _position, Color.White);
                    }
                }
                else
                {
                    if (_faceSide == true)
                    {
                        spriteBatch.Draw(_rightIdle, _position, Color.White);
                    }
                    else
                    {
                        spriteBatch.Draw(_leftIdle, _position, Color.White);
                    }
                }
            }
        }
        
        #region Player Collision
        /// <summary>
        /// Handles one tile rectangle per call, so it has to run once for each tile every frame;
        /// the map-bound clamps at the end run on every call.
        /// </summary>
        public void Collision(Rectangle newRect, int mapWidth, int mapHeight)
        {
            if (RectangleCollision.TopTouch(_playerRect, newRect))
            {
                // Subtracting 83.01 places the 82-pixel-tall body just above the tile top. A
                // landing faster than 15 costs velocity / 2.5 health, so landing at the 22 cap
                // costs 8 (22 / 2.5 = 8.8, truncated).
                _position.Y = newRect.Y - 83.01f;
                if (_velocity.Y > 15)
                {
                    _playerHealth -= (int)(_velocity.Y / 2.5f);
                }
                _velocity.Y = 0;
                _jump = false;
                _falling = false;
            }

            if (RectangleCollision.LeftTouch(_playerRect, newRect))
            {
                // The player is moved left of the tile, leaving a 5-pixel gap.
                _position.X = newRect.X - _playerRect.Width - 5; //left side hit
            }

            if (RectangleCollision.RightTouch(_playerRect, newRect))
            {
                // With the 46-pixel player, this sets X to the tile's X plus 68.
                _position.X = newRect.X + _playerRect.Width + 22;
            }

            if (RectangleCollision.BottomTouch(_playerRect, newRect))
            {
                // Hitting a ceiling replaces any upward velocity with a small downward one.
                _velocity.Y = 1;
            }
            
            if (_position.X < 0)
            {
                _position.X = 0;
            }

            if (_position.X > mapWidth - _playerRect.Width)
            {
                _position.X = mapWidth - _playerRect.Width;
            }

            if (_position.Y < 0)
            {
                _position.Y = 0;
            }

            // Dropping below the map's bottom only clears _alive; the position itself is not
            // clamped.
            if (_position.Y > mapHeight - _playerRect.Height)
            {
                _alive = false;
            }
            
        }
        #endregion
    }
}
