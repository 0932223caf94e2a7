/*
 * Fetches the announcement list from AnnouncementREST when constructed and exposes it as a
 * bindable collection.
 */
using System;
using System.Collections.ObjectModel;
using Acr.UserDialogs;
using FentaNia.Models;
using FentaNia.Resx;
using SOLVEVAN.Xamarin.Toolkit;
using Xamarin.Forms;


namespace FentaNia.ViewModels
{
    public class AnnouncementViewModel : ViewModelBase
    {
        public AnnouncementViewModel()
        {
            LoadAnnouncementList();
        }
        /// <summary>
        /// Async void, so the constructor does not wait. Until the request finishes, or if it
        /// fails, AnnouncementList stays the initial empty collection.
        /// </summary>
        private async void LoadAnnouncementList()
        {
            try
            {
                AnnouncementList = await new AnnouncementREST().LoadAnnouncementListAsync();
            }
            catch (Exception)
            {

            }
        }
        public ObservableCollection<Announcement> announcementList = new ObservableCollection<Announcement>();
        public ObservableCollection<Announcement> AnnouncementList
        {
            get { return announcementList;}
            set { SetProperty(ref announcementList, value); }
        }
    }
}
