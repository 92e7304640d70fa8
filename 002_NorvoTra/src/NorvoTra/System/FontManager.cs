/*
 * Queues on-screen text for one frame and draws it later. DisplayGameText fills a pooled
 * FontLocation and lists it, DisplayDebugText lists a plain string, and Draw renders both lists,
 * then empties them and returns the used FontLocation objects to the pool. Initialize must run
 * first, because it loads both fonts and fills the pool. WordWrapText is a separate helper that
 * splits a string into lines that fit a pixel width for a given font.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;

namespace NorvoTra.System
{
    /// <summary>
    /// One queued game message. Draw sets Drawn to true, and that flag is what sends the object
    /// back to the pool.
    /// </summary>
    public class FontLocation
    {
        public string Text;
        public Vector2 Position;
        public float Scale;
        public Color Color;

        public Justification TextJustification;
        public bool Drawn;
    }

    public class FontManager
    {
        // make this a singleton
        #region Singleton
        static readonly FontManager instance = new FontManager();
        public static FontManager Instance
        {
            get { return instance; }
        }
        #endregion Singleton
        
        #region Fields

        List<string> debugMessages = new List<string>();
        List<FontLocation> gameMessages = new List<FontLocation>();
        /// <summary>
        /// The pool is shared: DisplayGameText takes objects from it and Draw puts them back.
        /// </summary>
        SmartPool<FontLocation> fontLocationPool = new SmartPool<FontLocation>();

        Color fontColor = new Color(245, 245, 245, 200);

        SpriteFont debugFont;
        SpriteFont gameFont;
        /// <summary>
        /// Scratch fields reused on every call, so no new locals are allocated per message.
        /// </summary>
        FontLocation tempFontLocation;
        Vector2 fontPosition;
        bool showDebugText = false;

        #endregion Fields

        #region Properties

        public bool ShowDebugText
        {
            get { return showDebugText; }
            set { showDebugText = value; }
        }

        #endregion Properties

        #region Public Methods

        // this is to display debug text
        public void DisplayDebugText(string text)
        {
            // add to our list
            debugMessages.Add(text);
        }

        // big bitch of a method to break up text that needs to be word wrapped so it fits on screen
        public List<string> WordWrapText(string _text, int width, SpriteFont font)
        {
            // If the whole text already fits, the method returns it as a single, untrimmed line.
            Vector2 stringSize = font.MeasureString(_text);
            List<string> TextByLines = new List<string>();
            if (stringSize.X > width)
            {
                string trimmedText = _text.Trim();
                // Words are split on single spaces. Empty entries from repeated spaces add
                // nothing, because currentString is trimmed at the start of every iteration.
                string[] Words = trimmedText.Split(' ');
                string currentString = "";
                Vector2 CurrentStringSize;
                Vector2 addStrWidth = font.MeasureString(" ");
                Vector2 inStrlength;

                for (int i = 0; i < Words.Length; i++)
                {
                    currentString = currentString.Trim();
                    Words[i] = Words[i].Trim();
                    CurrentStringSize = font.MeasureString(currentString);
                    inStrlength = font.MeasureString(Words[i]);

                    // The word joins the current line only if the line, a space and the word
                    // together stay strictly narrower than width.
                    if ((CurrentStringSize.X + addStrWidth.X + inStrlength.X) < width)
                    {
                        currentString += " " + Words[i];
                    }
                    else if (inStrlength.X > width)
                    {
                        // Approximates the characters per line from the average character width
                        // plus 2. For example, a 20-character word measuring 300 gives 15 + 2 =
                        // 17, so a width of 100 allows 100 / 17 = 5 characters per chunk.
                        float wordLength = inStrlength.X / Words[i].Length + 2;
                        int strLength = width / (int)wordLength;
                        string tmpStr = "";

                        // The pending line and the oversized word are merged and cut into
                        // fixed-length character chunks. The leftover short piece becomes the
                        // current line for the words that follow.
                        tmpStr = currentString + " " + Words[i];
                        currentString = "";
                        tmpStr = tmpStr.Trim();
                        while (tmpStr.Length > 0)
                        {
                            if (tmpStr.Length > strLength)
                            {
                                TextByLines.Add(tmpStr.Substring(0, strLength));
                                tmpStr = tmpStr.Remove(0, strLength);
                            }
                            else
                            {
                                currentString = tmpStr;
                                tmpStr = "";
                            }
                        }
                    }
                    else
                    {
                        // If the word does not fit but is not oversized, the current line is
                        // closed and a new line starts with the word.
                        TextByLines.Add(currentString);
                        currentString = Words[i];
                    }
                }

                // The line still being built when the loop ends is added here.
                TextByLines.Add(currentString.Trim());
            }
            else
            {
                TextByLines.Clear();
                TextByLines.Add(_text);
            }

            return TextByLines;
        }

        public void DisplayGameText(string text, Vector2 position, float scale, Justification horizontalJustification, Color color)
        {
            // Reusing a pooled object avoids a new allocation for each message.
            tempFontLocation = fontLocationPool.Fetch(typeof(FontLocation));

            tempFontLocation.Text = text;
            tempFontLocation.Position = position;
            tempFontLocation.TextJustification = horizontalJustification;
            tempFontLocation.Scale = scale;
            tempFontLocation.Color = color;
            // Drawn stays false until Draw renders the entry.
            tempFontLocation.Drawn = false;
            gameMessages.Add(tempFontLocation);
        }

        public void Initialize(ContentManager content)
        {
            debugFont = content.Load<SpriteFont>(@"Menu/Debug");
            gameFont = content.Load<SpriteFont>(@"Menu/menuFont");

            // create the pool of font locations
            fontLocationPool.Clear();
            // Starts the pool with 10 ready FontLocation objects.
            for (int i = 0; i < 10; i++)
            {
                fontLocationPool.Insert(new FontLocation());                
            }
       }

        public void Update()
        {
          
        }
 
        /// <summary>
        /// Only issues DrawString calls, so the caller must run it between Begin and End on the
        /// spriteBatch it passes in.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch)
        {
            // draw game information over the screen
            foreach (FontLocation fl in gameMessages)
            {
                // figure out our game messages positions based on justification
                fontPosition = fl.Position;
                // Every listed entry is marked here, so after the loop all of them qualify to go
                // back to the pool.
                fl.Drawn = true;
                switch (fl.TextJustification)
                {
                    case Justification.Center :
                        // Centre moves the text left by half its measured width and Right by the
                        // full width. For a 120-pixel string at x 400, Centre starts at 340 and
                        // Right at 280.
                        fontPosition.X -= gameFont.MeasureString(fl.Text).X / 2;
                        break;
                    case Justification.Left :
                        break;
                    case Justification.Right :
                        fontPosition.X -= gameFont.MeasureString(fl.Text).X;
                        break;
                    default:
                        break;
               }

                // Draw our drop shadow 2 pixels away from our font location
                spriteBatch.DrawString(gameFont, fl.Text, new Vector2(fontPosition.X + 2, fontPosition.Y + 2), Color.Black, 0, Vector2.Zero, fl.Scale, SpriteEffects.None, 0);
                // The black shadow was drawn first, 2 pixels down and to the right, so this
                // coloured text sits on top of it.
                spriteBatch.DrawString(gameFont, fl.Text, fontPosition, fl.Color, 0, Vector2.Zero, fl.Scale, SpriteEffects.None, 0);
            }

            // CLEANUP AFTER DRAWING

            if (showDebugText)
            {
                // display the game text for now
                Vector2 debugPosition = new Vector2(0);
                // Debug lines stack from the top-left corner, each one moved down by the height of
                // the line above. The debug list is cleared every frame even when hidden, so
                // callers must add their messages again each frame.
                for (int i = 0; i < debugMessages.Count; i++)
                {
                    // draw our debug message string
                    spriteBatch.DrawString(debugFont, debugMessages[i], debugPosition, Color.AntiqueWhite);

                    // update to draw the next line
                    debugPosition.Y += debugFont.MeasureString(debugMessages[i]).Y;
                }
            }
            // clear our display queue to get ready for next frame                
            debugMessages.Clear();

            // RE-INSERT USED FONT LOCATIONS
            for (int i = 0; i < gameMessages.Count; i++)
            {
                // insert finished drawing font locations
                if (gameMessages[i].Drawn)
                {
                    // Only entries that were drawn go back to the pool. The list is then cleared,
                    // so the game text for the next frame must be queued again.
                    fontLocationPool.Insert(gameMessages[i]);
                }
            }
            gameMessages.Clear();
        }
    

        #endregion Public Methods


    }
}
