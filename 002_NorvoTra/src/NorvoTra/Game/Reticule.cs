/*
 * Draws a cursor sprite that follows the controller cursor or the mouse, depending on the current
 * input type. A single shared instance holds the content manager. Initialize must set the content
 * manager before the texture is switched, and it starts with the menu reticule.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using NorvoTra.System;

namespace NorvoTra.Game
{
  #region ReticuleTypeEnum
  public enum ReticuleType
  {
    Menu,
    Targetting
  }
  #endregion

  public class Reticule
  {
    #region DirectorSingleton
    static readonly Reticule instance;

    static Reticule()
    {
      instance = new Reticule();
    }

    public static Reticule Instance
    {
      get { return instance; }
    }
    #endregion

    bool isVisible = true;

    public bool IsVisible
    {
      get { return isVisible; }
      set { isVisible = value; }
    }
    Texture2D box;

    /// <summary>
    /// Stays at zero here, so the reticule is drawn unrotated.
    /// </summary>
    float rotation = MathHelper.ToRadians(0);


    Vector2 position;
    ContentManager contentManager;

    public ContentManager ContentManager
    {
      get { return contentManager; }
      set { contentManager = value; }
    }

    public void Initialize(ContentManager content)
    {
      contentManager = content;
      SwitchReticule(ReticuleType.Menu);
    }

    /// <summary>
    /// Each case loads a different texture and resets the position to the origin until the next
    /// Update.
    /// </summary>
    public void SwitchReticule(ReticuleType reticule)
    {
      switch (reticule)
      {
        case ReticuleType.Menu:
        {
          box = contentManager.Load<Texture2D>("HUD/reticule2");
          position = Vector2.Zero;
          break;
        }
        case ReticuleType.Targetting:
        {
          box = contentManager.Load<Texture2D>("HUD/reticule");
          position = Vector2.Zero;
          break;
        }
      }
    }
    public void Draw(SpriteBatch spriteBatch)
    {
      // Nothing is drawn when hidden, and no Begin/End pair is issued.
      if (!isVisible)
      {
        return;
      }
      // Opens and closes its own batch, so Draw must be called when no other Begin on this
      // SpriteBatch is still open.
      spriteBatch.Begin();
      // The origin is the texture's centre (integer halves), so the sprite is centred on the
      // cursor point.
      spriteBatch.Draw(box, position, null, Color.White, rotation, new Vector2(box.Width / 2, box.Height / 2), 1, SpriteEffects.None, 0);
      spriteBatch.End();
    }
    public void Update(GameTime gameTime)
    {
      // Any input type other than controller or keyboard leaves the reticule at the origin.
      position = Vector2.Zero;
      if (GameInputManager.Instance.InputType == InputType.Controller)
      {
        position = GameInputManager.Instance.ContollerCursorPosition;
      }
      else if (GameInputManager.Instance.InputType == InputType.Keyboard)
      {
        position.X = GameInputManager.Instance.Input.CurrentMouseState.X;
        position.Y = GameInputManager.Instance.Input.CurrentMouseState.Y;
      }

    }
  }
}
