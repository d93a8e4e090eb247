/*
 * Supplies this icon font's family name for each platform, and one-character glyph strings for a
 * logo and the ten digits.
 */
using Xamarin.Forms;

namespace CalsaNix.Helpers
{
  public static class RvIcons
  {
    public static string FontFamily
    {
      get 
      { 
        // The value depends on the running OS: iOS gets the bare name, Android the .ttf file name,
        // and WinPhone gets null.
        return Device.OnPlatform<string>(
          iOS: "rv",
          Android: "rv.ttf",
          WinPhone: null);
      }
    }

    public static string Logo
    {
      get { return ((char)0xE90A).ToString(); }
    }

    /// <summary>
    /// Zero to Nine use consecutive code points, so digit d is 0xE900 + d. For example, Seven is
    /// 0xE907.
    /// </summary>
    public static string Zero
    {
      get { return ((char) 0xE900).ToString(); }
    }

    public static string One
    {
      get { return ((char) 0xE901).ToString(); }
    }

    public static string Two
    {
      get { return ((char) 0xE902).ToString(); }
    }

    public static string Three
    {
      get { return ((char) 0xE903).ToString(); }
    }

    public static string Four
    {
      get { return ((char) 0xE904).ToString(); }
    }

    public static string Five
    {
      get { return ((char) 0xE905).ToString(); }
    }

    public static string Six
    {
      get { return ((char) 0xE906).ToString(); }
    }

    public static string Seven
    {
      get { return ((char) 0xE907).ToString(); }
    }

    public static string Eight
    {
      get { return ((char) 0xE908).ToString(); }
    }

    public static string Nine
    {
      get { return ((char) 0xE909).ToString(); }
    }
  }
}
