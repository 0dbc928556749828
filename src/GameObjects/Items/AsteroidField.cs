/*
 * Spawns asteroids just outside a random screen edge with random size, heading and speed.
 * generateRandomIncomingAsteroids creates an Asteroid, adds it to the play screen, rolls whether
 * it carries dilithium and picks its scale, then calls
 * EnemiesComingFromOutsideTheScreenAtRandomPositionAndVelocity to place it and set its velocity.
 * The two methods share m_asteroid, so the placement method always acts on the asteroid created
 * last.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Asteroid = StarTrekGameAndroid.GameObjects.Items.Asteroid;

using Infrastructure.ObjectModel.Screens;
using Infrastructure.ObjectModel;
using StarTrekGameAndroid.GameObjects.Items;
using StarTrekGameAndroid.GameScreens;
namespace StarTrekGameAndroid.GameObjects.Items
{
    class AsteroidField
    {
        private Random rand = new Random();
        private Microsoft.Xna.Framework.Game m_Game;
        private GameScreen m_PlayScreen;
        /// <summary>
        /// Most recently spawned asteroid; the placement method reads and writes this one.
        /// </summary>
        private Asteroid m_asteroid;
        private int m_RandomScreenBorder;
        private int m_randomSpeed;
        private float randomPositionX, randomPositionY, randomVelocityX, randomVelocityY, randomScaleX, randomScaleY;
        private int randomIsContainsResource = 0;
        public AsteroidField(Microsoft.Xna.Framework.Game i_Game, GameScreen i_PlayScreen)
        {
            m_Game = i_Game;
            m_PlayScreen = i_PlayScreen;
        }

        public void generateRandomIncomingAsteroids()
        {
                m_asteroid = new Asteroid(m_Game, m_PlayScreen);
                m_PlayScreen.Add(m_asteroid);

                // Next(1, 13) yields 1 to 12, so one asteroid in twelve carries a resource.
                randomIsContainsResource = rand.Next(1, 13);
                if (randomIsContainsResource == 5)
                {
                    m_asteroid.m_isContainsResource = true;
                }

                // Asteroid's scalling
                randomScaleX = (rand.Next(0, 1) + (float)rand.NextDouble() * 1.25f);
                randomScaleY = (rand.Next(0, 1) + (float)rand.NextDouble() * 1.25f);
                // rand.Next(0, 1) always returns 0, so each scale is NextDouble times 1.25, in [0,
                // 1.25). The loop redraws until both scales are at least 0.4 and differ by at most
                // 0.5; for example 0.3 and 0.9 fail on both counts.
                while (Math.Abs(randomScaleX - randomScaleY) > 0.5f || (randomScaleX < 0.4f || randomScaleY < 0.4f))
                {
                    randomScaleX = (rand.Next(0, 1) + (float)rand.NextDouble() * 1.25f);
                    randomScaleY = (rand.Next(0, 1) + (float)rand.NextDouble() * 1.25f);
                }
                m_asteroid.Scales = new Vector2(randomScaleX, randomScaleY) *
                                    (m_Game as StarTrekAndroidGame).scaleToScreenResolution();

                // Runs after the scale is set because placement reads the asteroid's Width and
                // Height to start it just off screen.
                EnemiesComingFromOutsideTheScreenAtRandomPositionAndVelocity();

        }

        public void EnemiesComingFromOutsideTheScreenAtRandomPositionAndVelocity()
        {
                //Enemies Coming Random Screen Border
                m_RandomScreenBorder = rand.Next(0, 4);
                
                //Random Velocity
                randomVelocityX = (float)rand.NextDouble();
                // Each component lies in [0, 1); on the chosen border, the component pointing into
                // the screen is raised by 0.2 when below 0.2, so the asteroid always moves inward.
                randomVelocityY = (float)rand.NextDouble();

                //Random Direction
                int randomChooseIncomingEnemyDirection;
                // A roll of 0 flips the sign of the sideways component, and 1 keeps it.
                randomChooseIncomingEnemyDirection = rand.Next(0, 2);
                int direction = 1;
                if (randomChooseIncomingEnemyDirection == 0)
                {
                    direction *= -1;
                }

                // Speed
                m_randomSpeed = rand.Next(2, 4);


                //Left Border: Position Random Height, Velocity +X
                if (m_RandomScreenBorder == 0)
                {
                    randomPositionY = rand.Next(0, m_Game.GraphicsDevice.Viewport.Height);
                    // Starts one width left of the screen, at a random height, moving right.
                    m_asteroid.Position = new Vector2(-m_asteroid.Width, randomPositionY);
                    if (randomVelocityX < 0.2)
                    {
                        randomVelocityX += 0.2f;
                    }
                    m_asteroid.Velocity = new Vector2(randomVelocityX, direction * randomVelocityY);
                }

                //Top Border: Position Random Width, Velocity +Y
                else if (m_RandomScreenBorder == 1)
                {
                    randomPositionX = rand.Next(0, m_Game.GraphicsDevice.Viewport.Width);
                    m_asteroid.Position = new Vector2(randomPositionX, -m_asteroid.Height);
                    if (randomVelocityY < 0.2)
                    {
                        randomVelocityY += 0.2f;
                    }
                    m_asteroid.Velocity = new Vector2(direction * randomVelocityX, randomVelocityY);
                }
                //Right Border: Position Random Height, Velocity -X
                else if (m_RandomScreenBorder == 2)
                {
                    randomPositionY = rand.Next(0, m_Game.GraphicsDevice.Viewport.Height);
                    // Starts at the viewport's right edge, at a random height, moving left.
                    m_asteroid.Position = new Vector2(m_Game.GraphicsDevice.Viewport.Width, randomPositionY);
                    if (randomVelocityX < 0.2)
                    {
                        randomVelocityX += 0.2f;
                    }
                    m_asteroid.Velocity = new Vector2(-randomVelocityX, direction * randomVelocityY);
                }
                //Bottom Border: Position Random Width, Velocity -Y
                else if (m_RandomScreenBorder == 3)
                {
                    randomPositionX = rand.Next(0, m_Game.GraphicsDevice.Viewport.Width);
                    m_asteroid.Position = new Vector2(randomPositionX, m_Game.GraphicsDevice.Viewport.Height);
                    if (randomVelocityY < 0.2)
                    {
                        randomVelocityY += 0.2f;
                    }
                    m_asteroid.Velocity = new Vector2(direction * randomVelocityX, -randomVelocityY);
                }

                // Scaled to the screen resolution, then multiplied by m_randomSpeed, which Next(2,
                // 4) makes 2 or 3. Example: 0.5 pixels per frame at speed 3 and resolution scale 1
                // becomes 1.5.
                m_asteroid.Velocity *= (m_Game as StarTrekAndroidGame).scaleToScreenResolution();
                m_asteroid.Velocity *= m_randomSpeed; //Differenet Speeds 
        }
    }
}
