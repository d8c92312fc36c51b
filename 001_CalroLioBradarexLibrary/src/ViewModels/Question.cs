/*
 * Builds the HTML a web view shows for one question and receives calls from that page's JavaScript
 * through one exposed function. In answer mode the call records the given answer, rebuilds the
 * HTML and tells the carousel; in explanation mode it opens the link with the given index.
 * Functions, JavascriptToCSharp and Html all read ShowsExplanation when called.
 */
using CalroLio.Bradarex.Library.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using static CalroLio.Bradarex.Library.Resources.Strings;

namespace CalroLio.Bradarex.Library.ViewModels {
    /// <summary>
    /// A question as the page's HTML shows it. On the Test page its JavaScript hands back the given
    /// answer; on the Explanation page the number of the link that was tapped.
    /// </summary>
    public class Question : ViewModel<Models.Question> {
        private const string ANSWER_FUNCTION = "answer";
        private const string LINK_FUNCTION = "openLink";

        internal QuestionCarousel Carousel { get; set; }

        internal bool ShowsExplanation { get; set; }

        private bool isCurrent;
        public bool IsCurrent {
            get => isCurrent;
            set {
                isCurrent = value;
                NotifyPropertyChanged(nameof(IsCurrent));
            }
        }

        public bool HasGivenAnswer => Model.HasGivenAnswer;

        public bool IsCorrect => Model.IsCorrectlyAnswered;

        /// <summary>
        /// Exactly one function name is exposed, the same one the generated HTML calls.
        /// </summary>
        public IEnumerable<string> Functions => new[] { ShowsExplanation ? LINK_FUNCTION : ANSWER_FUNCTION };

        public Action<string> JavascriptToCSharp => ShowsExplanation ? (Action<string>)openLink : setAnswer;

        public string Html {
            get {
                var html = new StringBuilder();
                // Every server text passes through encode, so markup in it is shown as text rather
                // than run.
                html.Append($"<p>{Model.Number}. {encode(Model.Text)}</p>");
                // Explanation mode wins; otherwise options become buttons marked [x] when
                // selected, and an open question gets a number input holding its given answer.
                if (ShowsExplanation)
                    appendExplanation(html);
                else if (Model is MultipleChoiceQuestion multipleChoice)
                    foreach (var option in multipleChoice.Options)
                        html.Append($"<button onclick=\"{ANSWER_FUNCTION}('{option.Number}')\">{(option.IsSelected ? "[x]" : "[ ]")} {option.Number}. {encode(option.Text)}</button>");
                else
                    html.Append($"<input type=\"number\" value=\"{encode(Model.GivenAnswer)}\" onchange=\"{ANSWER_FUNCTION}(this.value)\" />");
                return html.ToString();
            }
        }

        private void appendExplanation(StringBuilder html) {
            html.Append($"<p>{explanation_given_answer} {encode(answerText(Model.GivenAnswer))}</p>");
            html.Append($"<p>{explanation_correct_answer} {encode(answerText(Model.Answer?.CorrectAnswer))}</p>");
            html.Append($"<p>{(IsCorrect ? explanation_correct : explanation_incorrect)}</p>");
            html.Append($"<p>{encode(Model.Answer?.Explanation)}</p>");
            // A question not yet graded has no links, so only the texts appear.
            var links = Model.Answer?.Links ?? new List<Link>();
            if (links.Count > 0)
                html.Append($"<p>{explanation_links}</p>");
            // The link's index, not its target, goes to openLink, which looks it up again in
            // Model.Answer.Links.
            for (var i = 0; i < links.Count; i++)
                html.Append($"<a onclick=\"{LINK_FUNCTION}('{i}')\">{encode(links[i].Text)}</a>");
        }

        /// <summary>
        /// A multiple-choice answer shows with its option's text.
        /// </summary>
        private string answerText(string answer) {
            if (answer == null)
                return "-";
            // Options match by number as text, e.g. answer "2" becomes "2. " plus option 2's text;
            // without a match the answer shows as is.
            var option = (Model as MultipleChoiceQuestion)?.Options.FirstOrDefault(x => x.Number.ToString() == answer);
            return option == null ? answer : $"{answer}. {option.Text}";
        }

        private void setAnswer(string answer) {
            if (Model is OpenQuestion open) {
                // Open answers are stored trimmed.
                open.SetGivenAnswer(answer?.Trim());
            } else if (Model is MultipleChoiceQuestion multipleChoice) {
                // Every option is compared, so the previous selection is cleared; an answer
                // matching no option clears all.
                foreach (var option in multipleChoice.Options)
                    option.IsSelected = option.Number.ToString() == answer?.Trim();
            }

            // Html depends on the selection, so the page redraws.
            NotifyPropertyChanged(nameof(HasGivenAnswer), nameof(Html));
            Carousel?.AnswerChanged();
        }

        private async void openLink(string index) {
            // An index that is not a number or lies outside the links does nothing.
            if (!int.TryParse(index, out int i) || Model.Answer == null || i < 0 || i >= Model.Answer.Links.Count)
                return;

            var link = Model.Answer.Links[i];
            // A site page's address is PageIndexAddress with the page ID appended as text, e.g. ID
            // 12 appends "12".
            var url = link is BradarexLink bradarexLink ? BradarexApp.Me.PageIndexAddress + bradarexLink.PageID : ((ExternalLink)link).URL;
            await Execute(() => BradarexApp.Me.Server.OpenWebsite(url));
        }

        /// <summary>
        /// Null becomes empty, so missing texts show blank.
        /// </summary>
        private static string encode(string text) => WebUtility.HtmlEncode(text ?? string.Empty);
    }
}
