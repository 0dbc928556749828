/*
 * Runs one round of a touch-and-voice space game: the constructor builds the background, ship,
 * asteroid field and UI sprites, and Initialize scales and places the UI against the viewport.
 * Each Update first handles any pending recognized voice text, then spawns asteroid waves on a
 * timer and blinks the thumbstick textures. It then reads touches for the console and the two
 * sticks, and refreshes the weapon UI when a switch flag is raised. Voice branches and console
 * taps share that flag and the ship's weapon booleans, and Update consumes the flag once. When the
 * hull drops below 0.1, a timed destruction sequence tears down the UI and ends by installing a
 * fresh PlayScreen. Draw overlays the score and torpedo count with its own SpriteBatch after the
 * components are drawn.
 */
namespace StarTrekGameAndroid.GameScreens
{
    #region Using Directives

    using System;
    using Android.Widget;
    using Android.OS;
    using Android.Content;
    using Android.Speech.Tts;
    using Android.App;
    using Android.Runtime;

    using Infrastructure.ObjectModel;
    using Infrastructure.ObjectModel.Screens;

    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Audio;
    using Microsoft.Xna.Framework.Content;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;
    using Microsoft.Xna.Framework.Input.Touch;

    using StarTrekGameAndroid.GameObjects;
    using StarTrekGameAndroid.GameObjects.Spaceships;
    using StarTrekGameAndroid.GameObjects.Items;
    using StarTrekGameAndroid.Systems;



    #endregion
    /// <summary>
    /// A game screen whose components are added in the constructor. Gameplay state lives partly
    /// here (timers, flags) and partly on the ship object, whose hull value decides between play
    /// and destruction.
    /// </summary>
    class PlayScreen : GameScreen
    {
        #region Fields and Initialization
        private Game m_Game;
        /// <summary>
        /// Seconds of game time between asteroid waves; compared against
        /// m_TimeCounterForGeneratingNewAsteroid in Update.
        /// </summary>
        private float m_TimeForGeneratingNewAsteroid = 7.8f;
        private CollisionSystem m_CollisionSystem = new CollisionSystem();
        /// <summary>
        /// The ship's m_Hull gates console touch handling (above 0.1) and starts the destruction
        /// sequence (below 0.1). Voice commands also write its acceleration and weapon flags.
        /// </summary>
        public EnterpriseD m_EnterpriseD;
        public Background m_Background;
        public AsteroidField m_AsteroidField;
        /// <summary>
        /// Shared generator for the background choice and the size of each asteroid wave.
        /// </summary>
        private Random m_Random = new Random();
        private Sprite m_HelmControls;
        public Sprite m_WeaponControls;
        private Sprite m_ComputerConsole;
        private Sprite m_LEFTthumbstick;
        private Sprite m_RIGHTthumbstick;
        /// <summary>
        /// Positioned inside m_HullMeterFrame, which is itself positioned from the console, so the
        /// console must be placed first.
        /// </summary>
        public Sprite m_HullMeter;
        public Sprite m_HullMeterFrame;


        /// <summary>
        /// Hold the touch point each stick follows this frame; Update resets both off-screen before
        /// scanning touches.
        /// </summary>
        private Vector2 m_touchPositionLeft;
        private Vector2 m_touchPositionRight;

        /// <summary>
        /// Each counter accumulates seconds of game time and is reset by its own logic in Update.
        /// </summary>
        private float m_TimeCounterForGeneratingNewAsteroid = 0;
        private float m_TimeCounterForSwitchingUILights = 0;
        private float m_TimeCounterForShipDestruction = 0;


        
        private float m_TimeCounterForShipDestructionExplosionsSound = 0;
        /// <summary>
        /// Loaded in LoadContent and used by Draw for both the score text and the torpedo count.
        /// </summary>
        public SpriteFont m_ShipHullText;
        /// <summary>
        /// Separate batch so the score text is drawn in its own Begin/End pass after the screen's
        /// components.
        /// </summary>
        private SpriteBatch m_UISpriteBatch;
        /// <summary>
        /// Replaced by the instance the Multiplayer activity hands back after the "one" voice
        /// command; the destruction sequence calls leaveRoom on whichever instance is held.
        /// </summary>
        private Multiplayer m_Multiplayer = new Multiplayer();
        /// <summary>
        /// Guards the one-time teardown at the start of the destruction sequence, so the ad,
        /// destroyShip and the sprite disposal run once per screen.
        /// </summary>
        private bool isAdViewed = false;

        /// <summary>
        /// Set when the final large explosion fires, both to keep it to one and to allow the
        /// restart after 6 seconds.
        /// </summary>
        private bool isLastBigShipExplosion = false;
        /// <summary>
        /// Unlike the other counters this one is in milliseconds, and it is reset after each small
        /// explosion.
        /// </summary>
        private float m_ShipExplodingTimer = 0;
        


        /// <summary>
        /// Creates and registers the components; sizes and positions are left to Initialize, after
        /// scaling.
        /// </summary>
        public PlayScreen(Game i_Game)
            : base(i_Game)
        {
            m_Game = i_Game;


            // Random.Next(1, 5) excludes 5, so the background asset is one of Background1 through
            // Background4.
            m_Background = new Background(Game, string.Format(@"InGameObjects\Backgrounds\Background{0}", m_Random.Next(1, 5)), 1f);
            this.Add(m_Background);
            m_EnterpriseD = new EnterpriseD(Game, this);

            this.Add(m_EnterpriseD);

            // The field receives this screen but is not added here as a component; asteroids come
            // from its generateRandomIncomingAsteroids calls in Initialize and Update.
            m_AsteroidField = new AsteroidField(Game, this);
            
            m_HelmControls = new Sprite(@"Systems\UI\helmcontrols", Game); 
            this.Add(m_HelmControls);

            m_WeaponControls = new Sprite(@"Systems\UI\weaponcontrols", Game);
            this.Add(m_WeaponControls);

            m_ComputerConsole = new Sprite(@"Systems\UI\ComputerConsolePhaserSelected", Game);
            this.Add(m_ComputerConsole);

            m_HullMeterFrame = new Sprite(@"Systems\UI\HullMeterFrame", Game);
            this.Add(m_HullMeterFrame);                
            // The frame is tinted red and the meter green, with the meter drawn over the frame.
            m_HullMeterFrame.TintColor = Color.Red;

            m_HullMeter = new Sprite(@"Systems\UI\HullMeter", Game);
            this.Add(m_HullMeter); 
            m_HullMeter.TintColor = Color.LawnGreen;

            m_LEFTthumbstick = new Sprite(@"Systems\UI\LEFTthumbstick", Game);
            this.Add(m_LEFTthumbstick);

            m_RIGHTthumbstick = new Sprite(@"Systems\UI\RIGHTthumbstick", Game);
            this.Add(m_RIGHTthumbstick);





        }

