/*
 * Drives a tutorial popup with one TutorialScreen per dialog in the model. Setting CurrentIndex
 * marks the current screen and latches HasShownLastTutorial, which enables CloseCommand. Closing
 * adds the dialogs' IDs to RemovedDialogs, saves the settings, pops the popup and completes
 * Closed.
 */
using CalroLio.Bradarex.Library.Commands;
using CalroLio.Bradarex.Library.Models;
using Rg.Plugins.Popup.Services;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using static CalroLio.Bradarex.Library.Resources.Strings;

namespace CalroLio.Bradarex.Library.ViewModels {
    /// <summary>
    /// The tutorial popup: a screen per removable dialog; OK, enabled once the last screen has been
    /// shown, removes the dialogs for good and closes the popup.
    /// </summary>
    public class Tutorial : ViewModel<Models.Tutorial> {
        /// <summary>
        /// TrySetResult is used on this, so a second close cannot throw.
        /// </summary>
        private readonly TaskCompletionSource<bool> closed = new TaskCompletionSource<bool>();

        public ObservableCollection<TutorialScreen> Tutorials { get; } = new ObservableCollection<TutorialScreen>();

        public bool HasMultipleScreens => Tutorials.Count > 1;

        public bool HasShownLastTutorial { get; private set; }

        /// <summary>
        /// Completes when the popup has closed.
        /// </summary>
        internal Task Closed => closed.Task;

        private int currentIndex;
        public int CurrentIndex {
            get => currentIndex;
            set {
                currentIndex = value;
                for (var i = 0; i < Tutorials.Count; i++)
                    Tutorials[i].IsCurrent = i == value;
                // Once the last screen has been reached this stays true, even if the user pages
                // back; with 3 screens, index 2 sets it and index 0 keeps it.
                HasShownLastTutorial |= value == Tutorials.Count - 1;
                NotifyPropertyChanged(nameof(CurrentIndex), nameof(HasShownLastTutorial));
                // Nothing needs raising if the command has not been created yet.
                closeCommand?.RaiseCanExecuteChanged();
            }
        }

        private RelayCommand closeCommand;
        public RelayCommand CloseCommand => closeCommand ?? (closeCommand = new AsyncRelayCommand(close, () => HasShownLastTutorial && !IsBusy, this));

        protected override async Task ModelChanged() {
            await base.ModelChanged();
            await FillObservableCollection(Tutorials, Model.Dialogs);
            // Needs at least one dialog, since Last throws on an empty collection; with a single
            // screen, index 0 is also the last, so OK is enabled at once.
            Tutorials.Last().IsLast = true;
            CurrentIndex = 0;
        }

        private async Task close() {
            var settings = BradarexApp.Me.AppSettings;
            // Union drops duplicates, so an already removed ID is not stored twice.
            settings.RemovedDialogs = settings.RemovedDialogs.Union(Model.Dialogs.Select(x => x.ID)).ToList();
            BradarexApp.Me.SaveAppSettings();
            await PopupNavigation.Instance.PopAsync();
            // Completes only after the popup has been popped, so awaiters resume once it is gone.
            closed.TrySetResult(true);
        }
    }

    public class TutorialScreen : ViewModel<RemovableDialog> {
        public string Title => Model.Title;

        public string Content => Model.Content;

        public bool HasContent => Model.HasContent;

        private bool isCurrent;
        public bool IsCurrent {
            get => isCurrent;
            set {
                isCurrent = value;
                NotifyPropertyChanged(nameof(IsCurrent));
            }
        }

        /// <summary>
        /// Set by Tutorial.ModelChanged on the final screen only.
        /// </summary>
        internal bool IsLast { get; set; }

        /// <summary>
        /// The last screen says how to go on; the others that there is more.
        /// </summary>
        public string FinalText => IsLast ? tutorial_final_last : tutorial_final_more;
    }
}
