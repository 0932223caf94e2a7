/*
 * Two nested classes of App hold the same user profile in two shapes and copy it between them
 * field by field with their Convert methods. OnlineUserData keeps the profile picture as one
 * string, while OnlineUserDataCache keeps it as bytes with a string fallback.
 * StaticMethods.B64Image turns one picture form into the other in each direction.
 */
using System;
using FentaNia;
using FentaNia.ViewModels;

using Newtonsoft.Json;
using Xamarin.Forms.Xaml;

using Xamarin.Forms;
using Xamarin.Essentials;
using FentaNia.Models;
using Toolkit.Helpers;


[assembly: XamlCompilation(XamlCompilationOptions.Compile)]
namespace FentaNia
{
    public partial class App : Application
    {

        /// <summary>
        /// Cache shape of the profile; apart from the picture it carries the same fields as
        /// OnlineUserData.
        /// </summary>
        public class OnlineUserDataCache
        {

            public int? ID { get; set; }
            public string username { get; set; }
            public string Firstname { get; set; }
            public string Lastname { get; set; }
            public string Email { get; set; }
            public string Password { get; set; }
            public string Gender { get; set; }
            public string Bday { get; set; }
            public string Phonenumber { get; set; }
            public int? IsDeleted { get; set; }
            public string Signature { get; set; }
            public int Pmcoverage { get; set; }
            public int Pmcount { get; set; }
            /// <summary>
            /// Preferred picture source: when non-null, Convert builds ImageProfile from these
            /// bytes and ignores ImageString.
            /// </summary>
            public byte[] Image { get; set; }
            /// <summary>
            /// Read only when Image is null, and then copied unchanged into ImageProfile;
            /// OnlineUserData.Convert never fills it.
            /// </summary>
            public string ImageString { get; set; }

            public OnlineUserData Convert()
            {
                // Every field copies straight across except the picture, so a cache whose Image is
                // null but whose ImageString is set yields that exact string as ImageProfile.
                return new OnlineUserData
                {

                    ID = this.ID,
                    username = this.username,
                    Firstname = this.Firstname,
                    Lastname = this.Lastname,
                    Email = this.Email,
                    Password = this.Password,
                    Gender = this.Gender,
                    Bday = this.Bday,
                    Phonenumber = this.Phonenumber,
                    IsDeleted = this.IsDeleted,
                    Signature = this.Signature,
                    ImageProfile = this.Image != null ? StaticMethods.B64Image(this.Image) : this.ImageString,
                    Pmcoverage = this.Pmcoverage,
                    Pmcount = this.Pmcount

                };
            }
        }

        public class OnlineUserData
        {
            public int? ID { get; set; }
            public string username { get; set; }
            public string Firstname { get; set; }
            public string Lastname { get; set; }
            public string Email { get; set; }
            public string Password { get; set; }
            public string Gender { get; set; }
            public string Bday { get; set; }
            public string Phonenumber { get; set; }
            public int? IsDeleted { get; set; }
            public string Signature { get; set; }
            public int Pmcoverage { get; set; }
            public int Pmcount { get; set; }
            /// <summary>
            /// Single string form of the picture, which Convert passes to B64Image to fill the
            /// cache's Image.
            /// </summary>
            public string ImageProfile { get; set; }

            public OnlineUserDataCache Convert()
            {

                // No null check here, unlike the reverse direction: ImageProfile always goes
                // through B64Image, and ImageString is left null.
                return new OnlineUserDataCache
                {
                    ID = this.ID,
                    username = this.username,
                    Firstname = this.Firstname,
                    Lastname = this.Lastname,
                    Email = this.Email,
                    Password = this.Password,
                    Gender = this.Gender,
                    Bday = this.Bday,
                    Phonenumber = this.Phonenumber,
                    IsDeleted = this.IsDeleted,
                    Signature = this.Signature,
                    Image = StaticMethods.B64Image(this.ImageProfile),
                    Pmcoverage = this.Pmcoverage,
                    Pmcount = this.Pmcount
                };

            }
        }
     

    }
}
