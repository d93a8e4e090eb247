/*
 * Row data for the language list: display name, code and selection flag.
 */
namespace CalsaNix.Pages
{
  public class LanguageSelectorItemModel
  {
    public string Name { get; set; }
    public string Code { get; set; }
    public bool Selected { get; set; }
  }
}
