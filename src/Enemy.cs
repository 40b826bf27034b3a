/*
 * Patrols an enemy back and forth and shows a reaction when it is hit. Update works out _alive
 * from health, then moves and animates unless _enemyhit is set. While _enemyhit is set, the enemy
 * stays still until a short counter runs out and clears the flag. Draw shows the health bar first,
 * then either the walk sprite for the side it faces or the hit sprite chosen by _hitSide.
 * LoadTextures must run before Update or Draw.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace WindowsGame3
{
    class Enemy
    {
        #region Variables, Objects & Properties
        private Animation _rightWalk;
        private Animation _leftWalk;
        public Texture2D _leftHit;
        public Texture2D _rightHit;
        public Vector2 _position;

        public Rectangle _enemyRect;
        public int _enemyHealth;
        int _walkDelay;

        private HealthBar EnemyHealthBar;

        public bool _alive;

        /// <summary>
        /// Set from outside this class; Update clears it after 16 frozen updates.
        /// </summary>
        public bool _enemyhit;
        /// <summary>
        /// When true, the right-facing hit image is used.
        /// </summary>
        public bool _hitSide;
        private bool _faceSide = true;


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

        int wait = 0;
        #endregion
        public Enemy(Vector2 pos)
        {
            _enemyHealth = 100;
            EnemyHealthBar = new HealthBar();
            _position = pos;
        }
        public void LoadTextures(ContentManager Content)
        {
            _rightWalk = new Animation(Content, "Enemy/WalkRight", 67, 66, 4);
            _leftWalk = new Animation(Content, "Enemy/WalkLeft", 67, 66, 4);
           _rightHit = Content.Load<Texture2D>("Enemy/enemyHitRight");
           _leftHit = Content.Load<Texture2D>("Enemy/enemyHitLeft");
           EnemyHealthBar.LoadContent(Content, "Enemy/EnemyHealth");
        }
        public void Update(GameTime gameTime)
        {
            if (_enemyHealth > 0)
            {
               _alive = true;
            }
            else
            {
                _alive = false;
            }
            _enemyRect = new Rectangle((int)_position.X, (int)_position.Y, 67, 66);
            if (!_enemyhit)
            {
                Movement();
                // Both walk animations advance every update, so whichever side is drawn stays in
                // step.
                _leftWalk.Update(gameTime);
                _rightWalk.Update(gameTime);
            }             
            else
            {
                // wait counts from 0 to 15: fifteen updates increment it, and the sixteenth resets
                // it and ends the hit.
                if (wait < 15)
                    wait++;
                else
                {
                    wait = 0;
                    _enemyhit = false;
                }
            }   
            // The bar follows the current position and health, as wide as the enemy.
            EnemyHealthBar.Update(gameTime, _position, _enemyHealth, _enemyRect.Width);
        }
        public void Draw(SpriteBatch spriteBatch)
        {
            // Drawn before the sprite, so the sprite covers any overlap.
            EnemyHealthBar.Draw(spriteBatch);
            if (_faceSide && !_enemyhit)
            {
                _rightWalk.Draw(spriteBatch, _position);
            }
            else if (!_faceSide && !_enemyhit)
            {
                _leftWalk.Draw(spriteBatch, _position);
            }
            else if (_enemyhit)
            {
                if (_hitSide)
                {
                    // The hit image is 74x73, slightly larger than the 67x66 walk frame, and is
                    // drawn 10 pixels higher.
                    spriteBatch.Draw(_rightHit, new Rectangle((int)_position.X, (int)_position.Y - 10, 74, 73), Color.White);
                }
                else
                {
                    spriteBatch.Draw(_leftHit, new Rectangle((int)_position.X, (int)_position.Y - 10, 74, 73), Color.White);
                }
            } 
        }

        /// <summary>
        /// Walks 100 updates of 2 pixels each, 200 pixels, then spends one update turning without
        /// moving, and repeats in the other direction. A full patrol cycle takes 202 updates and
        /// ends at the starting x.
        /// </summary>
        private void Movement()
        {
            if (_faceSide && _walkDelay < 100)
            {
                _walkDelay++;
                _position.X += 2;
            }
            else if (_faceSide && _walkDelay >= 100)
            {
                _walkDelay = 0;
                _faceSide = false;
            }
            else if (!_faceSide && _walkDelay < 100)
            {
                _walkDelay++;
                _position.X -= 2;
            }
            else if (!_faceSide && _walkDelay >= 100)
            {
                _walkDelay = 0;
                _faceSide = true;
            }
        }
    }
}
