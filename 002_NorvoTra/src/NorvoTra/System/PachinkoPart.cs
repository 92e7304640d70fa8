using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Collisions;

namespace NorvoTra.System
{
    class PachinkoPart
    {
        protected Body body;
        protected Geom geom;
        protected Texture2D box;
        protected Vector2 center;

        /// <summary>
        /// This will create the farseer body and geom of this part.  The texture needs to be a transparent PNG image
        /// where we find the boundaries of the contents for the geom
        /// </summary>
        /// <param name="physicsSimulator"> the physics simulator that will host this part</param>
        private void CreateBodyandGeomWith2DTextureGeom(PhysicsSimulator physicsSimulator)
        {
            uint[] data = null;

            data = new uint[box.Width * box.Height];
            box.GetData(data);

            Vertices collisionTexture = Vertices.CreatePolygon(data, box.Width, box.Height);
            center = collisionTexture.GetCentroid();

            body = FarseerGames.FarseerPhysics.Factories.BodyFactory.Instance.CreatePolygonBody(physicsSimulator,
                collisionTexture, 10.0f);
            geom = FarseerGames.FarseerPhysics.Factories.GeomFactory.Instance.CreatePolygonGeom(physicsSimulator, body, collisionTexture, 0);

            
        }

       

        public virtual void Initialize(PhysicsSimulator physicsSimulator, ContentManager content, Vector2 position, string path)
        {
            box = content.Load<Texture2D>(path);

            //create physics
            CreateBodyandGeomWith2DTextureGeom(physicsSimulator);

            body.Position = position;
            body.IsStatic = true;

            body.Tag = this;

            geom.FrictionCoefficient = 0.5f;
            geom.RestitutionCoefficient = 0.7f;
            geom.CollisionEnabled = true;
        }

        public virtual void Update(GameTime gameTime)
        {
        }

        public void Draw(SpriteBatch spriteBatch, byte fade)
        {
            spriteBatch.Draw(box, body.Position, null, new Color(255,255,255,(int)fade), body.Rotation,
                center, 1, SpriteEffects.None, 0);
        }
    }
}
