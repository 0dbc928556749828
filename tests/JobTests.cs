using System;
using System.IO;
using System.Linq;
using System.Threading;
using Android.Gms.Games;
using Infrastructure.ObjectModel;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using StarTrekGameAndroid.GameObjects.Items;
using StarTrekGameAndroid.GameScreens;
using StarTrekGameAndroid.Systems;
using Xunit;

namespace StarTrekGameAndroid.Tests
{
    /// <summary>One short test a job of the game, through its own classes as the program joins them.</summary>
    public class JobTests
    {
        [Fact]
        public void J1_LauncherStartsTheActivityAndOpensThePlayScreen()
        {
            Phone.Run(() =>
            {
                StringWriter screen = new StringWriter();
                Phone.ResetPhone("no\n", false, screen);
                StarTrekAndroidGame game = null;
                PlayScreen play = null;
                Thread player = new Thread(() =>
                {
                    // The player looks at the screen once the game has run for a second, then exits it.
                    while ((game = MouseTouch.Game as StarTrekAndroidGame)?.m_ScreensMananger?.ActiveScreen == null) Thread.Sleep(50);
                    Thread.Sleep(1000);
                    play = (PlayScreen)game.m_ScreensMananger.ActiveScreen;
                    game.Exit();
                });
                player.Start();
                typeof(Activity1).Assembly.EntryPoint.Invoke(null, new object[] { });
                player.Join();

                string[] lines = screen.ToString().Split('\n').Select(line => line.TrimEnd('\r')).ToArray();
                Assert.Equal(new[] { "[activity] Activity1 started", "[play games] sign in? (yes/no)", "[log] E/Error: Unable to sign in" }, lines.Take(3));
                Activity1 activity = (Activity1)Microsoft.Xna.Framework.Game.Activity;
                Assert.Same(activity, game.m_MainActivity);
                Assert.NotNull(Activity1.textToSpeech);
                Assert.False(Activity1.googleapiclient.IsConnected);
                Viewport viewport = game.GraphicsDevice.Viewport;
                Assert.Equal(new Vector2(viewport.Width / 2f, viewport.Height / 2f), play.m_EnterpriseD.Position);
                Assert.Equal(-MathHelper.PiOver2, play.m_EnterpriseD.Rotation, 2);
                Assert.Equal(0, game.m_Score);
                Assert.Equal(100f, play.m_EnterpriseD.m_Hull);
            });
        }
    
        [Fact]
        public void J2_DragFromTheLeftStickTurnsAndMovesTheShipAndWrapsItAtTheEdge()
        {
            Phone.Run(() =>
            {
                using Phone phone = new Phone();
                PlayScreen play = phone.Screen;
                Sprite stick = phone.Sprite("m_LEFTthumbstick");
                Vector2 start = play.m_EnterpriseD.Position;
                Vector2 finger = stick.Position + new Vector2(stick.Width, stick.Height) / 2;
                Phone.Touch(TouchLocationState.Pressed, finger);
                for (int step = 0; step < 5; step++)
                {
                    finger += new Vector2(10, 0);
                    Phone.Touch(TouchLocationState.Moved, finger);
                    phone.Frames(2);
                }
                phone.Frames(60);

                Assert.Equal(Vector2.UnitX, TouchTwinStick.LeftThumbstick);
                Assert.True(play.m_EnterpriseD.Position.X > start.X + 5);
                Assert.InRange(MathHelper.WrapAngle(play.m_EnterpriseD.Rotation), -MathHelper.PiOver2 + 0.3f, 0);
                Assert.EndsWith("GLOW", stick.Texture.Name);

                float width = play.m_EnterpriseD.Width;
                play.m_EnterpriseD.Position = new Vector2(phone.Game.GraphicsDevice.Viewport.Width + width - 0.1f, start.Y);
                phone.Frames(2);
                Assert.InRange(play.m_EnterpriseD.Position.X, -width, 0);

                Phone.Touch(TouchLocationState.Released, finger);
                phone.Frames(2);
                Assert.Null(TouchTwinStick.LeftThumbstickCenter);
                Assert.DoesNotContain("GLOW", stick.Texture.Name);
            });
        }
    }
}
