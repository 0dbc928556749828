/*
 * Drives the player's ship sprite from twin-stick touch input. Each Update moves the ship with
 * damped velocity, fires torpedoes on touches inside the play screen's weapon controls, and aims
 * the phaser array or the tractor beam with the right stick. It then eases the heading toward the
 * left stick's angle and wraps the ship around the viewport. Initialize must run before Update,
 * because it creates the weapons and the collision rectangle that Update uses. destroyShip stops
 * the ship's sounds and disposes the weapons and the ship.
 */
using System.Collections.Generic;
using Infrastructure.ObjectModel;
using Infrastructure.ObjectModel.Screens;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using StarTrekGameAndroid.GameObjects.Items;
using StarTrekGameAndroid.GameScreens;
using StarTrekGameAndroid.Systems;
using Microsoft.Xna.Framework.Input.Touch;

namespace StarTrekGameAndroid.GameObjects.Spaceships
{
    class EnterpriseD : Sprite
    {
        private const string k_AssetName = @"InGameObjects\Spaceships\Federation\EnterpriseD";
        private string m_PhaserAssetName;
        /// <summary>
        /// Update clamps the hull to the range 0 to 100 each frame, whatever set it since the last
        /// frame.
        /// </summary>
        public float m_Hull = 100.0f;
        private bool isFinishedFiring = true;
        public float acceleration;
        /// <summary>
        /// Each torpedo shot takes one; torpedo mode stops firing at zero.
        /// </summary>
        public int m_AvailableTorpedos = 20;
        public float m_FireDirection;
        private SpriteBatch m_EnterpriseDSpriteBatch;
        public PhaserArray m_PhaserArray;
        public TractorBeam m_TractorBeam;
        private GameScreen m_PlayScreen;
        private Game m_Game;
        private const int NumberOfBulletsVisibleOnScreen = 1;
        /// <summary>
        /// Milliseconds the right stick has been held past its threshold; it is passed to the
        /// weapon's Fire and reset on release.
        /// </summary>
        public float m_TimeCounterForPressing;
        private float m_TimeCounterForNewTorpedo;
        private float m_AngleL;
        public RotatedRectangle m_ShipRotatedRectangle;
        /// <summary>
        /// Every torpedo fired is added here and this class never removes any.
        /// </summary>
        public List<Torpedo> m_Torpedos = new List<Torpedo>();
        private bool m_PlayRedAlert;
        private bool m_isShipMoved;
        public bool m_isTorpedo;
        public bool m_isLeftJoystickMoving;
        public bool m_isBeamPhaser = true;
        private Torpedo m_Torpedo;
        public bool isFiringBeam = true;
        
        public EnterpriseD(Microsoft.Xna.Framework.Game i_Game, GameScreen i_PlayScreen)
            : base(k_AssetName, i_Game)
        {
            m_Game = i_Game;
            m_PlayScreen = i_PlayScreen;
        }

        public override void Initialize()
        {
            base.Initialize();
            // The texture choice depends only on whether the viewport is taller than 1200 pixels.
            m_PhaserAssetName = (GraphicsDevice.Viewport.Height > 1200 ? @"InGameObjects\Weapons\Phasers\phasershoot4K" : @"InGameObjects\Weapons\Phasers\phasershoot720P");
            Scales *= ((StarTrekAndroidGame)m_Game).scaleToScreenResolution();
            // Width here is already scaled, so the thrust tracks the ship's on-screen size; a
            // scaled width of 900 gives 0.1 per frame at full stick.
            acceleration = Width / 9000.0f;
            // Rotation and drawing pivot on the centre of the unscaled texture.
            RotationOrigin = new Microsoft.Xna.Framework.Vector2(WidthBeforeScale / 2  , HeightBeforeScale / 2 );

            Rotation = -MathHelper.PiOver2;
            m_PhaserArray = new PhaserArray(Game, m_PlayScreen, m_PhaserAssetName);
            m_PlayScreen.Add(m_PhaserArray);
            m_TractorBeam = new TractorBeam(Game, m_PlayScreen);
            m_PlayScreen.Add(m_TractorBeam);
            m_Torpedo = new Torpedo(Game, m_PlayScreen);
            // Because the origin is the texture's centre, subtracting and adding half the unscaled
            // size cancel, so the ship's centre sits at the viewport's centre.
            Position = new Microsoft.Xna.Framework.Vector2((GraphicsDevice.Viewport.Width / 2f) - WidthBeforeScale / 2+RotationOrigin.X, (GraphicsDevice.Viewport.Height / 2) - HeightBeforeScale / 2+RotationOrigin.Y);
            // The top-left corner is the position minus the scaled origin, and the size is the
            // scaled Width and Height, so the box covers the drawn sprite.
            m_ShipRotatedRectangle = new RotatedRectangle(new Rectangle((int)Position.X - (int)(RotationOrigin.X * ((StarTrekAndroidGame)m_Game).scaleToScreenResolution().X), (int)Position.Y - (int)(RotationOrigin.Y * ((StarTrekAndroidGame)m_Game).scaleToScreenResolution().Y), (int)Width, (int)Height), 0.0f);
        }

