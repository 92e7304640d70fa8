using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace NorvoTra.System
{
  /// <summary>
  /// Manages the only random number generator in the game.
  /// </summary>
  public class RandomManager
  {
    #region DirectorSingleton
    static readonly RandomManager instance;

    static RandomManager()
    {
      instance = new RandomManager();
    }

    public static RandomManager Instance
    {
      get { return instance; }
    }
    #endregion
    private Random rand = new Random();

    public Random Random
    {
      get { return rand; }
    }
  }
}
