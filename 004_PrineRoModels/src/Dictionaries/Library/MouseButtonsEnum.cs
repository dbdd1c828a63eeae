namespace PrineRo.Models.Dictionaries.Library
{
  /// <summary>
  /// Double members mean a double click with that button.
  /// </summary>
  public enum MouseButtonsEnum
  {
    Left,
    Right,
    Middle,
    DoubleLeft,
    DoubleRight,
    DoubleMiddle     
  }
}
