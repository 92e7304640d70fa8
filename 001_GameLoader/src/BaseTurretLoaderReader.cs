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
            baseTurretLoader.Position = input.ReadVector2();
            baseTurretLoader.Type = input.ReadString();
            baseTurretLoader.Condition = input.ReadString();
            return baseTurretLoader;
        }

    }
}
