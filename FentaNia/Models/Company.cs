/*
 * Models companies shown in the app: Company holds one organization's name, description, logo and
 * contact links with favorite and rating flags, and CompanyGroup is a List of companies under one
 * Group heading, used for the grouped sponsor and partner lists that CompanyREST loads.
 */
using System.Collections.Generic;
using System.Net.Http;
using Newtonsoft.Json;

namespace FentaNia.Models
{
    /// <summary>
    /// A plain List, so adding or removing companies raises no collection notification; Group is
    /// copied by CompanyREST from the first company, and an empty group keeps it null.
    /// </summary>
    public class CompanyGroup : List<Company>
    {
        int id;
        public int Id { get { return id; } set { id = value; } }

        string group;
        public string Group { get { return group; } set { group = value; } }
    }

    public class Company : ISP.Xamarin.Toolkit.ViewModelBase
    {
        int id;
        public int Id {  get { return id; } set { SetProperty(ref id, value); } }

        string group;
        public string Group { get { return group; } set { SetProperty(ref group, value); } }

        string name;
        public string Name { get { return name; } set { SetProperty(ref name, value); } }

        string description;
        public string Description { get { return description; } set { SetProperty(ref description, value); } }

        string logoImgURL;
        public string LogoImgURL { get { return logoImgURL; } set { SetProperty(ref logoImgURL, value); } }
        /// <summary>
        /// The email and link fields start as empty strings, so when the JSON reply omits one it
        /// stays empty rather than null; an explicit null in the reply still sets null.
        /// </summary>
        string emailAddress = string.Empty;
        public string EmailAddress { get { return emailAddress; } set { SetProperty(ref emailAddress, value); } }
        string link_www = string.Empty;
        public string Link_www { get { return link_www; } set { SetProperty(ref link_www, value); } }
        string link_facebook = string.Empty;
        public string Link_facebook { get { return link_facebook; } set { SetProperty(ref link_facebook, value); } }
        string link_twitter = string.Empty;
        public string Link_twitter { get { return link_twitter; } set { SetProperty(ref link_twitter, value); } }
        string link_instagram = string.Empty;
        public string Link_instagram { get { return link_instagram; } set { SetProperty(ref link_instagram, value); } }
        string link_linkedin = string.Empty;
        public string Link_linkedin { get { return link_linkedin; } set { SetProperty(ref link_linkedin, value); } }
        string link_youtube = string.Empty;
        public string Link_youtube { get { return link_youtube; } set { SetProperty(ref link_youtube, value); } }
        string link_map = string.Empty;
        public string Link_map { get { return link_map; } set { SetProperty(ref link_map, value); } }

        bool favorite;
        public bool Favorite { get { return favorite; } set { SetProperty(ref favorite, value); } }

        /// <summary>
        /// Rating is a bool like Favorite, so it holds a yes-or-no flag rather than a score.
        /// </summary>
        bool rating;
        public bool Rating { get { return rating; } set { SetProperty(ref rating, value); } }

    }
}
