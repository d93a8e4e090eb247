/*
 * Font icons and font names for a tab's normal and selected states.
 */
namespace CalsaNix.Pages
{
    public interface ITabPage
    {
        string IconFont { get; set; }
        string IconFontName { get; set; }

        string SelectedIconFont { get; set; }
        string SelectedIconFontName { get; set; }
    }
}
