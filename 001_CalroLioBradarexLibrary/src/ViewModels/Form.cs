using CalroLio.Bradarex.Library.Commands;
using CalroLio.Bradarex.Library.Models;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using static CalroLio.Bradarex.Library.Resources.Strings;

namespace CalroLio.Bradarex.Library.ViewModels {
    /// <summary>
    /// A form of the server (registration, nickname, password): a model without fields is fetched
    /// first; sending checks every field, then posts them.
    /// </summary>
    public class Form : ViewModel<Models.Form> {
        public string Title => Model.Title;

        public string Message => Model.Message;

        public string ButtonText => Model.ButtonText;

        public ObservableCollection<FormField> Fields { get; } = new ObservableCollection<FormField>();

        private RelayCommand submitCommand;
        public RelayCommand SubmitCommand => submitCommand ?? (submitCommand = new AsyncRelayCommand(submit, () => !IsBusy, this));

        protected override async Task ModelChanged() {
            if (Model.Fields == null) {
                var type = Model.Type;
                await Execute(async () => await SetModel(await BradarexApp.Me.Server.GetForm(type)));
                return;
            }

            await base.ModelChanged();
            await FillObservableCollection(Fields, Model.Fields);
            foreach (var field in Fields)
                field.Form = this;
        }

        private async Task submit() {
            var error = Fields.Select(x => x.Check()).FirstOrDefault(x => x != null);
            if (error != null) {
                await ShowError(error);
                return;
            }

            await Execute(async () => {
                await BradarexApp.Me.Server.SendForm(BradarexApp.Me.User, Model.Type, Fields.ToDictionary(x => x.Model.FieldID, x => x.Model.Value));
                switch (Model.Type) {
                    case FormType.Registration:
                        await BradarexApp.Me.Navigation.PopAsync();
                        await BradarexApp.Me.MainPage.DisplayAlert(Model.Title, form_registration_done, button_ok);
                        break;
                    case FormType.ChangeNickname:
                        await BradarexApp.Me.RefreshUser();
                        await BradarexApp.Me.Navigation.PopAsync();
                        break;
                    case FormType.ChangePassword:
                        // The stored hash is no longer valid: the user logs in again.
                        await BradarexApp.Me.LogOut();
                        await BradarexApp.Me.MainPage.DisplayAlert(Model.Title, form_password_done, button_ok);
                        break;
                }
            });
        }
    }

    public class FormField : ViewModel<Models.FormField> {
        internal const string NUMBER = "number";
        internal const string SELECTOR = "selector";

        internal Form Form { get; set; }

        public string Title => Model.Name;

        public string Explanation => Model.Explanation;

        public bool HasExplanation => !string.IsNullOrEmpty(Model.Explanation);

        public string Text => Model.Text;

        public bool HasUrl => !string.IsNullOrEmpty(Model.Url);

        private RelayCommand tappedCommand;
        public RelayCommand TappedCommand => tappedCommand ?? (tappedCommand = new AsyncRelayCommand(() => Execute(() => BradarexApp.Me.Server.OpenWebsite(Model.Url)), () => HasUrl && !IsBusy, this));

        public string Value {
            get => Model.Value;
            set => Model.Value = value;
        }

        /// <summary>
        /// The picked option of a selector; its value becomes the field's value.
        /// </summary>
        public int SelectedIndex {
            get => Model.Options?.FindIndex(x => x.Value == Model.Value) ?? -1;
            set => Model.Value = value >= 0 ? Model.Options[value].Value : null;
        }

        /// <summary>
        /// The field's own error text when its value breaks a rule, else null: a mandatory field
        /// must have a value (a selector's "0" counts as none); a value must fit the length, a
        /// number the minimum and maximum, and a field with equal_to the other field's value.
        /// </summary>
        internal string Check() {
            var value = Model.Value;
            var isEmpty = string.IsNullOrWhiteSpace(value) || (Model.Type == SELECTOR && value == FormOption.NO_VALUE);
            if (isEmpty)
                return Model.Mandatory ? Model.ErrorWhenEmpty : null;

            if (Model.MaxLength != Models.FormField.NO_VALUE && value.Length > Model.MaxLength)
                return Model.ErrorWhenInvalid;

            if (Model.Type == NUMBER) {
                if (!int.TryParse(value, out int number))
                    return Model.ErrorWhenInvalid;
                if (Model.MinValue != Models.FormField.NO_VALUE && number < Model.MinValue)
                    return Model.ErrorWhenInvalid;
                if (Model.MaxValue != Models.FormField.NO_VALUE && number > Model.MaxValue)
                    return Model.ErrorWhenInvalid;
            }

            if (Model.MustMatch != Models.FormField.NO_VALUE && Form?.Fields.FirstOrDefault(x => x.Model.FieldID == Model.MustMatch)?.Value != value)
                return Model.ErrorWhenInvalid;

            return null;
        }
    }
}
