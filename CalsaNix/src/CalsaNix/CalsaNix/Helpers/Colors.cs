using Xamarin.Forms;

namespace CalsaNix.Helpers
{
  /// <summary>
  ///   Predefined colors to help picking the best one
  /// </summary>
  public static class Colors
  {
    /// <summary>
    /// Each getter builds a new Color on every access; the values are constant.
    /// </summary>
    public static Color Primary
    {
      get { return Color.FromHex("#013A71"); }
    }

    public static Color Secondary
    {
      get { return Color.White; }
    }

    public static Color RvGold
    {
      get { return Color.FromHex("#FFCC00"); }
    }

    public static Color RvGrey
    {
      get { return Color.FromHex("#999999"); }
    }
  }
}
