/*
 * Models for optional accompanying events and the groups they are offered in.
 * AccompanyingEventsGroup is an observable list of events that also carries an id, a name and
 * lower and upper selection bounds. AccompanyingEvent keeps its date and hours as strings and sets
 * every stored value through SetProperty of the toolkit base class. Its read-only properties then
 * join those strings into display text, parse them into DateTime values for comparing, and derive
 * a flag from the seat counts and the selection state.
 */
using System;
using System.Collections.ObjectModel;

namespace FentaNia.Models
{
    /// <summary>
    /// The group's own fields are plain fields with no SetProperty call. Only adding or removing
    /// events goes through the ObservableCollection base.
    /// </summary>
    public class AccompanyingEventsGroup : ObservableCollection<AccompanyingEvent>
    {
        private int id;
        private string name;
        private int minSelected;
        private int maxSelected;
        public int Id { get { return id; } set { id = value; } }
        public string Name { get { return name; } set { name = value; } }
        public int MinSelected { get { return minSelected; } set { minSelected = value; } }
        public int MaxSelected { get { return maxSelected; } set { maxSelected = value; } }

    }

    public class AccompanyingEvent : ISP.Xamarin.Toolkit.ViewModelBase
    {
        private int id;
        private string category;
        private int categoryMinSelected;
        private int categoryMaxSelected;
        private string name;
        private string description;
        private string location;
        private string date;
        private string startHour;
        private string endHour;
        private int maxPerson;
        private int currentPerson;
        private Boolean personSelection;

        public int Id{ get { return id; } set { SetProperty(ref id, value); } }
        public string Category { get { return category; } set { SetProperty(ref category, value); } }
        public int CategoryMinSelected { get { return categoryMinSelected; } set { SetProperty(ref categoryMinSelected, value); } }
        public int CategoryMaxSelected { get { return categoryMaxSelected; } set { SetProperty(ref categoryMaxSelected, value); } }
        public string Name { get { return name; } set { SetProperty(ref name, value); } }
        public string Description { get { return description; } set { SetProperty(ref description, value); } }
        public string Location { get { return location; } set { SetProperty(ref location, value); } }
        public string Date { get { return date; } set { SetProperty(ref date, value); } }
        public string StartHour { get { return startHour; } set { SetProperty(ref startHour, value); } }
        public string EndHour { get { return endHour; } set { SetProperty(ref endHour, value); } }
        public int MaxPerson { get { return maxPerson; } set { SetProperty(ref maxPerson, value);} }
        public int CurrentPerson { get { return currentPerson; } set {SetProperty(ref currentPerson, value);} }
        public Boolean PersonSelection { get { return personSelection; } set { SetProperty(ref personSelection, value); } }

        public string DateTime {
            get {
                // For example, Date "Y-M-D", StartHour "10:00" and EndHour "11:30" give "Y-M-D
                // 10:00-11:30". Null parts join as empty text.
                return Date + " " + StartHour + "-" + EndHour;
            }
        }

        public DateTime DateTimeStartCompare {
            get {
                // Date must be numeric year, month and day split by '-', and StartHour must be
                // hours and minutes split by ':'. Seconds are always 0. Missing parts throw
                // IndexOutOfRangeException, non-numeric parts throw FormatException, out-of-range
                // values throw ArgumentOutOfRangeException, and a null Date or StartHour throws
                // NullReferenceException.
                string[] strDate = Date.Split('-');
                string[] strTime = StartHour.Split(':');
                return new DateTime(int.Parse(strDate[0]), int.Parse(strDate[1]), int.Parse(strDate[2]), int.Parse(strTime[0]), int.Parse(strTime[1]), 0);
            }
        }

        public DateTime DateTimeEndCompare
        {
            get {
                // Uses the same parsing as DateTimeStartCompare, taking the hours from EndHour
                // instead. The same input rules and exceptions apply.
                string[] strDate = Date.Split('-');
                string[] strTime = EndHour.Split(':');
                return new DateTime(int.Parse(strDate[0]), int.Parse(strDate[1]), int.Parse(strDate[2]), int.Parse(strTime[0]), int.Parse(strTime[1]), 0);
            }
        }

        public Boolean LimitExceeded {
            get {
                // Returns false only when the event is not selected and CurrentPerson has reached
                // MaxPerson, and true in every other case. For example, with MaxPerson 20 and
                // CurrentPerson 20 the result is false when PersonSelection is false and true when
                // it is true.
                if (PersonSelection == false && CurrentPerson >= MaxPerson)
                    return false;
                else
                    return true;
            }
        }
    }
}
