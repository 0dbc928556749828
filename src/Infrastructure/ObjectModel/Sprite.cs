/*
 * Draws one texture as a game component. LoadContent builds the sprite's own SpriteBatch, loads
 * the texture by asset name, then calls InitBounds and InitSourceRectangle, which subclasses may
 * override to set the size and the part of the texture drawn. Draw then renders that part with the
 * current position, scale, rotation, tint and opacity.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Infrastructure.ObjectModel
{
    /// <summary>
    /// A textured component: loads its texture by asset name and draws it with its position, scale,
    /// rotation, tint and opacity. Velocity is only kept here; each sprite moves itself.
    /// </summary>
    public class Sprite : DrawableGameComponent
    {
        private readonly string m_AssetName;
        private SpriteBatch m_SpriteBatch;
        protected Color m_TintColor = Color.White;

        public Sprite(string i_AssetName, Game i_Game)
            : base(i_Game)
        {
            m_AssetName = i_AssetName;
        }

        public Texture2D Texture { get; set; }
        public Rectangle SourceRectangle { get; set; }
        public Vector2 Position { get; set; }
        public Vector2 Velocity { get; set; }
        public Vector2 Scales { get; set; } = Vector2.One;
        public float Rotation { get; set; }
        public Vector2 RotationOrigin { get; set; }
        public float Opacity { get; set; } = 1;
        public float LayerDepth { get; set; }
        public float WidthBeforeScale { get; protected set; }
        public float HeightBeforeScale { get; protected set; }

        public Color TintColor
        {
            get { return m_TintColor; }
            set { m_TintColor = value; }
        }

        public float Width
        {
            // The scaled size: a 32-pixel-wide texture with Scales.X of 2 gives a Width of 64.
            get { return WidthBeforeScale * Scales.X; }
        }

        public float Height
        {
            get { return HeightBeforeScale * Scales.Y; }
        }

        public Rectangle Bounds
        {
            // The casts truncate, and rotation and origin are ignored, so Position (10.7, 5.2)
            // with a 64 by 32 size gives the box (10, 5, 64, 32).
            get { return new Rectangle((int)Position.X, (int)Position.Y, (int)Width, (int)Height); }
        }

        protected override void LoadContent()
        {
            m_SpriteBatch = new SpriteBatch(GraphicsDevice);
            Texture = Game.Content.Load<Texture2D>(m_AssetName);
            // Both Init methods read Texture, so they must run after the load; an override can
            // size the sprite to one frame instead of the whole texture.
            InitBounds();
            InitSourceRectangle();
        }

        protected virtual void InitBounds()
        {
            WidthBeforeScale = Texture.Width;
            HeightBeforeScale = Texture.Height;
        }

        protected virtual void InitSourceRectangle()
        {
            SourceRectangle = new Rectangle(0, 0, Texture.Width, Texture.Height);
        }

        /// <summary>Releases the sprite batch, so a sprite is hidden before it is disposed.</summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The batch exists only after LoadContent, so a sprite disposed before loading has
                // none to release.
                m_SpriteBatch?.Dispose();
            }
            base.Dispose(disposing);
        }

        public override void Draw(GameTime gameTime)
        {
            // Draw needs LoadContent to have run, since m_SpriteBatch is null until then; each
            // sprite runs its own deferred batch, so LayerDepth does not reorder sprites and the
            // caller's draw order decides.
            m_SpriteBatch.Begin();
            // Multiplying a Color by a float scales all four channels, alpha included, so Opacity
            // 0.5 roughly halves each one and fades the sprite under the default premultiplied
            // blending.
            m_SpriteBatch.Draw(Texture, Position, SourceRectangle, m_TintColor * Opacity, Rotation, RotationOrigin, Scales, SpriteEffects.None, LayerDepth);
            m_SpriteBatch.End();
        }
    }
}
