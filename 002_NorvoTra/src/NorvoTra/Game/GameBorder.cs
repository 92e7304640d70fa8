/*
 * Defines the rectangular arena as one static physics body carrying four wall strips, and draws
 * the edge of the playable area as four lines. InitializeGameBorder must run first, because it
 * sets the sizes, position, playable rectangle and corners. Load then reads those values to build
 * the body and walls and to create the line brush, so Load must come before Draw. The width and
 * height the caller passes describe the inner playable area. The stored width and height add one
 * border thickness on each side.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Factories;
using FarseerGames.FarseerPhysics;
using Microsoft.Xna.Framework.Content;
using NorvoTra.System;

namespace NorvoTra.Game
{
  class GameBorder
  {
    static readonly GameBorder instance;
    Body borderBody;
    /// <summary>
    /// Holds the four wall geoms: left, right, top and bottom, in that order.
    /// </summary>
    Geom[] borderGeom;
    int width;
    int height;
    int borderWidth;
    Vector2 position;
    Rectangle playableArea;
    LineBrush lineBrush;
    Vector2 upperLeft;
    Vector2 upperRight;
    Vector2 lowerLeft;
    Vector2 lowerRight;

    static GameBorder()
    {
      instance = new GameBorder();
    }

    public static GameBorder Instance
    {
      get { return instance; }
    }

    /// <summary>
    /// Changes only the stored total width. The playable area, the corners and any body that is
    /// already loaded are not recalculated.
    /// </summary>
    public int Width
    {
      get { return width; }
      set { width = value; }
    }
    
    public int Height
    {
      get { return height; }
      set { height = value; }
    }

    public void InitializeGameBorder(int width, int height, int borderWidth, Vector2 position)
    {
      // Example: width 800 and borderWidth 20 give a stored width of 840, so the walls sit outside
      // the 800-wide inner area.
      this.width = width + borderWidth * 2;
      this.height = height + borderWidth * 2;
      this.borderWidth = borderWidth;
      this.position = position;
      // Uses the parameter width, not the field, so the rectangle is centred on position with the
      // inner size. For example, position.X 0 and width 800 span -400 to 400.
      playableArea = new Rectangle((int)position.X - width / 2, (int)position.Y - height / 2, this.width - borderWidth * 2, this.height - borderWidth * 2);
      upperLeft = new Vector2(playableArea.Left, playableArea.Top);
      upperRight = new Vector2(playableArea.Right, playableArea.Top);
      lowerLeft = new Vector2(playableArea.Left, playableArea.Bottom);
      lowerRight = new Vector2(playableArea.Right, playableArea.Bottom);
    }

    public Rectangle PlayableArea
    {
      get { return playableArea; }
    }
    public void Draw(SpriteBatch spriteBatch)
    {
      // Traces the inner edge of the walls (the playable rectangle) rather than the outer edge of
      // the physics body, using a 1-pixel brush with alpha 150.
      lineBrush.Draw(spriteBatch, upperLeft, upperRight);
      lineBrush.Draw(spriteBatch, upperLeft, lowerLeft);
      lineBrush.Draw(spriteBatch, lowerLeft, lowerRight);
      lineBrush.Draw(spriteBatch, lowerRight, upperRight);
    }
    public void Load(PhysicsSimulator physicsSimulator, ContentManager content)
    {
      // The body covers the full outer size, including the borders. Its geoms are added
      // afterwards, at offsets from its centre.
      borderBody = BodyFactory.Instance.CreateRectangleBody(physicsSimulator, width, height, 1);
      borderBody.IsStatic = true;
      borderBody.Position = position;
      LoadBorderGeom(physicsSimulator);
      lineBrush = new LineBrush(1, new Color(255, 255, 255, 150));
      lineBrush.Load(content);
    }

    public void LoadBorderGeom(PhysicsSimulator physicsSimulator)
    {
      Vector2 relativePosition = Vector2.Zero;
      borderGeom = new Geom[4];
      //Left Border
      relativePosition = new Vector2(-(width * .5f - borderWidth * .5f), 0);
      borderGeom[0] = borderGeom[0] = GeomFactory.Instance.CreateRectangleGeom(physicsSimulator, borderBody, borderWidth, height, relativePosition, 0);
      borderGeom[0].RestitutionCoefficient = .2f;
      borderGeom[0].FrictionCoefficient = .5f;
      borderGeom[0].CollisionGroup = 100;
      borderGeom[0].Tag = this;

      //Right Border
      relativePosition = new Vector2(width * .5f - borderWidth * .5f, 0);
      // The right wall is made from the left wall's geom at the mirrored offset. Only its Tag is
      // set here.
      borderGeom[1] = borderGeom[1] = GeomFactory.Instance.CreateGeom(physicsSimulator, borderBody, borderGeom[0], relativePosition, 0);
      borderGeom[1].Tag = this;

      //Top Border
      relativePosition = new Vector2(0, -(height * .5f - borderWidth * .5f));
      borderGeom[2] = borderGeom[2] = GeomFactory.Instance.CreateRectangleGeom(physicsSimulator, borderBody, width, borderWidth, relativePosition, 0);
      borderGeom[2].RestitutionCoefficient = .2f;
      borderGeom[2].FrictionCoefficient = .2f;
      borderGeom[2].CollisionGroup = 100;
      borderGeom[2].Tag = this;

      //Bottom Border
      relativePosition = new Vector2(0, height * .5f - borderWidth * .5f);
      // The bottom wall is made from the top wall's geom at the mirrored vertical offset.
      borderGeom[3] = borderGeom[3] = GeomFactory.Instance.CreateGeom(physicsSimulator, borderBody, borderGeom[2], relativePosition, 0);
      borderGeom[3].Tag = this;

    }
  }
}
