using System.Xml.Serialization;
using NorvoTra.System;

namespace GameStateManagement
{
    public enum Difficulty
    {
        Easy,
        Normal,
        Hardcore,
        Insane,
        Count,
    };

    /// <summary>
    /// Helper enum describing the state of a screen transition.
    /// </summary>
    public enum ScreenState
    {
        TransitionOn,      
        Active,            
        TransitionOff, 
        Hidden,          
    };
}
