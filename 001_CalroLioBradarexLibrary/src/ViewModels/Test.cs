/*
 * Test and Explanation both build on QuestionCarousel and differ in ShowsExplanation. Test loads
 * its questions from the server when its page appears and refreshes the send icon whenever an
 * answer changes. Sending grades the test and puts an Explanation page in the test page's place.
 * Explanation fills its questions each time its model is set.
 */
using CalroLio.Bradarex.Library.Commands;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using static CalroLio.Bradarex.Library.Resources.Strings;

namespace CalroLio.Bradarex.Library.ViewModels {
    /// <summary>
    /// Doing a test: its questions are loaded when the page appears; sending it shows the
    /// explanation in its place.
    /// </summary>
    public class Test : QuestionCarousel {
        /// <summary>
        /// {0} becomes "on" or "off".
        /// </summary>
        private const string SEND_ICON = "CalroLio.Bradarex.Library.Resources.Images.send_{0}.png";

        public string Title => string.Format(test_title, Model.DateString_DMYNumbers);

        protected override bool ShowsExplanation => false;

        /// <summary>
        /// False while no questions are loaded, so the send icon starts off.
        /// </summary>
        public bool HasAnsweredAll => Questions.Count > 0 && Questions.All(x => x.HasGivenAnswer);

        public ImageSource SendIcon => ImageSource.FromResource(string.Format(SEND_ICON, HasAnsweredAll ? "on" : "off"), typeof(Test).Assembly);

        private RelayCommand pageAppearing;
        public RelayCommand PageAppearing => pageAppearing ?? (pageAppearing = new AsyncRelayCommand(load, () => !IsBusy, this));

        private RelayCommand gradeTestCommand;
        public RelayCommand GradeTestCommand => gradeTestCommand ?? (gradeTestCommand = new AsyncRelayCommand(grade, () => !IsBusy, this));

        private async Task load() {
            // Runs on every appearance, but questions are loaded only once, so returning to the
            // page keeps the given answers.
            SetEvents(true);
            if (Questions.Count > 0)
                return;

            await Execute(async () => {
                await BradarexApp.Me.Server.GetTest(Model);
                await FillQuestions();
                // Announces HasAnsweredAll and SendIcon for the answers that came with the test.
                AnswerChanged();
            });
        }

        internal override void AnswerChanged() => NotifyPropertyChanged(nameof(HasAnsweredAll), nameof(SendIcon));

        /// <summary>
        /// An incomplete test is sent only when the user confirms.
        /// </summary>
        private async Task grade() {
            // Nothing can be sent before the questions are loaded.
            if (Questions.Count == 0)
                return;
            if (!HasAnsweredAll && !await BradarexApp.Me.MainPage.DisplayAlert(test_incomplete_title, test_incomplete_content, button_send, button_cancel))
                return;

            await Execute(async () => {
                // Captured before the await, so the page that gets replaced is the test page.
                var testPage = BradarexApp.Me.CurrentPage;
                await BradarexApp.Me.Server.GradeTest(Model);
                SetEvents(false);
                var explanation = BradarexApp.CreateView<Views.Explanation>(new Explanation(), Model);
                // Inserting the explanation below the test page and then popping replaces the
                // test, so going back skips it.
                BradarexApp.Me.Navigation.InsertPageBefore(explanation, testPage);
                await BradarexApp.Me.Navigation.PopAsync();
            });
        }
    }

    /// <summary>
    /// The sent test: per question the given and the correct answer, the explanation and links.
    /// </summary>
    public class Explanation : QuestionCarousel {
        public string Title => string.Format(explanation_title, Model.DateString_DMYNumbers);

        protected override bool ShowsExplanation => true;

        /// <summary>
        /// The questions are rebuilt with ShowsExplanation true for each new model.
        /// </summary>
        protected override async Task ModelChanged() {
            await base.ModelChanged();
            await FillQuestions();
        }
    }
}
