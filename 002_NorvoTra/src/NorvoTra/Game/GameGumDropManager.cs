/*
 * Tracks every live gum drop and power-up. It spawns them, updates and draws them, and removes
 * inactive ones. Gum drops come from a type-keyed pool that Initialize prefills, and they go back
 * to it once they become inactive. Power-ups are created new and thrown away when they become
 * inactive. Initialize must run before anything spawns, because it stores the simulator and
 * content manager and fills the list of gum drop types. Several query methods return shared lists
 * that are cleared and refilled on every call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using FarseerGames.FarseerPhysics;
using Microsoft.Xna.Framework.Content;
using NorvoTra.System;

namespace NorvoTra.Game
{
  class GameGumDropManager
  {
    List<GameGumDrop> gumDropList = new List<GameGumDrop>();
    List<GamePowerUp> powerUpList = new List<GamePowerUp>();

    static readonly GameGumDropManager instance;
    PhysicsSimulator physicsSimulator;
    ContentManager content;

    /// <summary>
    /// The gum drop types that AddGumDropExplosion picks from, each with equal chance. The list
    /// stays empty until Initialize fills it.
    /// </summary>
    List<Type> gumDropValues = new List<Type>();
    SmartPool<GameGumDrop> gumDropPool = new SmartPool<GameGumDrop>();

    public List<Type> GumDropTypes
    {
      get { return gumDropValues; }
    }
    List<GamePowerUp> linkedPowerUp = new List<GamePowerUp>();
    /// <summary>
    /// Reused buffer returned by GetListOfGumDropsWithinRadiusOf. Its contents are replaced on the
    /// next call.
    /// </summary>
    List<GameObject> tempGumDropList = new List<GameObject>();
    Random rand = new Random();
    /// <summary>
    /// Holds the most recent power-up from AddRandomPowerUp. It is overwritten on each spawn.
    /// </summary>
    GamePowerUp powerUp;
    static GameGumDropManager()
    {
      instance = new GameGumDropManager();
    }

    public static GameGumDropManager Instance
    {
      get { return instance; }
    }

    public List<GameGumDrop> GumDropList
    {
      get { return gumDropList; }
      set { gumDropList = value; }
    }
    public void AddRandomPowerUp(Vector2 position)
    {
      // No spawn happens while 10 or more power-ups are live.
      if (powerUpList.Count >= 10)
      {
        return;
      }
      // Next(0, 7) yields 0 to 6, and every value has a case, so powerUp is always assigned before
      // its velocity is set.
      int randomType = RandomManager.Instance.Random.Next(0, 7);
      switch (randomType)
      {
        case 0: powerUp = AddPowerUp(position, new GamePowerUpMissile());
          ParticleManager.Instance.AddParticleExplosion(position, ExplosionType.Ring, 1000, Color.Green, true);
          break;
        case 1: powerUp = AddPowerUp(position, new GamePowerUpGravity());
          ParticleManager.Instance.AddParticleExplosion(position, ExplosionType.Ring, 1000, Color.Purple, true);
          break;
        case 2: powerUp = AddPowerUp(position, new GamePowerUpAttack());
          ParticleManager.Instance.AddParticleExplosion(position, ExplosionType.Ring, 1000, Color.Red, true);
          break;
        case 3: powerUp = AddPowerUp(position, new GamePowerUpLaser());
          ParticleManager.Instance.AddParticleExplosion(position, ExplosionType.Ring, 1000, Color.Yellow, true);
          break;
        case 4: powerUp = AddPowerUp(position, new GamePowerUpMine());
          ParticleManager.Instance.AddParticleExplosion(position, ExplosionType.Ring, 1000, Color.Red, true);
          break;
        case 5: powerUp = AddPowerUp(position, new GamePowerUpShotgun());
          ParticleManager.Instance.AddParticleExplosion(position, ExplosionType.Ring, 1000, Color.White, true);
          break;
        case 6: powerUp = AddPowerUp(position, new GamePowerUpFast());
          ParticleManager.Instance.AddParticleExplosion(position, ExplosionType.Ring, 1000, Color.Pink, true);
          break;
      }
      // Each velocity component is a whole number from -70 to 69.
      powerUp.SetLinearVelocity(new Vector2(RandomManager.Instance.Random.Next(-70, 70), RandomManager.Instance.Random.Next(-70, 70)));
    }
    public void RecallAllPowerUps(Vector2 position)
    {
      foreach (GamePowerUp pup in powerUpList)
      {
        pup.MoveSmash(position);
      }
    }
    public void UnlinkAllGumDrops()
    {
      foreach (GameGumDrop gd in gumDropList)
      {
        gd.Unlink();
      }
      foreach (GamePowerUp gp in powerUpList)
      {
        gp.Unlink();
      }
    }
    public GamePowerUp AddPowerUp(Vector2 position, GamePowerUp powerUp)
    {
      powerUp.Initialize(physicsSimulator, content);
      powerUp.SetPosition(position);
      powerUpList.Add(powerUp);
      return powerUp;
    }
    public GameGumDrop AddGumDrop(Vector2 position, Type GumDropType)
    {
      // Takes an instance of the requested type from the pool and re-initialises it, whether it
      // was prefilled or returned by Update.
      GameGumDrop gameGumDrop = gumDropPool.Fetch(GumDropType);
      gameGumDrop.Initialize(physicsSimulator, content);
      gameGumDrop.SetPosition(position);
      gumDropList.Add(gameGumDrop);
      return gameGumDrop;
    }
    /// <summary>
    /// Provide value to equal to a random set of gumdrops.  There'll be left over value if there isn't
    /// a fit for random gumdrop value.
    /// </summary>
    public void AddGumDropExplosion(Vector2 position, int value)
    {
      // Spawns drops until their values add up to at least the requested amount, so the total can
      // overshoot. A value of 0 or less spawns nothing. An empty type list makes the index access
      // fail.
      int finder = 0;
      while (value > 0)
      {
        finder = RandomManager.Instance.Random.Next(0,gumDropValues.Count);
        GameGumDrop gd = AddGumDrop(position, gumDropValues[finder]);
        gd.RandomDirection(rand);
        value -= gd.ObjectValue;
      }
    }
    public void ClearGumDropsWithinRadiusOf(Vector2 position, float radius)
    {
      // Removes items in place, and i-- keeps the element that shifts into slot i from being
      // skipped. Removed drops are not returned to the pool.
      for (int i = 0; i < gumDropList.Count; i++)
      {
        if (Vector2.Distance(position, gumDropList[i].GetPosition()) <= radius)
        {
          gumDropList[i].CleanDestroy();
          gumDropList.RemoveAt(i);
          i--;
        }
      }
    }
    /// <summary>
    /// Returns the shared buffer, so a second call clears what the first caller received.
    /// </summary>
    public List<GameObject> GetListOfGumDropsWithinRadiusOf(Vector2 position, float radius)
    {
      tempGumDropList.Clear();
      foreach (GameGumDrop gd in gumDropList)
      {
        if (Vector2.Distance(position, gd.GetPosition()) <= radius)
        {
          tempGumDropList.Add(gd);
        }
      }
      return tempGumDropList;
    }
    /// <summary>
    /// Returns a shared buffer of the linked power-ups, refilled on each call.
    /// </summary>
    public List<GamePowerUp> GetListOfLinkedPowerUps()
    {
      linkedPowerUp.Clear();
      foreach (GamePowerUp gd in powerUpList)
      {
        if (gd.IsLinked)
        {
          linkedPowerUp.Add(gd);
        }
      }
      return linkedPowerUp;
    }

    public GameGumDrop FindNearestHarvestableGumDropThatIsNotLinked(Vector2 position)
    {
      if (gumDropList.Count == 0)
      {
        return null;
      }
      GameGumDrop nearest = gumDropList[0];
      float tempDist = 0;
      float dist = float.MaxValue;
      // Needed because nearest starts as element 0, which may be linked. If every drop is linked,
      // the method returns null instead of that element.
      bool found = false;
      for (int i = 0; i < gumDropList.Count; i++)
      {
        if (!gumDropList[i].IsLinked)
        {
          found = true;
          tempDist = Vector2.Distance(gumDropList[i].GetPosition(), position);
          if (tempDist < dist)
          {
            dist = tempDist;
            nearest = gumDropList[i];
          }
        }
      }
      if (found)
      {
        return nearest;
      }
      return null;
    }

    /// <summary>
    /// Checks every drop, linked or not. It returns null only for an empty list, and on equal
    /// distances the earlier drop wins.
    /// </summary>
    public GameGumDrop FindNearestHarvestableGumDrop(Vector2 position)
    {
      if (gumDropList.Count == 0)
      {
        return null;
      }
      GameGumDrop nearest = gumDropList[0];
      float tempDist = 0;
      float dist = float.MaxValue;
      for (int i = 0; i < gumDropList.Count; i++)
      {
        tempDist = Vector2.Distance(gumDropList[i].GetPosition(), position);
        if (tempDist < dist)
        {
          dist = tempDist;
          nearest = gumDropList[i];
        }
      }
      return nearest;
    }

    public void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
    {
      this.physicsSimulator = physicsSimulator;
      this.content = content;
      gumDropList.Clear();
      powerUpList.Clear();
      gumDropPool.Clear();
      // Registers the three drop types for random explosions. Light, medium and heavy each get the
      // same weight.
      gumDropValues.Add(typeof(GameGumDropLight));
      gumDropValues.Add(typeof(GameGumDropMedium));
      gumDropValues.Add(typeof(GameGumDropHeavy));
      //Preload textures.
      content.Load<Texture2D>("level/powerUpRed");
      content.Load<Texture2D>("level/powerUpGreen");
      content.Load<Texture2D>("level/powerUpTeal");
      content.Load<Texture2D>("level/powerUpBeam");
      content.Load<Texture2D>("level/powerUpPurple");
      content.Load<Texture2D>("level/powerUpPink");
      content.Load<Texture2D>("level/powerUpWhite");
      content.Load<Texture2D>("level/debrisSmall");
      content.Load<Texture2D>("level/debrisMedium");
      content.Load<Texture2D>("level/debrisLarge");

      GameGumDrop tempDrop;
      // Prefills the pool with 20 of each drop type, 60 in total. Each is initialised and then
      // CleanDestroy'd before it is stored, so it is out of play until fetched.
      for (int i = 0; i < 20; i++)
      {
        tempDrop = new GameGumDropHeavy();
        tempDrop.Initialize(physicsSimulator, content);
        tempDrop.CleanDestroy();
        gumDropPool.Insert(tempDrop);
        tempDrop = new GameGumDropMedium();
        tempDrop.Initialize(physicsSimulator, content);
        tempDrop.CleanDestroy();
        gumDropPool.Insert(tempDrop);
        tempDrop = new GameGumDropLight();
        tempDrop.Initialize(physicsSimulator, content);
        tempDrop.CleanDestroy();
        gumDropPool.Insert(tempDrop);

      }

    }
    public void Draw(SpriteBatch spriteBatch)
    {
      // Gum drops are drawn before power-ups, so power-ups appear on top. DrawAdditive uses the
      // same order.
      foreach (GameObject gameObject in gumDropList)
      {
        gameObject.Draw(spriteBatch);
      }
      foreach (GameObject gameObject in powerUpList)
      {
        gameObject.Draw(spriteBatch);
      }
    }
    public void DrawAdditive(SpriteBatch spriteBatch)
    {
      foreach (GameGumDrop gameObject in gumDropList)
      {
        gameObject.DrawAdditive(spriteBatch);
      }
      foreach (GamePowerUp gameObject in powerUpList)
      {
        gameObject.DrawAdditive(spriteBatch);
      }
    }
    public void Update(GameTime gameTime)
    {
      // Inactive drops are finalised and removed during the same pass that updates the active
      // ones. The index is stepped back after each removal.
      for (int i = 0; i < gumDropList.Count; i++)
      {
        //Active indicates that something earlier on decided to get rid of this gumdrop.
        //Do a safe clean removal:
        if (!gumDropList[i].Active)
        {
          // Harvested drops run Collected and the rest run Destroy. Both then go back to the pool.
          if (!gumDropList[i].IsHarvested)
            gumDropList[i].Destroy();
          else
            gumDropList[i].Collected();

          gumDropPool.Insert(gumDropList[i]);
          gumDropList.RemoveAt(i);
          i--;
        }
        else
        {
          gumDropList[i].Update(gameTime);
        }
      }
      for (int i = 0; i < powerUpList.Count; i++)
      {
        //Active indicates that something earlier on decided to get rid of this gumdrop.
        //Do a safe clean removal:
        if (!powerUpList[i].Active)
        {
          // Power-ups are destroyed and dropped from the list, not pooled.
          powerUpList[i].Destroy();
          powerUpList.RemoveAt(i);
          i--;
        }
        else
        {
          powerUpList[i].Update(gameTime);
        }
      }
    }

    /// <summary>
    /// Removes every drop without pooling them. Power-ups are left untouched.
    /// </summary>
    public void ClearGumDrops()
    {
      foreach (GameGumDrop gd in gumDropList)
      {
        gd.CleanDestroy();
      }
      gumDropList.Clear();
    }
  }
}
