using CalroLio.Bradarex.Library.Exceptions;
using CalroLio.Bradarex.Library.Interfaces;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Net.Http;
using System.Threading.Tasks;
using static CalroLio.Bradarex.Library.Resources.Strings;

namespace CalroLio.Bradarex.Library.ViewModels {
    public abstract class ViewModel<TModel> : INotifyPropertyChanged, IViewModel where TModel : class, IModel {
        public event PropertyChangedEventHandler PropertyChanged;

        public Guid ID { get; } = Guid.NewGuid();

        public TModel Model { get; private set; }

        private bool isBusy;
        public bool IsBusy {
            get => isBusy;
            protected set {
                isBusy = value;
                NotifyPropertyChanged(nameof(IsBusy));
            }
        }

        public async Task SetModel(IModel model) {
            Model = (TModel)model;
            await ModelChanged();
        }

        /// <summary>
        /// Announces every property again, since all of them may derive from the new model.
        /// </summary>
        protected virtual Task ModelChanged() {
            NotifyPropertyChanged(string.Empty);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Busy while the action runs; a failure meant for the user, or a failed connection, is shown
        /// as an alert with its text.
        /// </summary>
        protected async Task Execute(Func<Task> action) {
            IsBusy = true;
            try {
                await action();
            } catch (BradarexException e) {
                await ShowError(e.Message);
            } catch (HttpRequestException e) {
                await ShowError(string.Format(error_connection, e.Message));
            } finally {
                IsBusy = false;
            }
        }

        protected Task ShowError(string text) => BradarexApp.Me.MainPage.DisplayAlert(error_title, text, button_ok);

        /// <summary>
        /// Replaces the target's items with one view model per model, in the models' order.
        /// </summary>
        protected async Task FillObservableCollection<TViewModel>(ObservableCollection<TViewModel> target, IEnumerable<IModel> models) where TViewModel : IViewModel, new() {
            target.Clear();
            foreach (var model in models) {
                var viewModel = new TViewModel();
                await viewModel.SetModel(model);
                target.Add(viewModel);
            }
        }

        protected void NotifyPropertyChanged(params string[] propertyNames) {
            foreach (var name in propertyNames)
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        public virtual void OnResume() { }

        public virtual void SetEvents(bool subscribe) { }
    }
}
