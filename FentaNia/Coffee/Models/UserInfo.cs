/*
 * Holds one participant as exchanged with the server: login fields, device identity, name and
 * profile text, social links, visibility and push flags, a favourite marker and a tag list.
 * Opt-out serialization writes every public property, including the computed FullName and the
 * Avatar getter's fallback. LoginToConference posts this object and replaces App.userinfo with the
 * reply, and ParticipantRest reads ParticipantId to choose between participant and device
 * identity.
 */
using FentaNia;
using ISP.Xamarin.Toolkit;
using Newtonsoft.Json;
using System.Collections.Generic;
using Xamarin.Forms;

namespace Coffee.Models
{
    /// <summary>
    /// Under OptOut every public property is serialized unless marked to be ignored, so FullName
    /// and UserTags are written even without JsonProperty.
    /// </summary>
    [JsonObject(MemberSerialization.OptOut)]
    public class UserInfo : ViewModelBase
    {
        /// <summary>
        /// A value of 0 is read by ParticipantRest as "no participant yet", and requests then fall
        /// back to App.DeviceId.
        /// </summary>
        private int participantId;
        /// <summary>
        /// Login, Password, DeviceId, DevicePlatform, the name fields, Institution and Position are
        /// plain auto-properties, so setting them bypasses the inherited SetProperty.
        /// </summary>
        [JsonProperty(PropertyName = "Login")]
        public string Login { get; set; }
        [JsonProperty(PropertyName = "Password")]
        public string Password { get; set; }
        private bool passwordChange;
        [JsonProperty(PropertyName = "PasswordChange")]
        public bool PasswordChange { get => passwordChange; set => SetProperty(ref passwordChange, value); }
        [JsonProperty(PropertyName = "DeviceId")]
        public string DeviceId { get; set; }
        [JsonProperty(PropertyName = "DevicePlatform")]
        public string DevicePlatform { get; set; }

        [JsonProperty(PropertyName = "ParticipantId")]
        public int ParticipantId{ get => participantId; set => SetProperty(ref participantId, value); }

        [JsonProperty(PropertyName = "FirstName")]
        public string FirstName { get; set; }

        [JsonProperty(PropertyName = "LastName")]
        public string LastName { get; set; }

        /// <summary>
        /// Plain concatenation with one space. FirstName "Ana" with a null LastName gives "Ana "
        /// (with a trailing space), and two null names give a single space.
        /// </summary>
        public string FullName {
            get => FirstName + " " + LastName;
        }

        [JsonProperty(PropertyName = "Institution")]
        public string Institution { get; set; }

        [JsonProperty(PropertyName = "Position")]
        public string Position { get; set; }

        private string avatar;
        [JsonProperty(PropertyName = "Avatar")]
        public string Avatar { get {
                // A null or empty stored avatar falls back to the "AvatarImage" application
                // resource, so the getter never returns an empty string. It does need
                // Application.Current and that resource key to exist, both when read and when
                // serialized.
                if (avatar != null && avatar != string.Empty)
                    return avatar;
                else
                    return Xamarin.Forms.Application.Current.Resources["AvatarImage"].ToString(); } set => SetProperty(ref avatar, value); }

        private string barcodeId; 
        [JsonProperty(PropertyName = "BarcodeId")]
        public string BarcodeId { get => barcodeId; set => SetProperty(ref barcodeId, value); }

        private string userBio; 
        [JsonProperty(PropertyName = "UserBio")]
        public string UserBio { get => userBio; set => SetProperty(ref userBio, value); }

        private string facebookLink; 
        [JsonProperty(PropertyName = "FacebookLink")]
        public string FacebookLink { get => facebookLink; set => SetProperty(ref facebookLink, value); }

        private string instagramLink; 
        [JsonProperty(PropertyName = "InstagramLink")]
        public string InstagramLink { get => instagramLink; set => SetProperty(ref instagramLink, value); }

        private string linkedInLink;
        [JsonProperty(PropertyName = "LinkedInLink")]
        public string LinkedInLink { get => linkedInLink; set => SetProperty(ref linkedInLink, value); }

        private string twitterLink;
        [JsonProperty(PropertyName = "TwitterLink")]
        public string TwitterLink { get => twitterLink; set => SetProperty(ref twitterLink, value); }

        private bool visibleParticipantList;
        /// <summary>
        /// This flag and the three below it are read and written through
        /// FentaNia.Utils.JsonIntToBoolConverter. PasswordChange and IsFavourite use the default
        /// bool handling.
        /// </summary>
        [JsonProperty(PropertyName = "VisibleParticipantList")]
        [JsonConverter(typeof(FentaNia.Utils.JsonIntToBoolConverter))]
        public bool VisibleParticipantList { get => visibleParticipantList; set => SetProperty(ref visibleParticipantList, value); }
        private bool visibleMatchMaking;
        [JsonProperty(PropertyName = "VisibleMatchMaking")]
        [JsonConverter(typeof(FentaNia.Utils.JsonIntToBoolConverter))]
        public bool VisibleMatchMaking { get => visibleMatchMaking; set => SetProperty(ref visibleMatchMaking, value); }
        private bool visibleChat;
        [JsonProperty(PropertyName = "VisibleChat")]
        [JsonConverter(typeof(FentaNia.Utils.JsonIntToBoolConverter))]
        public bool VisibleChat { get => visibleChat; set => SetProperty(ref visibleChat, value); }
        private bool enablePush;
        [JsonProperty(PropertyName = "EnablePush")]
        [JsonConverter(typeof(FentaNia.Utils.JsonIntToBoolConverter))]
        public bool EnablePush { get => enablePush; set => SetProperty(ref enablePush, value); } 
        private bool isFavourite;
        [JsonProperty(PropertyName = "IsFavourite")]
        public bool IsFavourite {
            get => isFavourite;
            set => SetProperty(ref isFavourite, value);
        }

        /// <summary>
        /// Has no JsonProperty but is still serialized as "UserTags" under OptOut. It stays null
        /// when the server's JSON leaves it out.
        /// </summary>
        private List<UserTags> userTags;
        public List<UserTags> UserTags
        {
            get => userTags;
            set => SetProperty(ref userTags, value);
        }
    }
}
