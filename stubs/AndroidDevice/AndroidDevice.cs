// Stand-in for an Android phone, which can't run here: it does the host's part (starts the app's
// [Application] class and its MainLauncher activity, runs the main thread) and is the screen: after
// each command it runs the main thread until the app is idle and prints the page on top.
using System;
using System.Collections.Generic;
using System.Diagnostics.Tracing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Android.App;
using Android.OS;
using Android.Runtime;
using CalroLio.Bradarex.Library.Views;
using CarouselView.FormsPlugin.Abstractions;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace Bradarex.AndroidDevice
{
    public class AndroidDevice
    {
        private const string APP_ASSEMBLY = "CalroLio.Bradarex.Spellen.Droid";
        private static readonly TimeSpan idleTimeout = TimeSpan.FromSeconds(15);

        private static NetworkActivity network;
        private readonly TextWriter output;
        private readonly List<Element> elements = new List<Element>();
        private AlertArguments alert;
        private ActionSheetArguments actionSheet;
        private Page shownPage;

        public bool HasQuit { get; private set; }

        /// <summary>Where the app keeps its files.</summary>
        public string FilesDir => DeviceHost.FilesDir;

        private AndroidDevice(TextWriter output)
        {
            this.output = output;
        }

        /// <summary>
        /// Starts the app and prints its first screen; the app's files are in filesDir, or, when it
        /// is not given, in a new folder (a new install).
        /// </summary>
        public static AndroidDevice Start(TextWriter output, string filesDir = null)
        {
            var device = new AndroidDevice(output);
            // A new phone runs nothing and shows no popup of an app run before.
            Looper.MainLooper.Reset();
            while (PopupNavigation.Instance.PopupStack.Count > 0)
                PopupNavigation.Instance.PopAsync();
            var manifest = XElement.Load(Path.Combine(AppContext.BaseDirectory, "Properties", "AndroidManifest.xml"));
            XNamespace android = "http://schemas.android.com/apk/res/android";
            DeviceHost.PackageName = (string)manifest.Attribute("package");
            DeviceHost.VersionName = (string)manifest.Attribute(android + "versionName");
            DeviceHost.FilesDir = filesDir ?? Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "bradarex-device-" + Guid.NewGuid().ToString("N"))).FullName;
            DeviceHost.AnimatorDurationScale = 0;
            DeviceHost.Output = output;
            DeviceHost.StartActivity = type => Looper.MainLooper.Post(_ => device.startActivity(type), null);
            DeviceHost.FinishActivity = () => device.HasQuit = true;

            network = network ?? new NetworkActivity();
            MessagingCenter.Subscribe<Page, AlertArguments>(device, Page.AlertSignalName, (page, args) => device.alert = args);
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(device, Page.ActionSheetSignalName, (page, args) => device.actionSheet = args);

            var appAssembly = Assembly.Load(APP_ASSEMBLY);
            var assemblies = new[] { appAssembly }.Concat(appAssembly.GetReferencedAssemblies().Select(Assembly.Load)).ToList();
            var types = assemblies.SelectMany(x => x.GetTypes()).ToList();
            Looper.MainLooper.Post(_ =>
            {
                var applicationType = types.Single(x => x.GetCustomAttribute<ApplicationAttribute>() != null);
                var application = (Android.App.Application)Activator.CreateInstance(applicationType, IntPtr.Zero, JniHandleOwnership.DoNotTransfer);
                application.OnCreate();
                device.startActivity(types.Single(x => x.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true));
            }, null);

            device.runUntilIdle();
            device.Print();
            return device;
        }

        private void startActivity(Type type)
        {
            var activity = (Activity)Activator.CreateInstance(type);
            activity.PerformCreate(null);
            if (activity is FormsAppCompatActivity && FormsAppCompatActivity.LoadedApplication != null)
                FormsAppCompatActivity.LoadedApplication.SendStart();
        }

        private static Xamarin.Forms.Application app => FormsAppCompatActivity.LoadedApplication;

        private void runUntilIdle()
        {
            Looper.MainLooper.RunUntilIdle(updatePlatform, () => alert != null || actionSheet != null || PopupNavigation.Instance.PopupStack.Count > 0, idleTimeout);
        }

        /// <summary>
        /// Every page in the app is enabled on the platform; the page on top appears, the one before
        /// disappears.
        /// </summary>
        private void updatePlatform()
        {
            if (app?.MainPage == null)
                return;
            foreach (var page in pages(app.MainPage).Concat(PopupNavigation.Instance.PopupStack))
                page.IsPlatformEnabled = true;

            var top = topPage(false);
            if (top != shownPage)
            {
                shownPage?.SendDisappearing();
                shownPage = top;
                top?.SendAppearing();
            }
        }

        private static IEnumerable<Page> pages(Page page)
        {
            yield return page;
            var children = page is FlyoutPage flyout ? new[] { flyout.Flyout, flyout.Detail }
                : page is NavigationPage navigation ? navigation.Navigation.NavigationStack.ToArray()
                : new Page[0];
            foreach (var child in children.Concat(page.Navigation.ModalStack).Where(x => x != null).Distinct())
                foreach (var descendant in pages(child))
                    yield return descendant;
        }

        /// <summary>The popup on top, else the menu when shown, else the detail's current page.</summary>
        private static Page topPage(bool withMenu)
        {
            if (PopupNavigation.Instance.PopupStack.Count > 0)
                return PopupNavigation.Instance.PopupStack.Last();
            Page page = app.MainPage;
            if (page is FlyoutPage flyout)
                page = withMenu && flyout.IsPresented ? flyout.Flyout : flyout.Detail;
            if (page.Navigation.ModalStack.Count > 0)
                page = page.Navigation.ModalStack.Last();
            return page is NavigationPage navigation ? navigation.CurrentPage : page;
        }

        /// <summary>Runs one command, then the app until idle, and prints the screen.</summary>
        public void Run(string command)
        {
            var parts = command.Trim().Split(' ', 3);
            // Input reaches the app on its main thread, like a touch does.
            Looper.MainLooper.Post(_ =>
            {
                try
                {
                    runCommand(parts[0], parts.Skip(1).ToArray());
                }
                catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException || e is InvalidCastException)
                {
                    output.WriteLine($"? {command}: {e.Message}");
                }
            }, null);
            runUntilIdle();
            if (!HasQuit)
                Print();
        }

        private void runCommand(string name, string[] arguments)
        {
            var text = arguments.Length > 1 ? arguments[1] : "";
            switch (name)
            {
                case "tap": tap(element(arguments)); break;
                case "type": ((Entry)element(arguments)).Text = text; break;
                case "pick": ((Picker)element(arguments)).SelectedIndex = int.Parse(arguments[1]); break;
                case "swipe": ((CarouselViewControl)element(arguments)).Position = int.Parse(arguments[1]); break;
                case "js": ((HybridWebView)element(arguments)).JavascriptToCSharp?.Invoke(text); break;
                case "refresh":
                    var refreshView = descendants(topPage(true)).OfType<RefreshView>().FirstOrDefault() ?? throw new ArgumentException("nothing to refresh");
                    if (refreshView.Command?.CanExecute(refreshView.CommandParameter) == true)
                        refreshView.Command.Execute(refreshView.CommandParameter);
                    break;
                case "back": back(); break;
                case "menu":
                    var flyout = (FlyoutPage)app.MainPage;
                    flyout.IsPresented = !flyout.IsPresented;
                    break;
                case "answer": answer(string.Join(" ", arguments)); break;
                case "quit": HasQuit = true; break;
                default: throw new ArgumentException("unknown command");
            }
        }

        private Element element(string[] arguments)
        {
            var number = int.Parse(arguments[0]);
            if (number < 1 || number > elements.Count)
                throw new ArgumentException($"no element {number}");
            return elements[number - 1];
        }

        private void tap(Element element)
        {
            if (ancestors(element).OfType<VisualElement>().Any(x => !x.IsEnabled))
                throw new ArgumentException("disabled");
            switch (element)
            {
                case Button button:
                    ((IButtonController)button).SendClicked();
                    return;
                case Switch toggle:
                    toggle.IsToggled = !toggle.IsToggled;
                    return;
            }
            foreach (var view in ancestors(element).OfType<Xamarin.Forms.View>())
            {
                var recognizer = view.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault();
                if (recognizer != null)
                {
                    recognizer.SendTapped(view);
                    return;
                }
            }
            throw new ArgumentException("nothing to tap");
        }

        private void back()
        {
            if (PopupNavigation.Instance.PopupStack.Count > 0)
            {
                if (!PopupNavigation.Instance.PopupStack.Last().SendBackButtonPressed())
                    PopupNavigation.Instance.PopAsync();
            }
            else if (app.MainPage is FlyoutPage flyout && flyout.IsPresented)
                flyout.IsPresented = false;
            else if (topPage(false).Navigation.NavigationStack.Count > 1)
                topPage(false).Navigation.PopAsync();
        }

        private void answer(string text)
        {
            if (alert != null && (text == alert.Accept || text == alert.Cancel))
            {
                var answered = alert;
                alert = null;
                answered.SetResult(text == answered.Accept);
            }
            else if (actionSheet != null && (actionSheet.Buttons.Contains(text) || text == actionSheet.Cancel || text == actionSheet.Destruction))
            {
                var answered = actionSheet;
                actionSheet = null;
                answered.SetResult(text);
            }
            else
                throw new ArgumentException("no such answer");
        }

        private static IEnumerable<Element> ancestors(Element element)
        {
            for (var e = element; e != null; e = e.Parent)
                yield return e;
        }

        private static IEnumerable<Element> descendants(Element element)
        {
            foreach (var child in ((IElementController)element).LogicalChildren)
            {
                yield return child;
                foreach (var descendant in descendants(child))
                    yield return descendant;
            }
        }

        /// <summary>Prints the page on top: its title, then a numbered line per visible element.</summary>
        public void Print()
        {
            elements.Clear();
            var page = app?.MainPage == null ? null : topPage(true);
            output.WriteLine($"== {page?.Title} ==");
            if (page != null)
                print(page);
            if (alert != null)
                output.WriteLine($"[alert] {alert.Title}: {alert.Message} -> {string.Join(" | ", new[] { alert.Accept, alert.Cancel }.Where(x => x != null))}");
            if (actionSheet != null)
                output.WriteLine($"[choose] {actionSheet.Title} -> {string.Join(" | ", actionSheet.Buttons.Concat(new[] { actionSheet.Destruction, actionSheet.Cancel }).Where(x => x != null))}");
        }

        private void print(Element element)
        {
            // A grid's cells read row by row, each row from left to right.
            var children = element is Grid
                ? ((IElementController)element).LogicalChildren.OrderBy(Grid.GetRow).ThenBy(Grid.GetColumn).ToList()
                : ((IElementController)element).LogicalChildren.ToList();
            foreach (var child in children)
            {
                if (child is VisualElement visual && (!visual.IsVisible || visual.Opacity <= 0))
                    continue;
                var line = describe(child);
                if (line != null)
                {
                    elements.Add(child);
                    var disabled = ancestors(child).OfType<VisualElement>().Any(x => !x.IsEnabled) ? " (disabled)"
                        : ancestors(child).OfType<VisualElement>().Any(x => x.Opacity < 0.5) ? " (dimmed)" : "";
                    output.WriteLine($"{elements.Count} {line}{disabled}");
                }
                if (!(child is HybridWebView))
                    print(child);
            }
        }

        private static string describe(Element element)
        {
            switch (element)
            {
                case Label label:
                    return string.IsNullOrEmpty(label.Text) ? null : $"label: {label.Text}";
                case Button button:
                    return $"button: {button.Text}";
                case Entry entry:
                    return $"entry: {entry.Placeholder} = {(entry.IsPassword && !string.IsNullOrEmpty(entry.Text) ? new string('*', entry.Text.Length) : entry.Text)}";
                case Switch toggle:
                    return $"switch: {(toggle.IsToggled ? "on" : "off")}";
                case Picker picker:
                    return $"picker: {string.Join(" | ", picker.Items)} = {(picker.SelectedIndex >= 0 ? picker.Items[picker.SelectedIndex] : "")}";
                case Image image:
                    var tappable = ancestors(image).OfType<Xamarin.Forms.View>().Any(x => x.GestureRecognizers.Count > 0) ? " [tap]" : "";
                    return image.Source == null ? null : $"image: {source(image.Source)}{tappable}";
                case HybridWebView web:
                    return $"web: {htmlText(web.Html)} {{js: {string.Join(", ", web.Functions ?? new string[0])}}}";
                case CarouselViewControl carousel:
                    return $"carousel: {carousel.Position + 1}/{carousel.ItemsSource?.Cast<object>().Count() ?? 0}";
                default:
                    return null;
            }
        }

        private static string source(ImageSource source)
        {
            switch (source)
            {
                case FileImageSource file: return file.File;
                case UriImageSource uri: return uri.Uri.ToString();
                case StreamImageSource stream:
                    var id = resourceId(stream.Stream);
                    return id == null ? "stream" : id.Split('.').Reverse().Skip(1).First();
                default: return source.ToString();
            }
        }

        /// <summary>
        /// Counts the app's HTTP requests in flight, from the request to its answer read, as main
        /// thread work still to come, so the device waits for their answers before it calls the app idle.
        /// </summary>
        private class NetworkActivity : EventListener
        {
            protected override void OnEventSourceCreated(EventSource source)
            {
                if (source.Name == "System.Net.Http")
                    EnableEvents(source, EventLevel.Informational);
            }

            protected override void OnEventWritten(EventWrittenEventArgs e)
            {
                if (e.EventName == "RequestStart")
                    Looper.MainLooper.OperationStarted();
                else if (e.EventName == "RequestStop")
                    Looper.MainLooper.OperationCompleted();
            }
        }

        /// <summary>An embedded image's resource id, held by the delegates that open its stream.</summary>
        private static string resourceId(Delegate open)
        {
            var target = open?.Target;
            if (target == null)
                return null;
            var fields = target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return fields.Where(x => x.FieldType == typeof(string)).Select(x => (string)x.GetValue(target)).FirstOrDefault()
                ?? fields.Where(x => typeof(Delegate).IsAssignableFrom(x.FieldType)).Select(x => resourceId((Delegate)x.GetValue(target))).FirstOrDefault(x => x != null);
        }

        /// <summary>The HTML as a person reads it: buttons in [ ], links as [link: text], inputs with their value.</summary>
        private static string htmlText(string html)
        {
            var text = Regex.Replace(html ?? "", "<button[^>]*>(.*?)</button>", " [$1]");
            text = Regex.Replace(text, "<a[^>]*>(.*?)</a>", " [link: $1]");
            text = Regex.Replace(text, "<input[^>]*value=\"([^\"]*)\"[^>]*>", " [input: $1]");
            text = Regex.Replace(text, "</p>", " / ");
            text = Regex.Replace(text, "<[^>]+>", "");
            return System.Net.WebUtility.HtmlDecode(text).Trim(' ', '/');
        }
    }
}
