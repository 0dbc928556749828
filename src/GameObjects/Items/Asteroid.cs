/*
 * Drives one asteroid on the play screen. Each Update rebuilds its rotated collision rectangle and
 * tests it against the ship's phaser beam, tractor beam, hull rectangle and torpedoes, all reached
 * through the PlayScreen's m_EnterpriseD. Enough phaser contact or a torpedo hit scores a point
 * and calls checkIfDestroyedAndContainsResource, which either removes the asteroid or turns it
 * into a dilithium pickup that the tractor beam can pull in for hull repair or torpedoes. Ramming
 * the ship costs a third of the hull and removes the asteroid. Intact asteroids spin and wrap
 * around the screen edges, while pickups spin slower and are removed once they drift off screen.
 */
using System;
using Android.OS;
using Infrastructure.ObjectModel.Screens;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using StarTrekGameAndroid.GameScreens;
using StarTrekGameAndroid.Systems;

namespace StarTrekGameAndroid.GameObjects.Items
{
    class Asteroid : Infrastructure.ObjectModel.Sprite
    {
        /// <summary>
        /// Shared by the pickup type roll, the torpedo reward amount and the choice of hull warning
        /// phrase.
        /// </summary>
        private Random m_Random = new Random();
        private bool m_isTorpedoDilithium = true;
        private const string k_AssetName = @"InGameObjects\asteroid";
        private Microsoft.Xna.Framework.Game m_Game;
        private GameScreen m_PlayScreen;
        private CollisionSystem m_CollisionSystem = new CollisionSystem();
        public StarTrekGameAndroid.Systems.RotatedRectangle m_AsteroidsRotatedRectangle;
        private RotatedRectangle m_ShipRotatedRectangle; 
        /// <summary>
        /// Seconds of phaser contact, summed only over frames when the beam touches; above 1.37 the
        /// asteroid counts as destroyed.
        /// </summary>
        private float m_BeamContactTime = 0;
        /// <summary>
        /// Milliseconds since the last small spark explosion along the beam, so sparks appear about
        /// every 200 ms while the beam stays on the asteroid.
        /// </summary>
        private float m_TimeSinceImpactExplosion = 0;
        private bool impact = false;
        private float distanceBetweenShipToAsteroid = 0;
        private float phaserScaleToAsteroid = 0;
        private bool isPhaserHittingAsteroid = false;
        private float m_BulletRotatedRectangleRefreshRate = 0;
        private SpriteBatch m_AsteroidSpriteBatch;
        /// <summary>
        /// Set by AsteroidField at spawn, for about one asteroid in twelve; decides whether
        /// destruction leaves a dilithium pickup instead of removing the asteroid.
        /// </summary>
        public bool m_isContainsResource = false;
        /// <summary>
        /// True once the asteroid has become a pickup; from then on the phaser, ramming and torpedo
        /// checks skip it and only the tractor beam acts on it.
        /// </summary>
        public bool m_isDestroyedAndContainsResource = false;
        /// <summary>
        /// Rolled from 1 to 5 on destruction; 2 makes a hull repair pickup, any other value a
        /// torpedo pickup.
        /// </summary>
        private int m_DilithiumType = 0;
        public Asteroid(Game i_Game, GameScreen i_PlayScreen) 
            : base(k_AssetName, i_Game)
        {
            m_Game = i_Game;
            m_PlayScreen = i_PlayScreen;
            DrawOrder = 0;
        }

        private Color[] AsteroidTextureData;
        
        public override void Initialize()
        {
            base.Initialize();
            // Centre of the unscaled texture, used by Draw as the rotation origin and scaled in
            // Update for the collision rectangle.
            RotationOrigin = new Vector2((WidthBeforeScale) / 2f, (HeightBeforeScale) / 2f);
        }

        protected override void LoadContent()
        {
            // Each asteroid owns its sprite batch, which Dispose releases.
            m_AsteroidSpriteBatch = new SpriteBatch(GraphicsDevice);
            base.LoadContent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_AsteroidSpriteBatch.Dispose();
            }
            base.Dispose(disposing);
        }


