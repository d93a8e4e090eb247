/*
 * Data record for a scheduled event, holding its times, status, stream addresses and availability
 * flags, plus three derived read-only members.
 */
using System;
using CalsaNix.Helpers;

namespace CalsaNix.Models
{
  public class TicModel
  {
    public Int32 Id { get; set; }
    public string Code { get; set; }
    public string Title { get; set; }
    public string Description { get; set; }
    public string Location { get; set; }
    public string Picture { get; set; }
    public DateTime DateStart { get; set; }
    public DateTime DateEnd { get; set; }
    public Int32? Status { get; set; }
    public string AudioLive { get; set; }
    public string VideoLive { get; set; }
    public string OnDemandUrl { get; set; }
    public Int32? OnDemandStartAfterSeconds { get; set; }

    public Boolean HasAudioLive { get; set; }
    public Boolean HasVideoLive { get; set; }
    public Boolean HasOnDemand { get; set; }
    public Boolean HasArticles { get; set; }

    /// <summary>
    /// Status is nullable, so a null or any value other than 2 gives false.
    /// </summary>
    public bool IsLive { get { return Status == 2; } }
    /// <summary>
    /// Both sides are compared in UTC. The result is positive before the start and negative after
    /// it; a 10:00 UTC start read at 09:30 UTC gives +30 minutes.
    /// </summary>
    public TimeSpan TimeToLive { get { return DateStart.ToUniversalTime() - DateTime.UtcNow; } }

    /// <summary>
    /// Ritorna l'indirizzo completo dell'immagine
    /// </summary>
    public Uri PictureUri
    {
      get
      {
        // A null or empty Picture returns null. Otherwise the base URL and Picture are joined with
        // no separator added, so one of them must supply the slash.
        if(!String.IsNullOrEmpty(Picture))
          return new Uri(String.Format("{0}{1}", Settings.ImageBaseUrl, Picture));
        return null;
      }
    }
  }
}
