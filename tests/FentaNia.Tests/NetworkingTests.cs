/*
 * Exercises networking between participants (chat invitations, chat messages, favourites and table
 * meetings) by moving between Jan's and Anna's accounts on one fixture. Each test checks both the
 * screens and the newest records in the store. OpenAs restarts and signs in again, so one account
 * sees what another wrote to the server. Some tests post chat messages straight to the REST
 * endpoint with HttpClient as the other participant, then wait for the open chat to show them.
 * Seeding the store and reading it back go through Store.Gate.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Xunit;

namespace FentaNia.Tests
{
    [Collection("app")]
    public class NetworkingTests
    {
        readonly AppFixture app;
        public NetworkingTests(AppFixture app) { this.app = app; }

        const string Jan = "jan.kowalski@example.com", Anna = "anna.nowak@example.com";

        // The app started anew on the same server state, signed in, with the menu entry open.
        string OpenAs(string login, string password, string menuItem)
        {
            app.Restart();
            app.Login(login, password);
            app.Run("menu");
            return app.Run($"tap \"{menuItem}\"");
        }

        /// <summary>
        /// Reads the newest record of one store family while holding Store.Gate, so it never reads
        /// while something else holds that lock.
        /// </summary>
        JToken Last(string family) { lock (app.Store.Gate) return app.Store[family].Last(); }

        [Fact]
        public void ChatInvitationIsSentThenAcceptedOrRejectedAndBothListsFollow()
        {
            app.Open("Networking");
            app.Run("tab Wyszukaj");
            // Tapping a person on the search tab opens the invitation popup, whose field 1 holds
            // the message.
            Assert.Contains("popup AddInvitationPopUp", app.Run("tap \"Anna Nowak\""));
            app.Run("type 1 Porozmawiajmy o danych");
            app.Run("click Wyślij zaproszenie");
            string jan = app.Run("tab Chat");
            // The sent invitation appears under Jan's own invitations, with the message as its
            // last column.
            Assert.Matches(@"-- Moje zaproszenia --\n.*Anna Nowak \|.*\| Porozmawiajmy o danych\n", jan);

            string anna = OpenAs(Anna, "haslo456", "Networking");
            // (.*\n)* lets other invitations come before Jan's, whose row must end with the reject
            // and accept buttons.
            Assert.Matches(@"-- Zaproszenia dla mnie --\n(.*\n)*.*Jan Kowalski .*Porozmawiajmy o danych \| Odrzuć \| Akceptuj", anna);
            // Button 6 accepts Jan's invitation and button 2 later rejects Katarzyna's. Each moves
            // between lists only after alert Tak.
            Assert.Contains("Czy zaakceptować zaproszenie do czatu?", app.Run("click 6"));
            Assert.Matches(@"-- Aktywne czaty --\n.*Jan Kowalski", app.Run("alert Tak"));
            app.Run("click 2");
            Assert.Matches(@"-- Odrzucone zaproszenia --\n.*Katarzyna Wiśniewska", app.Run("alert Tak"));
            // After both answers the test expects Status 0 on the newest invitation record.
            Assert.Equal(0, (int)Last("chatInvitations")["Status"]);

            // Back as Jan, the accepted chat with Anna is listed after the existing one with
            // Lukas.
            Assert.Matches(@"-- Aktywne czaty --\n.*Lukas Weber.*\n.*Anna Nowak", OpenAs(Jan, "tajne123", "Networking"));
            app.Run("tab Wyszukaj");
            app.Run("tap \"Emma Clarke\"");
            app.Run("type 1 Dzień dobry");
            app.ServerDown();
            // With the server down, sending reports the error, and after the alert the typed text
            // is still in the editor.
            Assert.Contains("Błąd połączenia", app.Run("click Wyślij zaproszenie"));
            Assert.Contains("editor \"Type message\": Dzień dobry", app.Run("alert ok"));
        }

        [Fact]
        public async Task AcceptedChatOpensSendsNonEmptyMessagesAndPollsTheOtherSide()
        {
            app.Start();
            // Seeds invitation 3 between participants 102 and 101 with Status 0. Tapping Anna then
            // opens a chat view, and the POST below writes into this chatId 3.
            lock (app.Store.Gate)
                app.Store["chatInvitations"].Add(JObject.Parse("{Id: 3, OwnerId: 102, ParticipantId: 101, Message: 'Hej', Status: 0, InvitationDate: ''}"));
            OpenAs(Jan, "tajne123", "Networking");
            Assert.Contains("(ChatView)", app.Run("tap \"Anna Nowak\""));
            // Clicking send with an empty field writes nothing, so the newest stored message keeps
            // Id 2.
            app.Run("click 2");
            Assert.Equal(2, (int)Last("chatMessages")["Id"]);
            app.Run("type 1 Dzień dobry");
            // The sent message is shown after first-name and last-name columns.
            Assert.Contains("Jan | Kowalski | ", app.Run("click 2"));
            Assert.Equal("Dzień dobry", (string)Last("chatMessages")["Message"]);

            // Posting as person 102 adds Anna's reply without going through Jan's screen.
            await new HttpClient().PostAsync(ConferenceApi.Server.RestUrl(app.Server) + "1611/pl/Chat/AddMessage", new FormUrlEncodedContent(new Dictionary<string, string>
                { ["chatId"] = "3", ["personId"] = "102", ["message"] = "Witaj Janie" }));
            // The reply is not on screen at once. It shows only after wait 6000, and the regex
            // requires it after Jan's own message.
            Assert.DoesNotContain("Witaj Janie", app.Run("show"));
            Assert.Matches(@"Dzień dobry\n.*Anna \| Nowak \| .* \| Witaj Janie", app.Run("wait 6000"));

            app.Run("type \"Wpisz wiadomość\" Do jutra");
            app.ServerDown();
            // click {f1d8} sends here. With the server down, the error is shown and the entry
            // keeps the typed text after the alert.
            Assert.Contains("Błąd połączenia", app.Run("click {f1d8}"));
            Assert.Contains("entry \"Wpisz wiadomość\": Do jutra", app.Run("alert ok"));
        }

        [Fact]
        public void AMessageOfANewDayAppearsAndALongChatOpens()
        {
            app.Start();
            OpenAs(Jan, "tajne123", "Networking");
            app.Run("tap \"Lukas Weber\"");
            // Wait blocks until the POST completes, so the message exists before the next screen
            // is read.
            void Lukas(string message) => new HttpClient().PostAsync(ConferenceApi.Server.RestUrl(app.Server) + "1611/pl/Chat/AddMessage", new FormUrlEncodedContent(
                new Dictionary<string, string> { ["chatId"] = "1", ["personId"] = "105", ["message"] = message })).Wait();
            Lukas("Dzień dobry, to już nowy dzień");
            Assert.Contains("Dzień dobry, to już nowy dzień", app.Run("wait 6000"));
            // After a 300000-character message, reopening the chat must still show the earlier
            // conversation.
            Lukas(new string('x', 300000));
            app.Run("back");
            Assert.Contains("Dzień dobry! Spotkamy się na lunchu?", app.Run("tap \"Lukas Weber\""));
        }

        [Fact]
        public void TheSamePersonAndTheSameChatCanBeChosenAgain()
        {
            app.Open("Networking");
            app.Run("tab Wyszukaj");
            app.Run("tap \"Anna Nowak\"");
            app.Run("click Anuluj");
            // After cancelling, tapping the same person opens the popup again. Likewise, a chat
            // left with back opens again on a second tap.
            Assert.Contains("popup AddInvitationPopUp", app.Run("tap \"Anna Nowak\""));
            app.Run("click Anuluj");
            app.Run("tab Chat");
            app.Run("tap \"Lukas Weber\"");
            app.Run("back");
            Assert.Contains("(ChatView)", app.Run("tap \"Lukas Weber\""));
        }

        [Fact]
        public void StarredParticipantsAreTheFavouritesTab()
        {
            app.Open("Networking");
            // The favourites tab starts with no rows.
            Assert.DoesNotContain("row:", app.Run("tab Ulubione"));
            app.Run("tab Wyszukaj");
            // Button 2 on the search tab stars Anna after confirmation, and the newest favourite
            // record points at 102.
            Assert.Contains("Czy dodać uczestnika do ulubionych?", app.Run("click 2"));
            app.Run("alert Tak");
            Assert.Equal(102, (int)Last("favorites")["ParticipantId"]);
            Assert.Contains("Anna Nowak", app.Run("tab Ulubione"));
            // The same button on the favourites tab removes her, leaving the tab empty again.
            app.Run("click 2");
            app.Run("alert Tak");
            Assert.DoesNotContain("row:", app.Run("tab Ulubione"));
        }

        [Fact]
        public void MeetingIsArrangedAtAFreeTableThenAcceptedByTheInvited()
        {
            app.Open("Umów spotkanie");
            string popup = app.Run("click 2");
            // Only the two conference dates are offered.
            Assert.Contains("picker \"Date\":   {18.05.2026 | 19.05.2026}", popup);
            Assert.Contains("picker \"Time\":   {11:00 | 12:00 | 13:00}", popup); // 10:00 Jan meets Lukas
            // Sending before a date and time are picked is refused with an alert that has to be
            // dismissed.
            Assert.Contains("Please choose the date and hour", app.Run("click Wyślij zaproszenie"));
            app.Run("alert ok");
            app.Run("pick Date 19.05.2026");
            app.Run("pick Time 12:00");
            // On 19.05.2026 at 12:00 no table is free, while 18.05.2026 at 12:00 succeeds and gets
            // Stół 1.
            Assert.Contains("There are no available tables", app.Run("click Wyślij zaproszenie"));
            app.Run("alert ok");
            app.Run("pick Date 18.05.2026");
            app.Run("pick Time 12:00");
            Assert.Contains("Invitation has been sent successfully", app.Run("click Wyślij zaproszenie"));
            // After the success alert the popup is closed.
            Assert.DoesNotContain("popup", app.Run("alert ok"));
            Assert.Equal("Stół 1", (string)Last("meetings")["Table"]);

            // Anna sees the invitation with its date, time and table.
            Assert.Matches(@"-- Invitations for me --\n.*Jan Kowalski .* 2026-05-18 \| 12:00 \| Stół 1", OpenAs(Anna, "haslo456", "Moje spotkania"));
            app.Run("click Akceptuj");
            // Answering Nie keeps Status 1, and Tak changes it to 2 and moves the meeting to the
            // confirmed list.
            app.Run("alert Nie");
            Assert.Equal(1, (int)Last("meetings")["Status"]);
            app.Run("click Akceptuj");
            Assert.Contains("-- Confirmed meetings --", app.Run("alert Tak"));
            Assert.Equal(2, (int)Last("meetings")["Status"]);
        }

        [Fact]
        public void MeetingListIsSeenFromEachSideAndRejectingMarksItRejected()
        {
            string lukas = app.Open("Moje spotkania");
            // This account sees its confirmed 10:00 meeting with Lukas at Stół 1, next to the
            // arrange button.
            Assert.Contains("button \"Arrange new meeting\"", lukas);
            Assert.Matches(@"-- Confirmed meetings --\n.*Lukas Weber .* 2026-05-18 \| 10:00 \| Stół 1", lukas);
            lock (app.Store.Gate)
                app.Store["meetings"].Add(JObject.Parse("{Id: 4, InviteId: 101, InvitedId: 102, Date: '2026-05-19', Time: '11:00', Table: 'Stół 1', Message: '', Status: 1}"));
            Assert.Matches(@"-- My invitations --\n.*Anna Nowak", OpenAs(Jan, "tajne123", "Moje spotkania"));
            OpenAs(Anna, "haslo456", "Moje spotkania");
            app.Run("click Odrzuć");
            Assert.Matches(@"-- Rejected invitations --\n.*Jan Kowalski", app.Run("alert Tak"));
            Assert.Equal(-1, (int)Last("meetings")["Status"]);
        }
    }
}
