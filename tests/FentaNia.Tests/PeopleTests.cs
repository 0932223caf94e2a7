/*
 * Covers speakers, organizers, sponsors, partners, exhibitors, experts and participants. Screen
 * checks are combined with direct HTTP calls to the fixture's REST server under 1611/pl/.
 * Favourite checks the store for a favourite owned by person 101 that points at a given kind and
 * id, so starring on screen is checked on the server side. Get and Post block on .Result and
 * return the body as text, which the rule tests compare as exact JSON strings. The last two tests
 * call Start and then talk only to the server, apart from one record added straight to the store.
 */
using System.Linq;
using System.Net.Http;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using Xunit;

namespace FentaNia.Tests
{
    [Collection("app")]
    public class PeopleTests
    {
        readonly AppFixture app;
        public PeopleTests(AppFixture app) { this.app = app; }

        /// <summary>
        /// The int? casts give null for records that lack a field, for example favourites of
        /// another kind, so those records simply do not match. Only favourites whose PersonId is
        /// 101 count.
        /// </summary>
        bool Favourite(string kind, int id) => app.Store["favorites"].Any(f => (int?)f["PersonId"] == 101 && (int?)f[kind] == id);

        /// <summary>
        /// GetStringAsync throws on a non-success status, so a failed request fails the test.
        /// </summary>
        string Get(string path) => new HttpClient().GetStringAsync(ConferenceApi.Server.RestUrl(app.Server) + "1611/pl/" + path).Result;

        /// <summary>
        /// Unlike Get, this returns the body whatever the status code is, so answers such as
        /// SAME_EXPERT can be compared as text.
        /// </summary>
        string Post(string path, Dictionary<string, string> form) =>
            new HttpClient().PostAsync(ConferenceApi.Server.RestUrl(app.Server) + "1611/pl/" + path, new FormUrlEncodedContent(form)).Result.Content.ReadAsStringAsync().Result;

        [Fact]
        public void SpeakersStarTogglesAFavouriteAndChoosingOneOpensTheSpeaker()
        {
            Assert.Contains("Marek Wójcik | Instytut Danych | Dyrektor naukowy", app.Open("Prelegenci"));
            // Button 4 toggles a star. The first click asks to add and stores SpeakerId 2, and the
            // second asks to remove and deletes it.
            Assert.Contains("Czy dodać prelegenta do ulubionych?", app.Run("click 4"));
            app.Run("alert ok");
            Assert.True(Favourite("SpeakerId", 2));
            Assert.Contains("Czy usunąć prelegenta z ulubionych?", app.Run("click 4"));
            app.Run("alert ok");
            Assert.False(Favourite("SpeakerId", 2));
            string screen = app.Run("tap \"Barbara Lewandowska\"");
            Assert.Contains("(SpeakerView)", screen);
            Assert.Contains("Profesor informatyki", screen);
            Assert.Contains("Od dwudziestu lat bada systemy rozproszone", screen);
            // Session row: start, end, date, type, title, room.
            Assert.Contains("09:30 | 10:30 | 2026-05-18 | Wykład | Wykład otwierający | Sala główna", screen);
            Assert.Contains("Panel: chmura w administracji", screen);
        }

        [Fact]
        public void SpeakersByCategoryAreGroupedSearchedAndStarred()
        {
            Assert.Contains("-- Prowadzący warsztaty --", app.Open("Prelegenci wg kategorii"));
            // A name fragment filters the list, and an empty search brings the full list back.
            string screen = app.Run("search 1 ska");
            Assert.Contains("Joanna Kamińska", screen);
            Assert.DoesNotContain("Wójcik", screen);
            Assert.Contains("Wójcik", app.Run("search 1 "));
            // Button 3 on the filtered list stars speaker 1.
            app.Run("click 3");
            app.Run("alert ok");
            Assert.True(Favourite("SpeakerId", 1));
            Assert.Contains("Architektka rozwiązań", app.Run("tap \"Joanna Kamińska\""));
        }

        [Fact]
        public void SpeakerIsRatedFromBothSpeakerLists()
        {
            // Rates from the speaker's view: the star button is clicked by its number, the comment
            // is Ocena plus that number, and the popup must close after confirmation.
            void Rate(string speaker, int stars)
            {
                app.Run($"tap \"{speaker}\"");
                Assert.Contains("popup AddRatingPopup", app.Run("click \"Oceń prelegenta\""));
                app.Run($"click {stars}");
                app.Run($"type \"Napisz komentarz\" Ocena {stars}");
                Assert.Contains("Czy dodać ocenę prelegenta?", app.Run("click \"Zapisz ocenę\""));
                Assert.DoesNotContain("AddRatingPopup", app.Run("alert ok"));
            }
            app.Open("Prelegenci");
            Rate("Barbara Lewandowska", 4);
            app.Run("menu");
            app.Run("tap \"Prelegenci wg kategorii\"");
            Rate("Joanna Kamińska", 5);
            // The ratings store holds exactly these two records in this order, each written as
            // speaker id, value and comment.
            Assert.Equal(new[] { "1 4 Ocena 4", "3 5 Ocena 5" }, app.Store["ratings"].Select(r => $"{r["SpeakerId"]} {r["RatingValue"]} {r["Comment"]}"));
        }

