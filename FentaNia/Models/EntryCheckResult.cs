/*
 * Holds one entry check's result as public fields: participant, category, access flag, counts and
 * last entrance.
 */
namespace FentaNia.Models
{
    class EntryCheckResult
    {
        public string ParticipantName;
        public string ParicipantCategory;
        public bool Access;
        public string RegistrationCount;
        public int EntranceCount;
        public string LastEntrance;
    }
}
