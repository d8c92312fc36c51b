/*
 * Posts each request to one fixed address as URL-encoded form content and parses the reply as an
 * XML element. Every method but OpenWebsite goes through Send, which turns a failure status into
 * HttpRequestException and an <error> root into BradarexException, so a returned element is never
 * an error. The typed methods then read attributes and child elements into models, building new
 * ones or filling the one passed in. GetTest has to fill a test before GradeTest, because grading
 * looks each answer's question up by number on that test.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Xml.Linq;
using System.Xml.Serialization;
using CalroLio.Bradarex.Library.Exceptions;
using CalroLio.Bradarex.Library.Extensions;
using CalroLio.Bradarex.Library.Models;
using CalroLio.Bradarex.Library.Net.Requests;
using Xamarin.Forms;

namespace CalroLio.Bradarex.Library.Net
{
    /// <summary>
    /// Sends requests to the app's web server as form posts and reads its XML answers into models.
    /// An &lt;error&gt; answer throws a BradarexException with the server's text.
    /// </summary>
    public class Server
    {
        /// <summary>
        /// Static, so all Server instances share one client and its connections.
        /// </summary>
        private static readonly HttpClient client = new HttpClient();

        /// <summary>
        /// Built once because constructing an XmlSerializer is costly; the root override means the
        /// answer's root must be named form, else Deserialize throws.
        /// </summary>
        private static readonly XmlSerializer formSerializer = new XmlSerializer(typeof(Form), new XmlRootAttribute("form"));

        private readonly string address;

        public Server(string address)
        {
            this.address = address;
        }

        internal async Task<XElement> Send(Request request)
        {
            // Every request kind goes to the same address; only the posted content differs.
            var response = await client.PostAsync(address, request.AsFormUrlEncodedContent());
            // A non-success status throws HttpRequestException here, before the body is read.
            response.EnsureSuccessStatusCode();
            // A body that is not well-formed XML makes Parse throw an XmlException.
            var answer = XElement.Parse(await response.Content.ReadAsStringAsync());

            // Only the root's name is checked; the message is the element's whole text content.
            if (answer.Name == "error")
            {
                throw new BradarexException(answer.Value);
            }

            return answer;
        }

        internal async Task<ServerSettings> GetServerSettings()
        {
            var answer = await Send(new ServerSettingsRequest());
            return new ServerSettings
            {
                HasGroups = ((string)answer.Attribute("hasGroups")).ToBradarexBool(),
                Levels = answer.Elements("level").Select(x => new LevelDescription
                {
                    Number = (int)x.Attribute("number"),
                    ShortName = (string)x.Attribute("shortName"),
                    MediumName = (string)x.Attribute("mediumName"),
                    LongName = (string)x.Attribute("longName")
                }).ToList()
            };
        }

        internal async Task<Models.Banner> GetBanner()
        {
            var answer = await Send(new BannerRequest());
            return new Models.Banner { Url = (string)answer.Attribute("url"), Image = (string)answer.Attribute("image") };
        }

        /// <summary>
        /// Fills the user's id, nickname, level and message settings from the server.
        /// </summary>
        internal async Task<User> Login(User user)
        {
            var answer = await Send(new LoginRequest(user));
            // The int casts throw if id or level is missing, while absent string attributes just
            // become null; the same object passed in is returned.
            user.UserID = (int)answer.Attribute("id");
            user.Nickname = (string)answer.Attribute("nickname");
            user.Level = (int)answer.Attribute("level");
            user.ReceiveEmails = ((string)answer.Attribute("emails")).ToBradarexBool();
            user.ReceiveNotifications = ((string)answer.Attribute("notifications")).ToBradarexBool();
            return user;
        }

        internal async Task<Form> GetForm(FormType type)
        {
            var answer = await Send(FormRequest.Get(type));
            using (var reader = answer.CreateReader())
            {
                var form = (Form)formSerializer.Deserialize(reader);
                // The type comes from the argument, replacing anything the XML gave, so the view
                // model knows how to submit this form.
                form.Type = type;
                return form;
            }
        }

        /// <summary>
        /// Only the error check matters here; the answer element of a successful submit is dropped.
        /// </summary>
        internal Task SendForm(User user, FormType type, Dictionary<int, string> data) => Send(FormRequest.Submit(user, type, data));

        internal async Task<List<Test>> GetTestDates(int level)
        {
            var answer = await Send(new CalendarRequest(level));
            return answer.Elements("test").Select(x => new Test
            {
                Date = parseDate((string)x.Attribute("date")),
                Level = (int)x.Attribute("level"),
                Done = ((string)x.Attribute("done")).ToBradarexBool()
            }).ToList();
        }

        /// <summary>
        /// Puts the test's questions, open or multiple choice, on it.
        /// </summary>
        internal async Task GetTest(Test test)
        {
            var answer = await Send(new GetTestRequest(test));
            // Cleared first, so loading the same test again replaces its questions instead of
            // adding duplicates.
            test.Questions.Clear();

            foreach (var element in answer.Elements("question"))
            {
                Question question;
                // Only the exact type "multiplechoice" gets options; any other or missing type
                // becomes an open question.
                if ((string)element.Attribute("type") == "multiplechoice")
                {
                    var multipleChoice = new MultipleChoiceQuestion();
                    foreach (var option in element.Elements("option"))
                    {
                        multipleChoice.AddOption(new Option { Number = (int)option.Attribute("number"), Text = (string)option.Attribute("text") });
                    }

                    question = multipleChoice;
                }
                else
                {
                    question = new OpenQuestion();
                }

                question.Number = (int)element.Attribute("number");
                question.Text = (string)element.Attribute("text");
                question.Test = test;
                test.Questions.Add(question);
            }
        }

        /// <summary>
        /// Sends the given answers; each question gets the server's answer and the test is done.
        /// </summary>
        internal async Task GradeTest(Test test)
        {
            var answer = await Send(new GradeTestRequest(test));

            foreach (var element in answer.Elements("answer"))
            {
                // First throws InvalidOperationException if an answer names a question the test
                // does not hold; questions without an answer element keep their previous Answer.
                var question = test.Questions.First(x => x.Number == (int)element.Attribute("question"));
                question.Answer = new Answer
                {
                    QuestionNumber = question.Number,
                    CorrectAnswer = (string)element.Attribute("correct"),
                    Explanation = (string)element.Attribute("explanation"),
                    Links = element.Elements("link").Select(parseLink).ToList()
                };
            }

            // Reached only after every answer was applied, so a failed send or lookup leaves Done
            // unchanged.
            test.Done = true;
        }

        public Task OpenWebsite(string url)
        {
            // Opening is synchronous; the completed task lets commands await it like the server
            // calls. A relative or malformed url makes the Uri constructor throw
            // UriFormatException.
            Device.OpenUri(new Uri(url));
            return Task.CompletedTask;
        }

        private static Link parseLink(XElement element)
        {
            // The page attribute decides the link kind, even when a url is present too.
            if (element.Attribute("page") != null)
            {
                return new BradarexLink { Text = (string)element.Attribute("text"), PageID = (int)element.Attribute("page") };
            }

            return new ExternalLink { Text = (string)element.Attribute("text"), URL = (string)element.Attribute("url") };
        }

        /// <summary>
        /// The invariant culture keeps parsing independent of the device locale; text in any other
        /// form throws FormatException.
        /// </summary>
        private static DateTime parseDate(string text) => DateTime.ParseExact(text, "yyyy-MM-dd", CultureInfo.InvariantCulture);
    }
}
