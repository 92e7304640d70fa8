/*
 * Plays looping background music through MediaPlayer and one-shot sound effects, all loaded
 * through a shared content manager. Song changes are rate-limited by a 10000-unit timer unless the
 * caller asks to ignore it. Stopping a song remembers its path so PlayPreviousWMA can resume it.
 * Initialize must run first, because every method loads through the stored content manager.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace NorvoTra.System
{
  class AudioManager
  {
    #region DirectorSingleton
    static readonly AudioManager instance;

    static AudioManager()
    {
      instance = new AudioManager();
    }

    public static AudioManager Instance
    {
      get { return instance; }
    }
    #endregion

    ContentManager content;
    string currentSongPath = "";
    /// <summary>
    /// Set only by StopWMA, and used by PlayPreviousWMA.
    /// </summary>
    string previousSongPath = "";
    Song songWMA;
    TimePair songTime = new TimePair(10000);

    public void Initialize(ContentManager content)
    {
      this.content = content;
      // Starts the timer at its maximum so the first song request is not held back by the
      // cooldown.
      songTime.CurrentTime = songTime.MaxTime;
      PreLoadSounds();
    }
    public void Update(GameTime gameTime)
    {
      songTime.Update(gameTime);
    }

    /// <summary>
    /// Loads each path in advance so a later PlayWMA can reuse the already loaded asset.
    /// </summary>
    public void PreloadWMA(params string[] wmas)
    {
      foreach (string path in wmas)
      { 
        content.Load<Song>(path);
      }
    }
    public void PlayWMA(string songPath, bool ignoreSongTime)
    {
      // Requesting the current song does nothing, even when the cooldown is ignored.
      if (currentSongPath == songPath)
      {
        return;
      }
      if (!ignoreSongTime)
      {
        // Unless ignoreSongTime is set, the request is dropped while the cooldown is running. The
        // song does not change and nothing is queued.
        if (!songTime.IsTriggered(false))
          return;
      }
      // Restarts the cooldown on every song that actually plays.
      songTime.Reset();
      currentSongPath = songPath;
      songWMA = content.Load<Song>(songPath);
      MediaPlayer.IsRepeating = true;
      MediaPlayer.Volume = .2f;
      MediaPlayer.Play(songWMA);
    }
    public void StopWMA()
    {
      previousSongPath = currentSongPath;
      // Clearing the current path lets the same song be requested again later.
      currentSongPath = "";
      MediaPlayer.Stop();
    }

    public void PlayPreviousWMA()
    {
      // Skips the cooldown, so a stopped song resumes at once.
      PlayWMA(previousSongPath, true);
    }
    public void PreLoadSounds()
    {
      content.Load<SoundEffect>("Sound/GD_CollectGumDrop");
      content.Load<SoundEffect>("Sound/GD_Energy_Whip");
      content.Load<SoundEffect>("Sound/GD_Explosion3");
      content.Load<SoundEffect>("Sound/GD_Explosion4");
      content.Load<SoundEffect>("Sound/GD_Smash");
      content.Load<SoundEffect>("Sound/GD_SmashBig");
      content.Load<SoundEffect>("Sound/GD_Hit");
    }
    public void Play(string name)
    {
      // Loads the effect by name on every call and plays it once. The preloaded effects come from
      // the content manager's cache of loaded assets.
      SoundEffect sound = content.Load<SoundEffect>(name);
      sound.Play();
    }
  }
}
