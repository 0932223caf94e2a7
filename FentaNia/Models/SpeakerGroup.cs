/*
 * A list of speakers with an id and a group label; SpeakerREST fills Group from the first speaker
 * in each list.
 */
using System.Collections.Generic;


namespace FentaNia.Models
{
    #region SpeakerGroup

    public class SpeakerGroup : List<Speaker>
    {
        int id;
        string group;

        public int Id {
            get { return id; }
            set { id = value; }
        }

        public string Group {
            get { return group; }
            set { group = value; }
        }
    }

    #endregion
}
