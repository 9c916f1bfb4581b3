/*
 * Runs a product lookup for a barcode and broadcasts the result on the message bus. The search
 * component is created on first use and does the request; the result list goes out in a
 * BarcodeSearchResultReceivedEvent, and any exception is tracked rather than rethrown.
 */
using System.Net.Http.Headers;
using EventBus.Maui;
using renbetro.Events;
using renbetro.Services.BarcodeSearch.Models;
using Microsoft.Extensions.Configuration;

namespace renbetro.Services.BarcodeSearch {
    public class BarcodeSearchService {
        readonly IConfiguration _configuration;

        BarcodeSearchComponent _searchComponent;
        public BarcodeSearchComponent SearchComponent {
            get {
                if (_searchComponent == null) {
                    _searchComponent = new BarcodeSearchComponent();
                }
                return _searchComponent;
            }
        }

        public BarcodeSearchService(IConfiguration config) {
            _configuration = config;
        }

        /// <summary>
        /// Being async void, callers cannot await this or see its result or errors; they must
        /// subscribe to the result event.
        /// </summary>
        public async void SearchBarcodeProduct(string ean) {

            string tag = this + ".SearchBarcodeProduct";
            try {

                var resultList = await SearchComponent.RequestBarcodeProducts(ean);
                MessageBus.Instance.Publish(new BarcodeSearchResultReceivedEvent(resultList, false));
            } catch (Exception ex) {
                Track.Exception(tag, ex);
            }
        }
    }
}