        [Fact]
        public void CompaniesListsStarsDetailsAndLinks()
        {
            app.Open("Organizatorzy");
            app.Run("click 2");
            app.Run("alert ok");
            Assert.True(Favourite("OrganizerId", 1));
            Assert.Contains("(OrganizerView)", app.Run("tap \"Fundacja Rozwoju Konferencji\""));
            // Links open on the phone, reported as "[phone] open". An email address opens as a
            // mailto link.
            Assert.Contains("[phone] open https://fundacja.example", app.Run("click https://fundacja.example"));
            Assert.Contains("[phone] open mailto:biuro@fundacja.example", app.Run("click biuro@fundacja.example"));
            app.Run("menu");
            Assert.Contains("-- Sponsor srebrny --", app.Run("tap Sponsorzy"));
            Assert.Contains("Czy dodać sponsora do ulubionych?", app.Run("click 2"));
            app.Run("alert ok");
            Assert.True(Favourite("SponsorId", 11));
            Assert.Contains("info@bezpiecznasiec.example", app.Run("tap \"Bezpieczna Sieć S.A.\""));
            app.Run("menu");
            Assert.Contains("-- Partnerzy naukowi --", app.Run("tap Partnerzy"));
            Assert.Contains("(PartnerView)", app.Run("tap \"Portal Technologiczny\""));
            Assert.Contains("[phone] open https://in.example/portal", app.Run("click 5"));
            app.Run("menu");
            app.Run("tap Wystawcy");
            app.Run("click 2");
            app.Run("alert ok");
            Assert.True(Favourite("ExhibitorId", 31));
            string screen = app.Run("tap \"Robotyka Przyszłości\"");
            Assert.Contains("Kierownik sprzedaży", screen);
            // The exhibitor's video is embedded as a web view.
            Assert.Contains("web: https://video.example/embed/robot1", screen);
            Assert.Contains("[phone] open https://robotyka.example/katalog.pdf", app.Run("click \"Katalog produktów\""));
        }

        [Fact]
        public void ExpertMeetingNeedsAnHourAndBooksIt()
        {
            app.Open("Eksperci");
            // The expert's free hours are listed as items. 10:30 must be present before the
            // booking and gone after it.
            Assert.Contains("item: 10:30", app.Run("tap \"Halina Dąbrowska\""));
            Assert.Contains("popup ArrangeMeetingPopUp", app.Run("click \"Umów spotkanie\""));
            // Confirming without a picked hour is refused.
            Assert.Contains("Proszę wybrać godzinę spotkania", app.Run("click Potwierdź"));
            app.Run("alert ok");
            app.Run("pick 1 10:30-11:00");
            app.Run("type 2 Pytanie o RODO");
            Assert.Contains("Czy na pewno potwierdzić spotkanie z ekspertem", app.Run("click Potwierdź"));
            Assert.Contains("Spotkanie z ekspertem zapisane prawidłowo", app.Run("alert ok"));
            var booking = app.Store["expertBookings"].Single();
            // All fields are stored as strings: person 101, expert 1, the hour 10:30 taken from
            // the start of 10:30-11:00, and the note.
            Assert.Equal(("101", "1", "10:30", "Pytanie o RODO"), ((string)booking["PersonId"], (string)booking["ExpertId"], (string)booking["Hour"], (string)booking["Note"]));
            // A second alert ok dismisses the success message before the menu is opened.
            app.Run("alert ok");
            app.Run("menu");
            app.Run("tap Eksperci");
            Assert.DoesNotContain("item: 10:30", app.Run("tap \"Halina Dąbrowska\""));
        }

