/*
 * Builds a Refit client for interface T on a base URL; each call gets a new HttpClient whose
 * handler logs traffic and passes it through Sentry's HTTP handler.
 */
using System;
using System.Net.Http;
using RenbeTro.BaseApi.Abstractions;
using RenbeTro.BaseApi.Logging;
using VelreVel.AppBackend.Api.Interfaces;
using Refit;
using Sentry;

namespace VelreVel.AppBackend.Api
{
    public class ApiBase : BaseComponent
    {
        protected T GetRestService<T>(string baseUrl)
        {
            var httpHandler = new HttpLoggingHandler(new SentryHttpMessageHandler());
            var client = new HttpClient(httpHandler) { BaseAddress = new Uri(baseUrl) };
            return RestService.For<T>(client);
        }
    }
}