        /// <summary>
        /// base.Initialize runs first. Positions below are computed after every Scales
        /// multiplication, because they read Width and Height.
        /// </summary>
        public override void Initialize()
        {

            base.Initialize();

            m_HelmControls.Scales = m_HelmControls.Scales * (m_Game as StarTrekAndroidGame).scaleToScreenResolution();
            m_WeaponControls.Scales = m_WeaponControls.Scales * (m_Game as StarTrekAndroidGame).scaleToScreenResolution();
            m_ComputerConsole.Scales = m_ComputerConsole.Scales * (m_Game as StarTrekAndroidGame).scaleToScreenResolution();
            m_HullMeter.Scales = m_HullMeter.Scales * (m_Game as StarTrekAndroidGame).scaleToScreenResolution();
            m_HullMeterFrame.Scales = m_HullMeterFrame.Scales * (m_Game as StarTrekAndroidGame).scaleToScreenResolution();
            m_LEFTthumbstick.Scales = m_LEFTthumbstick.Scales * (m_Game as StarTrekAndroidGame).scaleToScreenResolution();
            m_RIGHTthumbstick.Scales = m_RIGHTthumbstick.Scales * (m_Game as StarTrekAndroidGame).scaleToScreenResolution();
            // Helm sits at the left, lifted off the bottom by a twentieth of the viewport height.
            // Example: viewport height 1080 and helm height 300 give Y = 1080 - 300 - 54 = 726.
            m_HelmControls.Position = new Vector2(m_HelmControls.Position.X, GraphicsDevice.Viewport.Height - m_HelmControls.Height - GraphicsDevice.Viewport.Height/20);
            // Weapon controls are right-aligned with the same bottom margin as the helm.
            m_WeaponControls.Position = new Vector2(GraphicsDevice.Viewport.Width - m_WeaponControls.Width, GraphicsDevice.Viewport.Height - m_WeaponControls.Height - GraphicsDevice.Viewport.Height/20);
            // Console is centred on three-quarters of the viewport width at the top edge. Example:
            // width 1920 and console width 600 give X = 1440 - 300 = 1140.
            m_ComputerConsole.Position = new Vector2((GraphicsDevice.Viewport.Width)*.75f - m_ComputerConsole.Width/2, 0);
            // Fractions of the console size place the hull frame over its artwork, and the meter
            // is nudged inside the frame the same way.
            m_HullMeterFrame.Position = new Vector2(m_ComputerConsole.Position.X + m_ComputerConsole.Width*.218f, m_ComputerConsole.Position.Y + m_ComputerConsole.Height*.25f);
            m_HullMeter.Position = new Vector2(m_HullMeterFrame.Position.X + (m_HullMeterFrame.Width*.0045f), m_HullMeterFrame.Position.Y + m_HullMeterFrame.Height*.1428f);

            // Two waves are queued at start so the field is not empty before the first timed wave.
            m_AsteroidField.generateRandomIncomingAsteroids();
            m_AsteroidField.generateRandomIncomingAsteroids();
            
           
            
            // Right stick reach scales with the horizontal screen factor; a factor of 1.5 gives
            // 220 * 1.5 = 330.
            TouchTwinStick.maxLeftThumbstickDistance = 1f;
            TouchTwinStick.maxRightThumbstickDistance = 220 * (m_Game as StarTrekAndroidGame).scaleToScreenResolution().X;
            // Left stick centre comes from the helm's size alone, while the right stick centre
            // uses the weapon controls' position plus half their size.
            TouchTwinStick.LeftThumbstickCenter = new Vector2(m_HelmControls.Width / 2, m_HelmControls.Height / 2);
            TouchTwinStick.RightThumbstickCenter = new Vector2(m_WeaponControls.Position.X + (m_WeaponControls.Width / 2), m_WeaponControls.Position.Y + m_WeaponControls.Height / 2);
        
            // One update applies the values just set before any touch arrives.
            TouchTwinStick.Update();
        }
        /// <summary>
        /// The batch and font are created before base.LoadContent, so Draw can rely on them.
        /// </summary>
        protected override void LoadContent()
        {   

            m_UISpriteBatch = new SpriteBatch(GraphicsDevice);
            m_ShipHullText = m_Game.Content.Load<SpriteFont>(@"Systems\UI\ShipHull");

            base.LoadContent();
        }
        #endregion
        #region MethodsAndEvents
        /// <summary>
        /// Adds one explosion at a random point inside the sprite's bounding box. Random.Next
        /// excludes its upper bound, and returns startX when a width under 1 makes both bounds
        /// equal.
        /// </summary>
        public void RandomExplosionsOnSprite(Sprite i_sprite)
        {
            Random ran = new Random();
            int startX = (int)i_sprite.Position.X;
            int endX = (int)(i_sprite.Position.X + i_sprite.Width);
            int randomPositionX = ran.Next(startX, endX);

            int startY = (int)i_sprite.Position.Y;
            int endY = (int)(i_sprite.Position.Y + i_sprite.Height);
            int randomPositionY = ran.Next(startY, endY);

            this.Add(new Explosion(m_Game, new Vector2(randomPositionX, randomPositionY), new Vector2(1),13));

        }
        /// <summary>
        /// Raised by voice commands and console taps that change weapon mode; Update's weapons
        /// region reloads the UI textures and plays a sound once, then clears it.
        /// </summary>
        private bool m_isWeaponSwitched = false;
        /// <summary>
        /// Matches the lowercased recognized text exactly against fixed phrases, and the first
        /// matching branch wins. Each matched branch clears m_textInput, while the fallback leaves
        /// it unchanged. The ship's m_isTorpedo and m_isBeamPhaser encode three modes: torpedo,
        /// phaser, or neither for the tractor beam.
        /// </summary>
        public void VoiceCommands()
        {
            if ((m_Game as StarTrekAndroidGame).m_MainActivity.m_textInput.ToLower() == "exit" || (m_Game as StarTrekAndroidGame).m_MainActivity.m_textInput.ToLower() == "terminate" || (m_Game as StarTrekAndroidGame).m_MainActivity.m_textInput.ToLower() == "end program")
            {
                // Stops the game loop and finishes the hosting activity.
                m_Game.Exit();
                (m_Game as StarTrekAndroidGame).m_MainActivity.Finish();
                (m_Game as StarTrekAndroidGame).m_MainActivity.m_textInput = "";
            }
            else if ((m_Game as StarTrekAndroidGame).m_MainActivity.m_textInput.ToLower() == "condition red" || (m_Game as StarTrekAndroidGame).m_MainActivity.m_textInput.ToLower() == "red alert")
            {

                (m_Game as StarTrekAndroidGame).GameSounds.RedAlertSound();
                (m_Game as StarTrekAndroidGame).m_MainActivity.m_textInput = "";
                Toast.MakeText((m_Game as StarTrekAndroidGame).m_MainActivity, "Red alert!", ToastLength.Long).Show();

                // QueueMode.Flush drops any speech still queued, so only the latest response is
                // heard.
                Activity1.textToSpeech.Speak("Red alert!", QueueMode.Flush, null);

            }
            else if ((m_Game as StarTrekAndroidGame).m_MainActivity.m_textInput.ToLower() == "self destruct")
            {
                Activity1.textToSpeech.Speak("self destruct initiated.", QueueMode.Flush, null);
                // Hull 0 is below 0.1, so the next Update starts the destruction sequence.
                m_EnterpriseD.m_Hull = 0;
                (m_Game as StarTrekAndroidGame).m_MainActivity.m_textInput = "";

            }
            else if ((m_Game as StarTrekAndroidGame).m_MainActivity.m_textInput.ToLower() == "one third impulse" || (m_Game as StarTrekAndroidGame).m_MainActivity.m_textInput.ToLower() == "low speed")
            {
                Activity1.textToSpeech.Speak("one third impulse.", QueueMode.Flush, null);
                // Impulse levels set acceleration as ship width divided by a constant, so a larger
                // divisor means slower. Example width 300: 300/9000 ≈ 0.033 here, then ≈ 0.043,
                // 0.06 and 0.1 for half, three quarters and full.
                m_EnterpriseD.acceleration = m_EnterpriseD.Width / 9000f;
                (m_Game as StarTrekAndroidGame).m_MainActivity.m_textInput = "";
                Toast.MakeText((m_Game as StarTrekAndroidGame).m_MainActivity, "1/3 impulse", ToastLength.Long).Show();

            }
            else if ((m_Game as StarTrekAndroidGame).m_MainActivity.m_textInput.ToLower() == "half impulse")
            {
                Activity1.textToSpeech.Speak("half impulse.", QueueMode.Flush, null);
                m_EnterpriseD.acceleration = m_EnterpriseD.Width / 7000f;
                (m_Game as StarTrekAndroidGame).m_MainActivity.m_textInput = "";
                Toast.MakeText((m_Game as StarTrekAndroidGame).m_MainActivity, "1/2 impulse", ToastLength.Long).Show();
            }
            else if ((m_Game as StarTrekAndroidGame).m_MainActivity.m_textInput.ToLower() == "three quarters impulse")
            {
                Activity1.textToSpeech.Speak("three quarters impulse.", QueueMode.Flush, null);
                m_EnterpriseD.acceleration = m_EnterpriseD.Width / 5000f;
                (m_Game as StarTrekAndroidGame).m_MainActivity.m_textInput = "";
                Toast.MakeText((m_Game as StarTrekAndroidGame).m_MainActivity, "3/4 impulse", ToastLength.Long).Show();
            }
            else if ((m_Game as StarTrekAndroidGame).m_MainActivity.m_textInput.ToLower() == "damage report" || (m_Game as StarTrekAndroidGame).m_MainActivity.m_textInput.ToLower() == "report")
            {
                // Math.Floor drops the fraction, so a hull of 57.8 is spoken as "hull at 57
                // percent."
                Activity1.textToSpeech.Speak("hull at " + Math.Floor(m_EnterpriseD.m_Hull) + " percent.", QueueMode.Flush, null);
                (m_Game as StarTrekAndroidGame).m_MainActivity.m_textInput = "";

            }
            else if ((m_Game as StarTrekAndroidGame).m_MainActivity.m_textInput.ToLower() == "full impulse" || (m_Game as StarTrekAndroidGame).m_MainActivity.m_textInput.ToLower() == "full speed")
            {
                Activity1.textToSpeech.Speak("full impulse.", QueueMode.Flush, null);
                m_EnterpriseD.acceleration = m_EnterpriseD.Width / 3000f;
                (m_Game as StarTrekAndroidGame).m_MainActivity.m_textInput = "";
                Toast.MakeText((m_Game as StarTrekAndroidGame).m_MainActivity, "Full impulse", ToastLength.Long).Show();
            }
            else if ((m_Game as StarTrekAndroidGame).m_MainActivity.m_textInput.ToLower() == "leaderboard" || (m_Game as StarTrekAndroidGame).m_MainActivity.m_textInput.ToLower() == "scores")
            {
                (m_Game as StarTrekAndroidGame).m_MainActivity.m_textInput = "";

                // With a connected client, the leaderboard intent is launched for a result.
                // Otherwise a dialog offers to connect.
                if (Activity1.googleapiclient.IsConnected)
                {
                    Intent it = Android.Gms.Games.GamesClass.Leaderboards.GetLeaderboardIntent(Activity1.googleapiclient, "YOUR_LEADERBOARD_ID", 2, 0);
                    Microsoft.Xna.Framework.Game.Activity.StartActivityForResult(it, 9002);

                }
                else
                {
                    // The screen is disabled while the dialog is open, and each button turns it
                    // back on, as does dismissing the dialog without pressing a button.
                    this.Enabled = false;
                    AlertDialog dialog = new AlertDialog.Builder(Microsoft.Xna.Framework.Game.Activity).Create();
                    dialog.SetTitle("Not Connected");
                    dialog.SetMessage("You must be logged in with google in order to view leaderboard and achievements.");

                    dialog.SetButton("Login",
                    (senderAlert, args) =>
                    {
                        this.Enabled = true;
                        (m_Game as StarTrekAndroidGame).GameSounds.ButtonSoundRandom();
                        // Login only begins connecting; the leaderboard opens only if the command
                        // is spoken again after the client connects.
                        Activity1.googleapiclient.Connect();
                    });



                    dialog.SetButton2("Cancel",
                     (senderAlert, args) =>
                     {
                         this.Enabled = true;
                         (m_Game as StarTrekAndroidGame).GameSounds.ButtonSoundRandom();
                     });
                    dialog.CancelEvent += (senderAlert, args) => this.Enabled = true;
                    dialog.Show();
                }

            }
            else if ((m_Game as StarTrekAndroidGame).m_MainActivity.m_textInput.ToLower() == "one")
            {
                (m_Game as StarTrekAndroidGame).m_MainActivity.m_textInput = "";
                // The callback hands this screen and the game to the Multiplayer activity once
                // navigation to it finishes, and has that activity invite the players.
                Activity1.NavigationBridge.FinishedNavigating = delegate(object multiplayer)
                {
                    // The held m_Multiplayer and the main activity's reference both point at the
                    // returned instance, so later leaveRoom calls reach it.
                    Multiplayer m = (Multiplayer)multiplayer;
                    (m_Game as StarTrekAndroidGame).m_MainActivity.m_Multiplayer = m_Multiplayer = m;
                    m.m_Game = this.m_Game;
                    m.m_PlayScreen = this;
                    m.invitePlayers();
                };
                // The callback is assigned before StartActivity, so it is in place by the time
                // navigation to the Multiplayer activity finishes.
                Intent it = new Intent((base.Game as StarTrekAndroidGame).m_MainActivity, typeof(Multiplayer));
                (base.Game as StarTrekAndroidGame).m_MainActivity.StartActivity(it);




            }
            else if ((m_Game as StarTrekAndroidGame).m_MainActivity.m_textInput.ToLower() == "what can i say" || (m_Game as StarTrekAndroidGame).m_MainActivity.m_textInput.ToLower() == "help" || (m_Game as StarTrekAndroidGame).m_MainActivity.m_textInput.ToLower() == "instructions")
            {
                // The screen stays disabled until OK or a dismissal re-enables it.
                this.Enabled = false;
                (m_Game as StarTrekAndroidGame).m_MainActivity.m_textInput = "";
                AlertDialog dialog = new AlertDialog.Builder(Microsoft.Xna.Framework.Game.Activity).Create();
                dialog.SetTitle("Voice Commands");
                // The dialog text mirrors the phrases matched in this method, so a new voice
                // branch needs a line here as well.
                dialog.SetMessage("Leaderboard\r\nScores\r\nDamage report\r\nReport\r\nSwitch weapon\r\nPhasers\r\nCharge phasers\r\nTorpedoes\r\nTorpedo\r\nLoad torpedoes\r\nTractor beam\r\nLow speed\r\nOne third impulse\r\nHalf impulse\r\nThree quarters impulse\r\nFull impulse\r\nFull speed\r\nRed alert\r\nCondition red\r\nSelf destruct\r\nTerminate\r\nEnd program\r\nExit\r\nInstall voice (if you can't hear the computer)");
                dialog.SetButton2("OK",

                 (senderAlert, args) =>
                 {
                     this.Enabled = true;
                     (m_Game as StarTrekAndroidGame).GameSounds.ButtonSoundRandom();

                 });
                dialog.CancelEvent += (senderAlert, args) => this.Enabled = true;
                dialog.Show();
            }
            else if ((m_Game as StarTrekAndroidGame).m_MainActivity.m_textInput.ToLower() == "install voice")
            {
                (m_Game as StarTrekAndroidGame).m_MainActivity.m_textInput = "";
                AlertDialog dialog = new AlertDialog.Builder(Microsoft.Xna.Framework.Game.Activity).Create();
                this.Enabled = false;
                dialog.SetTitle("Install computer voice");
                dialog.SetMessage("Hello Captain,\r\n                If you would like to hear the ship's computer speak, please install the English (US) voice pack on your phone.");
                dialog.SetButton("Install", (senderAlert, args) =>
                {
                    (m_Game as StarTrekAndroidGame).GameSounds.ButtonSoundRandom();
                    Intent installIntent = new Intent();
                    // This is Android's standard action for asking the text-to-speech engine to
                    // install voice data.
                    installIntent.SetAction("android.speech.tts.engine.INSTALL_TTS_DATA");
                    (m_Game as StarTrekAndroidGame).m_MainActivity.StartActivity(installIntent);
                    // The screen is re-enabled right after the install activity is started, not
                    // when it returns.
                    this.Enabled = true;
                });

                dialog.SetButton2("Cancel", (senderAlert, args) =>
                {
                    (m_Game as StarTrekAndroidGame).GameSounds.ButtonSoundRandom();
                    this.Enabled = true;
                });
                dialog.CancelEvent += (senderAlert, args) => this.Enabled = true;

                dialog.Show();
            }
            else if ((m_Game as StarTrekAndroidGame).m_MainActivity.m_textInput.ToLower() == "torpedoes" || (m_Game as StarTrekAndroidGame).m_MainActivity.m_textInput.ToLower() == "torpedo" || (m_Game as StarTrekAndroidGame).m_MainActivity.m_textInput.ToLower() == "load torpedoes")
            {
                Activity1.textToSpeech.Speak("Torpedoes loaded!", QueueMode.Flush, null);
                (m_Game as StarTrekAndroidGame).m_MainActivity.m_textInput = "";
                // Torpedo mode clears the phaser flag so that only one mode is set at a time.
                m_EnterpriseD.m_isTorpedo = true;
                m_EnterpriseD.m_isBeamPhaser = false;
                Toast.MakeText((m_Game as StarTrekAndroidGame).m_MainActivity, "Torpedoes loaded!", ToastLength.Long).Show();
                m_isWeaponSwitched = true;



            }
            else if ((m_Game as StarTrekAndroidGame).m_MainActivity.m_textInput.ToLower() == "phasers" || (m_Game as StarTrekAndroidGame).m_MainActivity.m_textInput.ToLower() == "charge phasers")
            {
                Activity1.textToSpeech.Speak("Phasers charged!", QueueMode.Flush, null);
                (m_Game as StarTrekAndroidGame).m_MainActivity.m_textInput = "";
                m_EnterpriseD.m_isTorpedo = false;
                m_EnterpriseD.m_isBeamPhaser = true;
                Toast.MakeText((m_Game as StarTrekAndroidGame).m_MainActivity, "Phasers charged!", ToastLength.Long).Show();
                m_isWeaponSwitched = true;


            }
            else if ((m_Game as StarTrekAndroidGame).m_MainActivity.m_textInput.ToLower() == "switch weapon")
            {
                (m_Game as StarTrekAndroidGame).m_MainActivity.m_textInput = "";
                // Toggles only between torpedoes and phasers. From tractor beam, where m_isTorpedo
                // is false, it goes to phasers.
                if (m_EnterpriseD.m_isTorpedo)
                {

                    m_EnterpriseD.m_isTorpedo = false;
                    m_EnterpriseD.m_isBeamPhaser = true;
                    Toast.MakeText((m_Game as StarTrekAndroidGame).m_MainActivity, "Phasers charged!", ToastLength.Long).Show();
                    Activity1.textToSpeech.Speak("Phasers charged!", QueueMode.Flush, null);
                    m_isWeaponSwitched = true;
                }
                else
                {
                    m_EnterpriseD.m_isTorpedo = true;
                    m_EnterpriseD.m_isBeamPhaser = false;
                    Toast.MakeText((m_Game as StarTrekAndroidGame).m_MainActivity, "Torpedoes loaded!", ToastLength.Long).Show();
                    Activity1.textToSpeech.Speak("Torpedoes loaded!", QueueMode.Flush, null);
                    m_isWeaponSwitched = true;
                }

            }
            else if ((m_Game as StarTrekAndroidGame).m_MainActivity.m_textInput.ToLower() == "tractor beam")
            {
                // Both flags false is the tractor-beam mode that the weapons region in Update
                // picks up.
                m_EnterpriseD.m_isTorpedo = false;
                m_EnterpriseD.m_isBeamPhaser = false;
                Toast.MakeText((m_Game as StarTrekAndroidGame).m_MainActivity, "Tractor beam Engaged!", ToastLength.Long).Show();
                Activity1.textToSpeech.Speak("Tractor beam Engaged!", QueueMode.Flush, null);
                (m_Game as StarTrekAndroidGame).m_MainActivity.m_textInput = "";
                m_isWeaponSwitched = true;
            }
            else
            {
                // The spoken reply and the toast use different wording.
                Activity1.textToSpeech.Speak("Unknown command.", QueueMode.Flush, null);
                Toast.MakeText((m_Game as StarTrekAndroidGame).m_MainActivity, "Unable to comply", ToastLength.Long).Show();

            }

        }

