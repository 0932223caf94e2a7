/*
 * Describes one registration term loaded from the server: its id, type, text and whether it is
 * obligatory, plus a Selected flag. Every setter goes through SetProperty.
 */
using FentaNia.Utils;
using ISP.Xamarin.Toolkit;
using Newtonsoft.Json;
using System;
using System.Net.Http;


namespace FentaNia.Models
{
    #region RegistrationTerm

    public class RegistrationTerm : ViewModelBase
    {
        private int id;
        private string type;
        private string content;
        private bool isObligatory;
        private bool selected;

        public int Id
        {
            get { return id; }
            set { SetProperty<int>(ref id, value); }
        }

        public string Type
        {
            get { return type; }
            set { SetProperty<string>(ref type, value); }
        }

        public string Content
        {
            get { return content; }
            set { SetProperty<string>(ref content, value); }
        }

        /// <summary>
        /// The payload's IsObligatory value is read through JsonIntToBoolConverter rather than as a
        /// plain JSON boolean.
        /// </summary>
        [JsonProperty(PropertyName = "IsObligatory")]
        [JsonConverter(typeof(JsonIntToBoolConverter))]
        public bool IsObligatory
        {
            get { return isObligatory; }
            set { SetProperty<bool>(ref isObligatory, value); }
        }

        /// <summary>
        /// Selected carries no JSON attributes and stays false unless it is set after loading or
        /// present in the payload.
        /// </summary>
        public bool Selected
        {
            get { return selected; }
            set { SetProperty<bool>(ref selected, value); }
        }
    }
    #endregion
}
