using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;

namespace Infrastructure.ObjectModel.Screens
{
    /// <summary>
    /// A screen of components. Once the screen has begun initializing, a component added to it is
    /// initialized at once, so callers can read its size right after Add; none is initialized twice.
    /// A component stays on the screen until the screen is cleared, even once disposed: only enabled
    /// ones are updated and only visible ones drawn.
    /// </summary>
    public class GameScreen : DrawableGameComponent
    {
        private readonly List<GameComponent> m_Components = new List<GameComponent>();
        private readonly HashSet<GameComponent> m_InitializedComponents = new HashSet<GameComponent>();
        private bool m_IsInitializing;

        public GameScreen(Game i_Game)
            : base(i_Game)
        {
        }

        public ScreensMananger ScreensManager { get; set; }

        public void Add(GameComponent i_Component)
        {
            m_Components.Add(i_Component);
            if (m_IsInitializing)
            {
                initializeComponent(i_Component);
            }
        }

        public void Clear()
        {
            m_Components.Clear();
        }

        public override void Initialize()
        {
            m_IsInitializing = true;
            base.Initialize();
            foreach (GameComponent component in m_Components.ToList())
            {
                initializeComponent(component);
            }
        }

        private void initializeComponent(GameComponent i_Component)
        {
            if (m_InitializedComponents.Add(i_Component))
            {
                i_Component.Initialize();
            }
        }

        public override void Update(GameTime gameTime)
        {
            foreach (GameComponent component in m_Components.OrderBy(component => component.UpdateOrder).ToList())
            {
                if (component.Enabled)
                {
                    component.Update(gameTime);
                }
            }
        }

        public override void Draw(GameTime gameTime)
        {
            foreach (DrawableGameComponent component in m_Components.OfType<DrawableGameComponent>().OrderBy(component => component.DrawOrder).ToList())
            {
                if (component.Visible)
                {
                    component.Draw(gameTime);
                }
            }
        }
    }
}