        public override void Update(GameTime gameTime)
        {
            // Rebuilt every frame from the current position and size, then given origin and
            // rotation so the rectangle turns with the drawn sprite.
            m_AsteroidsRotatedRectangle = new RotatedRectangle(new Rectangle((int)Position.X, (int)Position.Y, (int)Width, (int)Height), 0);
            // RotationOrigin is in texture pixels, so it is multiplied by Scales to match the
            // on-screen size.
            m_AsteroidsRotatedRectangle.Origin = RotationOrigin * Scales;
            m_AsteroidsRotatedRectangle.Rotation = Rotation;
            if (
               m_AsteroidsRotatedRectangle.Intersects(
               (m_PlayScreen as PlayScreen).m_EnterpriseD.m_PhaserArray.m_BulletRotatedRectangle)
               && Visible && (m_PlayScreen as PlayScreen).m_EnterpriseD.m_PhaserArray.Visible && !m_isDestroyedAndContainsResource)
            {
                // Distance from the beam's start to the asteroid's centre, since Position is the
                // top-left corner of the unrotated sprite.
                distanceBetweenShipToAsteroid = (float)Math.Sqrt(Math.Pow(((m_PlayScreen as PlayScreen).m_EnterpriseD.m_PhaserArray.Position.X) - (Position.X + (Width / 2)), 2)
                                             + Math.Pow(((m_PlayScreen as PlayScreen).m_EnterpriseD.m_PhaserArray.Position.Y) - (Position.Y + (Height / 2)), 2));
                // X scale that would make the beam end exactly at the asteroid. Example:
                // WidthBeforeScale 100 and distance 150 give 1.5, a beam 150 pixels long.
                phaserScaleToAsteroid = distanceBetweenShipToAsteroid / (m_PlayScreen as PlayScreen).m_EnterpriseD.m_PhaserArray.WidthBeforeScale;
                // The beam is only ever shortened here; PhaserArray.Update restores its full
                // length every 170 ms, so the beam keeps stopping at the asteroid it is hitting.
                if ((distanceBetweenShipToAsteroid) < ((m_PlayScreen as PlayScreen).m_EnterpriseD.m_PhaserArray.Width))
                {

                    (m_PlayScreen as PlayScreen).m_EnterpriseD.m_PhaserArray.Scales = new Vector2(phaserScaleToAsteroid, (m_Game as StarTrekAndroidGame).scaleToScreenResolution().Y);

                }
                // Two timers run together: seconds toward destruction and milliseconds toward the
                // next spark.
                m_BeamContactTime += (float)gameTime.ElapsedGameTime.TotalSeconds;
                m_TimeSinceImpactExplosion += (float)gameTime.ElapsedGameTime.TotalMilliseconds;

                // The spark goes where the beam ends, found by stepping the distance along the
                // beam's rotation from its start, then shifted up and left by half of two
                // resolution-scaled constants.
                if (m_TimeSinceImpactExplosion > 200)
                {
                    (m_PlayScreen as PlayScreen).Add(new Explosion(m_Game, new Vector2(
                                                (float)((m_PlayScreen as PlayScreen).m_EnterpriseD.m_PhaserArray.Position.X
                                                + (distanceBetweenShipToAsteroid) * Math.Cos((m_PlayScreen as PlayScreen).m_EnterpriseD.m_PhaserArray.Rotation)) - (((m_Game as StarTrekAndroidGame).scaleToScreenResolution().X * 56) / 2),
                                                (float)((m_PlayScreen as PlayScreen).m_EnterpriseD.m_PhaserArray.Position.Y
                                                 + (distanceBetweenShipToAsteroid) * Math.Sin((m_PlayScreen as PlayScreen).m_EnterpriseD.m_PhaserArray.Rotation)) - (((m_Game as StarTrekAndroidGame).scaleToScreenResolution().Y * 53) / 2))
                                                , new Vector2(1.0f), 18));
                    m_TimeSinceImpactExplosion = 0;

                }

                // The summed contact time is compared, so several short bursts add up to a kill
                // just as one long one does.
                if (m_BeamContactTime > 1.37)
                {
                    (m_Game as StarTrekAndroidGame).m_Score++;
                    // The local score always rises; it is sent to the leaderboard only while the
                    // Google API client is connected.
                    if (Activity1.googleapiclient.IsConnected)
                    {
                        Android.Gms.Games.GamesClass.Leaderboards.SubmitScore(Activity1.googleapiclient, "YOUR_LEADERBOARD_ID", (m_Game as StarTrekAndroidGame).m_Score);

                    }
                    m_PlayScreen.Add(new Explosion(m_Game, Position, new Vector2(3), 80));
                    (m_Game as StarTrekAndroidGame).GameSounds.PlayerShipFiringSoundMiddleStop();
                    (m_Game as StarTrekAndroidGame).GameSounds.ExplosionSoundRandom();
                    (m_PlayScreen as PlayScreen).m_EnterpriseD.m_TimeCounterForPressing = -1e18f;
                    // Either removes the asteroid or turns it into a pickup, which makes the
                    // phaser check above false from the next frame on.
                    checkIfDestroyedAndContainsResource();
                }

                //Asteroid Bouncing Off shots.
                Velocity += Vector2.Normalize(TouchTwinStick.RightThumbstick) * (m_Game as StarTrekAndroidGame).scaleToScreenResolution() / (new Vector2(Width, Height) / (m_Game as StarTrekAndroidGame).scaleToScreenResolution()) * 3;

            }

            // Pull applies only to pickups inside the tractor beam. It runs against the right
            // stick direction with factor 2, where the shot push uses 3, and is divided by the
            // asteroid's unscaled size, so larger pickups speed up less.
            if (m_isDestroyedAndContainsResource && m_AsteroidsRotatedRectangle.Intersects((m_PlayScreen as PlayScreen).m_EnterpriseD.m_TractorBeam.m_TractorBeamRotatedRectangle)
                    && Visible && (m_PlayScreen as PlayScreen).m_EnterpriseD.m_TractorBeam.Visible)
            {
                //Pulling The dilithium
                    Velocity += Vector2.Normalize(-TouchTwinStick.RightThumbstick) * (m_Game as StarTrekAndroidGame).scaleToScreenResolution() / (new Vector2(Width, Height) / (m_Game as StarTrekAndroidGame).scaleToScreenResolution()) * 2;
                //Picking The dilithium
                if (m_isDestroyedAndContainsResource && m_AsteroidsRotatedRectangle.Intersects((m_PlayScreen as PlayScreen).m_EnterpriseD.m_ShipRotatedRectangle)
                    && Visible && (m_PlayScreen as PlayScreen).m_EnterpriseD.Visible)
                {
                    (m_Game as StarTrekAndroidGame).GameSounds.PlayerShipFiringTractorBeamSoundStop();
                    (m_Game as StarTrekAndroidGame).GameSounds.DilithiumLoadedSound();
                    // Hidden and disabled before disposal so the pickup is neither drawn nor
                    // updated again.
                    Visible = false;
                    Enabled = false;
                    this.Dispose();
                    (m_PlayScreen as PlayScreen).m_EnterpriseD.m_TimeCounterForPressing = -1e18f;
                    // A hull pickup adds a third of 100 only while hull is below 99.9, then
                    // resizes the hull meter to hull divided by 100.
                    if (m_DilithiumType == 2)
                    {
                        if ((m_PlayScreen as PlayScreen).m_EnterpriseD.m_Hull < 99.9f)
                        {
                            (m_PlayScreen as PlayScreen).m_EnterpriseD.m_Hull += (float)(100.00/3.0);
                            (m_PlayScreen as PlayScreen).m_HullMeter.Scales =
                                    new Vector2((m_PlayScreen as PlayScreen).m_EnterpriseD.m_Hull / 100, 1) *
                                    (m_Game as StarTrekAndroidGame).scaleToScreenResolution();
                            Activity1.textToSpeech.Speak("Hull damage repaired.", Android.Speech.Tts.QueueMode.Flush, null);
                        }
                    }
                    else
                    {
                        // Next(3, 7) yields 3 to 6 torpedoes.
                        int torpedoSupplyAmount = m_Random.Next(3,7);
                        (m_PlayScreen as PlayScreen).m_EnterpriseD.m_AvailableTorpedos += torpedoSupplyAmount;
                        Activity1.textToSpeech.Speak(String.Format("Engineering produced {0} new torpedoes!", torpedoSupplyAmount), Android.Speech.Tts.QueueMode.Flush, null);
                    }

                }
            }

            //Asteroid Ship intersecting
            if (m_AsteroidsRotatedRectangle.Intersects(
           (m_PlayScreen as PlayScreen).m_EnterpriseD.m_ShipRotatedRectangle)
           && Visible && (m_PlayScreen as PlayScreen).m_EnterpriseD.Visible && !m_isDestroyedAndContainsResource)
            {
                //Vibrate
                Vibrator vib = (Vibrator)Android.App.Application.Context.GetSystemService("vibrator");
                // A 300 ms vibration marks the ram; the hull then loses a third of 100 and the
                // meter is rescaled to match.
                vib.Vibrate(300);
                //Damage the ship
                (m_PlayScreen as PlayScreen).m_EnterpriseD.m_Hull -= (float)(100.00/3.0);
                (m_PlayScreen as PlayScreen).m_HullMeter.Scales = 
                    new Vector2((m_PlayScreen as PlayScreen).m_EnterpriseD.m_Hull / 100, 1) * 
                    (m_Game as StarTrekAndroidGame).scaleToScreenResolution();

                (m_PlayScreen).Add(new Explosion(m_Game, Position, new Vector2(3), 80));
                (m_Game as StarTrekAndroidGame).GameSounds.ExplosionSoundRandom();
                Visible = false;
                Enabled = false;
                this.Dispose();

                // Warnings play only while hull is strictly between 1 and 35; for example two rams
                // from 100 leave about 33.3, which triggers one.
                if ((m_PlayScreen as PlayScreen).m_EnterpriseD.m_Hull < 35 && (m_PlayScreen as PlayScreen).m_EnterpriseD.m_Hull > 1)
                {
                    (m_Game as StarTrekAndroidGame).GameSounds.RedAlertSound();
                    // Next(1, 5) yields 1 to 4, so exactly one of the four phrases is spoken.
                    int warningPhrase = m_Random.Next(1, 5);
                    if (warningPhrase == 1)
                    {
                        Activity1.textToSpeech.Speak("hull in critical condition.", Android.Speech.Tts.QueueMode.Flush, null);
                    }
                    else if (warningPhrase == 2)
                    {
                        Activity1.textToSpeech.Speak("hull breaches on decks 3, 4 and... 10.", Android.Speech.Tts.QueueMode.Flush, null);

                    }
                    else if (warningPhrase == 3)
                    {
                        Activity1.textToSpeech.Speak("all hands to escape pods.", Android.Speech.Tts.QueueMode.Flush, null);

                    }
                    else if (warningPhrase == 4)
                    {
                        Activity1.textToSpeech.Speak("main power is offline, switching to emergency power.", Android.Speech.Tts.QueueMode.Flush, null);

                    }
                }
            }

            //asteroid intersecting with torpedo
           if((m_PlayScreen as PlayScreen).m_EnterpriseD.m_isTorpedo)
               foreach (var torpedo in (m_PlayScreen as PlayScreen).m_EnterpriseD.m_Torpedos)
               {
               // Every torpedo is tested. Once a plain asteroid is hidden, Visible stops later
               // torpedoes in the loop from hitting it, and a pickup is excluded by its flag.
               if (
               m_AsteroidsRotatedRectangle.Intersects(
               torpedo.m_TorpedoRotatedRectangle)
               && Visible && torpedo.Visible &&!m_isDestroyedAndContainsResource)
            {
                (m_Game as StarTrekAndroidGame).m_Score++;
                if (Activity1.googleapiclient.IsConnected)
                {
                    Android.Gms.Games.GamesClass.Leaderboards.SubmitScore(Activity1.googleapiclient, "YOUR_LEADERBOARD_ID", (m_Game as StarTrekAndroidGame).m_Score);

                }
                m_PlayScreen.Add(new Explosion(m_Game, Position, new Vector2(3), 80));
                (m_Game as StarTrekAndroidGame).GameSounds.ExplosionSoundRandom();
                // The torpedo that hits is used up, whatever the asteroid becomes.
                torpedo.Visible = false;
                torpedo.Enabled = false;
                torpedo.Dispose();
                checkIfDestroyedAndContainsResource();

               
            }
        }

            // Intact asteroids spin and wrap around the edges; pickups skip the wrap and are
            // removed instead.
            if (!m_isDestroyedAndContainsResource)
            {
            Rotation += 0.01f;
            ClampAsteroid();
            }
            else
            {
                // A pickup is removed once it is more than a full width or height past any edge.
                if (Position.X + Width < 0 || Position.Y + Height < 0 || Position.X - Width > GraphicsDevice.Viewport.Width || Position.Y - Height > GraphicsDevice.Viewport.Height)
                {
                    Visible = false;
                    Enabled = false;
                    this.Dispose();
                }
        }

            if (m_isDestroyedAndContainsResource)
        {
            // Pickups turn at half the rate of intact asteroids.
            Rotation += 0.005f;

        }
            // Velocity is in pixels per frame and is not scaled by elapsed time.
            Position += Velocity;


            base.Update(gameTime);
    }