        [Fact]
        public void AFailedBookingOrSpeakerListIsReported()
        {
            app.Open("Eksperci");
            app.Run("tap \"Halina Dąbrowska\"");
            app.Run("click \"Umów spotkanie\"");
            app.Run("pick 1 10:30-11:00");
            // The server goes down after the hour is picked, so confirming fails, and the error
            // follows the confirmation alert.
            app.ServerDown();
            app.Run("click Potwierdź");
            Assert.Contains("Błąd połączenia", app.Run("alert ok"));
            app.Start();
            app.Login("jan.kowalski@example.com", "tajne123");
            app.Run("menu");
            app.ServerDown();
            // After Start and a fresh login, loading the speaker list with the server down also
            // reports the error.
            Assert.Contains("Błąd połączenia", app.Run("tap Prelegenci"));
        }

        [Fact]
        public void ParticipantsAreFilteredOnTheServerAndOpenWithTheirLinks()
        {
            Assert.Contains("Jan Kowalski", app.Open("Uczestnicy"));
            // Filters combine: Prelegent keeps Lukas and drops Jan, and adding Polska then drops
            // Lukas as well.
            string screen = app.Run("pick Kategoria Prelegent");
            Assert.Contains("Lukas Weber", screen);
            Assert.DoesNotContain("Jan Kowalski", screen);
            Assert.DoesNotContain("Lukas Weber", app.Run("pick Kraj Polska"));
            // search 3 narrows the list by name fragment, and emptying it restores everyone.
            screen = app.Run("search 3 Zieli");
            Assert.Contains("Tomasz Zieliński", screen);
            Assert.DoesNotContain("Anna Nowak", screen);
            Assert.Contains("Anna Nowak", app.Run("search 3 "));
            // Opening the page again resets the filters before Lukas's profile is opened.
            app.Open("Uczestnicy");
            Assert.Contains("Migracje do chmury.", app.Run("tap \"Lukas Weber\""));
            Assert.Contains("[phone] open https://tw.example/lweber", app.Run("click 4"));
        }

        [Fact]
        public void ExpertBookingRules()
        {
            app.Start();
            // Book posts the form fields the server reads for person, expert and hour.
            string Book(string person, string expert, string hour) =>
                Post("Expert/SaveMeeting", new Dictionary<string, string> { ["indeks_osoby"] = person, ["indeks_eksperta"] = expert, ["godzina"] = hour });
            // Trace: 101 books expert 1 at 10:00 and gets OK. The same person with the same expert
            // at another hour gets SAME_EXPERT. 102 cannot take expert 1 at 10:00. Expert 2 at
            // 11:00 also answers ALREADY_BOOKED. 101 with expert 2 at 10:00 gets SAME_HOUR. The
            // answers are JSON strings, hence the quotes.
            Assert.Equal("\"OK\"", Book("101", "1", "10:00"));
            Assert.Equal("\"SAME_EXPERT\"", Book("101", "1", "11:00"));
            Assert.Equal("\"ALREADY_BOOKED\"", Book("102", "1", "10:00"));
            Assert.Equal("\"ALREADY_BOOKED\"", Book("102", "2", "11:00"));
            Assert.Equal("\"SAME_HOUR\"", Book("101", "2", "10:00"));
        }

        [Fact]
        public void ParticipantListsKeepVisibilityTagsAndFavourites()
        {
            app.Start();
            // Nowy is missing from the unfiltered list for 101, while a tag and country filter
            // still finds Weber.
            Assert.DoesNotContain("Nowy", Get("Participant/GetParticipantList/?ParticipantId=101&category=0&tag=0"));
            Assert.Contains("Weber", Get("Participant/GetParticipantList/?ParticipantId=101&category=0&tag=4&country=Niemcy"));
            // The matching list must be exactly Nowak then Weber, compared as compact JSON of the
            // last names.
            Assert.Equal("[\"Nowak\",\"Weber\"]", new JArray(JArray.Parse(Get("Participant/GetMatchingParticipantList/?ParticipantId=101")).Select(u => u["LastName"])).ToString(Newtonsoft.Json.Formatting.None));
            Assert.DoesNotContain("Zieliński", Get("Participant/GetChatParticipantList/?ParticipantId=101"));
            // User tags carry a Selected flag per tag for the given participant.
            Assert.Contains("{\"Id\":2,\"Tag\":\"Chmura\",\"Selected\":true}", Get("Participant/GetUserTags/101"));
            // A favourite added straight to the store makes the list mark Clarke as favourite, and
            // the favourites endpoint then returns exactly one person.
            app.Store["favorites"].Add(new JObject { ["PersonId"] = 101, ["ParticipantId"] = 106 });
            Assert.Contains("\"IsFavourite\":true", Get("Participant/GetParticipantList/?ParticipantId=101&category=0&tag=0&name=Clarke"));
            Assert.Equal("Emma", (string)JArray.Parse(Get("Participant/GetFavouriteParticipantList/?ParticipantId=101")).Single()["FirstName"]);
        }
    }
}
