using System;
using System.Net.Http;
using FontAwesome;
using Newtonsoft.Json;

namespace FentaNia.Models
{
    public class Announcement : ISP.Xamarin.Toolkit.ViewModelBase
    {
        int id;
        public int Id { get { return id; } set { SetProperty(ref id, value); } }

        string type;
        public string Type { get { return type; } set { SetProperty(ref type, value); } }

        string title;
        public string Title { get { return title; } set { SetProperty(ref title, value); } }

        string message;
        public string Message { get { return message; } set { SetProperty(ref message, value); } }

        string date;
        public string Date { get { return date; } set { SetProperty(ref date, value); } }

        /// <summary>
        /// Only the types "push" and "agenda" map to an icon name; the name is looked up as a
        /// public constant field on FontAwesomeIcons by reflection.
        /// </summary>
        public string Icon
        {
            get
            {
                string icon = String.Empty;
                if (type == "push")
                {
                    icon = "Bell";
                }
                else if (type == "agenda")
                {
                    icon = "CalendarCheck";
                }

                // Any other type leaves icon empty, GetField returns null and the announcement is
                // shown without an icon; a new announcement type needs a branch here for one.
                return typeof(FontAwesomeIcons).GetField(icon)?.GetRawConstantValue().ToString();
            }
        }
    }
}
