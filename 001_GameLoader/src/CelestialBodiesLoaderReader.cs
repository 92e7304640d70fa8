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
            celestialBodiesLoader.Path = input.ReadString();
            celestialBodiesLoader.Position = input.ReadVector2();
            celestialBodiesLoader.Type = input.ReadString();            
            return celestialBodiesLoader;
        }

    }
}
