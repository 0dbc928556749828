using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Infrastructure.ObjectModel;

namespace StarTrekGameAndroid.Systems
{
    class CollisionSystem
    {

        /// <summary>
        /// Each data array holds its rectangle's pixels row by row, so its length must be Width *
        /// Height. Non-overlapping rectangles give an empty range and return false.
        /// </summary>
        public bool IntersectPixels(Rectangle rectangleA, Color[] dataA, Rectangle rectangleB, Color[] dataB)
        {
            // Find the bounds of the rectangle intersection
            int top = Math.Max(rectangleA.Top, rectangleB.Top);
            int bottom = Math.Min(rectangleA.Bottom, rectangleB.Bottom);
            int left = Math.Max(rectangleA.Left, rectangleB.Left);
            int right = Math.Min(rectangleA.Right, rectangleB.Right);

            // Check every point within the intersection bounds
            for (int y = top; y < bottom; y++)
            {
                for (int x = left; x < right; x++)
                {
                    // Get the color of both pixels at this point
                    Color colorA = dataA[(x - rectangleA.Left) + (y - rectangleA.Top) * rectangleA.Width];
                    // Same indexing for both: a rectangle at (10, 20) with width 30 and the point
                    // (15, 22) give index 5 + 2 * 30 = 65.
                    Color colorB = dataB[(x - rectangleB.Left) + (y - rectangleB.Top) * rectangleB.Width];

                    // If both pixels are not completely transparent,
                    if (colorA.A != 0 && colorB.A != 0)
                    {
                        // then an intersection has been found
                        return true;
                    }
                }
            }

            // No intersection found
            return false;
        }

        public bool DetectCollision(Rectangle i_ProjectileBounds, Rectangle i_TargetBounds)
        {

            bool Collision = false;
            // Bounding boxes only; rectangles that merely share an edge do not count as
            // intersecting.
            if (i_ProjectileBounds.Intersects(i_TargetBounds))
            {
                Collision = true;
            }
            return Collision;
        }

        /// <summary>
        /// Hides and disposes both objects; anything that is not a Sprite is left alone.
        /// </summary>
        public virtual void OnCollision(Object i_Projectile, Object i_Target)
        {
            if (i_Target is Sprite)
            {
                (i_Target as Sprite).Visible = false;
                (i_Target as Sprite).Dispose();
            }
            if (i_Projectile is Sprite)
            {
                (i_Projectile as Sprite).Visible = false;
                (i_Projectile as Sprite).Dispose();

            }
        }

        /// <summary>
        /// This method checks the collision by pixels and updates the pixels arrays' transparency for each sprite.
        /// </summary>
        /// <param name="i_Collided"></param>
        /// <param name="i_Collider"></param>
        /// <param name="i_CollidedPixels"></param>
        /// <param name="i_ColliderPixels"></param>
        /// <param name="i_ColliderBecomeInvisibleAfterCollision"></param>
        /// <param name="i_HowMuchOfTheColliderWidthMakesDamage"></param>
        /// <param name="i_HowMuchOfTheColliderHeightMakesDamage"></param>
        /// <returns></returns>
        public bool PixelBasedCollision(Sprite i_Collided, Sprite i_Collider, Color[] i_CollidedPixels, Color[] i_ColliderPixels, bool i_ColliderBecomeInvisibleAfterCollision, float i_HowMuchOfTheColliderWidthMakesDamage, float i_HowMuchOfTheColliderHeightMakesDamage)
        {
            // Carves the collided sprite: each of its opaque pixels that lands on an opaque
            // collider pixel becomes transparent. Both arrays must match their texture sizes, and
            // screen offsets are used as texture indices, so both sprites are taken as drawn at
            // texture size.
            bool Collision = false;
            // Both counters count pixels with alpha 0: x over the collider's top row, cumulative
            // across columns, and y within the current column only.
            int countOfTransparentPixelsX = 0;
            int countOfTransparentPixelsY = 0;
            int width = i_Collided.Texture.Width;
            int height = i_Collided.Texture.Height;
            for (int i = 0; i < width; i++)
            {
                for (int j = 0; j < height; j++)
                {

                    if (i_CollidedPixels[i + (j * i_Collided.Texture.Width)].A != 0)
                    {
                        Vector2 CollidedPixelPosition = i_Collided.Bounds.Location.ToVector2() + new Vector2(i, j);
                        Vector2 ColliderPosition = i_Collider.Bounds.Location.ToVector2();

                        int x = (int)CollidedPixelPosition.X - i_Collider.Bounds.Location.X;
                        int y = (int)CollidedPixelPosition.Y - i_Collider.Bounds.Location.Y;

                        // The range tests come before the array read, so && stops before x or y
                        // can index outside the collider.
                        if ((CollidedPixelPosition.X >= ColliderPosition.X &&
                            CollidedPixelPosition.X < ColliderPosition.X + i_Collider.Width) &&
                            (CollidedPixelPosition.Y >= ColliderPosition.Y &&
                            CollidedPixelPosition.Y < ColliderPosition.Y + i_Collider.Height) &&
                            i_ColliderPixels[x + (y * i_Collider.Texture.Width)].A != 0)
                        {
                            Collision = true;
                            // Changes only the array; the texture changes only if SetData below
                            // runs.
                            i_CollidedPixels[i + (j * i_Collided.Texture.Width)].A = 0;

                            //  for the case when the collider is the rocket, it will "eat" the asteroids (for the case of an implemented next level). or some ammo powerup.
                            if (i_ColliderBecomeInvisibleAfterCollision)
                            {
                                i_ColliderPixels[x + (y * i_Collider.Texture.Width)].A = 0;
                            }
                        }

                    }

                }
            }
            //each time an asteroid collides an alien it becomes less tense until it has no use any more:
            for (int j = 0; j < i_Collider.Texture.Width; j++)
            {
                if (i_ColliderPixels[j].A == 0)
                {
                    countOfTransparentPixelsX++;
                }
                for (int k = 0; k < i_Collider.Texture.Height; k++)
                {
                    if (i_ColliderPixels[j + (k * i_Collider.Texture.Width)].A == 0)
                    {
                        countOfTransparentPixelsY++;
                    }
                }
                //once enough of the asteroid height and width are transparent the asteroids takes on updating all over its pixels.
                if ((countOfTransparentPixelsY >= i_Collider.Texture.Height * i_HowMuchOfTheColliderHeightMakesDamage) && (countOfTransparentPixelsX >= i_Collider.Texture.Width * i_HowMuchOfTheColliderWidthMakesDamage))
                {
                    if (i_ColliderBecomeInvisibleAfterCollision)
                    {
                        i_Collider.Visible = false;
                    }
                    //each time the alien get hit, it becomes less intact through its texture
                    i_Collided.Texture.SetData(i_CollidedPixels);
                    break;
                }
                // Only the y count restarts per column. Example: Height 64 with a height fraction
                // of 0.25 needs 16 transparent pixels in one column.
                countOfTransparentPixelsY = 0;
            }
            return Collision;
        }
    }
}
