/*
 * Supplies the contact page's intro texts and a command that opens BradarexApp.Me.WebsiteAddress
 * through Server.OpenWebsite, unavailable while the view model is busy.
 */
using CalroLio.Bradarex.Library.Commands;
using static CalroLio.Bradarex.Library.Resources.Strings;

namespace CalroLio.Bradarex.Library.ViewModels {
    public class Contact : ViewModel<Models.Contact> {
        public string IntroText => contact_intro;

        public string WebsiteIntroText => contact_website_intro;

        private RelayCommand websiteCommand;
        public RelayCommand WebsiteCommand => websiteCommand ?? (websiteCommand = new AsyncRelayCommand(() => Execute(() => BradarexApp.Me.Server.OpenWebsite(BradarexApp.Me.WebsiteAddress)), () => !IsBusy, this));
    }
}