        /// <summary>
        /// Order per frame: voice, asteroid timer, stick blinking, touch handling, stick placement,
        /// weapon UI refresh, destruction sequence, and base.Update last, so the components see
        /// this frame's changes.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            // m_Result is set outside this screen when recognized text is ready; clearing it here
            // means each result is processed once.
            if ((m_Game as StarTrekAndroidGame).m_MainActivity.m_Result)
            {
                VoiceCommands();
                (m_Game as StarTrekAndroidGame).m_MainActivity.m_Result = false;
            }
            // All four control sprites are kept at layer depth 1 on every frame.
            m_HelmControls.LayerDepth = 1;
            m_WeaponControls.LayerDepth = 1;
            m_LEFTthumbstick.LayerDepth = 1;
            m_RIGHTthumbstick.LayerDepth = 1;
            #region generatingNewAsteroids

            m_TimeCounterForGeneratingNewAsteroid += (float)gameTime.ElapsedGameTime.TotalSeconds;
            m_TimeCounterForSwitchingUILights += (float)gameTime.ElapsedGameTime.TotalSeconds;
            // A wave makes 1 to 4 generate calls, since Next(1, 5) excludes 5. Resetting to 0
            // drops any overshoot, so with 8.0 s elapsed the next wave waits a full 7.8 s again.
            if (m_TimeCounterForGeneratingNewAsteroid > m_TimeForGeneratingNewAsteroid)
            {
                for (int i = m_Random.Next(1, 5); i > 0; i--)
                {
                    m_AsteroidField.generateRandomIncomingAsteroids();
                   
                }
                m_TimeCounterForGeneratingNewAsteroid = 0;


            }

