/*
 * Drives the poll ("Sondy") and questionnaire ("Ankiety") screens through the shared fixture's
 * text commands, checking both the rendered screen text and the records written to the fixture's
 * store. Each flow opens a list, taps a form, answers with click, pick and type commands, saves
 * from the toolbar, and then reads the stored answer JSON back through Answers. Every alert has to
 * be dismissed with "alert ok" before the next command reaches the page underneath, so the order
 * of commands inside each test matters.
 */
using System.Linq;
using FentaNia.Models;
using Xunit;

namespace FentaNia.Tests
{
    /// <summary>
    /// xUnit runs classes in the same collection one after another and hands them the same fixture,
    /// so these tests never touch the single app instance in parallel.
    /// </summary>
    [Collection("app")]
    public class PollTests
    {
        readonly AppFixture app;
        public PollTests(AppFixture app) { this.app = app; }

        /// <summary>
        /// Serializes the Answers token without indentation so it can be compared as an exact
        /// string; Single throws on zero or several result rows for this questionnaire and
        /// participant "101", so a missing or duplicated save fails the test.
        /// </summary>
        string Answers(int questionnaireId) => app.Store["questionnaireResults"]
            .Single(r => (int)r["QuestionnaireId"] == questionnaireId && (string)r["PersonId"] == "101")["Answers"].ToString(Newtonsoft.Json.Formatting.None);

        [Fact]
        public void PollIsAnsweredSavedAndThenCompleted()
        {
            app.Open("Sondy");
            // A locked poll shows an alert instead of opening its form.
            Assert.Contains("Sonda jest zablokowana", app.Run("tap \"Sonda archiwalna 2025\""));
            app.Run("alert ok");
            Assert.Contains("Sonda jest zablokowana", app.Run("tap \"Sonda: temat panelu zamykającego\""));
            app.Run("alert ok");
            app.Run("tap \"Sonda: ocena pierwszego dnia\"");
            // Cancel asks for confirmation first, and confirming returns to the poll list.
            Assert.Contains("Czy na pewno anulować sondę?", app.Run("click \"tap: Anuluj\""));
            Assert.Contains("(PollList)", app.Run("alert ok"));
            app.Run("tap \"Sonda: ocena pierwszego dnia\"");
            app.Run("click Dobrze");
            app.Run("click \"Panel ekspertów\"");
            app.Run("click Warsztaty");
            app.Run("pick \"Wybierz opcję\" Sala B");
            app.Run("type \"Wpisz odpowiedź\" Świetny");
            // Here the field is addressed by number rather than by its placeholder text.
            app.Run("type 19 Więcej przerw");
            Assert.Contains("Sonda została zapisana", app.Run("click \"tap: Zapisz\""));
            Assert.Contains("(PollList)", app.Run("alert ok"));
            // Answers are keyed by question id and hold option ids rather than labels: "Dobrze" is
            // stored as "2", and the two multi-choice clicks are joined as "5<||>6".
            Assert.Equal("{\"5011\":\"2\",\"5012\":\"5<||>6\",\"5013\":\"8\",\"5014\":\"Świetny\",\"5015\":\"Więcej przerw\"}", Answers(501));
            app.Run("menu");
            app.Run("tap Sondy");
            // After the list is reloaded from the menu, the saved poll counts as completed and can
            // no longer be entered.
            Assert.Contains("Sonda została już wypełniona", app.Run("tap \"Sonda: ocena pierwszego dnia\""));
        }

        [Fact]
        public void QuestionnaireIsAnsweredSavedAndThenCompleted()
        {
            app.Open("Ankiety");
            Assert.Contains("Ankieta jest zablokowana", app.Run("tap \"Ankieta: zapisy na edycję 2027\""));
            app.Run("alert ok");
            app.Run("tap \"Ankieta po konferencji\"");
            Assert.Contains("Czy na pewno anulować ankietę?", app.Run("click \"tap: Anuluj\""));
            Assert.Contains("(QuestionnaireList)", app.Run("alert ok"));
            app.Run("tap \"Ankieta po konferencji\"");
            app.Run("type \"Wpisz odpowiedź\" IT");
            app.Run("type 6 Prelekcje");
            app.Run("click Tak");
            app.Run("click Znajomi");
            app.Run("pick \"Wybierz opcję\" 4");
            Assert.Contains("Wyniki zostały zapisane", app.Run("click \"tap: Zapisz\""));
            Assert.Contains("(QuestionnaireList)", app.Run("alert ok"));
            // The picked "4" is stored as "19", so picker answers also keep option ids rather than
            // the shown text.
            Assert.Equal("{\"6011\":\"IT\",\"6012\":\"Prelekcje\",\"6013\":\"12\",\"6014\":\"16\",\"6015\":\"19\"}", Answers(601));
            app.Run("menu");
            app.Run("tap Ankiety");
            Assert.Contains("Ankieta została już wypełniona", app.Run("tap \"Ankieta po konferencji\""));
        }

