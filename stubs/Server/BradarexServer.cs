// Replacement for the app's web server, which can't be had here: it answers every ACTION/SUBACTION
// of the app's protocol for real, on the data in data.xml and on users held in memory.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace Bradarex.Server
{
    public class BradarexServer : IDisposable
    {
        private static readonly string[] appIds = { "ANDROID_APP_ID", "IOS_APP_ID" };

        private readonly HttpListener listener = new HttpListener();
        private readonly XElement data;
        private readonly object gate = new object();

        public List<User> Users { get; } = new List<User>();

        /// <summary>The day the server takes as today; tests may move it.</summary>
        public DateTime Today { get; set; } = DateTime.Today;

        public string Address { get; }

        public BradarexServer(int port, string dataFile = null)
        {
            data = XElement.Load(dataFile ?? Path.Combine(AppContext.BaseDirectory, "data.xml"));
            Address = $"http://127.0.0.1:{port}/";
            listener.Prefixes.Add(Address);
        }

        public void Start()
        {
            listener.Start();
            Task.Run(async () =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = await listener.GetContextAsync(); }
                    catch (Exception) { return; }
                    _ = Task.Run(() => serve(context));
                }
            });
        }

        public void Dispose() => listener.Close();

        private void serve(HttpListenerContext context)
        {
            XElement answer;
            try
            {
                string body;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                    body = reader.ReadToEnd();
                lock (gate)
                    answer = Handle(parseForm(body));
            }
            catch (ProtocolError e)
            {
                answer = new XElement("error", e.Message);
            }

            var bytes = Encoding.UTF8.GetBytes(answer.ToString(SaveOptions.DisableFormatting));
            context.Response.ContentType = "text/xml; charset=utf-8";
            // No idle kept-alive connections: closing the listener would answer on them with an empty 200.
            context.Response.KeepAlive = false;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        private static Dictionary<string, string> parseForm(string body)
        {
            return body.Split('&', StringSplitOptions.RemoveEmptyEntries)
                .Select(x => x.Split('=', 2))
                .ToDictionary(x => WebUtility.UrlDecode(x[0]), x => x.Length > 1 ? WebUtility.UrlDecode(x[1]) : string.Empty);
        }

        /// <summary>One request's answer; a missing or wrong field throws a ProtocolError.</summary>
        public XElement Handle(Dictionary<string, string> form)
        {
            if (!appIds.Contains(get(form, "appId")))
                throw new ProtocolError("Onbekende app.");
            get(form, "appVersion");

            var action = get(form, "ACTION") + "/" + get(form, "SUBACTION");
            switch (action)
            {
                case "general/settings":
                    return new XElement("settings", new XAttribute("hasGroups", "0"), data.Element("levels").Elements("level"));
                case "general/getBanner":
                    return new XElement(data.Element("banner"));
                case "user/login":
                    return userElement(login(form));
                case "register/getForm":
                case "user/getForm_ChangeName":
                case "user/getForm_ChangePassword":
                    return formElement(action);
                case "register/register":
                    return register(form);
                case "user/sendForm_ChangeName":
                    return changeName(form);
                case "user/sendForm_ChangePassword":
                    return changePassword(form);
                case "user/changeLevel":
                    user(form).Level = level(form);
                    return ok();
                case "user/emails_register":
                case "user/emails_unregister":
                    user(form).Emails = action == "user/emails_register";
                    return ok();
                case "notification/login":
                    var loggingIn = user(form);
                    loggingIn.DeviceId = get(form, "deviceId");
                    loggingIn.ApiId = get(form, "apiId");
                    return ok();
                case "notification/logout":
                    var loggingOut = user(form);
                    loggingOut.DeviceId = loggingOut.ApiId = null;
                    return ok();
                case "notification/enable":
                case "notification/disable":
                    user(form).Notifications = action == "notification/enable";
                    return ok();
                case "notification/sound":
                    user(form).Sound = get(form, "notificationProperty") == "1";
                    return ok();
                case "test/getTestDates":
                    return testDates(user(form), level(form));
                case "test/getTest":
                    return test(form, out _);
                case "test/sendAnswers":
                    return grade(form);
                default:
                    throw new ProtocolError($"Onbekende actie '{action}'.");
            }
        }

        private static string get(Dictionary<string, string> form, string name)
        {
            if (!form.TryGetValue(name, out var value) || value == null)
                throw new ProtocolError($"Het veld '{name}' ontbreekt.");
            return value;
        }

        private static XElement ok() => new XElement("ok");

        public static string Hash(string text)
        {
            return Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(text))).ToLowerInvariant();
        }

        private User login(Dictionary<string, string> form)
        {
            var email = get(form, "email");
            var password = get(form, "psswrd");
            return Users.FirstOrDefault(x => string.Equals(x.Email, email, StringComparison.OrdinalIgnoreCase) && x.PasswordHash == password)
                ?? throw new ProtocolError("Het e-mailadres of het wachtwoord klopt niet.");
        }

        private User user(Dictionary<string, string> form)
        {
            var id = get(form, "userId");
            return Users.FirstOrDefault(x => x.Id.ToString(CultureInfo.InvariantCulture) == id)
                ?? throw new ProtocolError("Deze gebruiker bestaat niet.");
        }

        private int level(Dictionary<string, string> form)
        {
            var text = get(form, "level");
            if (!data.Element("levels").Elements("level").Any(x => (string)x.Attribute("number") == text))
                throw new ProtocolError($"Onbekend niveau '{text}'.");
            return int.Parse(text, CultureInfo.InvariantCulture);
        }

        private static XElement userElement(User user)
        {
            return new XElement("user",
                new XAttribute("id", user.Id), new XAttribute("nickname", user.Nickname), new XAttribute("level", user.Level),
                new XAttribute("emails", user.Emails ? "1" : "0"), new XAttribute("notifications", user.Notifications ? "1" : "0"));
        }

        private XElement formDefinition(string action)
        {
            var parts = action.Split('/');
            var subaction = parts[1].Replace("sendForm", "getForm").Replace("register", "getForm");
            return data.Element("forms").Elements("form").First(x => (string)x.Attribute("action") == parts[0] && (string)x.Attribute("subaction") == subaction);
        }

        /// <summary>The form as the app reads it: without the server's own attributes.</summary>
        private XElement formElement(string action)
        {
            var form = new XElement(formDefinition(action));
            form.Attributes("action").Remove();
            form.Attributes("subaction").Remove();
            form.Elements("field").Attributes("role").Remove();
            return form;
        }

        /// <summary>The submitted fields by role, each checked against the form's own rules.</summary>
        private Dictionary<string, string> fields(Dictionary<string, string> form, string action)
        {
            var values = new Dictionary<string, string>();
            foreach (var field in formDefinition(action).Elements("field"))
            {
                form.TryGetValue("field_" + (string)field.Attribute("id"), out var value);
                value = value?.Trim() ?? string.Empty;
                var isEmpty = value.Length == 0 || ((string)field.Attribute("type") == "selector" && value == "0");
                if (isEmpty && (string)field.Attribute("mandatory") == "1")
                    throw new ProtocolError((string)field.Attribute("error_empty"));
                if (!isEmpty && int.TryParse((string)field.Attribute("length"), out var length) && value.Length > length)
                    throw new ProtocolError((string)field.Attribute("error_invalid"));
                var equalTo = (string)field.Attribute("equal_to");
                if (equalTo != null && form.GetValueOrDefault("field_" + equalTo)?.Trim() != value)
                    throw new ProtocolError((string)field.Attribute("error_invalid"));
                if (field.Attribute("role") != null)
                    values[(string)field.Attribute("role")] = value;
            }
            return values;
        }

        private XElement register(Dictionary<string, string> form)
        {
            var values = fields(form, "register/register");
            if (Users.Any(x => string.Equals(x.Email, values["email"], StringComparison.OrdinalIgnoreCase)))
                throw new ProtocolError("Dit e-mailadres is al geregistreerd.");
            Users.Add(new User
            {
                Id = Users.Count == 0 ? 1 : Users.Max(x => x.Id) + 1,
                Email = values["email"],
                Nickname = values["nickname"],
                PasswordHash = Hash(values["password"]),
                Level = int.Parse(values["level"], CultureInfo.InvariantCulture)
            });
            return ok();
        }

        private XElement changeName(Dictionary<string, string> form)
        {
            var changing = user(form);
            changing.Nickname = fields(form, "user/sendForm_ChangeName")["nickname"];
            return ok();
        }

        private XElement changePassword(Dictionary<string, string> form)
        {
            var changing = user(form);
            if (get(form, "psswrdOld") != changing.PasswordHash)
                throw new ProtocolError("Je oude wachtwoord klopt niet.");
            changing.PasswordHash = Hash(fields(form, "user/sendForm_ChangePassword")["password"]);
            return ok();
        }

        /// <summary>The scheduled weekdays of the last weeks, up to today, of a level with questions.</summary>
        public IEnumerable<DateTime> Schedule(int level)
        {
            if (!questionsOf(level).Any())
                yield break;
            var weekdays = ((string)data.Attribute("weekdays")).Split(',').Select(int.Parse).ToList();
            var monday = Today.AddDays(-(((int)Today.DayOfWeek + 6) % 7));
            var start = monday.AddDays(-7 * ((int)data.Attribute("weeks") - 1));
            for (var day = start; day <= Today; day = day.AddDays(1))
                if (weekdays.Contains(((int)day.DayOfWeek + 6) % 7 + 1))
                    yield return day;
        }

        private IEnumerable<XElement> questionsOf(int level) =>
            data.Elements("questions").Where(x => (int)x.Attribute("level") == level).Elements("question");

        private XElement testDates(User user, int level)
        {
            return new XElement("tests", Schedule(level).Select(x => new XElement("test",
                new XAttribute("date", x.ToString("yyyy-MM-dd")), new XAttribute("level", level),
                new XAttribute("done", user.Answers.ContainsKey((x, level)) ? "1" : "0"))));
        }

        /// <summary>The four questions of a scheduled date, starting at the date's day number.</summary>
        private List<XElement> questions(DateTime date, int level)
        {
            var all = questionsOf(level).ToList();
            var start = (int)(date.Ticks / TimeSpan.TicksPerDay % all.Count);
            return Enumerable.Range(0, 4).Select(i => all[(start + i) % all.Count]).ToList();
        }

        private XElement test(Dictionary<string, string> form, out List<XElement> chosen)
        {
            user(form);
            var lvl = level(form);
            if (!DateTime.TryParseExact(get(form, "date"), "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var date)
                || !Schedule(lvl).Contains(date))
                throw new ProtocolError("Er is geen toets op deze datum.");

            chosen = questions(date, lvl);
            return new XElement("test", new XAttribute("date", date.ToString("yyyy-MM-dd")), new XAttribute("level", lvl),
                chosen.Select((x, i) => new XElement("question",
                    new XAttribute("number", i + 1), x.Attribute("type"), x.Attribute("text"),
                    x.Elements("option").Select(o => new XElement("option", o.Attributes())))));
        }

        private XElement grade(Dictionary<string, string> form)
        {
            var test = this.test(form, out var chosen);
            var date = DateTime.ParseExact((string)test.Attribute("date"), "yyyy-MM-dd", CultureInfo.InvariantCulture);
            user(form).Answers[(date, (int)test.Attribute("level"))] = Enumerable.Range(1, 4).Select(i => get(form, "answer" + i)).ToArray();
            return new XElement("answers", chosen.Select((x, i) => new XElement("answer",
                new XAttribute("question", i + 1), x.Attribute("correct"), x.Attribute("explanation"),
                x.Elements("link").Select(l => new XElement(l)))));
        }

        private class ProtocolError : Exception
        {
            public ProtocolError(string message) : base(message) { }
        }
    }

    public class User
    {
        public int Id { get; set; }
        public string Email { get; set; }
        public string PasswordHash { get; set; }
        public string Nickname { get; set; }
        public int Level { get; set; }
        public bool Emails { get; set; }
        public bool Notifications { get; set; }
        public bool Sound { get; set; }
        public string DeviceId { get; set; }
        public string ApiId { get; set; }
        /// <summary>The answers sent per test (date and level); a test with answers is done.</summary>
        public Dictionary<(DateTime, int), string[]> Answers { get; } = new Dictionary<(DateTime, int), string[]>();
    }
}