        protected override void LoadContent()
        {
            m_EnterpriseDSpriteBatch = new SpriteBatch(GraphicsDevice);
        
            base.LoadContent();
        }
        
        public override void Update(GameTime gameTime)
        {
            #region Sprite Properties
            m_Hull = MathHelper.Clamp(m_Hull, 0.0f, 100.0f);
            // These three steps keep the collision box in step with the sprite's pivot, angle and
            // position each frame.
            m_ShipRotatedRectangle.Origin = Microsoft.Xna.Framework.Vector2.Multiply(RotationOrigin, ((StarTrekAndroidGame)m_Game).scaleToScreenResolution());
            m_ShipRotatedRectangle.Rotation = Rotation;

            m_ShipRotatedRectangle.ChangePosition(((int)Position.X - (int)(RotationOrigin.X * ((StarTrekAndroidGame)m_Game).scaleToScreenResolution().X)), ((int)Position.Y - (int)(RotationOrigin.Y * ((StarTrekAndroidGame)m_Game).scaleToScreenResolution().Y)));

            // The flag makes the red-alert sound play only on the first Update.
            if (!m_PlayRedAlert)
            {
                ((StarTrekAndroidGame)m_Game).GameSounds.RedAlertSound();
                m_PlayRedAlert = true;
            }
            // With no stick input the 0.98 damping halves the speed in about 34 frames, since 0.98
            // to the 34th power is about 0.503.
            Velocity += (TouchTwinStick.LeftThumbstick * acceleration);
            Position += Velocity;
            Velocity *= 0.98f;
            #endregion
            #region Player Torpedo
            if (m_isTorpedo && m_AvailableTorpedos > 0)
            {
                // The cooldown clock only advances while torpedo mode is on and torpedoes remain.
                m_TimeCounterForNewTorpedo += (float)gameTime.ElapsedGameTime.TotalSeconds;
                foreach (TouchLocation location in TouchPanel.GetState())
                {
                    // A touch counts only if it is strictly inside the weapon controls' bounds and
                    // more than 0.3 seconds have passed since the last shot. The reset below stops
                    // a second finger from firing again in the same frame.
                    if (location.Position.X > ((PlayScreen)m_PlayScreen).m_WeaponControls.Position.X &&
                        location.Position.X < ((PlayScreen)m_PlayScreen).m_WeaponControls.Position.X + ((PlayScreen)m_PlayScreen).m_WeaponControls.Width &&
                        location.Position.Y > ((PlayScreen)m_PlayScreen).m_WeaponControls.Position.Y &&
                        location.Position.Y < ((PlayScreen)m_PlayScreen).m_WeaponControls.Position.Y + ((PlayScreen)m_PlayScreen).m_WeaponControls.Height &&
                        m_TimeCounterForNewTorpedo > 0.3)

                    {
                        // Each shot creates a new torpedo, so m_Torpedo always refers to the
                        // latest one.
                        m_Torpedo = new Torpedo(m_Game, m_PlayScreen);
                        m_Torpedos.Add(m_Torpedo);
                        m_Torpedo.Fire();
                        m_AvailableTorpedos--;
                        m_TimeCounterForNewTorpedo = 0.0f;
                    }
                }
            }
            #endregion
            #region Player Fire
            // The right stick fires a beam only when torpedo mode is off, and only when pushed
            // past a length of 0.3.
            if (TouchTwinStick.RightThumbstick.Length() > 0.3 && !m_isTorpedo)
            {
                m_TimeCounterForPressing += (float)gameTime.ElapsedGameTime.TotalMilliseconds;

                // This equals atan2 of Y over X for most inputs, so a stick at (0, 1) gives half
                // pi.
                m_FireDirection = -(float)System.Math.Atan2(-TouchTwinStick.RightThumbstick.Y, TouchTwinStick.RightThumbstick.X);
                // isFinishedFiring detects the start of a press, so the phaser start sound plays
                // once per press. The tractor beam has no start sound here.
                if (isFinishedFiring)
                {
                    if (m_isBeamPhaser)
                        ((StarTrekAndroidGame)m_Game).GameSounds.PlayerShipFiringSoundBegin();
                    isFinishedFiring = false;
                }

                if (m_isBeamPhaser)
                {
                    m_PhaserArray.Fire(this, Color.White, TouchTwinStick.RightThumbstick, m_TimeCounterForPressing, m_isShipMoved);
                }
                else
                    m_TractorBeam.Fire(this, Color.White, TouchTwinStick.RightThumbstick, m_TimeCounterForPressing, m_isShipMoved);

            }
            else
            {
                // This branch runs only on the first frame after a press ends. It stops the
                // matching sound, hides the active beam and clears the press timer.
                if (!isFinishedFiring)
                {
                    isFinishedFiring = true;
                    if (m_isBeamPhaser)
                    {
                        ((StarTrekAndroidGame)m_Game).GameSounds.PlayerShipFiringSoundMiddleStop();
                        m_PhaserArray.m_PhaserStartPoint.Visible = false;
                        m_PhaserArray.Visible = false;
                    }
                    else
                    {
                        ((StarTrekAndroidGame)m_Game).GameSounds.PlayerShipFiringTractorBeamSoundStop();
                        m_TractorBeam.Visible = false;
                    }
                    m_TimeCounterForPressing = 0.0f;
                    isFiringBeam = true;
                }
            }
            #endregion
            #region Ship Rotation
            // Steering uses a 0.2 threshold, but thrust applies at any stick length. m_isShipMoved
            // is never cleared in this class once set.
            if (TouchTwinStick.LeftThumbstick.Length() > 0.2)
            {
                m_isLeftJoystickMoving = true;
                m_isShipMoved = true;
                m_AngleL = -(float)System.Math.Atan2(-TouchTwinStick.LeftThumbstick.Y, TouchTwinStick.LeftThumbstick.X);

                // Rotation is wrapped into 0 to two pi so it can be compared with the target
                // angle.
                if (Rotation < 0)
                {
                    Rotation += MathHelper.TwoPi;
                }
                if (Rotation > MathHelper.TwoPi)
                {
                    Rotation -= MathHelper.TwoPi;
                }
                if (m_AngleL < 0.0f)
                {
                    m_AngleL += MathHelper.TwoPi;
                }
                // The target is shifted by a full turn so it lies within pi of the current
                // rotation and the ship turns the short way. With rotation 0.1 and target 6.2, the
                // target becomes about -0.08 instead of sweeping almost a whole turn.
                if (m_AngleL < Rotation - MathHelper.Pi)
                {
                    m_AngleL += MathHelper.TwoPi;
                }
                if (m_AngleL > Rotation + MathHelper.Pi)
                {
                    m_AngleL -= MathHelper.TwoPi;
                }

                // Each frame closes 1% of the remaining gap, which gives a slow turn that eases
                // in.
                Rotation = MathHelper.Lerp(Rotation, m_AngleL, 0.010f);
            }
            else
            {
                m_isLeftJoystickMoving = false;
            }
            #endregion
            // Wrapping runs after this frame's movement and before the base update.
            ClampPlayerShip();
            base.Update(gameTime);
        }

