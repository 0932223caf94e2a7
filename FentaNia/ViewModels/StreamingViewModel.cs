/*
 * Fetches the streaming list once, when the view model is created, and replaces StreamingItems
 * with it so bound views refresh; any exception from the request is discarded, leaving the initial
 * empty collection.
 */
using FentaNia.Models;
using ISP.Xamarin.Toolkit;
using System;
using System.Collections.ObjectModel;

namespace FentaNia.ViewModels
{
    class StreamingViewModel : ViewModelBase
    {
        public ObservableCollection<Models.Streaming> streamingItems = new ObservableCollection<Models.Streaming>();

        public StreamingViewModel()
        {
            LoadStreamingList();
        }

        private async void LoadStreamingList()
        {
            try
            {
                StreamingItems = await new StreamingREST().LoadStreamingListAsync();
            }
            catch (Exception ex)
            {
            }
        }

        public ObservableCollection<Models.Streaming> StreamingItems
        {
            get { return this.streamingItems; }
            set { SetProperty(ref this.streamingItems, value); }
        }
    }
}
