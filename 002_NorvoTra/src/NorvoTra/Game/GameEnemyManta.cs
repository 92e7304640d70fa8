using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions;

namespace NorvoTra.Game
{
    class GameEnemyManta : GameEnemyObject
    {
        float distanceToTarget;
        float distanceToHoldAwayFromTarget = 200;

        /// <summary>
        /// This loads the content and creates the body and geom for the game enemy object.
        /// You must specify the texture file for the game object
        /// </summary>
        /// <param name="physicsSimulator">The physics simulator object.</param>
        /// <param name="content">The Content Manager.</param>
        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content )
        {
            this.content = content;
            this.box = content.Load<Texture2D>("Enemies/manta");
            CreateBodyandGeomWith2DTextureGeom(physicsSimulator, 15f);
            body.Position = Vector2.Zero;
            body.LinearDragCoefficient = 1f;
            geom.CollisionResponseEnabled = true;
            geom.Tag = this;
            this.objectValue = 50;
             this.maxHealth = Health = 550;


            GameTurretManager.Instance.AddTurret(typeof(GameTurretEnemyCarveShot),this, new Vector2(0, 10));

            shipName = "Manta";
            

               

            base.Initialize(physicsSimulator, content);
        }

        public override void Update(GameTime gameTime)
        {
            AvoidEnemies();
            TurnTo(GameBase.Instance.GetPosition(), .5f);
            distanceToTarget = Vector2.Distance(body.Position, GameBase.Instance.GetPosition());
            if (distanceToTarget > distanceToHoldAwayFromTarget)
            {
                ApplyForce(GetVectorFromRadian(rotationRadians) * movementSpeed);
            }
            base.Update(gameTime);
        }
    }
}
