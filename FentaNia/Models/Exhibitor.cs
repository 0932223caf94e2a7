/*
 * Data models for an exhibitor's page: the exhibitor with its contacts, videos and files, plus the
 * chat messages tied to it. Each property stores into its backing field through SetProperty of
 * ViewModelBase rather than by plain assignment. ExhibitorREST fills Exhibitor and ExhibitorChat
 * by deserializing server JSON. Json.NET fills the nested lists from the same payload, matching
 * JSON names to these public property names.
 */
using System.Collections.Generic;
using System.ComponentModel;

using Rg.Plugins.Popup.Pages;
using Coffee.Models;
using Acr.UserDialogs;
using Newtonsoft.Json;
using System.Net.Http;
using SOLVEVAN.Xamarin.Toolkit;

namespace FentaNia.Models
{
    /// <summary>
    /// Root of the exhibitor payload. The three list properties stay null when the JSON omits them,
    /// so code that iterates them must check first.
    /// </summary>
    public class Exhibitor : ViewModelBase
    {
        private int id;
        private string name;
        private string description;
        private string logoUrl;
        private string websiteUrl;
        private string emailAddress;
        private string facebookUrl;
        private string linkedInUrl;
        private string youtubeUrl;
        private string twitterUrl;
        /// <summary>
        /// Only set from outside, for example by deserialization. No member here derives it from
        /// the favourites list.
        /// </summary>
        private bool isFavourite;


        /// <summary>
        /// Child collections are List rather than ObservableCollection, so adding or removing items
        /// inside a list raises no collection change. Only replacing a whole list goes through
        /// SetProperty.
        /// </summary>
        private List<ContactData> contactDataList;
        private List<VideoContent> videoContentList;
        private List<FileContent> fileContentList;


        public int Id { get => id; set => SetProperty(ref id, value); }
        public string Name { get => name; set => SetProperty(ref name, value); }
        public string Description { get => description; set => SetProperty(ref description, value); }
        public string LogoUrl { get => logoUrl; set => SetProperty(ref logoUrl, value); }
        public string WebsiteUrl { get => websiteUrl; set => SetProperty(ref websiteUrl, value); }
        public string EmailAddress { get => emailAddress; set => SetProperty(ref emailAddress, value); }

        public string FacebookUrl { get => facebookUrl; set => SetProperty(ref facebookUrl, value); }
        public string LinkedInUrl { get => linkedInUrl; set => SetProperty(ref linkedInUrl, value); }
        public string YoutubeUrl { get => youtubeUrl; set => SetProperty(ref youtubeUrl, value); }
        public string TwitterUrl { get => twitterUrl; set => SetProperty(ref twitterUrl, value); }
        public bool IsFavourite { get => isFavourite; set => SetProperty(ref isFavourite, value); }
        public List<ContactData> ContactDataList { get => contactDataList; set => SetProperty(ref contactDataList, value); }
        public List<VideoContent> VideoContentList { get => videoContentList; set => SetProperty(ref videoContentList, value); }
        public List<FileContent> FileContentList { get => fileContentList; set => SetProperty(ref fileContentList, value); }


    }

    /// <summary>
    /// One contact person listed for an exhibitor, carried in Exhibitor.ContactDataList.
    /// </summary>
    public class ContactData : ViewModelBase
    {
        private int id;
        private string firstName;
        private string lastName;
        private string position;
        private string phoneNumber;
        private string emailAddress;

        public int Id { get => id; set => SetProperty(ref id, value); }
        public string FirstName { get => firstName; set => SetProperty(ref firstName, value); }
        public string LastName { get => lastName; set => SetProperty(ref lastName, value); }
        public string Position { get => position; set => SetProperty(ref position, value); }
        public string PhoneNumber { get => phoneNumber; set => SetProperty(ref phoneNumber, value); }
        public string EmailAddress { get => emailAddress; set => SetProperty(ref emailAddress, value); }
    }

    /// <summary>
    /// A video attached to an exhibitor. SourceUrl holds the video's address as the server sends
    /// it.
    /// </summary>
    public class VideoContent : ViewModelBase
    {
        private int id;
        private string name;
        private string description;
        private string sourceUrl;


        public int Id { get => id; set => SetProperty(ref id, value); }
        public string Name { get => name; set => SetProperty(ref name, value); }
        public string Description { get => description; set => SetProperty(ref description, value); }
        public string SourceUrl { get => sourceUrl; set => SetProperty(ref sourceUrl, value); }
    }
    /// <summary>
    /// A file entry attached to an exhibitor. FileType is a free string, and no fixed set of values
    /// is checked here.
    /// </summary>
    public class FileContent : ViewModelBase
    {
        private int id;
        private string name;
        private string description;
        private string fileType;
        private string sourceUrl;

        public int Id { get => id; set => SetProperty(ref id, value); }
        public string Name { get => name; set => SetProperty(ref name, value); }
        public string Description { get => description; set => SetProperty(ref description, value); }
        public string FileType { get => fileType; set => SetProperty(ref fileType, value); }
        public string SourceUrl { get => sourceUrl; set => SetProperty(ref sourceUrl, value); }
    }
    /// <summary>
    /// One message in an exhibitor's chat, returned as a list by
    /// ExhibitorREST.LoadExhibitorChatAsync.
    /// </summary>
    public class ExhibitorChat : ViewModelBase
    {
        private int id;
        /// <summary>
        /// The sender is a full UserInfo object nested in each message's JSON, not just an id.
        /// </summary>
        private UserInfo participant;
        private string message;
        /// <summary>
        /// Kept as the raw string from the server. No date parsing or time zone handling happens
        /// here, so sorting by it sorts text.
        /// </summary>
        private string date;

        public int Id { get => id; set => SetProperty(ref id, value); }
        public UserInfo Participant { get => participant; set => SetProperty(ref participant, value); }
        public string Message { get => message; set => SetProperty(ref message, value); }
        public string Date { get => date; set => SetProperty(ref date, value); }
    }
}
