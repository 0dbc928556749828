/*
 * Ship's phaser beam. Fire takes the shooter sprite and an aim direction, turns the beam toward
 * that direction and places it at the shooter, with a separate start-point sprite marking where it
 * leaves the ship. Update rebuilds m_BulletRotatedRectangle each frame for Asteroid to test
 * against, and every 170 ms restores the full beam length that Asteroid shortens while the beam
 * touches it.
 */
using System;
using Microsoft.Xna.Framework;
using StarTrekGameAndroid.Systems;

namespace StarTrekGameAndroid.GameObjects.Items
{
    class PhaserArray : Infrastructure.ObjectModel.Sprite
    {
        private Microsoft.Xna.Framework.Game m_Game;
        private Infrastructure.ObjectModel.Screens.GameScreen m_PlayScreen;
        public Infrastructure.ObjectModel.Sprite m_PhaserStartPoint;
        public RotatedRectangle m_BulletRotatedRectangle;
        public float m_FireDirection;
        private float m_BulletRotatedRectangleRefreshRate = 0;

        public Color[] PhaserTextureData;

        public PhaserArray(Game i_Game, Infrastructure.ObjectModel.Screens.GameScreen i_PlayScreen, string i_AssetName)
               : base(i_AssetName, i_Game)
        {
            m_Game = i_Game;
            m_PlayScreen = i_PlayScreen;
            // Starts as an empty rectangle so the field is set before the first Update.
            m_BulletRotatedRectangle = new RotatedRectangle(new Rectangle(0, 0, 0, 0), 0);
            DrawOrder = 3;
            Visible = false;

            //Phasers DrawOrder
            m_PhaserStartPoint = new Infrastructure.ObjectModel.Sprite(@"InGameObjects\Weapons\Phasers\PhaserStartPoint", Game);
            m_PhaserStartPoint.Visible = false;
            m_PhaserStartPoint.DrawOrder = 2;
            // The start point is added to the screen on its own and drawn under the beam, order 2
            // against 3.
            m_PlayScreen.Add(m_PhaserStartPoint);
        }

        public override void Initialize()
        {
            base.Initialize();
            Scales *= (m_Game as StarTrekAndroidGame).scaleToScreenResolution();
            // Origin at the left middle, so the beam turns about its starting end and extends from
            // it.
            RotationOrigin = new Microsoft.Xna.Framework.Vector2(0, Height / 2);
            m_BulletRotatedRectangle.Origin = RotationOrigin;
            m_PhaserStartPoint.Scales = m_PhaserStartPoint.Scales * (m_Game as StarTrekAndroidGame).scaleToScreenResolution();
        }

        protected override void LoadContent()
        {
            base.LoadContent();
        }
        public virtual void Fire(Infrastructure.ObjectModel.Sprite i_Shooter, Microsoft.Xna.Framework.Color i_BulletColor,
                                 Microsoft.Xna.Framework.Vector2 i_BulletDirection, float i_TimePassed, bool i_isShipMoved)
        {
            TintColor = i_BulletColor;
            // Equal to Atan2(Y, X), the aim's angle in screen coordinates.
            m_FireDirection = -(float)Math.Atan2(-i_BulletDirection.Y, i_BulletDirection.X);

            // Both angles are brought into range and the target is moved to within π of Rotation
            // so the Lerp below turns the short way. Example: Rotation 0.1 and target 6.2 give 6.2
            // − 2π ≈ −0.08, a small turn instead of almost a full circle.
            if (Rotation < 0) { Rotation += (float)(Math.PI * 2); }
            if (Rotation > (float)(Math.PI * 2)) { Rotation -= (float)(Math.PI * 2); }
            if (m_FireDirection < 0) { m_FireDirection += (float)(Math.PI * 2); }
            if (m_FireDirection < Rotation - (float)Math.PI) { m_FireDirection += (float)(Math.PI * 2); }
            if (m_FireDirection > Rotation + (float)Math.PI) { m_FireDirection -= (float)(Math.PI * 2); }




            // While i_TimePassed is at most 250 the beam stays hidden and snaps to the target, so
            // it already points the right way when it appears.
            if (i_TimePassed <= 250)
            {
                m_PhaserStartPoint.Visible = false;
                Visible = false;
                Rotation = m_FireDirection;
            }
            else
            {
                (m_Game as StarTrekAndroidGame).GameSounds.PlayerShipFiringSoundMiddle();
                m_PhaserStartPoint.Visible = true;
                Visible = true;


                // After that it moves 1.3% of the remaining angle per call, so the beam trails a
                // fast-moving aim.
                Rotation = MathHelper.Lerp(Rotation, m_FireDirection, 0.013f);

                m_PhaserStartPoint.Position = new Vector2(Position.X - m_PhaserStartPoint.Width / 2, Position.Y);
                m_PhaserStartPoint.RotationOrigin = new Vector2(m_PhaserStartPoint.Width / 2, m_PhaserStartPoint.Height / 2);
                m_PhaserStartPoint.Rotation = Rotation;
            }

            // Beam start is a Height/3.4 step from the shooter's position along the shooter's
            // rotation, plus the same step along the beam's rotation.
            Position = i_Shooter.Position + vecRotate(new Vector2(i_Shooter.Height / 3.4f, 0), i_Shooter.Rotation) + vecRotate(new Vector2(i_Shooter.Height / 3.4f, 0), Rotation);

        }

        /// <summary>
        /// Rotates vec by phi radians: it takes the angle from the arc cosine of the normalised X,
        /// uses 2π minus that when Y is negative, adds phi and rebuilds the vector at its original
        /// length. Example: (2, 0) rotated by π/2 gives about (0, 2).
        /// </summary>
        private Vector2 vecRotate(Vector2 vec, double phi)
        {
            double len = vec.Length();
            vec.Normalize();
            double phiVec = Math.Acos(vec.X);
            if (vec.Y < 0)
            {
                phiVec = (2 * Math.PI) - phiVec;
            }
            phiVec += phi;
            vec.X = (float)(Math.Cos(phiVec) * len);
            vec.Y = (float)(Math.Sin(phiVec) * len);
            return vec;
        }

        public override void Update(GameTime gameTime)
        {
            m_BulletRotatedRectangle = new RotatedRectangle(new Rectangle((int)Position.X, (int)Position.Y, (int)Width, (int)Height), 0);
            m_BulletRotatedRectangleRefreshRate += (float)gameTime.ElapsedGameTime.TotalMilliseconds;
            // Every 170 ms the scale is reset to the full length, undoing the shortening Asteroid
            // applies while it is being hit.
            if (m_BulletRotatedRectangleRefreshRate > 170)
            {
                Scales = new Vector2(2, 1) * (m_Game as StarTrekAndroidGame).scaleToScreenResolution(); //Change the scale of the Phasers beam
                m_BulletRotatedRectangleRefreshRate = 0;

            }

            // Origin and rotation are set after the rebuild so the collision shape matches the
            // drawn beam.
            m_BulletRotatedRectangle.Origin = RotationOrigin;
            m_BulletRotatedRectangle.Rotation = Rotation;

            base.Update(gameTime);
        }
    }
}
