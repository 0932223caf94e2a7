/*
 * Prepares a map for binding: a starting view with a 2 km radius around a fixed position, and
 * three pins defined in code, each with its own IconType. Both are set in the constructor with no
 * network call and are exposed through StartMapSpan and MapPinsList.
 */
using System;
using System.Collections.ObjectModel;
using FentaNia.CustomViews;
using SOLVEVAN.Xamarin.Toolkit;
using Xamarin.Forms.Maps;
using Position = Xamarin.Forms.Maps.Position;

namespace FentaNia.ViewModels
{
    public class LocationMapViewModel : ViewModelBase
    {
        public LocationMapViewModel()
        {
            // Centred on the same coordinates as the first pin below, so that pin starts in the
            // middle of the view.
            StartMapSpan = MapSpan.FromCenterAndRadius(new Position(52.224843, 21.063332), Distance.FromKilometers(2));
            LoadMapPins();
        }

        private MapSpan startMapSpan;
        public ObservableCollection<CustomPin> mapPinsList = new ObservableCollection<CustomPin>();

        private void LoadMapPins()
        {
            try
            {
                // Pins go into a new collection that is assigned to MapPinsList in one step, not
                // added one by one.
                ObservableCollection<CustomPin> pinsList = new ObservableCollection<CustomPin>();

                CustomPin pin1 = new CustomPin
                {
                    Position = new Position(52.224843, 21.063332),
                    Label = "Siedziba Nordal S.A.",
                    Name = "Działa fajnie nazwa",
                    IconType = 1
                };
                pinsList.Add(pin1);

                // The second and third pins sit 0.02 and 0.03 degrees below the first in both
                // latitude and longitude, and IconType runs 1, 2, 3 across the three pins.
                CustomPin pin2 = new CustomPin
                {
                    Position = new Position(52.204843, 21.043332),
                    Label = "Drugi punkt - restaruracja",
                    Name = "Fajny adres, Warszawa",
                    IconType = 2
                };
                pinsList.Add(pin2);

                CustomPin pin3 = new CustomPin
                {
                    Position = new Position(52.194843, 21.033332),
                    Label = "Centrum Kongresowe",
                    Name = "ul. Przykładowa 1, 00-001 Warszawa",
                    IconType = 3
                };
                pinsList.Add(pin3);


                // Reached only if every pin was built; an exception is caught and ignored, and the
                // empty list stays in place.
                MapPinsList = pinsList;

            }
            catch (Exception e)
            {
            }
        }

        public ObservableCollection<CustomPin> MapPinsList
        {
            get { return mapPinsList; }
            set { SetProperty(ref mapPinsList, value, "MapPinsList"); }
        }

        public MapSpan StartMapSpan
        {
            get { return startMapSpan; }
            set { SetProperty(ref startMapSpan, value, "StartMapSpan"); }
        }
    }
}
