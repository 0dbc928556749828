/*
 * A tractor beam sprite that Fire aims from the shooter's position. While the caller's elapsed
 * time is at most 250 ms, Fire keeps the beam hidden and snaps it to the aim. After that Fire
 * shows the beam, plays its sound and eases its rotation toward the aim. Update rebuilds the
 * public rotated rectangle from the current position, size and rotation, and every 170 ms sets the
 * scales to a double-width strip. The beam turns about its left-middle edge and is drawn by its
 * own SpriteBatch.
 */
using System;
using Infrastructure.ObjectModel;
using Infrastructure.ObjectModel.Screens;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using StarTrekGameAndroid.Systems;
using StarTrekGameAndroid.GameScreens;
using StarTrekGameAndroid.GameObjects.Spaceships;

namespace StarTrekGameAndroid.GameObjects.Items
{
    class TractorBeam : Sprite
    {
        private const string k_AssetName = @"InGameObjects\Weapons\tractor";
        private Game m_Game;
        private GameScreen m_PlayScreen;
        public RotatedRectangle m_TractorBeamRotatedRectangle;
        private float m_AngleL;
        private Vector2 InitialDirection = new Vector2(0);
        /// <summary>
        /// Aim angle in radians set by Fire, shifted to lie within π of Rotation; the start point
        /// helper also reads it.
        /// </summary>
        public float m_FireDirection;
        private float stretch_factor = 0;
        private double angle;
        private float targetangle;
        public float m_TimePassed2;
        private bool check = true;
        private bool check2 = true;
        private bool check3 = true;
        /// <summary>
        /// Milliseconds that Update has built up toward the next 170 ms scale reset.
        /// </summary>
        private float m_BulletRotatedRectangleRefreshRate;
        private SpriteBatch m_TractorSpriteBatch;

        public TractorBeam(Game i_Game, GameScreen i_PlayScreen) : base(k_AssetName, i_Game)
        {
            m_Game = i_Game;
            m_PlayScreen = i_PlayScreen;
            m_TractorBeamRotatedRectangle = new RotatedRectangle(new Rectangle(0, 0, 0, 0), 0);
            Visible = false;
        }

        public override void Initialize()
        {
            base.Initialize();
            DrawOrder = 1;
            Scales *= (m_Game as StarTrekAndroidGame).scaleToScreenResolution();
            // The pivot is the middle of the left edge, so the beam reaches out from Position and
            // turns about its base end; the rectangle shares this origin.
            RotationOrigin = new Vector2(0, Height / 2);
            m_TractorBeamRotatedRectangle.Origin = RotationOrigin;
        }

        /// <summary>
        /// Rotates vec by phi radians while keeping its length. It takes the angle from the
        /// arccosine of the normalized X, in 0 to 2π, adds phi and rebuilds the vector from cosine
        /// and sine. Vector2 is a struct, so the caller's vector is not changed. Example: (0, 2)
        /// turned by π/2 has length 2 and angle π/2 + π/2 = π, giving about (-2, 0).
        /// </summary>
        Vector2 vecRotate(Vector2 vec, double phi)
        {
            double length = vec.Length();
            vec.Normalize();
            double angle = Math.Acos(vec.X);
            if (vec.Y < 0)
            {
                // The arccosine alone gives only 0 to π, so a vector below the X axis goes to the
                // other half; (0, -1) gives 3π/2 rather than π/2.
                angle = 2 * Math.PI - angle;
            }
            angle += phi;
            vec.X = (float)(Math.Cos(angle) * length);
            vec.Y = (float)(Math.Sin(angle) * length);

            return vec;
        }

