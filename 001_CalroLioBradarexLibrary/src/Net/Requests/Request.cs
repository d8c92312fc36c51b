/*
 * Collects the name-value pairs sent to the server and encodes them as a URL-encoded form body.
 * The constructor records action, subaction, app ID and app version; subclasses add their own
 * values through the protected indexer, and the async Append methods add device identifiers. The
 * static DeviceInfo must be set before any request is built, since the constructor reads it.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using CalroLio.Bradarex.Library.Exceptions;
using CalroLio.Bradarex.Library.Interfaces.DependencyServices;

namespace CalroLio.Bradarex.Library.Net.Requests
{
    /// <summary>Request parent class.</summary>
    internal abstract class Request
    {
        #region Fields

        private const string ANDROID = "Android";

        private const string IOS = "iOS";
        private const string UWP = "UWP";

        private const string ACTION = "ACTION";
        private const string SUBACTION = "SUBACTION";

        /// <summary>
        /// Holds every posted value, including the action and subaction under their own keys.
        /// </summary>
        private Dictionary<string, string> postVariables;

        private static IDeviceInfo deviceInfo;

        /// <summary>
        /// Returns the value of the specificied variable.
        /// </summary>
        protected string this[string variable]
        {
            get
            {
                // Reading a variable that was never set throws KeyNotFoundException; setting one
                // twice keeps the last value.
                return postVariables[variable];
            }
            set
            {
                postVariables[variable] = value;
            }
        }

        /// <summary>User action aimed to used for the table of contents in the web server.</summary>
        internal string Action
        {
            get
            {
                return this[ACTION];
            }
        }

        /// <summary>Underlying specification of <see cref="Action"/>.</summary>
        internal string SubAction
        {
            get
            {
                return this[SUBACTION];
            }
        }

        /// <summary>API for getting the device visual information. (See <see cref="IDeviceInfo"/>).</summary>
        internal static IDeviceInfo DeviceInfo
        {
            get
            {
                // Fails fast with a BradarexException instead of returning null.
                if (deviceInfo == null)
                {
                    throw new BradarexException($"The {nameof(Request)}.{nameof(DeviceInfo)} should be set before making requests that require it.");
                }

                return deviceInfo;
            }

            set
            {
                deviceInfo = value;
            }
        }

        #endregion

        #region Constructors

        /// <summary>Request parent class.</summary>
        /// <param name="action">General action.</param>
        /// <param name="subaction">Underlying specification of <paramref name="action"/>.</param>
        public Request(string action, string subaction)
        {
            postVariables = new Dictionary<string, string>();

            // Action and subaction are set first, so every request carries them among its posted
            // fields.
            this[ACTION] = action;
            this[SUBACTION] = subaction;

            this[PostVariables.AppID] = GetAppID();
            this[PostVariables.AppVersion] = DeviceInfo.AppVersion.Name;
        }

        #endregion

        public FormUrlEncodedContent AsFormUrlEncodedContent()
        {
            // Encodes the variables present at call time; values appended later are left out, so
            // the Append methods must be awaited first.
            return new FormUrlEncodedContent(postVariables);
        }

        /// <summary>
        /// Converts a given device platform to an AppID.
        /// </summary>
        private string GetAppID()
        {
            // Matches the platform string exactly: Android and iOS map to their app IDs, and any
            // other platform throws NotImplementedException.
            switch (deviceInfo.Platform)
            {
                case ANDROID:
                    return AppIds.Android;
                case IOS:
                    return AppIds.IOs;
                default:
                    throw new NotImplementedException($"Platform is not implemented for runtime platform '{DeviceInfo.Platform}'.");
            }
        }

        internal async Task AppendFirebaseDeviceID()
        {
            // Awaits the device service and stores the result under deviceId, replacing any
            // earlier value.
            this[PostVariables.DeviceID] = await DeviceInfo.GetFirebaseDeviceID();
        }

        internal async Task AppendFirebaseToken()
        {
            // The Firebase token is posted under the apiId key.
            this[PostVariables.APIID] = await DeviceInfo.GetFirebaseToken();
        }

        #region Inclosures

        private sealed class AppIds
        {
            public const string Android = "ANDROID_APP_ID";
            public const string IOs = "IOS_APP_ID";
        }

        #endregion
    }
}
