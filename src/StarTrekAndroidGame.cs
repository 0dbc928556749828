/*
 * Sets up the MonoGame game that the activity runs. The constructor creates the graphics, input
 * and screen managers and a second content manager for sounds, fixes full-screen landscape, and
 * makes PlayScreen the first screen. Initialize enables touch gestures, and LoadContent creates
 * the sound system, so GameSounds is null until content loads. scaleToScreenResolution gives the
 * factors that map art drawn for 2560 by 1440 onto the current viewport.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Util;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Audio;
using Infrastructure.ObjectModel;
using Infrastructure.Managers;
using Infrastructure.ObjectModel.Screens;
using InvadersAndroidGame.GameObjects.Systems;
using StarTrekGameAndroid.Systems;
using StarTrekGameAndroid.GameScreens;
using StarTrekGameAndroid.GameObjects;

namespace StarTrekGameAndroid
{
    public class StarTrekAndroidGame : Microsoft.Xna.Framework.Game
    {
        public GraphicsDeviceManager graphics;
        public ScreensMananger m_ScreensMananger;
        InputManager m_InputManager;
        SoundSystem m_GameSounds;
        public ContentManager m_SoundsContentManager;
        public int m_Score = 0;
        readonly int VOICE;
        private Android.Content.Intent Results;
        public Activity1 m_MainActivity;


        public SoundSystem GameSounds
        {
            get { return m_GameSounds; }
            set { m_GameSounds = value; }
        }

        public StarTrekAndroidGame(Activity1 i_MainActivity)
        {
            m_MainActivity = i_MainActivity;
            graphics = new GraphicsDeviceManager(this);
            m_InputManager = new InputManager(this);
            Content.RootDirectory = "Content";
            //creating the overallmanager
            m_ScreensMananger = new ScreensMananger(this);
            // This is a separate loader that shares the main service provider and root folder, so
            // sounds can be unloaded apart from other content.
            m_SoundsContentManager = new ContentManager(Content.ServiceProvider, Content.RootDirectory);
            graphics.IsFullScreen = true;
            graphics.SupportedOrientations = DisplayOrientation.LandscapeRight | DisplayOrientation.LandscapeLeft;
            // The first screen is set in the constructor, before Initialize and LoadContent have
            // run.
            m_ScreensMananger.SetCurrentScreen(new PlayScreen(this));
        }


        protected override void Initialize()
        {
            TouchPanel.EnableMouseTouchPoint = true;
            // Only these gesture types are reported by TouchPanel, and the mouse settings let a
            // mouse stand in for touch.
            TouchPanel.EnabledGestures = GestureType.Hold | GestureType.HorizontalDrag | GestureType.FreeDrag | GestureType.Tap;
            TouchPanel.EnableMouseGestures = true;
            base.Initialize();
        }
        //added after testing it on galaxytab2 all textures now match to screen resolution

        static int m_OriginalGraphicHeightResolution = 1440;
        static int m_OriginalGraphicWidthResolution = 2560;

        //method to return a vecter which takes the original screen resoultion scales it to the current one
        public Vector2 scaleToScreenResolution()
        {
            // Each axis is scaled separately, so the aspect ratio can change: a 1280 by 800
            // viewport gives 0.5 across and about 0.556 down.
            float ScaleX = (float)GraphicsDevice.Viewport.Width / m_OriginalGraphicWidthResolution;
            float ScaleY = (float)GraphicsDevice.Viewport.Height / m_OriginalGraphicHeightResolution;
            return new Vector2(ScaleX, ScaleY);
        }

        protected override void LoadContent()
        {
            m_GameSounds = new SoundSystem(this);

            base.LoadContent();
        }
    }
}
