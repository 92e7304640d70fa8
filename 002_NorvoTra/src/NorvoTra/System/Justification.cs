namespace NorvoTra.System
{
    ///<summary>
    /// Tells us which part of the string to start counting from when referring to the spot to print the score ...
    ///</summary>
    public enum Justification
    {
        Right,      // counting starts from the right
        Center,     // counting starts from the middle
        Left        // counting starts from the left
    }
}
