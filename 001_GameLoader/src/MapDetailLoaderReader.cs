/*
 * Rebuilds the settings for a whole stage: MapDetailLoaderReader.Read walks a fixed sequence of
 * two vectors, then mixed strings and integers, and stores each into a new MapDetailLoader, which
 * exposes every value through a plain get/set pair. The reader and the stored layout share one
 * implicit contract, the order and type of each field; no tag or count is read, so one changed
 * position shifts every value after it. existingInstance is ignored and nothing is validated.
 */
#region Using Statements

using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

#endregion

namespace GameLoader
{
    public class MapDetailLoaderReader : ContentTypeReader<MapDetailLoader>
    {        
        /// <summary>
        /// Reads 21 values: 2 vectors, 12 strings and 7 integers; the vectors take 16 bytes in
        /// total, each integer 4 bytes and each string a length prefix plus its UTF-8 bytes.
        /// </summary>
        protected override MapDetailLoader Read(ContentReader input, MapDetailLoader existingInstance)
        {
            MapDetailLoader mapDetailLoader = new MapDetailLoader();

            mapDetailLoader.LevelSize = input.ReadVector2();
            mapDetailLoader.BaseStartPosition = input.ReadVector2();
            
            // From here strings and integers alternate in groups; reading an int where a string
            // sits would take the string's length prefix and first bytes as the number.
            mapDetailLoader.ChatterXml = input.ReadString();
            mapDetailLoader.Environment = input.ReadString();
            mapDetailLoader.EnvironmentFront = input.ReadString();
            // The four wave integers are read back to back and stored without checks, so zero or
            // negative values reach the loader unchanged.
            mapDetailLoader.WaveValue = input.ReadInt32();
            mapDetailLoader.WaveValueAcceleration = input.ReadInt32();
            mapDetailLoader.WaveSpawnRate = input.ReadInt32();
            mapDetailLoader.WaveSpawnLimit = input.ReadInt32();
            mapDetailLoader.AllowedUnitsXml = input.ReadString();
            mapDetailLoader.Name = input.ReadString();
            mapDetailLoader.WinCondition = input.ReadString();
            mapDetailLoader.BaseLoadOut = input.ReadString();
            // The only integer between two string runs; removing this read would make the next
            // ReadString treat this integer's first byte as a length prefix.
            mapDetailLoader.GumDropValue = input.ReadInt32();
            mapDetailLoader.CelestialBodies = input.ReadString();

            mapDetailLoader.LevelText = input.ReadString();
            mapDetailLoader.PowerUpReleaseCount = input.ReadInt32();
            // The three BPM values are kept as raw strings; no numeric parsing happens here.
            mapDetailLoader.LowBPM = input.ReadString();
            mapDetailLoader.MedBPM = input.ReadString();
            mapDetailLoader.HighBPM = input.ReadString();
            // Last field of the entry; new fields must be read after it, in the same position they
            // hold in the stored data.
            mapDetailLoader.SmashCount = input.ReadInt32();
            return mapDetailLoader;
        }
    }


    /// <summary>
    /// Holds one stage's settings exactly as read; every property is a plain pass-through to its
    /// field, with no defaults beyond the type defaults of zero, null and a zero vector.
    /// </summary>
    public class MapDetailLoader //Class used to represent strings held to load into a stage.
    {
        /// <summary>
        /// LevelSize and BaseStartPosition are the only vector fields and are read first.
        /// </summary>
        private Vector2 levelSize;
        private Vector2 baseStartPosition;

        private string chatterXml;
        private string environment;
        private string environmentFront;
        private int waveValue;
        private int waveValueAcceleration;
        private int waveSpawnRate;
        private int waveSpawnLimit;
        private string allowedUnitsXml;        
        private string name;
        private string winCondition;
        private string baseLoadOut;
        private int gumDropValue;
        private string celestialBodies;

        private string levelText;
        private int powerUpReleaseCount;
        private string lowBPM;
        private string medBPM;
        private string highBPM;
        private int smashCount;

        public Vector2 LevelSize
        {
            get { return levelSize; }
            set { levelSize = value; }
        }

        public Vector2 BaseStartPosition
        {
            get { return baseStartPosition; }
            set { baseStartPosition = value; }
        }

        public string ChatterXml
        {
            get { return chatterXml; }
            set { chatterXml = value; }
        }
        public string Environment
        {
            get { return environment; }
            set { environment = value; }
        }
        public string EnvironmentFront
        {
            get { return environmentFront; }
            set { environmentFront = value; }
        }
        public int WaveValue
        {
            get { return waveValue; }
            set { waveValue = value; }
        }
        public int WaveValueAcceleration
        {
            get { return waveValueAcceleration; }
            set { waveValueAcceleration = value; }
        }
        public int WaveSpawnRate
        {
            get { return waveSpawnRate; }
            set { waveSpawnRate = value; }
        }
        public int WaveSpawnLimit
        {
            get { return waveSpawnLimit; }
            set { waveSpawnLimit = value; }
        }
        public string AllowedUnitsXml
        {
            get { return allowedUnitsXml; }
            set { allowedUnitsXml = value; }
        }
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        public string WinCondition
        {
            get { return winCondition; }
            set { winCondition = value; }
        }
        public string BaseLoadOut
        {
            get { return baseLoadOut; }
            set { baseLoadOut = value; }
        }
        public int GumDropValue
        {
            get { return gumDropValue; }
            set { gumDropValue = value; }
        }

        public string CelestialBodies
        {
            get { return celestialBodies; }
            set { celestialBodies = value; }
        }        

        public string LevelText
        {
            get { return levelText; }
            set { levelText = value; }
        }
        public int PowerUpReleaseCount
        {
            get { return powerUpReleaseCount; }
            set { powerUpReleaseCount = value; }
        }

        public string LowBPM
        {
            get { return lowBPM; }
            set { lowBPM = value; }
        }
        public string MedBPM
        {
            get { return medBPM; }
            set { medBPM = value; }
        }
        public string HighBPM
        {
            get { return highBPM; }
            set { highBPM = value; }
        }
        public int SmashCount
        {
            get { return smashCount; }
            set { smashCount = value; }
        }
    }
}
