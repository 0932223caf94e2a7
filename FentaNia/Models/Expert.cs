/*
 * Models an expert offered for meetings and the hour slots listed for them, plus derived values
 * for display. Setters write fields directly instead of going through SetProperty.
 */
using Coffee.Models;
using SOLVEVAN.Xamarin.Toolkit;
using System;
using System.Collections.Generic;
using System.Net.Http;

namespace FentaNia.Models
{
    public class ExpertHour : ViewModelBase
    {
        private string startHour;
        private string endHour;

        public string StartHour { get => startHour; set => startHour = value; }
        public string EndHour { get => endHour; set => endHour = value; }
        /// <summary>
        /// Read-only join of the two strings, so "10:00" and "10:30" give "10:00-10:30". A null
        /// part becomes empty text.
        /// </summary>
        public string StartEndHour { get => startHour + "-" + endHour; }
    }

    public class Expert : ViewModelBase
    {
        private int id;
        private string firstName;
        private string lastName;
        private string company;
        private string position;
        private string biography;
        private string photoUrl;

        private List<ExpertHour> hours;
        public int Id { get => id; set => id = value; }
        public string FirstName { get => firstName; set => firstName = value; }
        public string LastName { get => lastName; set => lastName = value; }
        /// <summary>
        /// Joins the names with one space. With both names null, the result is a single space.
        /// </summary>
        public string FullName { get => firstName + " " + lastName; }
        public string Company { get => company; set => company = value; }
        public string Position { get => position; set => position = value; }
        public string Biography { get => biography; set => biography = value; }
        public string PhotoUrl { get => photoUrl; set => photoUrl = value; }
        public List<ExpertHour> Hours { get => hours; set => hours = value; }

        /// <summary>
        /// IsAllBooked and IsAvailableHours are exact opposites on Hours.Count. Both throw if Hours
        /// is null, so Hours must be set first.
        /// </summary>
        public bool IsAllBooked
        {
            get
            {
                if (hours.Count == 0)
                    return true;
                else
                    return false;
            }
        }

        public bool IsAvailableHours
        {
            get
            {
                if (hours.Count == 0)
                    return false;
                else
                    return true;
            }
        }


        public int HoursHeight
        {
            get
            {
                // Integer division runs before 1d is added, so Ceiling receives a whole number.
                // Counts 0 to 4 give 50 and 5 to 9 give 100; for example, 7 gives (7/5=1)+1=2, and
                // 2 times 50 is 100.
                var height = 50 * Math.Ceiling(hours.Count / 5 + 1d);
                return (int)height;
            }
        }



    }
}
