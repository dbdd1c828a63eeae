namespace PrineRo.Models.Constants
{
  /// <summary>
  /// What to do with the matched processes.
  /// </summary>
  public enum ProcessesAction
  {
    NoAction,
    Close,
    Minimize,
    Restore
  }
}