        /// <summary>
        /// Called after a phaser or torpedo kill. An asteroid with a resource keeps existing as a
        /// pickup with a new texture, smaller scale and 85% of its speed; any other asteroid is
        /// hidden and disposed.
        /// </summary>
        private void checkIfDestroyedAndContainsResource()
    {
        if (m_isContainsResource)
        {
            // Next(1, 6) yields 1 to 5, so about one pickup in five repairs the hull.
            m_DilithiumType = m_Random.Next(1, 6);
            if (m_DilithiumType == 2)
            {
                Texture = m_Game.Content.Load<Texture2D>(@"InGameObjects\Dilithiums\HullDilithium");

            }
            else
            {
                Texture = m_Game.Content.Load<Texture2D>(@"InGameObjects\Dilithiums\TorpedoDilithium");
            }
            // Replaces the random scale the asteroid spawned with.
            Scales = new Vector2(.5f, .17f) * (m_Game as StarTrekAndroidGame).scaleToScreenResolution();
            m_isTorpedoDilithium = true;

            Velocity *= 0.85f;
            m_isDestroyedAndContainsResource = true;
        }
        else
        {
            Visible = false;
            Enabled = false;
            this.Dispose();
        }

    }

    /// <summary>
    /// Wraps by a full screen plus two sizes so the asteroid reappears just off the opposite edge.
    /// Example: viewport width 800, Width 50, X −51 becomes 849, which is not above 850, so it is
    /// not sent straight back.
    /// </summary>
    private void ClampAsteroid()
    {
        if (Position.X < -(Width))
        {
            Position = new Vector2(Position.X + GraphicsDevice.Viewport.Width + (Width * 2), Position.Y);
        }
        if (Position.X > (GraphicsDevice.Viewport.Width + Width))
        {
            Position = new Vector2(-(Width), Position.Y);
        }

        if (Position.Y < -(Height))
        {
            Position = new Vector2(Position.X, Position.Y + GraphicsDevice.Viewport.Height + (Height * 2));
        }
        if (Position.Y > (GraphicsDevice.Viewport.Height + Height))
        {
            Position = new Vector2(Position.X, -(Height));
        }
    }


        public override void Draw(GameTime gameTime)
        {
            m_AsteroidSpriteBatch.Begin();
            // Position is the top-left corner, so adding half the size and rotating about the
            // texture centre spins the sprite in place.
            m_AsteroidSpriteBatch.Draw(Texture, Vector2.Add(Position, new Vector2(Width / 2, Height / 2)), SourceRectangle, Color.White, Rotation, RotationOrigin, Scales, SpriteEffects.None, 0);
            m_AsteroidSpriteBatch.End();
        }
    }
}