            #endregion


            #region joysticks
            // This gives a roughly 2-second blink cycle: up to 1 s uses the plain left textures
            // and RIGHTthumbstick2, and from 1 to 2 s uses the "2" left textures and plain
            // RIGHTthumbstick. The left stick uses its GLOW variant while the ship reports the
            // left joystick moving.
            if (m_TimeCounterForSwitchingUILights > 1)
            {
                if (m_EnterpriseD.m_isLeftJoystickMoving)
                {
                    m_LEFTthumbstick.Texture = m_Game.Content.Load<Texture2D>(@"Systems\UI\LEFTthumbstick2GLOW");
                }
                else
                {
                    m_LEFTthumbstick.Texture = m_Game.Content.Load<Texture2D>(@"Systems\UI\LEFTthumbstick2");
                }
                m_RIGHTthumbstick.Texture = m_Game.Content.Load<Texture2D>(@"Systems\UI\RIGHTthumbstick");
                if (m_TimeCounterForSwitchingUILights > 2)
                {
                    m_TimeCounterForSwitchingUILights = 0f;
                }

            }
            else
            {
                m_RIGHTthumbstick.Texture = m_Game.Content.Load<Texture2D>(@"Systems\UI\RIGHTthumbstick2");
                if (m_EnterpriseD.m_isLeftJoystickMoving)
                {
                    m_LEFTthumbstick.Texture = m_Game.Content.Load<Texture2D>(@"Systems\UI\LEFTthumbstickGLOW");
                }
                else
                {
                    m_LEFTthumbstick.Texture = m_Game.Content.Load<Texture2D>(@"Systems\UI\LEFTthumbstick");
                }


            }

