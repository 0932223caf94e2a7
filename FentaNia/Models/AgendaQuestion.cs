/*
 * A bindable audience question, visible only inside its assembly. AgendaQuestionREST deserializes
 * lists of it from JSON and sends back its Question text when saving or its Id when upvoting.
 */
namespace FentaNia.Models
{
    class AgendaQuestion : ISP.Xamarin.Toolkit.ViewModelBase
    {
        private int id;
        private int personId;
        private string question;
        /// <summary>
        /// The question time is kept as a string and is not parsed here.
        /// </summary>
        private string questionDateTime;
        private int popularity;

        public int Id { get { return id; } set { SetProperty(ref id, value); } }
        public int PersonId { get { return personId; } set { SetProperty(ref personId, value); } }
        public string Question { get { return question; } set { SetProperty(ref question, value); } }
        public string QuestionDateTime { get { return questionDateTime; } set { SetProperty(ref questionDateTime, value); } }
        public int Popularity { get { return popularity; } set { SetProperty(ref popularity, value); } }
    }
}
