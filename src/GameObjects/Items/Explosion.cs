using Infrastructure.ObjectModel;
using Infrastructure.ObjectModel.Screens;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using StarTrekGameAndroid.GameScreens;
using StarTrekGameAndroid.Systems;
using System;

namespace StarTrekGameAndroid.GameObjects.Items
{
    /// <summary>
    /// Plays a 35-frame horizontal animation strip once, then hides, disables and disposes itself.
    /// </summary>
    class Explosion : Sprite
    {
        private const string k_AssetName = @"InGameObjects\explosion720P"; 
        private int m_SourceRectangleXPositionChange;
        private float timer = 0f;
        private float timeBetweenFrames;
        private float currentFrame;
        private Vector2 m_newPosition;
        private Vector2 m_newScales;
        private Game m_Game;
        private Random m_random = new Random();

        public Explosion(Game i_Game, Vector2 i_Position, Vector2 i_Scales, int i_ExplosionSpeed)
            : base(k_AssetName, i_Game)
        {
            m_Game = i_Game;
            m_newPosition = i_Position;
            m_newScales = i_Scales;
            DrawOrder = 0;
            timer = 0f;
            // Frame time is in milliseconds, compared against accumulated ElapsedGameTime.
            timeBetweenFrames = i_ExplosionSpeed;
            currentFrame = 1;
        }

        protected override void InitSourceRectangle()
        {
            base.InitSourceRectangle();
            Scales = m_newScales * (m_Game as StarTrekAndroidGame).scaleToScreenResolution(); // 35 frames
            Position = m_newPosition;
            // Step between frames, one frame of the strip in texture pixels whatever the scale; with
            // a 3500-wide strip it is 100.
            m_SourceRectangleXPositionChange = (int)(WidthBeforeScale / 35);
            // Starts at the first frame, with the width cut to one frame.
            SourceRectangle = new Rectangle(0, 0, SourceRectangle.Width / 35, SourceRectangle.Height);
        }

        public override void Update(GameTime gameTime)
        {
          
            // Code for the fire
            timer = timer + (float)gameTime.ElapsedGameTime.TotalMilliseconds;
            // At most one frame advances per update, so a frame time shorter than the update
            // interval still steps once per update.
            if (timer > timeBetweenFrames) // if certain time has elapsed
            {
                SourceRectangle = new Rectangle(SourceRectangle.X + m_SourceRectangleXPositionChange, 0, SourceRectangle.Width, SourceRectangle.Height);
                currentFrame++;
                timer = 0f;
            }
            // After 35 advances the source rectangle has left the strip, so the sprite removes
            // itself.
            if (currentFrame > 35) // if currentFrame is more than 35, we have run out of animation
            {
                Visible = false;
                Enabled = false;
                // Update continues into base.Update after Dispose in the same call.
                Dispose();
            }
            base.Update(gameTime);
        }

        
    }
}
