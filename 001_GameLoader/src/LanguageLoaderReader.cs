/*
 * Rebuilds one text entry: LanguageLoaderReader.Read reads an id string and then its text string
 * into a new LanguageLoader.
 */
#region Using Statements


using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

#endregion

namespace GameLoader 
{
	public class LanguageLoaderReader : ContentTypeReader<LanguageLoader>
    {        
        protected override LanguageLoader Read(ContentReader input, LanguageLoader existingInstance)
        {
            LanguageLoader languageLoader = new LanguageLoader();
            languageLoader.Id = input.ReadString();
            // Both values are length-prefixed strings; an empty text comes back as an empty
            // string, and nothing here checks for duplicate ids.
            languageLoader.Text = input.ReadString();            
            return languageLoader;
        }

    }

    public class LanguageLoader
    {
        private string id;
        private string text;
        public string Id
        {
            get { return id; }
            set { id = value; }
        }
        public string Text
        {
            get { return text; }
            set { text = value; }
        }
    }
}