        /// <summary>
        /// The shooter must be an EnterpriseD, because its flag is reached through an as-cast and
        /// any other type gives null here. Fire tints the beam, places it at the shooter and turns
        /// it toward i_BulletDirection, with i_TimePassed measured by the caller.
        /// </summary>
        public virtual void Fire(Sprite i_Shooter, Color i_BulletColor, Vector2 i_BulletDirection, float i_TimePassed, bool i_isShipMoved)
        {
            TintColor = i_BulletColor;
            // Clearing the shooter's flag means the direction is stored only on the first call
            // after the flag is set.
            if ((i_Shooter as EnterpriseD).isFiringBeam == true)
            {
                InitialDirection = i_BulletDirection;
                (i_Shooter as EnterpriseD).isFiringBeam = false;
            }
            // Equals Atan2(Y, X) of the direction, from -π to π; (0, 1) gives π/2.
            m_FireDirection = -(float)Math.Atan2(-i_BulletDirection.Y, i_BulletDirection.X);
            // Each bound check corrects by one turn, which is enough to bring into 0 to 2π any
            // Rotation that is at most one turn outside it.
            if (Rotation < 0)
            {
                Rotation = Rotation + 2 * (float)Math.PI;
            }
            if (Rotation > 2 * Math.PI)
            {
                Rotation = Rotation - 2 * (float)Math.PI;
            }
            if (m_FireDirection < 0)
            {
                m_FireDirection = m_FireDirection + 2 * (float)Math.PI;
            }
            // Moves the aim by a whole turn so it lies within π of Rotation, and the lerp below
            // then takes the shorter way round. With Rotation 0.2 and aim 6.0, the aim exceeds 0.2
            // + π and becomes about -0.28.
            if (m_FireDirection < Rotation - Math.PI)
            {
                m_FireDirection = m_FireDirection + 2 * (float)Math.PI;
            }
            if (m_FireDirection > Rotation + Math.PI)
            {
                m_FireDirection = m_FireDirection - 2 * (float)Math.PI;
            }

            Position = i_Shooter.Position;

            // Snapping while hidden means the beam appears already pointing at the current aim.
            if (i_TimePassed <= (250))
            {
                InitialDirection = i_BulletDirection;
                Visible = false;
                Rotation = m_FireDirection;
                return;
            }
            (m_Game as StarTrekAndroidGame).GameSounds.PlayerShipFiringTractorBeamSound();
            Visible = true;
            // Turns 1.3% of the remaining angle per call, so the beam lags behind a moving aim;
            // going from 0 toward 1 radian it is at 0.013 after one call.
            Rotation = MathHelper.Lerp(Rotation, m_FireDirection, 0.013f);
        }

        /// <summary>
        /// Returns a start point near the shooter. The local offset is Height/3.5 along the heading
        /// and Width/160 across it, and each is widened by a third of the shooter size times the
        /// sine of a component of i_BulletOrigin. The offset is then rotated by the shooter
        /// rotation and added to its position. Bands of the shooter rotation, and inside some bands
        /// the aim, decide which component and sign go into each sine.
        /// </summary>
        private Vector2 PhaserFixedPositionCalculation(Sprite i_Shooter, Vector2 i_BulletOrigin)
        {
            Vector2 fixPosition = new Vector2(0);
            // The C# remainder keeps the sign and Abs then folds it, so -π/2 falls in the same
            // band as π/2, not 3π/2.
            float shooterRotation = (float)Math.Abs(i_Shooter.Rotation % (float)(2 * Math.PI));
            float fireDirection = (float)Math.Abs(m_FireDirection % (float)(2 * Math.PI));
            // For a 90-high shooter these are 30 and about 25.7, so a zero origin gives an offset
            // of 25.7 along the heading.
            float resolutionFixHeight = i_Shooter.Height / 3;
            float resolutionFixWidth = i_Shooter.Width / 3;
            float shotStartFixHeight = i_Shooter.Height / 3.5f;
            float shotStartFixWidth = i_Shooter.Width / 160;

            if (shooterRotation < 3 * Math.PI / 4 && shooterRotation >= Math.PI / 4)
            {
                fixPosition = i_Shooter.Position + vecRotate(new Vector2(shotStartFixHeight + resolutionFixHeight * (float)Math.Sin(i_BulletOrigin.Y), shotStartFixWidth + (resolutionFixWidth * (float)Math.Sin(-i_BulletOrigin.X))), i_Shooter.Rotation);
            }
            else if (shooterRotation > 5 * Math.PI / 4 && shooterRotation <= 7 * Math.PI / 4)
            {
                if (fireDirection > 3 * Math.PI / 2 || fireDirection < Math.PI / 2)
                {
                    if (fireDirection > 3 * Math.PI / 2 || fireDirection < Math.PI / 2)
                    {
                        fixPosition =
                            i_Shooter.Position +
                            vecRotate(
                                new Vector2(shotStartFixHeight + resolutionFixHeight * (float)Math.Sin(-i_BulletOrigin.Y),
                                    shotStartFixWidth + resolutionFixWidth * (float)Math.Sin(i_BulletOrigin.X)),
                                i_Shooter.Rotation);
                    }
                    else
                    {
                        fixPosition =
                            i_Shooter.Position +
                            vecRotate(
                                new Vector2(shotStartFixHeight + resolutionFixHeight * (float)Math.Sin(-i_BulletOrigin.Y),
                                    shotStartFixWidth + resolutionFixWidth * (float)Math.Sin(-i_BulletOrigin.X)),
                                i_Shooter.Rotation);
                    }
                }
                else
                {
                    fixPosition =
                        i_Shooter.Position +
                        vecRotate(
                            new Vector2(shotStartFixHeight + resolutionFixHeight * (float)Math.Sin(-i_BulletOrigin.Y),
                                shotStartFixWidth + resolutionFixWidth * (float)Math.Sin(i_BulletOrigin.X)),
                            i_Shooter.Rotation);
                }
            }
            else if (shooterRotation <= 5 * Math.PI / 4 && shooterRotation >= 3 * Math.PI / 4)
            {
                if (fireDirection > Math.PI || fireDirection < 0)
                {
                    if (fireDirection > Math.PI && fireDirection <= 2 * Math.PI)
                    {
                        fixPosition =
                            i_Shooter.Position +
                            vecRotate(
                                new Vector2(shotStartFixHeight + resolutionFixHeight * (float)Math.Sin(-i_BulletOrigin.X),
                                    shotStartFixWidth + resolutionFixWidth * (float)Math.Sin(-i_BulletOrigin.Y)),
                                i_Shooter.Rotation);
                    }
                    else
                    {
                        fixPosition =
                            i_Shooter.Position +
                            vecRotate(
                                new Vector2(shotStartFixHeight + resolutionFixHeight * (float)Math.Sin(i_BulletOrigin.X),
                                    shotStartFixWidth + resolutionFixWidth * (float)Math.Sin(-i_BulletOrigin.Y)),
                                i_Shooter.Rotation);
                    }
                }
                else
                {
                    fixPosition =
                        i_Shooter.Position +
                        vecRotate(
                            new Vector2(shotStartFixHeight + resolutionFixHeight * (float)Math.Sin(-i_BulletOrigin.X),
                                shotStartFixWidth + resolutionFixWidth * (float)Math.Sin(-i_BulletOrigin.Y)),
                            i_Shooter.Rotation);
                }
            }
            else
            {
                if (fireDirection > Math.PI || fireDirection < 0)
                {
                    if (fireDirection > Math.PI && fireDirection <= 2 * Math.PI)
                    {
                        fixPosition =
                            i_Shooter.Position +
                            vecRotate(
                                new Vector2(shotStartFixHeight + resolutionFixHeight * (float)Math.Sin(i_BulletOrigin.X),
                                    shotStartFixWidth + resolutionFixWidth * (float)Math.Sin(i_BulletOrigin.Y)),
                                i_Shooter.Rotation);
                    }
                    else
                    {
                        fixPosition =
                            i_Shooter.Position +
                            vecRotate(
                                new Vector2(shotStartFixHeight + resolutionFixHeight * (float)Math.Sin(-i_BulletOrigin.X),
                                    shotStartFixWidth + resolutionFixWidth * (float)Math.Sin(i_BulletOrigin.Y)),
                                i_Shooter.Rotation);
                    }
                }
                else
                {
                    fixPosition =
                        i_Shooter.Position +
                        vecRotate(
                            new Vector2(shotStartFixHeight + resolutionFixHeight * (float)Math.Sin(i_BulletOrigin.X),
                                shotStartFixWidth + resolutionFixWidth * (float)Math.Sin(i_BulletOrigin.Y)),
                            i_Shooter.Rotation);
                }
            }

            return fixPosition;
        }

