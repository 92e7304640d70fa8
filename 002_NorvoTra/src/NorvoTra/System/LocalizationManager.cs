/*
 * Holds one shared table of localized strings, keyed by id. Load reads a list of id and text pairs
 * through the content pipeline and rebuilds the dictionary from it. Text stays null until Load has
 * run, so any lookup made before then fails.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using GameLoader;

namespace NorvoTra.System
{
    public class LocalizationManager
    {
        /// <summary>
        /// A single instance is created by the static initializer and handed out through Instance.
        /// </summary>
        private static readonly LocalizationManager instance = new LocalizationManager();

        /// <summary>
        /// An explicit static constructor, even an empty one, stops C# from marking the type
        /// beforefieldinit. The instance is therefore created when the type is first used.
        /// </summary>
        static LocalizationManager(){}

        #region Properties
        public static LocalizationManager Instance
        {
            get
            {
                return instance;
            }
        }

        Dictionary<string, string> text;
        /// <summary>
        /// This returns the live dictionary itself, so callers index it directly. A missing key
        /// throws KeyNotFoundException.
        /// </summary>
        public Dictionary<string, string> Text { get { return text; } }
        #endregion

        #region Load File
        public void Load(string path, ContentManager content)
        {
            List<LanguageLoader> loader = content.Load<List<LanguageLoader>>(path);

            // Each Load replaces the previous dictionary completely instead of merging into it.
            text = new Dictionary<string, string>();
            foreach (LanguageLoader language in loader)
            {
                // Dictionary.Add throws ArgumentException if the same Id appears twice in the
                // loaded list.
                text.Add(language.Id, language.Text);
            } 
        }
        #endregion
    }


}
