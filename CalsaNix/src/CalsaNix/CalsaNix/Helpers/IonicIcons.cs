/*
 * Supplies the icon font's family name for each platform, and one-character strings that each hold
 * a single glyph code point of that font.
 */
using Xamarin.Forms;

namespace CalsaNix.Helpers
{
  public static class IonicIcons
  {
    public static string FontFamily
    {
      get
      {
        // Device.OnPlatform picks the value for the running OS: iOS gets the bare family name,
        // Android the .ttf file name, and WinPhone gets null.
        return Device.OnPlatform<string>(
          iOS: "ionicons",
        Android: "ionicons.ttf",
        WinPhone: null);
      }
    }

    public static string Calendar
    {
      get { return ((char)0xF2D1).ToString(); }
    }

    public static string RadioWaves
    {
      get { return ((char)0xF2AC).ToString(); }
    }

    public static string Paper
    {
      get { return ((char)0xF472).ToString(); }
    }

    public static string Gear
    {
      get { return ((char)0xF13D).ToString(); }
    }

    public static string Film
    {
      get { return ((char)0xF42B).ToString(); }
    }

    public static string VideoCam
    {
      get { return ((char)0xF4CD).ToString(); }
    }

    public static string Search
    {
      get { return ((char)0xF2F5).ToString(); }
    }

    public static string Play
    {
      get
      {
        // Play and Pause use a different code point on iOS than on Android and WinPhone. The
        // chosen char is then turned into a one-character string.
        return ((char)Device.OnPlatform(
          iOS: '\uf488',
          Android: '\uf487',
          WinPhone: '\uf487')).ToString();
      }
    }

    public static string Pause
    {
      get
      {
        return ((char)Device.OnPlatform(
          iOS: '\uf478',
          Android: '\uf477',
          WinPhone: '\uf477')).ToString();
      }
    }
  }
}
