/*
 * Shown over a level started from its briefing: the controls picture for the current input
 * device, as a popup over the waiting level, with one Launch button. The level underneath does
 * not take input, and so does not play, until this screen has closed.
 */
namespace GameStateManagement
{
    class LaunchScreen : ControlsScreen
    {
        public LaunchScreen()
        {
            IsPopup = true;
            MenuEntries[0].Text = "Launch";
        }
    }
}
