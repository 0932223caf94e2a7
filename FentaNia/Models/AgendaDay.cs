using System.Collections.Generic;
using Newtonsoft.Json;

namespace FentaNia.Models
{
    /// <summary>
    /// One day of the agenda as Agenda/GetAgendaItems sends it ({DateUTC, AgendaItems}); the day is itself the list of
    /// its items, so a grouped list shows it as one group headed by its date.
    /// </summary>
    [JsonObject]
    public class AgendaDay : AgendaDateGroup
    {
        private string dateUTC;

        public string DateUTC { get { return dateUTC; } set { dateUTC = value; DateGroup = value; } }

        [JsonProperty(ObjectCreationHandling = ObjectCreationHandling.Replace)]
        public List<AgendaItem> AgendaItems { get { return this; } set { AddRange(value); } }
    }
}
