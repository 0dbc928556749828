/*
 * Game screen that only keeps the game it is constructed with and adds no members, content or
 * behaviour beyond the base GameScreen.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Infrastructure.ObjectModel.Screens;
using Infrastructure.ObjectModel;
using StarTrekGameAndroid.GameObjects;
using StarTrekGameAndroid.GameObjects.Spaceships;


namespace StarTrekGameAndroid.GameScreens
{
    class WelcomeScreen : GameScreen
    {
        Game m_Game;

        public WelcomeScreen(Game i_Game)
            : base(i_Game)
        {
            m_Game = i_Game;
        }
    }
}