            // TouchTwinStick.Update runs once for every touch strictly inside either stick
            // sprite's box, so two such touches mean two calls in the same frame.
            foreach (TouchLocation touch in TouchPanel.GetState())
            {
                if ((touch.Position.X > m_LEFTthumbstick.Position.X && touch.Position.X < m_LEFTthumbstick.Position.X + m_LEFTthumbstick.Width && touch.Position.Y > m_LEFTthumbstick.Position.Y && touch.Position.Y < m_LEFTthumbstick.Position.Y + m_LEFTthumbstick.Height)
                    || (touch.Position.X > m_RIGHTthumbstick.Position.X && touch.Position.X < m_RIGHTthumbstick.Position.X + m_RIGHTthumbstick.Width && touch.Position.Y > m_RIGHTthumbstick.Position.Y && touch.Position.Y < m_RIGHTthumbstick.Position.Y + m_RIGHTthumbstick.Height))
                {
                    
                    TouchTwinStick.Update(); 
                }
            }

            #endregion
            TouchLocation prevLocation;
            // Console input is only read while the hull is above 0.1. A hull of exactly 0.1 passes
            // neither this check nor the later below-0.1 check.
            if (m_EnterpriseD.m_Hull > .1)
            {
                foreach (TouchLocation touch in TouchPanel.GetState())


                {

                    // Only touches that report a previous location are handled here.
                    if (touch.TryGetPreviousLocation(out prevLocation))
                    {
                       


                        #region ComputerConsole
                        // The console's right half, above its bottom edge, is the weapon selector,
                        // and right-stick updates pause while it is touched. Bands by console
                        // width: 0.5–0.663 tractor, 0.663–0.816 torpedo, 0.816–0.945 phaser.
                        // Example: a console 600 wide at X 1140 gives 1440–1537.8, 1537.8–1629.6
                        // and 1629.6–1707.
                        if (touch.Position.X < m_ComputerConsole.Position.X + m_ComputerConsole.Width && touch.Position.X > m_ComputerConsole.Position.X + m_ComputerConsole.Width / 2 && touch.Position.Y < m_ComputerConsole.Position.Y + m_ComputerConsole.Height)
                        {
                            TouchTwinStick.updateRightStick = false;
                            // The phaser and torpedo bands only act when that mode is not already
                            // set, so holding a finger on them raises the switch flag once.
                            if ((!m_EnterpriseD.m_isBeamPhaser) && touch.Position.X > m_ComputerConsole.Position.X + m_ComputerConsole.Width *.816f && touch.Position.X < m_ComputerConsole.Position.X + m_ComputerConsole.Width * .945f)
                            {
                                m_EnterpriseD.m_isTorpedo = false;
                                m_EnterpriseD.m_isBeamPhaser = true;
                                m_isWeaponSwitched = true;
                            }
                            else if ((!m_EnterpriseD.m_isTorpedo) && touch.Position.X > m_ComputerConsole.Position.X + m_ComputerConsole.Width *.663f && touch.Position.X < m_ComputerConsole.Position.X + m_ComputerConsole.Width * .816f)
                            {
                                m_EnterpriseD.m_isTorpedo = true;
                                m_EnterpriseD.m_isBeamPhaser = false;
                                m_isWeaponSwitched = true;
                            }
                            else if (touch.Position.X > m_ComputerConsole.Position.X + m_ComputerConsole.Width / 2 && touch.Position.X < m_ComputerConsole.Position.X + m_ComputerConsole.Width * .663f)
                            {
                                m_EnterpriseD.m_isTorpedo = false;
                                m_EnterpriseD.m_isBeamPhaser = false;
                                m_isWeaponSwitched = true;
                            }
                        }
                        else
                        {
                            // Any handled touch outside the selector turns right-stick updating
                            // back on.
                            TouchTwinStick.updateRightStick = true;
                        }
                        // The voice band is 0 to 0.459 of the console width. A tap here blocks the
                        // game thread for one second between the spoken prompt and starting voice
                        // input, once a touch: only when its previous location is its press.
                        if ((touch.Position.X > m_ComputerConsole.Position.X && touch.Position.X < m_ComputerConsole.Position.X + m_ComputerConsole.Width * .459f && touch.Position.Y < m_ComputerConsole.Position.Y + m_ComputerConsole.Height) && prevLocation.State == TouchLocationState.Pressed)
                        {
                            Activity1.textToSpeech.Speak("computer standing by.", QueueMode.Flush, null);
                            System.Threading.Thread.Sleep(1000);
                            (m_Game as StarTrekAndroidGame).m_MainActivity.Voice();
                            (m_Game as StarTrekAndroidGame).GameSounds.ButtonSoundRandom();
                        }
                        #endregion
                    }
                }
            }
            // Both stick positions start off-screen by their own size, so a stick with no
            // qualifying touch is parked out of view.
            m_touchPositionLeft = new Vector2(-m_LEFTthumbstick.Width, -m_LEFTthumbstick.Height);
            m_touchPositionRight = new Vector2(-m_RIGHTthumbstick.Width, -m_RIGHTthumbstick.Height);
            #region joysticksMovement
            if (TouchTwinStick.LeftThumbstickCenter != null)
            {
                foreach (TouchLocation touch in TouchPanel.GetState())
                {
                    // The last qualifying touch wins. A Pressed touch qualifies anywhere, while a
                    // Moved touch qualifies only on the left half of the viewport.
                    if ((touch.State == TouchLocationState.Pressed) || ((touch.State == TouchLocationState.Moved) && (touch.Position.X < GraphicsDevice.Viewport.Width / 2)))
                    {
                        m_touchPositionLeft = touch.Position;
                    }
                }
                // Subtracting half the sprite size centres the stick on the touch point.
                m_LEFTthumbstick.Position = m_touchPositionLeft - new Vector2(m_LEFTthumbstick.Width / 2.0f, m_LEFTthumbstick.Height / 2.0f);


            }
            else
            {
                // Resting position centres the stick on the helm's horizontal middle at the helm's
                // vertical centre.
                m_LEFTthumbstick.Position = new Vector2(m_HelmControls.Width / 2, m_HelmControls.Position.Y + m_HelmControls.Height / 2) - new Vector2(m_LEFTthumbstick.Width / 2.0f, m_LEFTthumbstick.Height / 2.0f);
            }

