/*
 * Property bag describing a radio channel, with no logic of its own.
 */
namespace CalsaNix.Models
{
  public class RadioChannelModel
  {
    public string Description { get; set; }
    public int IdContent { get; set; }
    public int IdRadioChannel { get; set; }
    public string Image { get; set; }
    public string ImageSelected { get; set; }
    public bool IsEnabled { get; set; }
    public bool IsVisible { get; set; }
    public string Name { get; set; }
    public string Source { get; set; }
    /// <summary>
    /// RadioPage puts this value into the channel query parameter of the schedule URL it opens.
    /// </summary>
    public int ViewIndex { get; set; }
    public string EPG { get; set; }
  }
}
