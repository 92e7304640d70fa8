// Stand-in for Microsoft.Xna.Framework.Storage (the console's storage devices), which MonoGame
// does not have. The game saves through System.IO, so the one device is always connected.
namespace Microsoft.Xna.Framework.Storage
{
    public class StorageDevice
    {
        public bool IsConnected
        {
            get { return true; }
        }
    }
}
