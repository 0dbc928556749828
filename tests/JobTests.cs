/*
 * Sixteen xUnit facts drive the game end to end through its own classes, each inside Phone.Run.
 * Each one builds a game with Phone (J1 launches it through the assembly's entry point instead),
 * feeds it touches, voice commands or scripted prompt answers, advances frames and then checks
 * ship fields, sprite textures, elapsed game time and the lines the program writes. Timing checks
 * read phone.Time before and after FramesUntil, whose boolean result is asserted, so a condition
 * that never holds within its bound fails the fact. Several facts read or set private fields by
 * reflection to reach state no public member exposes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Android.Gms.Games;
using Infrastructure.ObjectModel;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using StarTrekGameAndroid.GameObjects.Items;
using StarTrekGameAndroid.GameObjects.Spaceships;
using StarTrekGameAndroid.GameScreens;
using StarTrekGameAndroid.Systems;
using Xunit;

namespace StarTrekGameAndroid.Tests
{
    /// <summary>One short test a job of the game, through its own classes as the program joins them.</summary>
    public class JobTests
    {
        /// <summary>
        /// The launch path itself is under test: the entry point blocks this thread inside the game
        /// loop until Exit, so all inspection and the Exit call happen on a second thread.
        /// </summary>
        [Fact]
        public void J1_LauncherStartsTheActivityAndOpensThePlayScreen()
        {
            Phone.Run(() =>
            {
                // Collects every line the program writes; the first three are compared at 171.
                StringWriter screen = new StringWriter();
                // The "no" answers the sign-in prompt, which is why the third expected line is the
                // sign-in failure and the client is still disconnected at 177.
                Phone.ResetPhone("no\n", false, screen);
                // Remembered so the watcher loop can tell when the launched game has replaced
                // whatever game was running before; without it the loop could stop at the old
                // instance.
                Microsoft.Xna.Framework.Game earlier = MouseTouch.RunningGame;
                // These locals are written on the player thread and read here only after Join at
                // 167, which orders those writes before the reads.
                StarTrekAndroidGame game = null;
                PlayScreen play = null;
                Android.Speech.Tts.TextToSpeech speech = null;
                int asteroids = 0;
                // Polls every 50 ms until a new StarTrekAndroidGame exists and its GameSounds is
                // set, which marks loading as done.
                Thread player = new Thread(() =>
                {
                    // The player looks at the screen once the game has loaded and run for a while, then exits it.
                    while (MouseTouch.RunningGame == earlier || (game = MouseTouch.RunningGame as StarTrekAndroidGame)?.GameSounds == null) Thread.Sleep(50);
                    // Half a second of running frames, so the state read below comes from a game
                    // that has updated, not one that has only loaded.
                    Thread.Sleep(500);
                    // The cast also checks that the active screen is the play screen; any other
                    // screen makes it throw.
                    play = (PlayScreen)game.m_ScreensMananger.ActiveScreen;
                    // Read while the game still runs, before Exit.
                    speech = Activity1.textToSpeech;
                    asteroids = Phone.Components<Asteroid>(play).Count;
                    // Ends the game loop, so the Invoke at 166 returns and Join at 167 completes.
                    game.Exit();
                });
                player.Start();
                typeof(Activity1).Assembly.EntryPoint.Invoke(null, new object[] { });
                player.Join();
                Phone.Keep(game);

                // Trimming '\r' keeps the comparison independent of the writer's line endings.
                string[] lines = screen.ToString().Split('\n').Select(line => line.TrimEnd('\r')).ToArray();
                Assert.Equal(new[] { "[activity] Activity1 started", "[play games] sign in? (yes/no)", "[log] E/Error: Unable to sign in" }, lines.Take(3));
                // Game.Activity is assigned in the AndroidGameActivity constructor, so it holds
                // the Activity1 instance the launch created.
                Activity1 activity = (Activity1)Microsoft.Xna.Framework.Game.Activity;
                Assert.Same(activity, game.m_MainActivity);
                Assert.NotNull(speech);
                // Only asserts that the system UI flags changed away from Visible, not which flags
                // were set.
                Assert.NotEqual(Android.Views.StatusBarVisibility.Visible, activity.Window.DecorView.SystemUiVisibility);
                Assert.Equal(2, asteroids);
                Assert.False(Activity1.googleapiclient.IsConnected);
                Viewport viewport = game.GraphicsDevice.Viewport;
                // The ship starts at the viewport centre: an 800 by 480 viewport gives (400, 240).
                Assert.Equal(new Vector2(viewport.Width / 2f, viewport.Height / 2f), play.m_EnterpriseD.Position);
                // Minus a quarter turn points the ship up, since screen Y grows downward; compared
                // to two decimal places.
                Assert.Equal(-MathHelper.PiOver2, play.m_EnterpriseD.Rotation, 2);
                Assert.Equal(0, game.m_Score);
                Assert.Equal(100f, play.m_EnterpriseD.m_Hull);
            });
        }
    
        /// <summary>
        /// A drag held for 60 frames turns and moves the ship; then the ship is pushed past the
        /// right edge to test wrapping, and the release resets the stick.
        /// </summary>
        [Fact]
        public void J2_DragFromTheLeftStickTurnsAndMovesTheShipAndWrapsItAtTheEdge()
        {
            Phone.Run(() =>
            {
                Phone phone = new Phone();
                EnterpriseD ship = phone.Screen.m_EnterpriseD;
                Sprite stick = phone.Sprite("m_LEFTthumbstick");
                Vector2 start = ship.Position;
                // Drag presses on the stick and moves the finger 50 px right, returning where the
                // finger now is so the release at 207 lifts the same touch.
                Vector2 finger = phone.Drag(stick, new Vector2(50, 0));
                phone.Frames(60);

                // The stick value is a unit direction: a 50 px drag right still reads exactly (1,
                // 0).
                Assert.Equal(Vector2.UnitX, TouchTwinStick.LeftThumbstick);
                Assert.True(ship.Position.X > start.X + 5);
                // Starting from minus a quarter turn (up), the ship must have turned at least 0.3
                // rad toward the right but not beyond it; WrapAngle brings the angle into minus pi
                // to pi first.
                Assert.InRange(MathHelper.WrapAngle(ship.Rotation), -MathHelper.PiOver2 + 0.3f, 0);
                // The stick shows its glow texture while a finger holds it.
                Assert.EndsWith("GLOW", stick.Texture.Name);

                // Puts the ship 0.1 px short of the point where it has fully left the right edge:
                // with an 800 px viewport and a 60 px ship, X is 859.9; the still-held drag
                // carries it over, and wrapping must place it between -60 and 0.
                ship.Position = new Vector2(phone.Game.GraphicsDevice.Viewport.Width + ship.Width - 0.1f, start.Y);
                phone.Frames(2);
                Assert.InRange(ship.Position.X, -ship.Width, 0);

                // Releasing at the finger's last position ends the touch; two frames let the stick
                // clear its centre and glow.
                Phone.Touch(TouchLocationState.Released, finger);
                phone.Frames(2);
                Assert.Null(TouchTwinStick.LeftThumbstickCenter);
                Assert.DoesNotContain("GLOW", stick.Texture.Name);
            });
        }

        /// <summary>
        /// Checks the beam's delay, its shortening on contact, the break time, the explosions and
        /// the score, then the slow turn of a newly aimed beam.
        /// </summary>
        [Fact]
        public void J3_PhaserBeamShowsAfterAQuarterSecondSweepsAndBreaksTheAsteroidItHolds()
        {
            Phone.Run(() =>
            {
                // Answers yes to sign-in, so the leaderboard check at 245 runs with a connected
                // client.
                Phone phone = new Phone("yes\n");
                EnterpriseD ship = phone.Screen.m_EnterpriseD;
                Sprite stick = phone.Sprite("m_RIGHTthumbstick");
                // One asteroid 150 px above and 10 px left of the ship, inside the beam when it
                // points straight up.
                Asteroid asteroid = phone.OnlyAsteroidAt(ship.Position + new Vector2(-10, -150));
                // Marks the asteroid as holding a resource, so breaking it must swap in the
                // Dilithium texture checked at 244.
                asteroid.m_isContainsResource = true;

                Vector2 finger = phone.Drag(stick, new Vector2(0, -60));
                TimeSpan aimed = phone.Time;
                Assert.True(phone.FramesUntil(() => ship.m_PhaserArray.Visible, 1));
                // A quarter-second delay, allowing for frame steps on either side.
                Assert.InRange((phone.Time - aimed).TotalMilliseconds, 200, 330);

                TimeSpan contact = phone.Time;
                // The beam's X scale at full length; a beam stopped by the asteroid must drop
                // below 90 percent of it.
                float fullLength = 2 * phone.Game.scaleToScreenResolution().X;
                float shortest = fullLength;
                // A set, because the same explosion components are seen again on many frames and
                // each must count once.
                HashSet<Explosion> explosions = new HashSet<Explosion>();
                Assert.True(phone.FramesUntil(() =>
                {
                    shortest = Math.Min(shortest, ship.m_PhaserArray.Scales.X);
                    explosions.UnionWith(phone.Components<Explosion>());
                    return phone.Game.m_Score == 1;
                }, 3));
                // The beam must hold the asteroid between 1.3 and 1.6 seconds before it breaks and
                // the score becomes 1.
                Assert.InRange((phone.Time - contact).TotalSeconds, 1.3, 1.6);
                Assert.True(shortest < fullLength * 0.9f);
                Assert.InRange(explosions.Count, 6, 8);
                Assert.True(asteroid.m_isDestroyedAndContainsResource);
                Assert.Contains("Dilithium", asteroid.Texture.Name);
                // The score of 1 was submitted to the leaderboard when the asteroid broke.
                Assert.Equal(1, GamesClass.Leaderboards.BestScores["YOUR_LEADERBOARD_ID"]);

                // A new press aimed right, then turned up: the beam follows slowly.
                Phone.Touch(TouchLocationState.Released, finger);
                // Two frames let the release take effect before the next press starts a new touch.
                phone.Frames(2);
                finger = phone.Drag(stick, new Vector2(60, 0));
                Assert.True(phone.FramesUntil(() => ship.m_PhaserArray.Visible, 1));
                // Moves the finger from 60 px right of centre to 60 px above it, turning the aim
                // from right to up.
                Phone.Touch(TouchLocationState.Moved, finger + new Vector2(-60, -60));
                phone.Frames(10);
                // Right is 2 pi and up is 3 pi over 2; after 10 frames the beam must be at least
                // 0.05 rad away from right yet still 0.5 rad short of up, so it follows slowly.
                Assert.InRange(ship.m_PhaserArray.Rotation, 3 * MathHelper.PiOver2 + 0.5f, MathHelper.TwoPi - 0.05f);
            });
        }

        /// <summary>
        /// Taps bands of the console at fractions of its width (0.74 torpedo, 0.58 tractor, 0.88
        /// phaser), in an order where each tap changes from a different mode.
        /// </summary>
        [Fact]
        public void J4_ConsoleBandsSwitchTheWeapon()
        {
            Phone.Run(() =>
            {
                Phone phone = new Phone();
                EnterpriseD ship = phone.Screen.m_EnterpriseD;
                Sprite console = phone.Sprite("m_ComputerConsole");
                Sprite pad = phone.Screen.m_WeaponControls;
                Sprite rightStick = phone.Sprite("m_RIGHTthumbstick");

                phone.Tap(phone.ConsolePoint(0.74f, 0.5f));
                Assert.True(ship.m_isTorpedo && !ship.m_isBeamPhaser);
                Assert.Equal(@"Systems\UI\ComputerConsoleTorpedoSelected", console.Texture.Name);
                Assert.Equal(@"Systems\UI\TorpedoWeaponcontrols", pad.Texture.Name);
                // In torpedo mode the right stick is hidden; the pad fires torpedoes instead, as
                // J5 shows.
                Assert.False(rightStick.Visible);

                phone.Tap(phone.ConsolePoint(0.58f, 0.5f));
                Assert.True(!ship.m_isTorpedo && !ship.m_isBeamPhaser);
                Assert.Equal(@"Systems\UI\ComputerConsoleTractorSelected", console.Texture.Name);
                Assert.Equal(@"Systems\UI\weaponcontrolsTractorBeam", pad.Texture.Name);
                Assert.True(rightStick.Visible);

                phone.Tap(phone.ConsolePoint(0.88f, 0.5f));
                Assert.True(!ship.m_isTorpedo && ship.m_isBeamPhaser);
                Assert.Equal(@"Systems\UI\ComputerConsolePhaserSelected", console.Texture.Name);
                // This texture name is compared without regard to case.
                Assert.Equal(@"Systems\UI\Weaponcontrols", pad.Texture.Name, ignoreCase: true);
            });
        }

        /// <summary>
        /// Sets torpedo mode directly, bypassing the console, then holds the pad forward and
        /// backward and finally empties the stock.
        /// </summary>
        [Fact]
        public void J5_TorpedoesFireFromThePadEveryThirdOfASecondUntilNoneAreLeft()
        {
            Phone.Run(() =>
            {
                Phone phone = new Phone();
                EnterpriseD ship = phone.Screen.m_EnterpriseD;
                Sprite pad = phone.Screen.m_WeaponControls;
                Asteroid asteroid = phone.OnlyAsteroidAt(ship.Position + new Vector2(-10, -150));
                ship.m_isTorpedo = true;
                ship.m_isBeamPhaser = false;

                // A point 20 percent across and 20 percent down the pad fires forward; 80 percent
                // across, at 313, fires backward.
                Vector2 forward = pad.Position + new Vector2(pad.Width * 0.2f, pad.Height * 0.2f);
                Phone.Touch(TouchLocationState.Pressed, forward);
                // The stock starts at 20, so the first shot leaves 19.
                Assert.True(phone.FramesUntil(() => ship.m_AvailableTorpedos == 19, 1));
                TimeSpan first = phone.Time;
                Assert.True(phone.FramesUntil(() => ship.m_AvailableTorpedos == 18, 1));
                // The next shot follows about a third of a second later, allowing for frame steps.
                Assert.InRange((phone.Time - first).TotalSeconds, 0.29, 0.36);
                Torpedo torpedo = ship.m_Torpedos.Last();
                // Forward means up: negative Y with no sideways drift, so the torpedo reaches the
                // asteroid placed above and the score becomes 1.
                Assert.True(torpedo.Velocity.Y < 0 && Math.Abs(torpedo.Velocity.X) < 0.01f);
                Assert.True(phone.FramesUntil(() => phone.Game.m_Score == 1, 1));
                Assert.False(asteroid.Visible);

                Phone.Touch(TouchLocationState.Released, forward);
                phone.Frames(1);
                Vector2 backward = pad.Position + new Vector2(pad.Width * 0.8f, pad.Height * 0.2f);
                int fired = ship.m_AvailableTorpedos;
                Phone.Touch(TouchLocationState.Pressed, backward);
                Assert.True(phone.FramesUntil(() => ship.m_AvailableTorpedos == fired - 1, 1));
                Assert.True(ship.m_Torpedos.Last().Velocity.Y > 0);

                // With the stock at zero, 40 frames must fire nothing: the count stays 0 and no
                // more torpedoes become visible.
                ship.m_AvailableTorpedos = 0;
                int count = ship.m_Torpedos.Count(t => t.Visible);
                phone.Frames(40);
                Assert.Equal(0, ship.m_AvailableTorpedos);
                Assert.True(ship.m_Torpedos.Count(t => t.Visible) <= count);
            });
        }

        /// <summary>
        /// With neither torpedo nor phaser mode set, the right stick drives the tractor beam; two
        /// crystals are pulled in, one adding torpedoes and one repairing the hull.
        /// </summary>
        [Fact]
        public void J6_TractorBeamPullsCrystalsInAndTheShipPicksThemUp()
        {
            Phone.Run(() =>
            {
                Phone phone = new Phone();
                EnterpriseD ship = phone.Screen.m_EnterpriseD;
                Sprite stick = phone.Sprite("m_RIGHTthumbstick");
                ship.m_isTorpedo = false;
                ship.m_isBeamPhaser = false;

                // Re-creates a crystal above the ship each time it is called, since the first one
                // is consumed by the pickup.
                Asteroid CrystalAbove()
                {
                    // Left of the ship's centre line, inside the beam's width on that side.
                    Asteroid broken = phone.OnlyAsteroidAt(ship.Position + new Vector2(-30, -150));
                    // An asteroid already broken and holding a resource is what the beam pulls as
                    // a crystal.
                    broken.m_isDestroyedAndContainsResource = true;
                    broken.Scales = new Vector2(.5f, .17f) * phone.Game.scaleToScreenResolution();
                    return broken;
                }

                Asteroid crystal = CrystalAbove();
                Vector2 finger = phone.Drag(stick, new Vector2(0, -60));
                // Positive Y velocity means the crystal moves down, toward the ship below it.
                Assert.True(phone.FramesUntil(() => crystal.Velocity.Y > 0, 1));
                Assert.True(phone.FramesUntil(() => !crystal.Visible, 4));
                // Torpedoes gained over the starting stock of 20; the spoken message must name
                // that exact number.
                int added = ship.m_AvailableTorpedos - 20;
                Assert.InRange(added, 3, 6);
                Assert.True(phone.Shows("[speech] Engineering produced " + added + " new torpedoes!"));

                Phone.Touch(TouchLocationState.Released, finger);
                phone.Frames(2);
                // Half a hull so the repair can show; the private dilithium type is then set to 2
                // by reflection.
                ship.m_Hull = 50;
                crystal = CrystalAbove();
                typeof(Asteroid).GetField("m_DilithiumType", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(crystal, 2);
                phone.Drag(stick, new Vector2(0, -60));
                Assert.True(phone.FramesUntil(() => !crystal.Visible, 4));
                // Repair adds a third of the full hull: 50 + 33.33 = 83.33, to two decimals.
                Assert.Equal(50 + 100f / 3, ship.m_Hull, 2);
                Assert.True(phone.Shows("[speech] Hull damage repaired."));
            });
        }

        /// <summary>
        /// Clears the field, times the next wave, then rams the ship twice to check hull loss, the
        /// meter, vibration and the spoken warnings.
        /// </summary>
        [Fact]
        public void J7_WavesComeEverySevenPointEightSecondsAndAHitCostsAThirdOfTheHull()
        {
            Phone.Run(() =>
            {
                Phone phone = new Phone();
                PlayScreen play = phone.Screen;
                EnterpriseD ship = play.m_EnterpriseD;
                // With no asteroids left, the first newly spawned one marks the next wave.
                phone.Asteroids.ForEach(Phone.TakeAway);
                Assert.True(phone.FramesUntil(() => phone.Asteroids.Count > 0, 9));
                // The wave arrives between 7.75 and 8.1 seconds of game time.
                Assert.InRange(phone.Time.TotalSeconds, 7.75, 8.1);
                Assert.InRange(phone.Asteroids.Count, 1, 4);

                // Placed overlapping the ship's centre, so the next frame registers a hit.
                phone.OnlyAsteroidAt(ship.Position - new Vector2(10, 10));
                phone.Frames(1);
                // One hit costs a third: 100 - 33.33 = 66.67.
                Assert.Equal(100 - 100f / 3, ship.m_Hull, 2);
                Assert.True(phone.Shows("[vibrate] 300 ms"));
                Assert.NotEmpty(phone.Components<Explosion>());
                Assert.Empty(phone.Asteroids);
                // The hull meter's X scale is the hull fraction times the screen scale: with a
                // scale of 1.5, two thirds gives 1.0.
                Assert.Equal(2f / 3 * phone.Game.scaleToScreenResolution().X, play.m_HullMeter.Scales.X, 3);
                // The first hit produces no spoken line; the second, at 393, must speak one of the
                // four warnings.
                Assert.DoesNotContain(phone.ScreenLines, line => line.StartsWith("[speech]"));

                phone.OnlyAsteroidAt(ship.Position - new Vector2(10, 10));
                phone.Frames(1);
                Assert.Equal(100f / 3, ship.m_Hull, 2);
                string[] warnings = { "hull in critical condition.", "hull breaches on decks 3, 4 and... 10.", "all hands to escape pods.", "main power is offline, switching to emergency power." };
                Assert.Contains(phone.ScreenLines, line => warnings.Any(warning => line == "[speech] " + warning));
            });
        }

        /// <summary>
        /// Zero hull starts destruction; the fact checks the hidden UI, the burning phase, the big
        /// explosion and the new round about six seconds later.
        /// </summary>
        [Fact]
        public void J8_DestructionRemovesTheUiExplodesTheShipAndStartsANewRound()
        {
            Phone.Run(() =>
            {
                Phone phone = new Phone();
                PlayScreen play = phone.Screen;
                EnterpriseD ship = play.m_EnterpriseD;
                phone.Asteroids.ForEach(Phone.TakeAway);
                // A nonzero score, so its reset to 0 at 427 shows that a new round began.
                phone.Game.m_Score = 5;
                ship.m_Hull = 0;
                TimeSpan destroyed = phone.Time;
                phone.Frames(1);
                Assert.False(phone.Sprite("m_ComputerConsole").Visible || play.m_WeaponControls.Visible || play.m_HullMeter.Visible);

                // The burning ship stays drawn, with explosions over it, until the big explosion.
                Assert.True(phone.FramesUntil(() => (phone.Time - destroyed).TotalSeconds > 2.8, 4));
                Assert.True(ship.Visible && phone.Components<Sprite>().Contains(ship));
                RotatedRectangle hull = ship.m_ShipRotatedRectangle;
                Assert.Contains(phone.Components<Explosion>(), explosion => explosion.Visible && new Rectangle(hull.X, hull.Y, hull.Width, hull.Height).Contains(explosion.Position));
                Assert.True(phone.FramesUntil(() => !ship.Visible, 1));
                // The ship disappears between 2.9 and 3.2 seconds, after 10 to 12 vibrations of
                // 500 ms.
                Assert.InRange((phone.Time - destroyed).TotalSeconds, 2.9, 3.2);
                Assert.InRange(phone.ScreenLines.Count(line => line == "[vibrate] 500 ms"), 10, 12);
                // The big explosion is the one scaled to 10 times the screen scale; Single
                // requires exactly one.
                Explosion big = phone.Components<Explosion>().Single(explosion => explosion.Scales.X == 10 * phone.Game.scaleToScreenResolution().X);
                int frame = big.SourceRectangle.X;
                Assert.True(phone.FramesUntil(() => big.SourceRectangle.X != frame, 1));
                // The animation steps one frame width across the sheet: a source X of 0 and a
                // width of 128 moves to 128.
                Assert.Equal(frame + big.SourceRectangle.Width, big.SourceRectangle.X);

                // A different play screen appears after about six seconds, with a fresh ship at
                // full hull that is among the drawn sprites.
                Assert.True(phone.FramesUntil(() => phone.Screen != play, 4));
                Assert.InRange((phone.Time - destroyed).TotalSeconds, 5.9, 6.2);
                Assert.Equal(0, phone.Game.m_Score);
                Assert.Equal(100f, phone.Screen.m_EnterpriseD.m_Hull);
                Assert.Contains(phone.Screen.m_EnterpriseD, phone.Components<Sprite>());
            });
        }

        /// <summary>
        /// Each spoken command is checked by its effect on the ship or by the toast, speech, dialog
        /// or activity line it writes.
        /// </summary>
        [Fact]
        public void J9_VoiceCommandsRunTheShip()
        {
            Phone.Run(() =>
            {
                Phone phone = new Phone();
                PlayScreen play = phone.Screen;
                EnterpriseD ship = play.m_EnterpriseD;
                phone.Say("red alert");
                Assert.True(phone.Shows("[speech] computer standing by."));
                Assert.True(phone.Shows("[toast] Red alert!") && phone.Shows("[speech] Red alert!"));

                (string Phrase, float Divisor, string Toast)[] impulses = { ("low speed", 9000, "1/3 impulse"), ("half impulse", 7000, "1/2 impulse"), ("three quarters impulse", 5000, "3/4 impulse"), ("full speed", 3000, "Full impulse") };
                foreach (var impulse in impulses)
                {
                    phone.Command(impulse.Phrase);
                    Assert.Equal(ship.Width / impulse.Divisor, ship.acceleration);
                    Assert.True(phone.Shows("[toast] " + impulse.Toast));
                }
                phone.Command("damage report");
                Assert.True(phone.Shows("[speech] hull at 100 percent."));
                phone.Command("torpedoes");
                Assert.True(ship.m_isTorpedo && phone.Shows("[speech] Torpedoes loaded!"));
                phone.Command("phasers");
                Assert.True(ship.m_isBeamPhaser && phone.Shows("[speech] Phasers charged!"));
                phone.Command("switch weapon");
                Assert.True(ship.m_isTorpedo && !ship.m_isBeamPhaser);
                phone.Command("tractor beam");
                Assert.True(!ship.m_isTorpedo && !ship.m_isBeamPhaser && phone.Shows("[speech] Tractor beam Engaged!"));
                // The second argument answers the dialog that the command opens; afterwards the
                // play screen must still be enabled.
                phone.Command("help", "ok\n");
                Assert.Contains(phone.ScreenLines, line => line.StartsWith("[dialog] Voice Commands: Leaderboard / Scores"));
                Assert.True(play.Enabled);
                phone.Command("help");
                Assert.True(play.Enabled);
                phone.Command("install voice", "install\n");
                Assert.True(phone.Shows("[activity] no screen for android.speech.tts.engine.INSTALL_TTS_DATA"));
                // Without sign-in, asking for scores shows a Not Connected dialog, cancelled here.
                phone.Command("scores", "cancel\n");
                Assert.Contains(phone.ScreenLines, line => line.StartsWith("[dialog] Not Connected:"));
                phone.Command("one", "\n");
                Assert.True(phone.Shows("[activity] Multiplayer started"));
                phone.Command("make it so");
                Assert.True(phone.Shows("[speech] Unknown command.") && phone.Shows("[toast] Unable to comply"));
                // Self destruct drops the hull straight to zero.
                phone.Command("self destruct");
                Assert.True(phone.Shows("[speech] self destruct initiated."));
                Assert.Equal(0, ship.m_Hull);
                phone.Command("exit");
                // Exit finishes the activity.
                Assert.True(phone.Activity.IsFinishing);
            });
        }

        /// <summary>
        /// Answering yes at start must produce exactly these three lines and connect both the
        /// client and the static flag.
        /// </summary>
        [Fact]
        public void J10_SignInAtStartConnectsThePlayer()
        {
            Phone.Run(() =>
            {
                Phone phone = new Phone("yes\n");
                Assert.Equal(new[] { "[activity] Activity1 started", "[play games] sign in? (yes/no)", "[log] I/NICE!: Client connected." }, phone.ScreenLines);
                Assert.True(Activity1.googleapiclient.IsConnected && Activity1.isConnected);
            });
        }

        /// <summary>
        /// Without sign-in the leaderboard asks to log in; after logging in, a directly submitted
        /// score of 7 appears on the board.
        /// </summary>
        [Fact]
        public void J11_LeaderboardAsksToLogInAndThenShowsTheBoard()
        {
            Phone.Run(() =>
            {
                Phone phone = new Phone("no\n");
                // With no answer supplied, the screen stays enabled.
                phone.Command("leaderboard");
                Assert.True(phone.Screen.Enabled);
                // "login" picks the dialog's Login button; "yes" then answers the sign-in prompt.
                phone.Command("leaderboard", "login\nyes\n");
                Assert.Contains("[dialog] buttons: Login | Cancel", phone.ScreenLines);
                Assert.True(Activity1.googleapiclient.IsConnected);
                Assert.True(phone.Screen.Enabled);
                GamesClass.Leaderboards.SubmitScore(Activity1.googleapiclient, "YOUR_LEADERBOARD_ID", 7);
                phone.Command("scores");
                Assert.True(phone.Shows("[play games] leaderboard YOUR_LEADERBOARD_ID: best score 7"));
            });
        }

        /// <summary>
        /// Five frames after destruction the ad line appears exactly once, not once per frame.
        /// </summary>
        [Fact]
        public void J12_DestroyedShipShowsTheFullPageAdOnce()
        {
            Phone.Run(() =>
            {
                Phone phone = new Phone();
                phone.Screen.m_EnterpriseD.m_Hull = 0;
                phone.Frames(5);
                Assert.Single(phone.ScreenLines, line => line == "[ad] full-page ad YOUR_AD_UNIT_ID shown");
            });
        }

        /// <summary>
        /// Voice command "one" creates a room with invited opponents and leaves it; a connected
        /// opponent then starts the game.
        /// </summary>
        [Fact]
        public void J13_VoiceOneInvitesOpponentsIntoARoomAndLeavesIt()
        {
            Phone.Run(() =>
            {
                Phone phone = new Phone("yes\n");
                phone.Command("one", "alice bob\nleave\n");
                Multiplayer multiplayer = phone.Activity.m_Multiplayer;
                Assert.Same(phone.Game, multiplayer.m_Game);
                Assert.Same(phone.Screen, multiplayer.m_PlayScreen);
                // PlayScreen's private field holds the same multiplayer object as the activity.
                Assert.Same(multiplayer, typeof(PlayScreen).GetField("m_Multiplayer", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(phone.Screen));
                // The room id is the fourth space-separated word of the creation line.
                string room = phone.ScreenLines.Single(line => line.EndsWith(" created: p_me (connected), p_alice (invited), p_bob (invited)")).Split(' ')[3];
                Assert.Contains(phone.ScreenLines, line => line.StartsWith("[play games] waiting room " + room + ": "));
                Assert.True(phone.Shows("[play games] left room " + room));

                phone.Command("one", "carol\n");
                // The latest creation line gives the second room's id.
                room = phone.ScreenLines.Last(line => line.Contains(" created: ")).Split(' ')[3];
                Assert.True(phone.Shows("[play games] left room " + room));

                // Once the opponent connects, the game starts and the opponent gets the start command.
                OpponentConnectedRoom connected = new OpponentConnectedRoom();
                multiplayer = phone.Activity.m_Multiplayer;
                multiplayer.OnConnectedToRoom(connected);
                multiplayer.OnPeersConnected(connected, new List<string> { "p_dave" });
                // Once peers connect the score must read 10000, and sending the start command to a
                // peer the room layer lacks ends with the activity finishing.
                Assert.Equal(10000, phone.Game.m_Score);
                Assert.True(phone.Shows("[play games] no peer p_dave to send to") && phone.Activity.IsFinishing);
            });
        }

        /// <summary>
        /// Fixed room with two participants, both connected; GetParticipantId prefixes "p_" to a
        /// player id.
        /// </summary>
        private class OpponentConnectedRoom : Android.Gms.Games.MultiPlayer.RealTime.IRoom
        {
            public string RoomId => "room_dave";
            public IList<Android.Gms.Games.MultiPlayer.IParticipant> Participants { get; } = new List<Android.Gms.Games.MultiPlayer.IParticipant> { new Participant("p_me"), new Participant("p_dave") };
            public string GetParticipantId(string playerId) => "p_" + playerId;

            private record Participant(string ParticipantId) : Android.Gms.Games.MultiPlayer.IParticipant
            {
                public bool IsConnectedToRoom => true;
            }
        }

        [Fact]
        public void J14_QuickMatchMakesAnAutoMatchRoomForOneOpponent()
        {
            Phone.Run(() =>
            {
                Phone phone = new Phone("yes\n");
                phone.Command("one", "\n");
                // The "leave" line answers the waiting-room prompt that createQuickMatch reaches.
                Console.SetIn(new StringReader("leave\n"));
                phone.Activity.m_Multiplayer.createQuickMatch();
                string created = phone.ScreenLines.Single(line => line.Contains(" created: "));
                Assert.EndsWith(" created: p_me (connected), auto-match 1 to 1 opponents", created);
                string room = created.Split(' ')[3];
                Assert.Contains(phone.ScreenLines, line => line.StartsWith("[play games] waiting room " + room + ": "));
                Assert.True(phone.Shows("[play games] left room " + room));
            });
        }

        /// <summary>
        /// Checks pixel overlap, rectangle overlap, hiding both sprites on collision and ignoring
        /// non-sprite arguments.
        /// </summary>
        [Fact]
        public void J15_CollisionChecksGiveTheirDocumentedResults()
        {
            Phone.Run(() =>
            {
                Phone phone = new Phone();
                CollisionSystem collisions = new CollisionSystem();
                // Colour arrays for 2 by 2 textures, read row by row.
                Color[] opaque = Enumerable.Repeat(Color.White, 4).ToArray();
                Color[] cornerClear = Enumerable.Repeat(Color.White, 4).ToArray();
                cornerClear[0] = Color.Transparent;
                // The rectangles share only pixel (1,1): index 3 in the first texture and index 0
                // in the second, so clearing index 0 at 593 removes the overlap.
                Assert.True(collisions.IntersectPixels(new Rectangle(0, 0, 2, 2), opaque, new Rectangle(1, 1, 2, 2), opaque));
                Assert.False(collisions.IntersectPixels(new Rectangle(0, 0, 2, 2), opaque, new Rectangle(1, 1, 2, 2), cornerClear));
                Assert.False(collisions.IntersectPixels(new Rectangle(0, 0, 2, 2), opaque, new Rectangle(5, 5, 2, 2), opaque));

                Assert.True(collisions.DetectCollision(new Rectangle(0, 0, 10, 10), new Rectangle(9, 9, 10, 10)));
                // Rectangles meeting at x = 10 do not overlap, since Right is exclusive; at 596
                // they share one pixel.
                Assert.False(collisions.DetectCollision(new Rectangle(0, 0, 10, 10), new Rectangle(10, 0, 10, 10)));

                Sprite projectile = new Sprite(@"InGameObjects\Weapons\Torpedos\PhotonTorpedo", phone.Game);
                Sprite target = new Sprite(@"InGameObjects\asteroid", phone.Game);
                phone.Screen.Add(projectile);
                phone.Screen.Add(target);
                collisions.OnCollision(projectile, target);
                Assert.False(projectile.Visible || target.Visible);
                // Arguments that are not sprites must be ignored without throwing.
                collisions.OnCollision("not a sprite", 42);

                // Sprites at (0,0) and (2,2) with 16 opaque colours each, a 4 by 4 block, overlap
                // in a 2 by 2 corner; moved to (4,0) they only touch.
                Sprite collided = phone.PixelSprite(new Vector2(0, 0));
                Sprite collider = phone.PixelSprite(new Vector2(2, 2));
                Assert.True(collisions.PixelBasedCollision(collided, collider, Enumerable.Repeat(Color.White, 16).ToArray(), Enumerable.Repeat(Color.White, 16).ToArray(), false, 1, 1));
                collider.Position = new Vector2(4, 0);
                Assert.False(collisions.PixelBasedCollision(collided, collider, Enumerable.Repeat(Color.White, 16).ToArray(), Enumerable.Repeat(Color.White, 16).ToArray(), false, 1, 1));
            });
        }

        [Fact]
        public void J16_EverySoundLoadsAndEachCallPlaysIt()
        {
            Phone.Run(() =>
            {
                Phone phone = new Phone();
                SoundSystem sounds = phone.Game.GameSounds;
                // All private instance fields, of which the SoundEffect ones must all be loaded
                // and the SoundEffectInstance ones are read by name.
                System.Reflection.FieldInfo[] fields = typeof(SoundSystem).GetFields(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                Assert.Equal(15, fields.Count(field => field.FieldType == typeof(SoundEffect) && field.GetValue(sounds) != null));
                SoundEffectInstance Instance(string name) => (SoundEffectInstance)fields.Single(field => field.Name == name).GetValue(sounds);

                sounds.PlayerShipFiringSoundMiddle();
                Assert.Equal(SoundState.Playing, Instance("m_PlayerShipFiringSoundMiddleInstance").State);
                sounds.PlayerShipFiringSoundMiddleStop();
                // Stopping the middle firing sound leaves it paused, so the next call resumes it.
                Assert.Equal(SoundState.Paused, Instance("m_PlayerShipFiringSoundMiddleInstance").State);
                sounds.PlayerShipFiringSoundMiddle();
                Assert.Equal(SoundState.Playing, Instance("m_PlayerShipFiringSoundMiddleInstance").State);

                sounds.ButtonSoundRandom();
                // The random button sound plays exactly one of the four instances.
                Assert.Single(new[] { 1, 2, 3, 4 }, n => Instance("m_Button" + n + "SoundInstance").State == SoundState.Playing);
                sounds.RedAlertSound();
                Assert.Equal(SoundState.Playing, Instance("m_RedAlertSoundInstance").State);
                sounds.RedAlertSoundStop();
                Assert.Equal(SoundState.Stopped, Instance("m_RedAlertSoundInstance").State);
                sounds.PlayerShipFiringTractorBeamSound();
                Assert.Equal(SoundState.Playing, Instance("m_PlayerShipFiringTractorBeamSoundInstance").State);
                sounds.PlayerShipFiringTractorBeamSoundStop();
                Assert.Equal(SoundState.Stopped, Instance("m_PlayerShipFiringTractorBeamSoundInstance").State);
                sounds.DilithiumLoadedSound();
                Assert.Equal(SoundState.Playing, Instance("m_DilithiumLoadedSoundInstance").State);
                // These calls have no assertion; they only have to run without throwing.
                sounds.TorpedoMode();
                sounds.PlayerShipFiringSoundBegin();
                sounds.PlayerShipFiringTorpedoSound();
                sounds.ExplosionSoundRandom();
            });
        }
    }
}
