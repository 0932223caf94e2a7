/*
 * Bindable questionnaire models. Questionnaire computes a Polish-formatted start date and two
 * visibility flags that are never both true from its raw fields. QuestionnaireQuestion and
 * QuestionnaireAnswer map server field names onto properties through JsonProperty attributes.
 * Several getters ignore the backing field their setter writes, so what a property returns is
 * derived from other state rather than from what was last assigned.
 */
using SOLVEVAN.Xamarin.Toolkit;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace FentaNia.Models
{
    public class Questionnaire: ViewModelBase
    {
        private int id;
        private int questionnaireId;
        private string name;
        private string description;
        private string dateStart;
        private string dateEnd;
        private bool dateStartVisible;
        private bool isEnabled;
        private bool isCompleted;
        private bool isActive;
        private bool isBlocked;

        public int Id
        {
            get => id;
            set => SetProperty(ref id, value);
        }

        public int QuestionnaireId
        {
            get => questionnaireId;
            set => SetProperty(ref questionnaireId, value);
        }

        public string Name
        {
            get => name;
            set => SetProperty(ref name, value);
        }

        public string Description
        {
            get => description;
            set => SetProperty(ref description, value);
        }

        /// <summary>
        /// The getter returns a display string, not the stored value: the raw text is parsed with
        /// DateTime.Parse under the current culture, formatted with the pl-PL full date/time
        /// pattern "F", then title-cased so each word starts with a capital.
        /// </summary>
        public string DateStart
        {
            get 
            {
                // Only null is screened here; an empty or unparseable string reaches
                // DateTime.Parse, which throws FormatException.
                if (dateStart != null)
                {
                    DateTime newDate = DateTime.Parse(dateStart);
                    TextInfo ti = new CultureInfo("pl-PL", false).TextInfo;
                    return ti.ToTitleCase(newDate.ToString("F", CultureInfo.CreateSpecificCulture("pl-PL")));
                }
                else
                    return string.Empty;
            }
            set => SetProperty(ref dateStart, value);
        }

        public string DateEnd
        {
            get => dateEnd;
            set => SetProperty(ref dateEnd, value);
        }

        /// <summary>
        /// Ignores dateStartVisible and is true exactly when DateStart yields a non-empty string,
        /// which is when a start date is stored; the value the setter writes is never read back.
        /// </summary>
        public bool DateStartVisible
        {
            get
            {
                if(DateStart == null || DateStart == string.Empty)
                    return false;
                else
                    return true;
            }
            set => SetProperty(ref dateStartVisible, value);
        }

        public bool IsEnabled
        {
            get => isEnabled;
            set => SetProperty(ref isEnabled, value);
        }

        public bool IsCompleted 
        {
            get => isCompleted;
            set => SetProperty(ref isCompleted, value);
        }

        /// <summary>
        /// A questionnaire counts as started when it has no start date, or when the start is at or
        /// before DateTime.Now. It is active only if it is also enabled and not completed. The
        /// isActive field written by the setter is never read.
        /// </summary>
        public bool IsActiveVisible
        {
            get 
            {
                var started = false;
                if (dateStart != null && dateStart != string.Empty)
                {
                    // Both visibility flags compare against DateTime.Now on every read, so the
                    // result can change between reads with no property having been set.
                    DateTime startDate = DateTime.Parse(dateStart);
                    if (startDate <= DateTime.Now)
                        started = true;
                }
                else
                    started = true;

                if (this.IsCompleted)
                    return false;
                else if (!this.IsEnabled)
                    return false;
                else if (started)
                    return true;
                else
                    return false;
            }
            set => SetProperty(ref isActive, value);
        }       
        
        /// <summary>
        /// Complements IsActiveVisible: for a questionnaire that is not completed, exactly one of
        /// the two is true, and for a completed one both are false. For example, an enabled
        /// questionnaire with a future start is blocked but not active, and a disabled one is
        /// blocked whatever the date.
        /// </summary>
        public bool IsBlockedVisible
        {
            get 
            {
                var startsLater = false;
                if(dateStart != null && dateStart != string.Empty)
                {
                    DateTime startDate = DateTime.Parse(dateStart);
                    if (startDate > DateTime.Now)
                        startsLater = true;
                }

                if(this.IsCompleted)
                    return false;
                else if(!this.IsEnabled)
                    return true;
                else if(startsLater)
                    return true;
                else
                    return false;
            }
            set => SetProperty(ref isBlocked, value);
        }
    }

    public class QuestionnaireQuestion : ViewModelBase
    {
        private int id;
        private string questionType;
        private string name;
        private string description;
        private bool mandatory;
        private List<QuestionnaireAnswer> answers;
        private string answer;

        [JsonProperty(PropertyName = "indeks")]
        public int Id
        {
            get => id;
            set => SetProperty(ref id, value);
        }

        [JsonProperty(PropertyName = "typ_pytania")]
        public string QuestionType
        {
            get => questionType;
            set => SetProperty(ref questionType, value);
        }

        [JsonProperty(PropertyName = "nazwa")]
        public string Name
        {
            get => name;
            set => SetProperty(ref name, value);
        }

        [JsonProperty(PropertyName = "opis")]
        public string Description
        {
            get => description;
            set => SetProperty(ref description, value);
        }

        /// <summary>
        /// The server value is read through Utils.JsonIntToBoolConverter rather than Json.NET's
        /// default bool handling.
        /// </summary>
        [JsonProperty(PropertyName = "obowiazkowe")]
        [JsonConverter(typeof(Utils.JsonIntToBoolConverter))]
        public bool Mandatory
        {
            get => mandatory;
            set => SetProperty(ref mandatory, value);
        }

        [JsonProperty(PropertyName = "odpowiedzi")]
        public List<QuestionnaireAnswer> Answers
        {
            get => answers;
            set => SetProperty(ref answers, value);
        }

        /// <summary>
        /// Answer and SelectedItem have no JsonProperty attribute, so Json.NET matches them by
        /// their own names. SelectedItem starts at -1, outside any zero-based list position.
        /// </summary>
        public string Answer
        {
            get => answer;
            set => SetProperty(ref answer, value);
        }

        private int selectedItem = -1;
        public int SelectedItem
        {
            get => selectedItem;
            set => SetProperty(ref selectedItem, value);
        }
    }

    public class QuestionnaireAnswer : ViewModelBase
    {
        private int id;
        private string answer;
        private bool selected;

        [JsonProperty(PropertyName = "indeks")]
        public int Id
        {
            get => id;
            set => SetProperty(ref id, value);
        }

        [JsonProperty(PropertyName = "odpowiedz")]
        public string Answer
        {
            get => answer;
            set => SetProperty(ref answer, value);
        }

        /// <summary>
        /// Selected has no JsonProperty mapping, so Json.NET matches it by its own name.
        /// </summary>
        public bool Selected
        {
            get => selected;
            set => SetProperty(ref selected, value);
        }
    }
}
