using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using Bradarex.AndroidDevice;
using Bradarex.Server;
using CalroLio.Bradarex.Spellen.Droid;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CalroLio.Bradarex.Tests
{
    /// <summary>
    /// The app on the device stand-in, talking to its own replacement server on a free port.
    /// </summary>
    public sealed class Phone : IDisposable
    {
        /// <summary>
        /// These credentials are what AddUser stores, as the server's hash, and what the
        /// constructor logs in with.
        /// </summary>
        public const string Email = "anna@example.org";
        public const string Password = "geheim1";

        /// <summary>
        /// Collects all device output; take empties it after each read, and Restart hands the same
        /// writer to the new device.
        /// </summary>
        private readonly StringWriter output = new StringWriter();
        private AndroidDevice device;

        public BradarexServer Server { get; }

        /// <summary>What the device printed for the last command.</summary>
        public string Screen { get; private set; }

        public Phone(bool loggedIn = false, int level = 1, string dataFile = null)
        {
            // The server is started and the app's address is set before the device starts.
            Server = new BradarexServer(FreePort(), dataFile);
            Server.Start();
            App.ServerUrl = Server.Address;
            device = AndroidDevice.Start(output);
            Screen = take();
            if (loggedIn)
            {
                AddUser(level);
                LogIn(Email, Password);
            }
        }

        /// <summary>
        /// Port 0 lets the OS pick a free port; the listener is stopped so the server can bind that
        /// port next.
        /// </summary>
        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public User AddUser(int level = 1)
        {
            // Ids follow the list length, so the first user gets 1; a second call adds another
            // user with the same email.
            var user = new User { Id = Server.Users.Count + 1, Email = Email, Nickname = "anna", PasswordHash = BradarexServer.Hash(Password), Level = level };
            Server.Users.Add(user);
            return user;
        }

        public string LogIn(string email, string password)
        {
            Type("E-mailadres", email);
            Type("Wachtwoord", password);
            return Tap("button: Inloggen");
        }

        /// <summary>Stops the app and starts it again on the same files.</summary>
        public string Restart()
        {
            device.Run("quit");
            // The new device reuses the old files directory, so whatever the app saved survives
            // the restart.
            device = AndroidDevice.Start(output, device.FilesDir);
            return Screen = take();
        }

        public string Run(string command)
        {
            device.Run(command);
            return Screen = take();
        }

        /// <summary>The number of the first element whose line holds the text.</summary>
        public int Number(string text, int skip = 0)
        {
            // Element lines start with a number and a space, so "12 button: Inloggen" gives 12.
            // Skip picks a later match, and no match fails the test with the whole screen in the
            // message.
            var line = Screen.Split('\n').Where(x => Regex.IsMatch(x, @"^\d+ ") && x.Contains(text)).Skip(skip).FirstOrDefault()
                ?? throw new Xunit.Sdk.XunitException($"No '{text}' on the screen:\n{Screen}");
            return int.Parse(line.Split(' ')[0]);
        }

        public string Tap(string text, int skip = 0) => Run($"tap {Number(text, skip)}");

        public string Type(string text, string value) => Run($"type {Number("entry: " + text)} {value}");

        public string Answer(string button) => Run($"answer {button}");

        /// <summary>
        /// Only the server is disposed; the device is left running.
        /// </summary>
        public void Dispose() => Server.Dispose();

        private string take()
        {
            var text = output.ToString();
            output.GetStringBuilder().Clear();
            // A "crash:" anywhere in the output fails the test at the command that caused it.
            Assert.DoesNotContain("crash:", text);
            return text;
        }
    }
}
