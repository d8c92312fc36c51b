/*
 * Collects an e-mail address and password for logging in, and opens the registration form from the
 * same page.
 */
using CalroLio.Bradarex.Library.Commands;
using CalroLio.Bradarex.Library.Helpers;
using CalroLio.Bradarex.Library.Models;
using System.Threading.Tasks;
using static CalroLio.Bradarex.Library.Resources.Strings;

namespace CalroLio.Bradarex.Library.ViewModels {
    public class Login : ViewModel<User> {
        public string EmailAddress { get; set; }

        public string Password { get; set; }

        private RelayCommand loginCommand;
        public RelayCommand LoginCommand => loginCommand ?? (loginCommand = new AsyncRelayCommand(login, () => !IsBusy, this));

        private RelayCommand registerCommand;
        public RelayCommand RegisterCommand => registerCommand ?? (registerCommand = new AsyncRelayCommand(register, () => !IsBusy, this));

        private async Task login() {
            // The address may not be blank, but the password only may not be empty, so one made of
            // spaces passes.
            if (string.IsNullOrWhiteSpace(EmailAddress) || string.IsNullOrEmpty(Password)) {
                await ShowError(login_empty);
                return;
            }

            // Only the trimmed address and the password hash go on the user model; the plain
            // password stays in this view model.
            Model.EmailAddress = EmailAddress.Trim();
            Model.PasswordHashed = Helpers.Password.Hash(Password);
            await Execute(() => BradarexApp.Me.LogIn(Model));
        }

        private Task register() => Execute(() => BradarexApp.Me.Navigation.PushAsync(BradarexApp.CreateView<Views.Forms.Form>(new Form(), new Models.Form(FormType.Registration))));
    }
}
