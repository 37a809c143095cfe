// STAND-IN for PrivacyClrWrapper.PrivacyController of the C++/CLI bridge: the background service
// keeps each app's consent to its privacy terms (by app name and version), and shows the account
// service's own consent dialog. Here the consents given and refused in this process are kept;
// the account service (app id 2) is another product's, its dialog is not shown and its consent is
// never given.
using System.Collections.Generic;

namespace PrivacyClrWrapper
{
    public class PrivacyController
    {
        private static readonly PrivacyController _instance = new();
        private readonly Dictionary<string, string> _accepted = new();
        private readonly object _lock = new();

        public static PrivacyController GetInstance() => _instance;

        public bool AcceptPrivacy(string app_id, string version)
        {
            lock (_lock)
            {
                _accepted[app_id] = version;
            }
            return true;
        }

        public bool RefusePrivacy(string app_id)
        {
            lock (_lock)
            {
                _accepted.Remove(app_id);
            }
            return true;
        }

        /// <summary>Whether the app accepted the terms of this version (any version when empty).</summary>
        public bool IsAuthorizated(string app_id, string version)
        {
            lock (_lock)
            {
                return _accepted.TryGetValue(app_id, out string accepted) && (string.IsNullOrEmpty(version) || accepted == version);
            }
        }

        /// <summary>The account service's consent, given only in its own dialog.</summary>
        public bool IsAuthorizated(int service_app_id, string version) => false;

        public bool NeedShowMiServiceAuthorization() => !IsAuthorizated(MiServiceAppId, string.Empty);

        /// <summary>The account service's dialog belongs to that service; nothing is shown here.</summary>
        public static void ShowMiServiceAuthorization()
        {
        }

        private const int MiServiceAppId = 2;
    }
}
