/*
 * Checks the geometry, touch, spawning, collision, voice and screen-switching rules the game rests
 * on, each test asserting observable results. Every test but the first builds a Phone inside
 * Phone.Run, so it runs on the single game thread and starts from a reset console, sign-in state
 * and right-stick flag. Statics that ResetPhone does not touch, such as the thumbstick travel
 * distances, carry over between tests, so tests must not run in parallel.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Infrastructure.ObjectModel;
using Infrastructure.ObjectModel.Screens;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using StarTrekGameAndroid.GameObjects.Items;
using StarTrekGameAndroid.GameScreens;
using StarTrekGameAndroid.Systems;
using Xunit;

namespace StarTrekGameAndroid.Tests
{
    /// <summary>The rules that the jobs rest on.</summary>
    public class RulesTests
    {
        [Fact]
        public void RotatedRectanglesMeetOnlyWhereTheirTurnedShapesOverlap()
        {
            // A 100 x 10 bar turned 45 degrees about its top-left corner runs down and to the right.
            RotatedRectangle bar = new RotatedRectangle(new Rectangle(0, 0, 100, 10), MathHelper.PiOver4);
            // The 45-degree bar covers roughly y 60 to 78 near x 60, so this box at y 0 to 10 lies
            // beside it.
            RotatedRectangle offTheBar = new RotatedRectangle(new Rectangle(60, 0, 10, 10), 0);
            Assert.False(bar.Intersects(offTheBar));
            Assert.False(offTheBar.Intersects(bar));
            // A box at 45 to 55 sits on the bar's diagonal, where x equals y.
            Assert.True(bar.Intersects(new RotatedRectangle(new Rectangle(45, 45, 10, 10), 0)));
            // Unturned, the bar spans x 0 to 100 and y 0 to 10 and holds the same box, so the miss
            // above comes only from the turn.
            Assert.True(new RotatedRectangle(new Rectangle(0, 0, 100, 10), 0).Intersects(offTheBar));

            // Turned a quarter about its centre, the bar stands upright over x 45 to 55, and moves with its corner.
            RotatedRectangle upright = new RotatedRectangle(new Rectangle(0, 0, 100, 10), MathHelper.PiOver2) { Origin = new Vector2(50, 5) };
            Assert.True(upright.Intersects(new RotatedRectangle(new Rectangle(48, -40, 4, 4), 0)));
            Assert.False(upright.Intersects(new RotatedRectangle(new Rectangle(80, 0, 10, 10), 0)));
            // Shifting by 100 moves the upright bar to x 145 to 155, so the box at 148 now meets
            // it and the one at 48 no longer does.
            upright.ChangePosition(100, 0);
            Assert.True(upright.Intersects(new RotatedRectangle(new Rectangle(148, -40, 4, 4), 0)));
            Assert.False(upright.Intersects(new RotatedRectangle(new Rectangle(48, -40, 4, 4), 0)));
        }

        [Fact]
        public void ThumbsticksFollowOneTouchCappedAtFullTravelAndRestWithoutIt()
        {
            Phone.Run(() =>
            {
                new Phone();
                // With full travel at 100 pixels, a drag of d pixels gives d / 100 on that axis,
                // capped at 1.
                TouchTwinStick.maxLeftThumbstickDistance = 100;
                TouchTwinStick.maxRightThumbstickDistance = 100;
                TouchTwinStick.Update();
                Assert.Null(TouchTwinStick.LeftThumbstickCenter);
                Assert.Equal(Vector2.Zero, TouchTwinStick.LeftThumbstick);

                // The first press sets the left stick's centre; the right stick, with no touch of
                // its own, stays without one.
                Phone.Touch(TouchLocationState.Pressed, new Vector2(100, 300));
                TouchTwinStick.Update();
                Assert.Equal(new Vector2(100, 300), TouchTwinStick.LeftThumbstickCenter);
                Assert.Null(TouchTwinStick.RightThumbstickCenter);
                Phone.Touch(TouchLocationState.Moved, new Vector2(150, 300));
                TouchTwinStick.Update();
                // Moving from x 100 to 150 is 50 pixels, so 50 / 100 gives 0.5.
                Assert.Equal(new Vector2(0.5f, 0), TouchTwinStick.LeftThumbstick);
                Phone.Touch(TouchLocationState.Moved, new Vector2(100, 600));
                TouchTwinStick.Update();
                // A 300-pixel drag would be 3, but the value is capped at full travel.
                Assert.Equal(Vector2.UnitY, TouchTwinStick.LeftThumbstick);
                Phone.Touch(TouchLocationState.Released, new Vector2(100, 600));
                TouchTwinStick.Update();
                Assert.Null(TouchTwinStick.LeftThumbstickCenter);
                Assert.Equal(Vector2.Zero, TouchTwinStick.LeftThumbstick);

                // While the console holds the right stick, a touch on the right half leaves it at rest.
                TouchTwinStick.updateRightStick = false;
                // With updateRightStick false, neither a press nor a move on the right half sets a
                // centre or a value.
                Phone.Touch(TouchLocationState.Pressed, new Vector2(600, 300));
                TouchTwinStick.Update();
                Phone.Touch(TouchLocationState.Moved, new Vector2(650, 300));
                TouchTwinStick.Update();
                Assert.Null(TouchTwinStick.RightThumbstickCenter);
                Assert.Equal(Vector2.Zero, TouchTwinStick.RightThumbstick);
                Phone.Touch(TouchLocationState.Released, new Vector2(650, 300));
                TouchTwinStick.updateRightStick = true;
                Phone.Touch(TouchLocationState.Pressed, new Vector2(600, 300));
                TouchTwinStick.Update();
                Phone.Touch(TouchLocationState.Moved, new Vector2(600, 250));
                TouchTwinStick.Update();
                // From y 300 up to 250 is -50 pixels, giving -0.5; screen y grows downward.
                Assert.Equal(new Vector2(0, -0.5f), TouchTwinStick.RightThumbstick);
                Assert.Null(TouchTwinStick.LeftThumbstickCenter);
            });
        }

        [Fact]
        public void AsteroidsComeInFromOutsideEachEdgeHeadingInward()
        {
            Phone.Run(() =>
            {
                Phone phone = new Phone();
                Viewport view = phone.Game.GraphicsDevice.Viewport;
                Vector2 scale = phone.Game.scaleToScreenResolution();
                // Starting asteroids are removed so only the generated ones are judged.
                phone.Asteroids.ForEach(Phone.TakeAway);
                // Sixty batches are enough here to reach all four edges.
                for (int i = 0; i < 60; i++) phone.Screen.m_AsteroidField.generateRandomIncomingAsteroids();
                HashSet<string> edges = new HashSet<string>();
                foreach (Asteroid asteroid in phone.Asteroids)
                {
                    (string Edge, Vector2 Inward, float Scale) side =
                        asteroid.Position.X <= -asteroid.Width ? ("left", Vector2.UnitX, scale.X)
                        : asteroid.Position.Y <= -asteroid.Height ? ("top", Vector2.UnitY, scale.Y)
                        : asteroid.Position.X >= view.Width ? ("right", -Vector2.UnitX, scale.X)
                        : asteroid.Position.Y >= view.Height ? ("bottom", -Vector2.UnitY, scale.Y)
                        : ("inside", Vector2.Zero, 1);
                    edges.Add(side.Edge);
                    // Inward speed must be at least 0.4 times the screen scale on that axis, less
                    // a float margin; an asteroid found inside has a zero inward vector and fails
                    // with the label "inside".
                    Assert.True(Vector2.Dot(asteroid.Velocity, side.Inward) >= 0.4f * side.Scale - 0.0001f, side.Edge);
                    // Asteroid size, relative to the screen scale, must lie between 0.4 and 1.25.
                    Assert.InRange(asteroid.Scales.X / scale.X, 0.4f, 1.25f);
                }
                // Sorting makes the check independent of the set's order.
                Assert.Equal(new[] { "bottom", "left", "right", "top" }, edges.OrderBy(edge => edge));
            });
        }

        [Fact]
        public void PixelCollisionCarvesOnlyOpaquePixelsThatMeetOpaquePixels()
        {
            Phone.Run(() =>
            {
                Phone phone = new Phone();
                CollisionSystem collisions = new CollisionSystem();
                Sprite collided = phone.PixelSprite(new Vector2(0, 0));
                Sprite collider = phone.PixelSprite(new Vector2(2, 2));
                Color[] Pixels(params int[] clear)
                {
                    Color[] pixels = Enumerable.Repeat(Color.White, 16).ToArray();
                    foreach (int index in clear) pixels[index] = Color.Transparent;
                    return pixels;
                }
                int[] Clear(Color[] pixels) => Enumerable.Range(0, 16).Where(index => pixels[index].A == 0).ToArray();

                // The collider's top-left corner (the collided's 2,2) is clear, and so is the collided's 3,3.
                Color[] collidedPixels = Pixels(15);
                Color[] colliderPixels = Pixels(0);
                // The overlap pairs the collided's pixels 10, 11, 14, 15 with the collider's 0, 1,
                // 4, 5. Pair 10/0 has a clear collider pixel and pair 15/5 a clear collided one,
                // so only 11/1 and 14/4 are carved on both sides.
                Assert.True(collisions.PixelBasedCollision(collided, collider, collidedPixels, colliderPixels, true, 1, 1));
                Assert.Equal(new[] { 11, 14, 15 }, Clear(collidedPixels));
                Assert.Equal(new[] { 0, 1, 4 }, Clear(colliderPixels));
                // With the last two arguments at 1, carving leaves the collider visible.
                Assert.True(collider.Visible);

                // Once enough of the collider is clear, it vanishes and the collided texture takes the carving.
                collidedPixels = Pixels(15);
                // With those arguments lowered to 0.25, the same carving hides the collider and
                // writes the carved pixels into the collided texture.
                Assert.True(collisions.PixelBasedCollision(collided, collider, collidedPixels, Pixels(0), true, 0.25f, 0.25f));
                Assert.False(collider.Visible);
                Color[] texture = new Color[16];
                collided.Texture.GetData(texture);
                Assert.Equal(new[] { 11, 14, 15 }, Clear(texture));

                collidedPixels = Pixels();
                // All four of the collider's overlapping pixels are clear, so nothing meets: the
                // call returns false and the collided pixels stay opaque.
                Assert.False(collisions.PixelBasedCollision(collided, collider, collidedPixels, Pixels(0, 1, 4, 5, 6, 9, 12), false, 1, 1));
                Assert.Empty(Clear(collidedPixels));
            });
        }

        [Fact]
        public void AnUnknownPhraseStaysInTheInputAndAnEmptyAnswerRepeatsIt()
        {
            Phone.Run(() =>
            {
                Phone phone = new Phone();
                // An unrecognised phrase is kept in m_textInput and m_Result stays false.
                phone.Command("warp nine");
                Assert.Equal("warp nine", phone.Activity.m_textInput);
                Assert.False(phone.Activity.m_Result);
                // An empty answer repeats the unknown-command reply, giving two such lines.
                phone.Command("");
                Assert.Equal(2, phone.ScreenLines.Count(line => line == "[speech] Unknown command."));

                // Input with no line at all adds no reply, so the count stays at two.
                Console.SetIn(new StringReader(""));
                phone.Activity.Voice();
                phone.Frames(1);
                Assert.Equal(2, phone.ScreenLines.Count(line => line == "[speech] Unknown command."));

                // An upper-case known phrase is answered and the kept input is cleared.
                phone.Command("REPORT");
                Assert.Equal("", phone.Activity.m_textInput);
                Assert.True(phone.Shows("[speech] hull at 100 percent."));
            });
        }

        [Fact]
        public void TheRemovedScreenStaysActiveUntilTheNextIsSetWhichIsInitializedOnceAtOnce()
        {
            Phone.Run(() =>
            {
                Phone phone = new Phone();
                ScreensMananger manager = phone.Game.m_ScreensMananger;
                PlayScreen old = phone.Screen;
                // Removing the active screen does not replace it; it stays active until another is
                // set.
                manager.Remove(old);
                Assert.Same(old, manager.ActiveScreen);

                PlayScreen next = new PlayScreen(phone.Game);
                // Setting a screen initializes it right away, before any frame: its manager,
                // phaser array and scaled ship all exist.
                manager.SetCurrentScreen(next);
                Assert.Same(next, manager.ActiveScreen);
                Assert.Same(manager, next.ScreensManager);
                Assert.NotNull(next.m_EnterpriseD.m_PhaserArray);
                Assert.Equal(phone.Game.scaleToScreenResolution(), next.m_EnterpriseD.Scales);

                // A dialog disables the screen: it is not updated until a button enables it again.
                next.Enabled = false;
                Vector2 position = next.m_EnterpriseD.Position;
                // A velocity that would move the ship shows whether the disabled screen is
                // updated.
                next.m_EnterpriseD.Velocity = new Vector2(5, 0);
                phone.Frames(3);
                Assert.Equal(position, next.m_EnterpriseD.Position);
                next.Enabled = true;
                phone.Frames(1);
                // One frame after re-enabling, the ship has moved right by its velocity.
                Assert.True(next.m_EnterpriseD.Position.X > position.X);
            });
        }
    }
}
