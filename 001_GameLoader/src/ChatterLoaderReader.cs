/*
 * Rebuilds one chatter entry: ChatterLoaderReader.Read reads three strings, an integer time and an
 * icon path string into a new ChatterLoader, and the plain properties then hand those values out
 * unchanged.
 */
#region Using Statements


using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

#endregion

namespace GameLoader
{
    public class ChatterLoaderReader : ContentTypeReader<ChatterLoader>
    {
        protected override ChatterLoader Read(ContentReader input, ChatterLoader existingInstance)
        {
            ChatterLoader chatterLoader = new ChatterLoader();
            chatterLoader.ChatType = input.ReadString();
            chatterLoader.Id = input.ReadString();
            chatterLoader.Message = input.ReadString();
            // The only non-string field sits fourth; ReadInt32 takes exactly four bytes, so moving
            // it would make the surrounding string reads decode length prefixes from the wrong
            // bytes.
            chatterLoader.Time = input.ReadInt32();
            chatterLoader.IconPath = input.ReadString();
            return chatterLoader;
        }
    }

    public class ChatterLoader //Class used to represent strings held to load into a stage.
    {
        private string chatType;
        private string id;
        private string message;
        /// <summary>
        /// Stored as read; there is no range check, so zero or negative values pass through.
        /// </summary>
        private int time;
        private string iconPath;

        public string ChatType
        {
            get { return chatType; }
            set { chatType = value; }
        }
        public string Id
        {
            get { return id; }
            set { id = value; }
        }
        public string Message
        {
            get { return message; }
            set { message = value; }
        }
        public int Time
        {
            get { return time; }
            set { time = value; }
        }
        public string IconPath
        {
            get { return iconPath; }
            set { iconPath = value; }
        }
    }
}
