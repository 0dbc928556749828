/*
 * Full-screen background sprite that stretches its texture over the whole back buffer in its tint
 * colour with its own sprite batch; the minimum draw order puts it behind the other components.
 */
using Infrastructure.ObjectModel;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using StarTrekGameAndroid.GameScreens;

namespace StarTrekGameAndroid.GameObjects.Items
{
    public class Background : Infrastructure.ObjectModel.Sprite
    {
        private SpriteBatch m_BackgroundSpriteBatch;
        private Rectangle m_ScreenRectangle;
        public Background(
            Microsoft.Xna.Framework.Game i_Game,
            string i_AssetName,
            float i_Opacity)
            : base(i_AssetName, i_Game)
        {
            Opacity = i_Opacity;
        }

        protected override void InitBounds()
        {
            base.InitBounds();
            // The back buffer size is read once here, so the texture fills the screen whatever its
            // own size.
            m_ScreenRectangle = new Rectangle(
                0, 0,
                GraphicsDevice.PresentationParameters.BackBufferWidth,
                GraphicsDevice.PresentationParameters.BackBufferHeight);
            DrawOrder = int.MinValue;
        }

        protected override void LoadContent()
        {
            m_BackgroundSpriteBatch = new SpriteBatch(GraphicsDevice);
            base.LoadContent();
        }

        public override void Draw(GameTime gameTime)
        {
            m_BackgroundSpriteBatch.Begin();
            m_BackgroundSpriteBatch.Draw(Texture, m_ScreenRectangle, m_TintColor);
            m_BackgroundSpriteBatch.End();
        }
    }
}
