/*
 * Builds an about screen as a tree of view models. When the model changes, the top level refills
 * its groups, and each group then refills its own items. The top level also shows the app name and
 * a formatted version. Tapping an item opens its URL.
 */
using CalroLio.Bradarex.Library.Commands;
using CalroLio.Bradarex.Library.Models;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Forms;
using static CalroLio.Bradarex.Library.Resources.Strings;

namespace CalroLio.Bradarex.Library.ViewModels {
    public class About : ViewModel<Models.About> {
        public ObservableCollection<AboutItemGroup> ItemGroups { get; } = new ObservableCollection<AboutItemGroup>();

        public string AppName => BradarexApp.Me.Title;
        /// <summary>
        /// The version name is the only argument passed to the about_version format string.
        /// </summary>
        public string AppVersion => String.Format(about_version, BradarexApp.Me.DeviceInfo.AppVersion.Name);

        protected override async Task ModelChanged() {
            await base.ModelChanged();
            // Base handling runs first, then the groups are rebuilt from the new model.
            await FillObservableCollection(ItemGroups, Model.ItemGroups);
        }
    }



    public class AboutItemGroup : ViewModel<Models.AboutItemGroup> {
        public ObservableCollection<AboutItem> Items { get; } = new ObservableCollection<AboutItem>();

        public string Title => Model.Title;

        protected override async Task ModelChanged() {
            await base.ModelChanged();
            await FillObservableCollection(Items, Model.Items);
        }
    }

    public class AboutItem : ViewModel<Models.AboutItem> {
        public ImageSource Image => Model.Image;

        private RelayCommand itemClickedCommand;
        /// <summary>
        /// The command is created on first access and then reused. It can run only while IsBusy is
        /// false.
        /// </summary>
        public RelayCommand ItemClickedCommand => itemClickedCommand ?? (itemClickedCommand = new AsyncRelayCommand(onClick, () => !IsBusy, this));

        private async Task onClick() {
            // Items without a URL do nothing when tapped.
            if (Model.URL != null)
                await Execute(() => BradarexApp.Me.Server.OpenWebsite(Model.URL));
        }
    }
}
