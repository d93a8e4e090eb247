/*
 * Property bag for a news item: a date, several string fields, one boolean flag and three integer
 * identifiers.
 */
using System;

namespace CalsaNix.Models
{
  public class RvNewsModel
  {
    public DateTime Data { get; set; }
    public string Titolo { get; set; }
    public string FotoSpecifica { get; set; }
    public string CodLingua { get; set; }
    public string PrefWeb { get; set; }
    public string Categoria { get; set; }
    public string Settore { get; set; }
    public string ContetType { get; set; }
    /// <summary>
    /// TopNewsStringValueConverter maps a boolean such as this one to one of two label strings.
    /// </summary>
    public bool InEvidenza { get; set; }
    public int IdNotizia { get; set; }
    public int IdRedazione { get; set; }
    public int IdArticolo { get; set; }
    public string UrlArticolo { get; set; }
  }
}
