/*
 * Property bag for a related article: source, title, date, URL and language.
 */
using System;

namespace CalsaNix.Models
{
    public class RelatedArticleModel
    {
        public string Source { get; set; }
        public string Title { get; set; }
        public DateTime Date { get; set; }
        public string Url { get; set; }
        public string Language { get; set; }
    }
}
