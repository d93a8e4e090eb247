/*
 * Client for the app's web API: each public method formats a relative query URI and hands it to
 * GetAsync, which fetches the JSON through one HttpClient rooted at Settings.WebApiBaseUrl and
 * deserializes it into the requested model type.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;
using CalsaNix.Helpers;
using CalsaNix.Models;

namespace CalsaNix.Services
{
    public class WebApiService : IWebApiService
    {
        /// <summary>
        /// Case-insensitive matching lets a JSON property named "title" or "Title" fill the same
        /// model property.
        /// </summary>
        private static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions { PropertyNameCaseInsensitive = true };
        /// <summary>
        /// Relative URIs such as api/tics resolve against this base, which is read once, when the
        /// service is constructed.
        /// </summary>
        private readonly HttpClient _httpClient = new HttpClient { BaseAddress = new Uri(Settings.WebApiBaseUrl) };

        public Task<IList<TicModel>> GetTicListAsync(string language, int direction, int range, DateTime? date = null)
        {
            // {3:yyyy-MM-dd} writes a set date as year-month-day; a null date formats as empty,
            // which leaves date= with no value in the query.
            return GetAsync<IList<TicModel>>(string.Format("api/tics?language={0}&direction={1}&range={2}&date={3:yyyy-MM-dd}", language, direction, range, date));
        }

        public Task<TicModel> GetTicDetailAsync(int id, string language)
        {
            return GetAsync<TicModel>(string.Format("api/tics/{0}?language={1}", id, language));
        }

        public Task<IList<RadioChannelModel>> GetRadioChannelsAsync(string language, int idContent = 3)
        {
            return GetAsync<IList<RadioChannelModel>>(string.Format("api/radiochannels?language={0}&idContent={1}", language, idContent));
        }

        public Task<IList<RvNewsModel>> GetNewsByLanguage(string language, bool topNews, int maxItems)
        {
            // A bool formats as True or False in the query string.
            return GetAsync<IList<RvNewsModel>>(string.Format("api/news?language={0}&topNews={1}&maxItems={2}", language, topNews, maxItems));
        }

        public Task<IList<RelatedArticleModel>> GetRelatedArticles(string language, string esCodice)
        {
            return GetAsync<IList<RelatedArticleModel>>(string.Format("api/relatedarticles?language={0}&code={1}", language, esCodice));
        }

        public Task<IList<LanguageModel>> GetLanguages()
        {
            return GetAsync<IList<LanguageModel>>("api/languages");
        }

        /// <summary>
        /// Gets the JSON of the address and reads it; null when the call fails.
        /// </summary>
        private async Task<T> GetAsync<T>(string requestUri) where T : class
        {
            try
            {
                var json = await _httpClient.GetStringAsync(requestUri);
                return JsonSerializer.Deserialize<T>(json, JsonOptions);
            }
            catch (Exception)
            {
                // Every exception ends here: a network error, a non-success status (GetStringAsync
                // throws on one) or JSON that does not fit T. A body that is the JSON literal null
                // also yields null, from the deserializer.
                return null;
            }
        }
    }
}