        [Fact]
        public void AFailedSaveIsReportedAndTheFormStays()
        {
            foreach (var (list, form) in new[] { ("Sondy", "Sonda: ocena pierwszego dnia"), ("Ankiety", "Ankieta po konferencji") })
            {
                app.Open(list);
                app.Run($"tap \"{form}\"");
                // The server goes down only after the form has loaded, so only the save fails;
                // dismissing the alert still shows the form title, which means the form stayed
                // open.
                app.ServerDown();
                Assert.Contains("Błąd połączenia", app.Run("click \"tap: Zapisz\""));
                Assert.Contains(form, app.Run("alert ok"));
            }
        }

        [Fact]
        public void InteractionsTabsListQuestionsPollsAndQuestionnaires()
        {
            Assert.Contains("Wykład otwierający", app.Open("Interakcja"));
            Assert.Contains("Jak testować systemy rozproszone?", app.Run("tap \"Wykład otwierający\""));
            app.Run("back");
            app.Run("tab Sondy");
            Assert.Contains("Sonda jest zablokowana", app.Run("tap \"Sonda archiwalna 2025\""));
            app.Run("alert ok");
            app.Run("tap \"Sonda: ocena pierwszego dnia\"");
            app.Run("click Słabo");
            app.Run("click \"tap: Zapisz\"");
            // Saving from the Interaction page returns to its tab bar with Sondy selected, not to
            // the standalone poll list.
            Assert.Contains("tabs: Pytania | [Sondy] | Ankiety", app.Run("alert ok"));
            // Only the first answer is filled here, so only its start is checked: "Słabo" is
            // stored as "3".
            Assert.StartsWith("{\"5011\":\"3\"", Answers(501));
            app.Run("tab Ankiety");
            Assert.Contains("Ankieta jest zablokowana", app.Run("tap \"Ankieta przed konferencją\""));
            app.Run("alert ok");
            Assert.Contains("(QuestionnaireForm)", app.Run("tap \"Ankieta po konferencji\""));
        }

        [Fact]
        public void PollResultChartShowsBothCharts()
        {
            const string chart = "chart: Dobrze=2, Bardzo dobrze=4, Slabo=5, jeszcze gorzej=8, Ciut lepiej=10, Jeszcze słabjeij=2";
            Assert.Contains(chart, app.Open("Wyniki sondy"));
            // Both tabs are expected to render the same data series, and the string must match the
            // data exactly.
            Assert.Contains(chart, app.Run("tab Wynik procentowy"));
        }

        [Fact]
        public void CompletedIsPerParticipantAndLockedNeedsEnabledAndStarted()
        {
            app.Open("Sondy");
            app.Run("tap \"Sonda: ocena pierwszego dnia\"");
            app.Run("click \"tap: Zapisz\"");
            app.Run("alert ok");
            // After one participant completes the poll, a second participant still sees it as
            // available, so completion is tracked per participant.
            Assert.Contains("Sonda: ocena pierwszego dnia | Dostępna od | Niedziela, 1 Czerwca 2025 09:00:00 | {f3c1}",
                app.Open("Sondy", "anna.nowak@example.com", "haslo456"));
            // A form that is enabled but starts in the future counts as blocked, a disabled form
            // is not blocked even when completed, and an enabled form with default fields counts
            // as active.
            Assert.True(new Questionnaire { IsEnabled = true, DateStart = "2099-01-01" }.IsBlockedVisible);
            Assert.False(new Questionnaire { IsEnabled = false, IsCompleted = true }.IsBlockedVisible);
            Assert.True(new Questionnaire { IsEnabled = true }.IsActiveVisible);
        }
    }
}
