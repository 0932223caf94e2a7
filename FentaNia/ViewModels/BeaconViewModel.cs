using System;
using System.Threading.Tasks;
using FentaNia.Models;
using ISP.Xamarin.Toolkit;
using Xamarin.Essentials;
using Xamarin.Forms;
using System.Collections.Specialized;
using System.Timers;

namespace FentaNia.ViewModels
{
    internal class BeaconViewModel : ViewModelBase
    {
        BeaconService _service;

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Public entry point for permission requests; it awaits the private location request, so
        /// it completes only after that task completes.
        /// </summary>
        public async Task RequestPermissions()
        {
            await RequestLocationPermission();
        }

        async Task RequestLocationPermission()
        {
        }

        /// <summary>
        /// Matches the NotifyCollectionChangedEventHandler signature, so it can be attached to a
        /// collection's CollectionChanged event.
        /// </summary>
        private void Beacons_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
        }

        public BeaconViewModel()
        {
        }
    }
}