            if (TouchTwinStick.RightThumbstickCenter != null)
            {
                foreach (TouchLocation touch in TouchPanel.GetState())
                {
                    // Same rule as the left stick, but Moved touches must be on the right half. A
                    // fresh press on either side therefore moves both sticks that frame.
                    if ((touch.State == TouchLocationState.Pressed) || ((touch.State == TouchLocationState.Moved) && (touch.Position.X > GraphicsDevice.Viewport.Width / 2)))
                    {                      
                        m_touchPositionRight = touch.Position;
                    }
                }
                m_RIGHTthumbstick.Position = m_touchPositionRight - new Vector2(m_RIGHTthumbstick.Width / 2.0f, m_RIGHTthumbstick.Height / 2.0f);
                // While following touches, the right stick is tinted; the resting branch restores
                // white.
                m_RIGHTthumbstick.TintColor = Color.PaleVioletRed;


            }
            else
            {
                m_RIGHTthumbstick.Position = new Vector2(m_WeaponControls.Position.X + (m_WeaponControls.Width / 2), m_WeaponControls.Position.Y + m_WeaponControls.Height / 2) - new Vector2(m_RIGHTthumbstick.Width / 2.0f, m_RIGHTthumbstick.Height / 2.0f);
                m_RIGHTthumbstick.TintColor = Color.White;
            }
            #endregion
            

           

