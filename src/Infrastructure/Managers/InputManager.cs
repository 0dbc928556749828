using Microsoft.Xna.Framework;

namespace Infrastructure.Managers
{
    /// <summary>
    /// The game's input manager. The game builds it; the screens and sprites read the touch panel
    /// themselves, so nothing reads it yet.
    /// </summary>
    public class InputManager
    {
        public InputManager(Game i_Game)
        {
        }
    }
}
