using CalroLio.Bradarex.Library.Commands;
using CalroLio.Bradarex.Library.Events;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace CalroLio.Bradarex.Library.ViewModels {
    /// <summary>
    /// What the Test and Explanation pages share: a test's questions in a carousel, the one shown
    /// kept in step with the progress icons.
    /// </summary>
    public abstract class QuestionCarousel : ViewModel<Models.Test> {
        public ObservableCollection<Question> Questions { get; } = new ObservableCollection<Question>();

        private int questionIndex;
        public int QuestionIndex {
            get => questionIndex;
            set {
                questionIndex = value;
                for (var i = 0; i < Questions.Count; i++)
                    Questions[i].IsCurrent = i == value;
                NotifyPropertyChanged(nameof(QuestionIndex));
            }
        }

        private RelayCommand requestFocusCommand;
        /// <summary>
        /// Shows the question whose progress icon was tapped.
        /// </summary>
        public RelayCommand RequestFocusCommand => requestFocusCommand ?? (requestFocusCommand = new RelayCommand(question => QuestionIndex = Questions.IndexOf((Question)question)));

        protected abstract bool ShowsExplanation { get; }

        protected async Task FillQuestions() {
            await FillObservableCollection(Questions, Model.Questions.OrderBy(x => x.Number));
            foreach (var question in Questions) {
                question.ShowsExplanation = ShowsExplanation;
                question.Carousel = this;
            }
            QuestionIndex = 0;
        }

        /// <summary>
        /// Called by a question when its given answer changes.
        /// </summary>
        internal virtual void AnswerChanged() { }

        public override void SetEvents(bool subscribe) {
            if (subscribe)
                SyncEvent<CarouselViewPositionChangedEvent, CarouselViewPositionChangedEventArgs>.Subscribe(positionChanged);
            else
                SyncEvent<CarouselViewPositionChangedEvent, CarouselViewPositionChangedEventArgs>.Unsubscribe(positionChanged);
        }

        private void positionChanged(object sender, CarouselViewPositionChangedEventArgs e) {
            if (e.Position != QuestionIndex)
                QuestionIndex = e.Position;
        }
    }
}
