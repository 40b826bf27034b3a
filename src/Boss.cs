/*
 * Drives a boss through a fixed eight-state loop counted in calls to Update, not in time: idle
 * facing left, walk right, bombs, walk right, idle facing right, walk left, bombs, walk left, then
 * back to state 1. Each walk moves 84 steps of 9 pixels, which is 756 pixels. The two rightward
 * walks and the two leftward walks cancel, so each loop ends where it began. Update recomputes the
 * body and attack rectangles and advances the state, and Draw picks the animation or bomb frame
 * for the current state. LoadTextures must run before the first Update or Draw.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace WindowsGame3
{
    class Boss
    {
        #region Variable, Objects & Properties
        private Animation _rightWalk;
        private Animation _leftWalk;
        private Animation _rightIdle;
        private Animation _leftIdle;
        public Texture2D[] _attackAnimation;
        public Texture2D _leftHit;
        public Texture2D _rightHit;
        /// <summary>
        /// Top-left corner of the 291x258 sprite frame; every rectangle and draw position is offset
        /// from it.
        /// </summary>
        public Vector2 _position;

        public Rectangle _bossRect;
        public Rectangle _bossAttackRect;
        public int _bossHealth;
        /// <summary>
        /// Step counter shared by all four walk states. Each walk leaves it at 0 when it ends, so
        /// the next walk starts fresh.
        /// </summary>
        int _walkDelay;
        public HealthBar BossHealthBar;
        public Texture2D _healthTex;
        public Texture2D _missingHealthTex;
        public Texture2D _borderTex;
        public bool healthbarShow;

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
        private bool _faceSide = true;
        public bool _alive = true;
        /// <summary>
        /// Update counter shared by the two idle states, 1 and 5.
        /// </summary>
        int wait = 0;
        /// <summary>
        /// Shared by both bomb states, and read by Draw to choose the bomb frame.
        /// </summary>
        public int bombTime = 0;
        /// <summary>
        /// Current phase, from 1 to 8. Any other value makes both Update and Draw do nothing.
        /// </summary>
        public int bossState = 1;
        #endregion
        public Boss(Vector2 pos)
        {
            _bossHealth = 100;
            BossHealthBar = new HealthBar();
            _position = pos;
            _alive = true;
        }
        public void LoadTextures(ContentManager Content)
        {
            _rightWalk = new Animation(Content, "Boss/RightWalk", 291, 258, 4);
            _leftWalk = new Animation(Content, "Boss/LeftWalk", 291, 258, 4);
            _rightIdle = new Animation(Content, "Boss/RightIdle",291, 258, 5);
            _leftIdle = new Animation(Content, "Boss/LeftIdle", 291, 258, 5);
            _rightHit = Content.Load<Texture2D>("Boss/RightHit");
            
            _leftHit = Content.Load<Texture2D>("Boss/LeftHit");
            // Loads Boss/Bombs/boss1 through boss22, so index i holds image number i+1.
            _attackAnimation = new Texture2D[22];
            for (int i = 0; i < _attackAnimation.Length; i++)
            {
                _attackAnimation[i] = Content.Load<Texture2D>("Boss/Bombs/boss" + (i+1));
            }
            _healthTex = Content.Load<Texture2D>("Boss/BossHealthBar");
            _missingHealthTex = Content.Load<Texture2D>("Boss/BossMissingHealthBar");
            _borderTex = Content.Load<Texture2D>("Boss/BossHealthBorder");
        }
        public void Update(GameTime gameTime)
        {
            // Alive is worked out from health on every update, so health at or below 0 marks the
            // boss dead.
            if (_bossHealth > 0)
            {
                _alive = true;
            }
            else
            {
                _alive = false;
            }
            // The hit box skips the first 50 pixels of the frame: 50 + 241 = 291, the frame width.
            _bossRect = new Rectangle((int)_position.X + 50, (int)_position.Y, 241, 258);
            // The attack area is 850x281, the same size as the bomb image, but it starts 350
            // pixels left of the boss position and 150 pixels below it.
            _bossAttackRect = new Rectangle((int)_position.X - 350, (int)_position.Y + 150, 850, 281);

            switch (bossState)
            {
                case 1:
                {
                    _leftIdle.Update(gameTime);
                    _faceSide = true;
                    // wait counts from 0 to 120, so an idle state lasts 121 updates: 120 that
                    // increment it and one that resets it and advances.
                    if (wait < 120)
                    {
                        wait++;
                    }
                    else
                    {
                        wait = 0;
                        bossState++;
                    } 
                }break;
                case 2:
                {
                    // 84 updates that move plus one that resets, so each walk takes 85 updates.
                    if (_walkDelay < 84)
                    {
                        _walkDelay++;
                        _position.X += 9;
                    }
                    else
                    {
                        _walkDelay = 0;                      
                        bossState++;                        
                    }
                    _rightWalk.Update(gameTime);
                }break;
                case 3:
                {
                    // Bomb states last 127 updates; bombTime runs 0 to 126, so bombTime/6 indexes
                    // frames 0 to 21 of the 22 bomb textures. Raising the limit past 131 would
                    // index out of range.
                    if (bombTime < 126)
                    {
                        bombTime++;
                    }
                    else
                    {
                        bombTime = 0;
                        bossState++;
                    }
                }break;
                case 4:
                {
                    if (_walkDelay < 84)
                    {
                        _walkDelay++;
                        _position.X += 9;
                    }
                    else
                    {
                        _walkDelay = 0;
                        bossState++;
                    }
                    _rightWalk.Update(gameTime);
                }break;
                case 5:
                {
                    _rightIdle.Update(gameTime);
                    // State 5 sets FaceSide false while showing the right idle; state 1 sets it
                    // true with the left idle.
                    _faceSide = false;
                    if (wait < 120)
                    {
                        wait++;
                    }
                    else
                    {
                        wait = 0;
                        bossState++;
                    }
                }break;
                case 6:
                {
                    if (_walkDelay < 84)
                    {
                        _walkDelay++;
                        _position.X -= 9;
                    }
                    else
                    {
                        _walkDelay = 0;
                        bossState++;
                    }
                    _leftWalk.Update(gameTime);
                }break;
                case 7:
                {
                    if (bombTime < 126)
                    {
                        bombTime++;
                    }
                    else
                    {
                        bombTime = 0;
                        bossState++;
                    }
                }break;
                case 8:
                {
                    if (_walkDelay < 84)
                    {
                        _walkDelay++;
                        _position.X -= 9;
                    }
                    else
                    {
                        _walkDelay = 0;
                        // The last state loops back to state 1 instead of incrementing.
                        bossState = 1;
                    }
                    _leftWalk.Update(gameTime);
                }break;
            }
        }
        public void Draw(SpriteBatch spriteBatch)
        {
            if (bossState == 1)
            {
                _leftIdle.Draw(spriteBatch, _position);
            }
            else if (bossState == 2 || bossState == 4)
            {
                _rightWalk.Draw(spriteBatch, _position);
            }
            else if (bossState == 3)
            {
                // The bomb image is drawn as an 850x281 rectangle, 250 pixels left of the position
                // and 6 pixels above it.
                spriteBatch.Draw(_attackAnimation[bombTime/6], new Rectangle((int)_position.X - 250, (int)_position.Y - 6, 850, 281), Color.White);
            }
            else if (bossState == 5)
            {
                _rightIdle.Draw(spriteBatch, _position);
            }
            else if (bossState == 7)
            {
                spriteBatch.Draw(_attackAnimation[bombTime/6], new Rectangle((int)_position.X - 250, (int)_position.Y - 6, 850, 281), Color.White);
            }
            else if (bossState == 6 || bossState == 8)
            {
                _leftWalk.Draw(spriteBatch, _position);
            }
        }
    }
}