        public override void Update(GameTime gameTime)
        {
            UpdateOrder = 0;
            // The collision rectangle is rebuilt every update from the current position and size,
            // so its left-middle origin is set again below.
            m_TractorBeamRotatedRectangle = new RotatedRectangle(new Rectangle((int)Position.X, (int)Position.Y, (int)Width, (int)Height), 0);
            m_BulletRotatedRectangleRefreshRate += (float)gameTime.ElapsedGameTime.TotalMilliseconds;
            // Once more than 170 ms have built up, the scales are set outright to twice the width
            // scale, replacing the earlier scale rather than multiplying it. The counter restarts
            // at zero and drops any overshoot.
            if(m_BulletRotatedRectangleRefreshRate > 170)
            {
                Scales = new Vector2(2, 1) * (m_Game as StarTrekAndroidGame).scaleToScreenResolution();
                m_BulletRotatedRectangleRefreshRate = 0;
            }
            // The new rectangle comes with rotation 0, so the origin and rotation are copied from
            // the sprite to match how it is drawn.
            m_TractorBeamRotatedRectangle.Origin = RotationOrigin;
            m_TractorBeamRotatedRectangle.Rotation = Rotation;
            base.Update(gameTime);
        }

        protected override void LoadContent()
        {
            // The beam's own batch is created before the base content load and is used only in
            // Draw.
            m_TractorSpriteBatch = new SpriteBatch(GraphicsDevice);
            base.LoadContent();
        }

        /// <summary>
        /// Draws inside its own Begin and End with the batch defaults, in white, rotated about the
        /// left-middle origin at the current scales; base.Draw is not called.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            m_TractorSpriteBatch.Begin();
            m_TractorSpriteBatch.Draw(Texture, this.Position, SourceRectangle, Color.White, Rotation, RotationOrigin, Scales, SpriteEffects.None, 0f);
            m_TractorSpriteBatch.End();
        }
    }
}
