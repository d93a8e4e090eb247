/*
 * Data record for a language: numeric id, code, two names and a selection flag.
 */
namespace CalsaNix.Models
{
    public class LanguageModel
    {
        public int IdLanguage { get; set; }
        public string Code { get; set; }
        public string LocalName { get; set; }
        public string GlobalName { get; set; }
        public bool Selected { get; set; }
    }
}
