/*
 * A photon torpedo sprite that adds itself, hidden, to the play screen and waits off-screen until
 * Fire launches it from the player ship along the ship's heading. After launch it moves a fixed
 * step on each update. Once it leaves the viewport it is hidden, disposed and removed from the
 * ship's torpedo list. Its public rotated rectangle is moved and turned with the sprite on each
 * update.
 */
using System;
using System.Collections.Generic;
using Infrastructure.ObjectModel;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using StarTrekGameAndroid.GameScreens;
using StarTrekGameAndroid.Systems;
using Infrastructure.ObjectModel.Screens;

namespace StarTrekGameAndroid.GameObjects.Items
{
    class Torpedo : Sprite
    {
        private const string k_AssetName = @"InGameObjects\Weapons\Torpedos\PhotonTorpedo";
        /// <summary>
        /// Kept as the base screen type, but every use casts it to PlayScreen, so the screen passed
        /// in must be a PlayScreen.
        /// </summary>
        private GameScreen m_PlayScreen;
        private Game m_Game;
        public RotatedRectangle m_TorpedoRotatedRectangle;

        public Torpedo(Game i_Game, GameScreen i_PlayScreen)
            : base(k_AssetName, i_Game)
        {
            m_PlayScreen = i_PlayScreen;
            m_Game = i_Game;
            Visible = false;
            m_PlayScreen.Add(this);  
        }

        public override void Initialize()
        {
            base.Initialize();

            Scales *= (m_Game as StarTrekAndroidGame).scaleToScreenResolution();
            // Parks the torpedo two viewport sizes up and left of the origin, out of view, until
            // Fire places it.
            Position = new Vector2( -GraphicsDevice.Viewport.Width * 2, -GraphicsDevice.Viewport.Height * 2);
            m_TorpedoRotatedRectangle = new RotatedRectangle(new Rectangle((int)Position.X, (int)Position.Y, (int)Width, (int)Height), 0);
            m_TorpedoRotatedRectangle.Origin = RotationOrigin;
        }
        public void Fire()
        {
            (m_Game as StarTrekAndroidGame).GameSounds.PlayerShipFiringTorpedoSound();
            
            this.Visible = true;
            // The ship's unit heading times half the torpedo width, added whole to Position on
            // each update with no use of elapsed time; a 40-wide torpedo at rotation 0 moves 20
            // pixels right per update.
            Velocity = new Vector2((float)Math.Cos((m_PlayScreen as PlayScreen).m_EnterpriseD.Rotation), (float)Math.Sin((m_PlayScreen as PlayScreen).m_EnterpriseD.Rotation)) * Width / 2;
            // The ship X terms cancel to half the ship width, so the start is half a ship width
            // ahead along the heading plus a one-pixel perpendicular offset; at rotation 0 it is
            // (X + Width/2, Y + 1).
            Position = new Vector2(((float)Math.Cos((m_PlayScreen as PlayScreen).m_EnterpriseD.Rotation) *
                                    ((m_PlayScreen as PlayScreen).m_EnterpriseD.Position.X + (m_PlayScreen as PlayScreen).m_EnterpriseD.Width / 2 - (m_PlayScreen as PlayScreen).m_EnterpriseD.Position.X) - 
                                    (float)Math.Sin((m_PlayScreen as PlayScreen).m_EnterpriseD.Rotation) + (m_PlayScreen as PlayScreen).m_EnterpriseD.Position.X),
                                    ((float)Math.Sin((m_PlayScreen as PlayScreen).m_EnterpriseD.Rotation) *
                                    ((m_PlayScreen as PlayScreen).m_EnterpriseD.Position.X + (m_PlayScreen as PlayScreen).m_EnterpriseD.Width / 2 - (m_PlayScreen as PlayScreen).m_EnterpriseD.Position.X) +
                                    (float)Math.Cos((m_PlayScreen as PlayScreen).m_EnterpriseD.Rotation) + (m_PlayScreen as PlayScreen).m_EnterpriseD.Position.Y));

            // A touch in the right half of the weapon controls at the moment of firing restarts
            // the torpedo at the ship's position and reverses its direction.
            foreach (TouchLocation t in TouchPanel.GetState())
            {
                if (t.Position.X > (m_PlayScreen as PlayScreen).m_WeaponControls.Position.X + (m_PlayScreen as PlayScreen).m_WeaponControls.Width / 2 &&
                    t.Position.X < (m_PlayScreen as PlayScreen).m_WeaponControls.Position.X + (m_PlayScreen as PlayScreen).m_WeaponControls.Width &&
                    t.Position.Y > (m_PlayScreen as PlayScreen).m_WeaponControls.Position.Y &&
                    t.Position.Y < (m_PlayScreen as PlayScreen).m_WeaponControls.Position.Y + (m_PlayScreen as PlayScreen).m_WeaponControls.Height)
                {
                    Position = (m_PlayScreen as PlayScreen).m_EnterpriseD.Position;
                    Velocity *= -1;
                }
            }
        }
        public override void Update(GameTime gameTime)
        {
            Position = Position + Velocity;
            m_TorpedoRotatedRectangle.ChangePosition((int)Position.X, (int)Position.Y);
            m_TorpedoRotatedRectangle.Rotation = Rotation;
            if (Position.X < 0 || Position.Y < 0 || Position.X > GraphicsDevice.Viewport.Width || Position.Y > GraphicsDevice.Viewport.Height)
            {
                Visible = false;
                Enabled = false;
                Dispose();   
                (m_PlayScreen as PlayScreen).m_EnterpriseD.m_Torpedos.Remove(this);               
            }    
            base.Update(gameTime);
        }        
    }
}
