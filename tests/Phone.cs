using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Android.Gms.Common.Apis;
using Android.Gms.Games;
using Android.Speech.Tts;
using Infrastructure.ObjectModel;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using StarTrekGameAndroid;
using StarTrekGameAndroid.GameObjects.Items;
using StarTrekGameAndroid.GameScreens;
using StarTrekGameAndroid.Systems;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace StarTrekGameAndroid.Tests
{
    /// <summary>
    /// The game as the phone runs it: an Activity1 and a StarTrekAndroidGame made with it, joined as
    /// Activity1.OnCreate joins them, on one thread for the whole run (the engine's GL context
    /// belongs to the thread that made it). The console is the phone's screen: what the user types
    /// is given up front, and what the phone shows is read back.
    /// </summary>
    internal sealed class Phone
    {
        private static readonly BlockingCollection<Action> s_Work = new BlockingCollection<Action>();
        private static readonly Thread s_GameThread = new Thread(() => { foreach (Action work in s_Work.GetConsumingEnumerable()) work(); }) { IsBackground = true };

        /// <summary>
        /// Every game made stays referenced to the end of the run: disposing one shuts the engine's
        /// sound down for the whole process, and a game finalized off the game thread crashes GL.
        /// </summary>
        private static readonly List<Microsoft.Xna.Framework.Game> s_Games = new List<Microsoft.Xna.Framework.Game>();

        private readonly StringWriter m_Screen = new StringWriter();
        private readonly Clock m_Clock;

        public Activity1 Activity { get; }
        public StarTrekAndroidGame Game { get; }

        /// <summary>Runs a test's steps on the game thread.</summary>
        public static void Run(Action i_Steps)
        {
            Exception failure = null;
            using ManualResetEventSlim done = new ManualResetEventSlim();
            lock (s_Work)
            {
                if (!s_GameThread.IsAlive) s_GameThread.Start();
            }
            s_Work.Add(() =>
            {
                try { i_Steps(); }
                catch (Exception e) { failure = e; }
                finally { done.Set(); }
            });
            done.Wait();
            if (failure != null) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(failure).Throw();
        }

        /// <summary>Starts the phone with the lines the user will type; a first frame is run.</summary>
        public Phone(string i_UserInput = "no\n", bool i_SignedIn = false)
        {
            ResetPhone(i_UserInput, i_SignedIn, m_Screen);
            Activity = new Activity1();
            Activity1.googleapiclient = new GoogleApiClient.Builder(Activity, Activity, Activity).AddApi(GamesClass.API).AddScope(GamesClass.ScopeGames).Build();
            Game = new StarTrekAndroidGame(Activity);
            Keep(Game);
            Activity.SetContentView(null);
            Activity1.textToSpeech = new TextToSpeech(Activity, Activity, "com.google.android.tts");
            m_Clock = new Clock(Game);
            Game.Components.Add(m_Clock);
            Game.RunOneFrame();
        }

        /// <summary>The phone's own state (player, scores, sticks, console) as a new phone has it.</summary>
        public static void ResetPhone(string i_UserInput, bool i_SignedIn, StringWriter i_Screen)
        {
            Console.SetIn(new StringReader(i_UserInput));
            Console.SetOut(i_Screen);
            GamesClass.SignedIn = i_SignedIn;
            GamesClass.Leaderboards.BestScores.Clear();
            Activity1.isConnected = false;
            Activity1.textToSpeech = null;
            Activity1.mSignInClicked = false;
            TouchTwinStick.updateRightStick = true;
        }

        public PlayScreen Screen => (PlayScreen)Game.m_ScreensMananger.ActiveScreen;

        /// <summary>Game time that the frames have run.</summary>
        public TimeSpan Time => m_Clock.Time;

        public string[] ScreenLines => m_Screen.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries).Select(line => line.TrimEnd('\r')).ToArray();

        public bool Shows(string i_Line) => ScreenLines.Contains(i_Line);

        public void Frames(int i_Count)
        {
            for (int i = 0; i < i_Count; i++) Game.RunOneFrame();
        }

        /// <summary>Runs frames until the condition holds, at most the given game time.</summary>
        public bool FramesUntil(Func<bool> i_Condition, double i_MaxSeconds = 10)
        {
            TimeSpan end = Time + TimeSpan.FromSeconds(i_MaxSeconds);
            while (!i_Condition())
            {
                if (Time > end) return false;
                Game.RunOneFrame();
            }
            return true;
        }

        /// <summary>A finger on the screen, fed in as the stand-in feeds the mouse.</summary>
        public static void Touch(TouchLocationState i_State, Vector2 i_Position) => MouseTouch.Feed(i_State, i_Position);

        /// <summary>A finger put on a sprite's centre and dragged by an offset; it stays down.</summary>
        public Vector2 Drag(Sprite i_Sprite, Vector2 i_Offset)
        {
            Vector2 finger = i_Sprite.Position + new Vector2(i_Sprite.Width, i_Sprite.Height) / 2;
            Touch(TouchLocationState.Pressed, finger);
            Frames(1);
            Touch(TouchLocationState.Moved, finger + i_Offset);
            Frames(2);
            return finger + i_Offset;
        }

        /// <summary>A phrase said to the ship's computer (the voice band's own path, less the tap).</summary>
        public void Command(string i_Phrase, string i_Answers = "")
        {
            Console.SetIn(new StringReader(i_Phrase + "\n" + i_Answers));
            Activity.Voice();
            Frames(1);
        }

        /// <summary>A tap: down, held one frame, moved in place, up.</summary>
        public void Tap(Vector2 i_Position)
        {
            Touch(TouchLocationState.Pressed, i_Position);
            Frames(1);
            Touch(TouchLocationState.Moved, i_Position + Vector2.One);
            Frames(1);
            Touch(TouchLocationState.Released, i_Position + Vector2.One);
            Frames(1);
        }

        /// <summary>Types a phrase into the voice band of the console: the phone's speech screen reads it.</summary>
        public void Say(string i_Phrase)
        {
            Console.SetIn(new StringReader(i_Phrase + "\n"));
            Tap(ConsolePoint(0.2f, 0.5f));
            Frames(1);
        }

        /// <summary>A point on the computer console, in fractions of its size.</summary>
        public Vector2 ConsolePoint(float i_X, float i_Y)
        {
            Sprite console = Sprite("m_ComputerConsole");
            return console.Position + new Vector2(console.Width * i_X, console.Height * i_Y);
        }

        /// <summary>The active screen's components of one kind.</summary>
        public List<T> Components<T>() => Components<T>(Screen);

        public static List<T> Components<T>(Infrastructure.ObjectModel.Screens.GameScreen i_Screen) =>
            ((List<GameComponent>)typeof(Infrastructure.ObjectModel.Screens.GameScreen).GetField("m_Components", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(i_Screen)).OfType<T>().ToList();

        /// <summary>The asteroids the player sees: a broken one stays on the screen, hidden.</summary>
        public List<Asteroid> Asteroids => Components<Asteroid>().Where(asteroid => asteroid.Visible).ToList();

        /// <summary>Takes a sprite away as the game does: hidden and disabled, then disposed.</summary>
        public static void TakeAway(Sprite i_Sprite)
        {
            i_Sprite.Visible = false;
            i_Sprite.Enabled = false;
            i_Sprite.Dispose();
        }

        /// <summary>Takes the asteroids that came in away, and brings one in, standing still, at a place.</summary>
        public Asteroid OnlyAsteroidAt(Vector2 i_TopLeft)
        {
            Asteroids.ForEach(TakeAway);
            Screen.m_AsteroidField.generateRandomIncomingAsteroids();
            Asteroid placed = Asteroids.Single();
            placed.Position = i_TopLeft;
            placed.Velocity = Vector2.Zero;
            return placed;
        }

        /// <summary>A sprite on the screen drawn at the size of its own 4 x 4 texture.</summary>
        public Sprite PixelSprite(Vector2 i_Position)
        {
            Sprite sprite = new Sprite(@"InGameObjects\Weapons\Torpedos\PhotonTorpedo", Game);
            Screen.Add(sprite);
            sprite.Texture = new Microsoft.Xna.Framework.Graphics.Texture2D(Game.GraphicsDevice, 4, 4);
            sprite.Scales = new Vector2(4 / sprite.WidthBeforeScale, 4 / sprite.HeightBeforeScale);
            sprite.Position = i_Position;
            return sprite;
        }

        public Sprite Sprite(string i_FieldName) =>
            (Sprite)typeof(PlayScreen).GetField(i_FieldName, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance).GetValue(Screen);

        public static void Keep(Microsoft.Xna.Framework.Game i_Game) => s_Games.Add(i_Game);

        private class Clock : GameComponent
        {
            public Clock(Game i_Game) : base(i_Game) { }

            public TimeSpan Time { get; private set; }

            public override void Update(GameTime gameTime) => Time = gameTime.TotalGameTime;
        }
    }
}
