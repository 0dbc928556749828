using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace Infrastructure.ObjectModel.Screens
{
    /// <summary>
    /// Holds the game's screens and runs the active one: updates it while it is enabled (a dialog
    /// disables it) and draws it. It joins the game's components itself.
    /// </summary>
    public class ScreensMananger : DrawableGameComponent
    {
        private readonly List<GameScreen> m_Screens = new List<GameScreen>();
        private bool m_IsInitialized;

        public ScreensMananger(Game i_Game)
            : base(i_Game)
        {
            i_Game.Components.Add(this);
        }

        /// <summary>The screen last set current; Remove does not change it.</summary>
        public GameScreen ActiveScreen { get; private set; }

        public void SetCurrentScreen(GameScreen i_Screen)
        {
            m_Screens.Add(i_Screen);
            i_Screen.ScreensManager = this;
            ActiveScreen = i_Screen;
            if (m_IsInitialized)
            {
                i_Screen.Initialize();
            }
        }

        public void Remove(GameScreen i_Screen)
        {
            m_Screens.Remove(i_Screen);
        }

        public override void Initialize()
        {
            base.Initialize();
            m_IsInitialized = true;
            foreach (GameScreen screen in m_Screens.ToArray())
            {
                screen.Initialize();
            }
        }

        public override void Update(GameTime gameTime)
        {
            if (ActiveScreen != null && ActiveScreen.Enabled)
            {
                ActiveScreen.Update(gameTime);
            }
        }

        public override void Draw(GameTime gameTime)
        {
            if (ActiveScreen != null && ActiveScreen.Visible)
            {
                ActiveScreen.Draw(gameTime);
            }
        }
    }
}
