// Stand-in for the engine's Android part, which the desktop engine lacks: AndroidGameActivity, the
// static Game.Activity, and the phone's touch screen, played here by the mouse's left button.
using System.Reflection;
using Android.Views;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;

namespace Microsoft.Xna.Framework
{
    public class AndroidGameActivity : Android.App.Activity
    {
        public AndroidGameActivity()
        {
            Game.Activity = this;
        }

        /// <summary>The game's view is the engine's window; the mouse plays the finger on it.</summary>
        public override void SetContentView(View view)
        {
            Game game = MouseTouch.RunningGame;
            game.Components.Add(new MouseTouch(game));
            base.SetContentView(view);
        }

        /// <summary>A screen over the game takes the touch screen: the fingers on it are lifted.</summary>
        protected override void OnPause()
        {
            base.OnPause();
            object touchPanel = typeof(GameWindow).GetField("TouchPanelState", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(MouseTouch.RunningGame.Window);
            touchPanel.GetType().GetMethod("ReleaseAllTouches", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(touchPanel, null);
        }
    }

    /// <summary>
    /// Feeds the mouse's left button into the engine's touch panel as a touch with the mouse flag
    /// set, as the engine's phone platform feeds screen touches in; both entry points are internal.
    /// </summary>
    internal class MouseTouch : GameComponent
    {
        private static readonly MethodInfo s_AddEvent = typeof(TouchPanel).GetMethod("AddEvent", BindingFlags.NonPublic | BindingFlags.Static,
            null, new[] { typeof(int), typeof(TouchLocationState), typeof(Vector2), typeof(bool) }, null);

        private bool m_WasPressed;
        private Point m_LastPosition;

        public MouseTouch(Game game) : base(game) { }

        /// <summary>The engine's running game.</summary>
        internal static Game RunningGame =>
            (Game)typeof(Game).GetProperty("Instance", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

        internal static void Feed(TouchLocationState state, Vector2 position) =>
            s_AddEvent.Invoke(null, new object[] { 1, state, position, true });

        /// <summary>As on the phone, the touch screen is the size of the game's back buffer.</summary>
        public override void Initialize()
        {
            TouchPanel.DisplayWidth = Game.GraphicsDevice.PresentationParameters.BackBufferWidth;
            TouchPanel.DisplayHeight = Game.GraphicsDevice.PresentationParameters.BackBufferHeight;
        }

        public override void Update(GameTime gameTime)
        {
            MouseState mouse = Mouse.GetState();
            bool pressed = mouse.LeftButton == ButtonState.Pressed;
            if (pressed && !m_WasPressed)
            {
                Feed(TouchLocationState.Pressed, mouse.Position.ToVector2());
            }
            else if (pressed && mouse.Position != m_LastPosition)
            {
                Feed(TouchLocationState.Moved, mouse.Position.ToVector2());
            }
            else if (!pressed && m_WasPressed)
            {
                Feed(TouchLocationState.Released, mouse.Position.ToVector2());
            }
            m_WasPressed = pressed;
            m_LastPosition = mouse.Position;
        }
    }
}

/// <summary>
/// The engine's static Game.Activity, the activity the game runs in. Declared outside any
/// namespace, so every file sees it as the engine's own member.
/// </summary>
public static class GameActivityExtension
{
    private static AndroidGameActivity s_Activity;

    extension(Game)
    {
        public static AndroidGameActivity Activity
        {
            get => s_Activity;
            set => s_Activity = value;
        }
    }
}
