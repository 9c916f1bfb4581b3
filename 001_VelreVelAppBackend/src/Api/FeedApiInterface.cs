/*
 * Declares feed fetches for a bkz and a date range, with a second variant that adds a language
 * code.
 */
using Refit;
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace VelreVel.AppBackend.Api;

public interface FeedApiInterface
{
    Task GetFeed(string bkz, DateTime dateStart, DateTime dateEnd);
    Task GetFeedTranslated(string bkz, DateTime dateStart, DateTime dateEnd, string langCode);
}