            #region weapons
            // Runs once per switch, so the textures are loaded and the sound is played only when a
            // mode actually changed.
            if (m_isWeaponSwitched)
            {



                if (m_EnterpriseD.m_isTorpedo)
                {
                    // Torpedo mode hides the right stick; phaser and tractor modes show it again.
                    m_RIGHTthumbstick.Visible = false;

                    
                    m_WeaponControls.Texture = m_Game.Content.Load<Texture2D>(@"Systems\UI\TorpedoWeaponcontrols");
                    m_ComputerConsole.Texture = m_Game.Content.Load<Texture2D>(@"Systems\UI\ComputerConsoleTorpedoSelected");
                    (m_Game as StarTrekAndroidGame).GameSounds.TorpedoMode();

                    
                }
                else if (m_EnterpriseD.m_isBeamPhaser)
                {
                    m_RIGHTthumbstick.Visible = true;

                    m_WeaponControls.Texture = m_Game.Content.Load<Texture2D>(@"Systems\UI\Weaponcontrols");
                    m_ComputerConsole.Texture = m_Game.Content.Load<Texture2D>(@"Systems\UI\ComputerConsolePhaserSelected");
                    (m_Game as StarTrekAndroidGame).GameSounds.ButtonSoundRandom();

                }
                else
                {
                    m_RIGHTthumbstick.Visible = true;

                    m_WeaponControls.Texture = m_Game.Content.Load<Texture2D>(@"Systems\UI\weaponcontrolsTractorBeam");
                    m_ComputerConsole.Texture = m_Game.Content.Load<Texture2D>(@"Systems\UI\ComputerConsoleTractorSelected");
                    (m_Game as StarTrekAndroidGame).GameSounds.ButtonSoundRandom();
                }
                // Cleared last so the next switch from voice or touch is picked up on a later
                // frame.
                m_isWeaponSwitched = false;
            } 
            #endregion
            #region shipDestroying
            //Here goes explosion code when ship is destroyed 
            // ship will start vibrating 
            // make random explosions on hoe ship

