/*
 * Rebuilds one celestial body entry: CelestialBodiesLoaderReader.Read reads a path string, a
 * position and a type string, in that order, into a new CelestialBodiesLoader, ignoring
 * existingInstance.
 */
#region Using Statements

using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

#endregion

namespace GameLoader
{
    public class CelestialBodiesLoaderReader : ContentTypeReader<CelestialBodiesLoader>
    {        
        protected override CelestialBodiesLoader Read(ContentReader input, CelestialBodiesLoader existingInstance)
        {
            CelestialBodiesLoader celestialBodiesLoader = new CelestialBodiesLoader();
            // Unlike the turret entry, the string comes before the vector here, so the stream
            // layout is specific to this type and the three reads cannot be reordered.
            celestialBodiesLoader.Path = input.ReadString();
            celestialBodiesLoader.Position = input.ReadVector2();
            celestialBodiesLoader.Type = input.ReadString();            
            return celestialBodiesLoader;
        }

    }

    public class CelestialBodiesLoader
    {
        private string path;
        private Vector2 position;
        private string type;
        public string Path
        {
            get { return path; }
            set { path = value; }
        }
        public Vector2 Position
        {
            get { return position; }
            set { position = value; }
        }
        public string Type
        {
            get { return type; }
            set { type = value; }
        }
    }
}
