/*
 * Asynchronous calls to the remote Web API for TIC items and details, radio channels, news,
 * related articles and languages. Every request except GetLanguages takes a language code, and the
 * TIC list can be filtered by an optional date.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CalsaNix.Models;

namespace CalsaNix.Services
{
    public interface IWebApiService
    {
        Task<IList<TicModel>> GetTicListAsync(string language, int direction, int range, DateTime? date = null);

        Task<TicModel> GetTicDetailAsync(int id, string language);

        Task<IList<RadioChannelModel>> GetRadioChannelsAsync(string language, int idContent = 3);

        Task<IList<RvNewsModel>> GetNewsByLanguage(string language, bool topNews, int maxItems);

        Task<IList<RelatedArticleModel>> GetRelatedArticles(string language, string esCodice);

        Task<IList<LanguageModel>> GetLanguages();
    }
}