            if (m_EnterpriseD.m_Hull < .1)
            {
                // leaveRoom is called on every frame of the destruction sequence, not only the
                // first.
                m_Multiplayer.leaveRoom();
                // The final explosion point is the ship position minus its rotation origin scaled
                // to the screen. Example: position (500, 400), origin (100, 50) and scale 1.5 give
                // (350, 325).
                int xPos =(int)m_EnterpriseD.Position.X - (int)(m_EnterpriseD.RotationOrigin.X * (m_Game as StarTrekAndroidGame).scaleToScreenResolution().X);
                int yPos = (int)m_EnterpriseD.Position.Y - (int)(m_EnterpriseD.RotationOrigin.Y * (m_Game as StarTrekAndroidGame).scaleToScreenResolution().Y);
                m_RIGHTthumbstick.Visible = false;
                // The one-time teardown shows the ad, destroys the ship, and hides, disables and
                // disposes each UI sprite. The right stick is already hidden above.
                if (!isAdViewed)
                {
                    (m_Game as StarTrekAndroidGame).m_MainActivity.adView();
                    m_EnterpriseD.destroyShip();
                    
                    m_HullMeter.Visible = false;
                    m_HullMeter.Enabled = false;    
                    m_HullMeter.Dispose();

                    m_HullMeterFrame.Visible = false;
                    m_HullMeterFrame.Enabled = false;
                    m_HullMeterFrame.Dispose();

                    m_ComputerConsole.Visible = false;
                    m_ComputerConsole.Enabled = false;  
                    m_ComputerConsole.Dispose();

                    m_LEFTthumbstick.Visible = false;
                    m_LEFTthumbstick.Enabled = false;  
                    m_LEFTthumbstick.Dispose();

                    m_HelmControls.Visible = false;
                    m_HelmControls.Enabled = false;  
                    m_HelmControls.Dispose();

                    m_WeaponControls.Visible = false;
                    m_WeaponControls.Enabled = false;    
                    m_WeaponControls.Dispose();

                    m_RIGHTthumbstick.Enabled = false;    
                    m_RIGHTthumbstick.Dispose();
isAdViewed = true;
                }
               
                
                
                
                // Destruction time is tracked in seconds, while the small-explosion spacing is
                // tracked in milliseconds.
                m_TimeCounterForShipDestruction += (float)gameTime.ElapsedGameTime.TotalSeconds;  
                
                m_ShipExplodingTimer += (float)gameTime.ElapsedGameTime.TotalMilliseconds;


                // During the first 3 seconds, each gap over 260 ms triggers a 500 ms vibration, an
                // explosion sound and a small explosion. That is at most about 11 of them, since
                // 3000 / 260 ≈ 11.5.
                if (m_ShipExplodingTimer > 260 && m_TimeCounterForShipDestruction <3)
                {
                    (Application.Context.GetSystemService("vibrator") as Vibrator).Vibrate(500);
                    (m_Game as StarTrekAndroidGame).GameSounds.ExplosionSoundRandom();
                    Random random = new Random();
                    // The small explosion lands at a random point within the ship's rotated
                    // bounding rectangle.
                    int xpos = random.Next(m_EnterpriseD.m_ShipRotatedRectangle.X, m_EnterpriseD.m_ShipRotatedRectangle.X + m_EnterpriseD.m_ShipRotatedRectangle.Width);
                    int ypos = random.Next(m_EnterpriseD.m_ShipRotatedRectangle.Y, m_EnterpriseD.m_ShipRotatedRectangle.Y + m_EnterpriseD.m_ShipRotatedRectangle.Height);
                    this.Add(new Explosion(m_Game, new Vector2(xpos, ypos), new Vector2(1), 70));
                    m_ShipExplodingTimer = 0;
                }
                // The single large explosion can only start in the 3 to 5 second window, and
                // isLastBigShipExplosion keeps it to once. At the exact frame where the counter
                // steps from under 3 to over 3 neither branch runs, so the ship stays visible
                // until the next frame past 3.
                if (m_TimeCounterForShipDestruction > 3 && m_TimeCounterForShipDestruction <5 && !isLastBigShipExplosion)
                {
                    m_EnterpriseD.Visible = false;
                    // The final explosion uses scale 10, against 1 for the small ones.
                    this.Add(new Explosion(m_Game, new Vector2(xPos, yPos), new Vector2(10), 100)); 


                    isLastBigShipExplosion = true;
                }


                // This runs only once the big explosion has happened and more than 6 seconds have
                // gone by. If the 3 to 5 second window were skipped by one very long frame,
                // isLastBigShipExplosion would stay false and this restart would never run.
                if (m_TimeCounterForShipDestruction > 6 && isLastBigShipExplosion)
                {

                    // Score is reset before the new PlayScreen is built and made current, so the
                    // next round starts from zero.
                    this.ScreensManager.ActiveScreen.Clear();
                    this.ScreensManager.Remove(this);
                    this.ScreensManager.ActiveScreen.Dispose();
                    (m_Game as StarTrekAndroidGame).m_Score = 0;
                    (m_Game as StarTrekAndroidGame).m_ScreensMananger.SetCurrentScreen(new PlayScreen(this.m_Game));
                    // Clears the flag so this branch does not run again on a later frame of this
                    // screen.
                    isLastBigShipExplosion = false;
                }


            }
            
            #endregion



            base.Update(gameTime); 
        }
        /// <summary>
        /// base.Draw runs first, so the score text from the separate batch appears over every
        /// component.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            
            base.Draw(gameTime);


            m_UISpriteBatch.Begin();
                // Text is drawn only while the hull is above 0.1, so it disappears with the UI
                // during destruction.
                if (m_EnterpriseD.m_Hull > .1)
                {
                        // The score is placed by console-size fractions and scaled by the same
                        // screen factor as the sprites.
                        m_UISpriteBatch.DrawString(m_ShipHullText, String.Format("Destroyed   {0}", (m_Game as StarTrekAndroidGame).m_Score), new Vector2(m_ComputerConsole.Position.X + m_ComputerConsole.Width *.068f, m_ComputerConsole.Position.Y + m_ComputerConsole.Height*.548f), Color.LawnGreen, 0f, new Vector2(0, 0), (m_Game as StarTrekAndroidGame).scaleToScreenResolution(), SpriteEffects.None, 0f);
                        if (m_EnterpriseD.m_isTorpedo)
                        {
                            // The remaining torpedo count is shown only in torpedo mode, next to
                            // the torpedo band of the console.
                            m_UISpriteBatch.DrawString(m_ShipHullText, String.Format("{0}", m_EnterpriseD.m_AvailableTorpedos), new Vector2(m_ComputerConsole.Position.X + m_ComputerConsole.Width *.712f, m_ComputerConsole.Position.Y + m_ComputerConsole.Height*.634f), Color.LawnGreen, 0f, new Vector2(0, 0), (m_Game as StarTrekAndroidGame).scaleToScreenResolution(), SpriteEffects.None, 0f);
                        }
                        
                        
                }
                
            m_UISpriteBatch.End();
       }


        #endregion
    }
   
}
