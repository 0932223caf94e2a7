/*
 * A list of agenda items sharing one date, whose DateGroup getter turns the stored date string
 * into Polish long-date text with every word capitalized.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace FentaNia.Models
{
    public class AgendaDateGroup : List<AgendaItem>
    {
        private int id;
        private string dateGroup;

        public int Id { get { return id; } set { id = value; } }
        public string DateGroup
        {
            get
            {
                // The date is parsed with the current culture on each read. A null or unparseable
                // stored value makes the getter throw.
                DateTime dt = DateTime.Parse(dateGroup);
                return new CultureInfo("pl-PL", false).TextInfo.ToTitleCase(dt.ToString("D", CultureInfo.CreateSpecificCulture("pl-PL")));
            }
            set { dateGroup = value; }
        }
    }
}