        /// <summary>
        /// Stops the firing and red-alert sounds and shuts down the ship. Both weapons and the
        /// phaser start point are hidden, disabled and disposed, the ship's motion is zeroed, and
        /// the ship disables and disposes itself.
        /// </summary>
        public void destroyShip()
        {
            

            ((StarTrekAndroidGame)m_Game).GameSounds.PlayerShipFiringSoundMiddleStop();
            ((StarTrekAndroidGame)m_Game).GameSounds.PlayerShipFiringTractorBeamSoundStop();
            ((StarTrekAndroidGame)m_Game).GameSounds.RedAlertSoundStop();
            m_TractorBeam.Visible = false;
            m_TractorBeam.Enabled = false;
            m_TractorBeam.Dispose();
            m_PhaserArray.Visible = false;
            m_PhaserArray.Enabled = false;
            m_PhaserArray.Dispose();
            m_PhaserArray.m_PhaserStartPoint.Dispose();
            m_PhaserArray.m_PhaserStartPoint.Enabled = false;
            m_PhaserArray.m_PhaserStartPoint.Visible = false;

            Velocity = new Vector2(0.0f);
            acceleration = 0.0f;
            this.Enabled = false;
            this.Dispose();
        }

        private void ClampPlayerShip()
        {
            #region World Clamp
            // The ship must be a full scaled width or height off-screen before it wraps to the far
            // side. With a viewport width of 1280 and a width of 100, x = -101 becomes 1379, which
            // is just inside the right-hand limit of 1380, so it does not wrap back.
            if (Position.X < 0 - (Width))
            {
                Position = new Microsoft.Xna.Framework.Vector2(Position.X + GraphicsDevice.Viewport.Width + (Width * 2), Position.Y);
            }
            if (Position.X > GraphicsDevice.Viewport.Width + (Width))
            {
                Position = new Microsoft.Xna.Framework.Vector2(0 - (Width), Position.Y);
            }
            if (Position.Y < 0 - (Height))
            {
                Position = new Microsoft.Xna.Framework.Vector2(Position.X, Position.Y + GraphicsDevice.Viewport.Height + (Height * 2));
            }
            if (Position.Y > GraphicsDevice.Viewport.Height + (Height))
            {
                Position = new Microsoft.Xna.Framework.Vector2(Position.X, 0 - (Height));
            }
            #endregion
        }

        public override void Draw(GameTime gameTime)
        {
            // The ship draws with its own batch, applying its texture, rotation around the centre
            // origin and scale. The base Draw is not called.
            m_EnterpriseDSpriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);
            m_EnterpriseDSpriteBatch.Draw(Texture,
               Position,
               SourceRectangle,
               Color.White,
               Rotation,
               RotationOrigin,
               Scales,
               SpriteEffects.None,
               0);
            m_EnterpriseDSpriteBatch.End();
        }

    }
}
