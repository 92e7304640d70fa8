/*
 * Rebuilds one turret entry from compiled content: the pipeline calls BaseTurretLoaderReader.Read,
 * which takes a position, a type and a condition from the stream and stores them in a new
 * BaseTurretLoader through its plain properties.
 */
#region Using Statements

using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

#endregion

namespace GameLoader
{
    public class BaseTurretLoaderReader : ContentTypeReader<BaseTurretLoader>
    {
        //<Position>%46, 260</Position> 	<Type>AABazooka</Type>		<Condition>Default</Condition>	
        protected override BaseTurretLoader Read(ContentReader input, BaseTurretLoader existingInstance)
        {
            BaseTurretLoader baseTurretLoader = new BaseTurretLoader();
            // Reads must follow the order the entry was written: ReadVector2 takes two 32-bit
            // floats, X then Y, before the two length-prefixed strings.
            baseTurretLoader.Position = input.ReadVector2();
            baseTurretLoader.Type = input.ReadString();
            baseTurretLoader.Condition = input.ReadString();
            return baseTurretLoader;
        }

    }

    public class BaseTurretLoader
    {
        private Vector2 position;
        private string type;
        private string condition;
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
        public string Condition
        {
            get { return condition; }
            set { condition = value; }
        }
    }
}
