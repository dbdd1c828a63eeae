namespace PrineRo.Common.Constants
{
    // Needed for backwards compatability purposes
    // Do NOT change order!
    public enum CharacterInputMethod : byte
    {
        /// <summary>
        /// Char = 0 and Key = 1 are stored as a byte; reordering the members would change how saved
        /// values are read back.
        /// </summary>
        Char,
        Key,
    }
}
