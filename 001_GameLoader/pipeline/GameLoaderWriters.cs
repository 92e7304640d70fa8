/*
 * Content pipeline writers serialize the GameLoader data types into compiled content. Each writer
 * writes its value's fields in a fixed order. The runtime reader named by GetRuntimeReader must
 * read them back in exactly that order, so adding, removing or reordering a Write call changes the
 * binary layout on both sides. The base class builds both the reader name and the runtime type
 * name from the data type's name, so each type needs a matching reader class in the GameLoader
 * assembly.
 */
#region Using Statements
using Microsoft.Xna.Framework.Content.Pipeline;
using Microsoft.Xna.Framework.Content.Pipeline.Serialization.Compiler;
#endregion

namespace GameLoader
{
    /// <summary>
    /// Base of the writers below: each names the GameLoader reader of its type, which reads the
    /// fields back in the order the writer writes them.
    /// </summary>
    public abstract class GameLoaderWriter<T> : ContentTypeWriter<T>
    {
        public override string GetRuntimeReader(TargetPlatform targetPlatform)
        {
            // For T = MapDetailLoader this gives "GameLoader.MapDetailLoaderReader, GameLoader":
            // the namespace-qualified class name, then the assembly name after the comma.
            return "GameLoader." + typeof(T).Name + "Reader, GameLoader";
        }

        public override string GetRuntimeType(TargetPlatform targetPlatform)
        {
            // The runtime type is taken to have the same name as the build-time type, in the
            // GameLoader namespace and assembly.
            return "GameLoader." + typeof(T).Name + ", GameLoader";
        }
    }

    /// <summary>
    /// The attribute lets the content pipeline find this writer; each writer class below carries
    /// it.
    /// </summary>
    [ContentTypeWriter]
    public class MapDetailLoaderWriter : GameLoaderWriter<MapDetailLoader>
    {
        /// <summary>
        /// The 21 values are written one after another with no tags or count. The reader must read
        /// them in this order and with matching types.
        /// </summary>
        protected override void Write(ContentWriter output, MapDetailLoader value)
        {
            output.Write(value.LevelSize);
            output.Write(value.BaseStartPosition);
            output.Write(value.ChatterXml);
            output.Write(value.Environment);
            output.Write(value.EnvironmentFront);
            output.Write(value.WaveValue);
            output.Write(value.WaveValueAcceleration);
            output.Write(value.WaveSpawnRate);
            output.Write(value.WaveSpawnLimit);
            output.Write(value.AllowedUnitsXml);
            output.Write(value.Name);
            output.Write(value.WinCondition);
            output.Write(value.BaseLoadOut);
            output.Write(value.GumDropValue);
            output.Write(value.CelestialBodies);
            output.Write(value.LevelText);
            output.Write(value.PowerUpReleaseCount);
            output.Write(value.LowBPM);
            output.Write(value.MedBPM);
            output.Write(value.HighBPM);
            output.Write(value.SmashCount);
        }
    }

    [ContentTypeWriter]
    public class BaseTurretLoaderWriter : GameLoaderWriter<BaseTurretLoader>
    {
        /// <summary>
        /// Writes position, type and condition, in that order.
        /// </summary>
        protected override void Write(ContentWriter output, BaseTurretLoader value)
        {
            output.Write(value.Position);
            output.Write(value.Type);
            output.Write(value.Condition);
        }
    }

    [ContentTypeWriter]
    public class CelestialBodiesLoaderWriter : GameLoaderWriter<CelestialBodiesLoader>
    {
        /// <summary>
        /// Writes path, position and type, in that order.
        /// </summary>
        protected override void Write(ContentWriter output, CelestialBodiesLoader value)
        {
            output.Write(value.Path);
            output.Write(value.Position);
            output.Write(value.Type);
        }
    }

    [ContentTypeWriter]
    public class GameEnemyProceduralLoaderWriter : GameLoaderWriter<GameEnemyProceduralLoader>
    {
        protected override void Write(ContentWriter output, GameEnemyProceduralLoader value)
        {
            output.Write(value.EnemyType);
            output.Write(value.EnemyValue);
        }
    }

    [ContentTypeWriter]
    public class LanguageLoaderWriter : GameLoaderWriter<LanguageLoader>
    {
        protected override void Write(ContentWriter output, LanguageLoader value)
        {
            output.Write(value.Id);
            output.Write(value.Text);
        }
    }
}
