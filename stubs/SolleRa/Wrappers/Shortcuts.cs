// STAND-IN (continued) for the SolleRa bridge: the keyboard shortcuts of the share desktop,
// clipboard list and AI search that the settings page sets, reads back and checks. The native
// side registers them as system hotkeys; here each is kept as its keys joined with "+", empty
// until set, and a combination is rejected when another of these shortcuts already holds it.
using System.Collections.Generic;
using System.Linq;

namespace SolleRa
{
    public enum ShortCutKeyInputStatesWrapper
    {
        kSwitchDesktopState,
        kSwitchRecentTaskState,
        kBackToPreviousState
    }

    public enum ClipboardShortCutKeyInputStatesWrapper
    {
        kSwitchClipboardSyncState
    }

    public enum SearchMgrShortCutKeyInputStatesWrapper
    {
        SearchMgrShortCutKeyInputStates_SwitchAISearch
    }

    /// <summary>All shortcuts of the bridge, by owner and state.</summary>
    internal static class ShortcutTable
    {
        private static readonly Dictionary<(string, int), string> _keys = new();

        public static string Join(params string[] keys) => string.Join("+", keys.Where(key => !string.IsNullOrEmpty(key)));

        public static string Get(string owner, int state)
        {
            lock (_keys)
            {
                return _keys.TryGetValue((owner, state), out string keys) ? keys : string.Empty;
            }
        }

        public static void Set(string owner, int state, string keys)
        {
            lock (_keys)
            {
                _keys[(owner, state)] = keys;
            }
        }

        public static void Clear(string owner)
        {
            lock (_keys)
            {
                foreach (var key in _keys.Keys.Where(key => key.Item1 == owner).ToList())
                {
                    _keys.Remove(key);
                }
            }
        }

        public static bool IsFree(string owner, int state, string keys)
        {
            lock (_keys)
            {
                return keys.Length > 0 && !_keys.Any(entry => entry.Key != (owner, state) && entry.Value == keys);
            }
        }
    }

    public partial class CLRDesktopManagerWrapper
    {
        private const string Owner = "desktop";
        private bool _screenShareOnTaskbar;
        private bool _screenShareTitle;
        private bool _canSupportWlan;

        public string GetShortCutKey(ShortCutKeyInputStatesWrapper state) => ShortcutTable.Get(Owner, (int)state);

        public void UpdateShortCutKey(ShortCutKeyInputStatesWrapper state, string key1, string key2) =>
            ShortcutTable.Set(Owner, (int)state, ShortcutTable.Join(key1, key2));

        public void ResetShortcuts() => ShortcutTable.Clear(Owner);

        public void ResetClipboardShortcuts() => ShortcutTable.Clear(ClrClipboardSyncWrapper.Owner);

        /// <summary>Whether the combination is free for the shortcut: held by no other one.</summary>
        public bool CheckShortcut(ShortCutKeyInputStatesWrapper state, string key1, string key2, string key3) =>
            ShortcutTable.IsFree(Owner, (int)state, ShortcutTable.Join(key1, key2, key3));

        public void SetScreenShareOnTaskbarSwitch(bool on) => _screenShareOnTaskbar = on;

        public bool GetScreenShareOnTaskbarSwitch() => _screenShareOnTaskbar;

        public void SetScreenShareTitleState(bool on) => _screenShareTitle = on;

        public bool GetScreenShareTitleState() => _screenShareTitle;

        public void SetCanSupportWlan(bool on) => _canSupportWlan = on;

        public bool GetCanSupportWlan() => _canSupportWlan;
    }

    public partial class ClrClipboardSyncWrapper
    {
        internal const string Owner = "clipboard";

        public string HandleGetShortCutKey(ClipboardShortCutKeyInputStatesWrapper state) => ShortcutTable.Get(Owner, (int)state);

        public void HandleUpdateShortCutKey(ClipboardShortCutKeyInputStatesWrapper state, string key1, string key2) =>
            ShortcutTable.Set(Owner, (int)state, ShortcutTable.Join(key1, key2));
    }

    public class CLRSearchManagerWrapper
    {
        private const string Owner = "search";
        private static readonly CLRSearchManagerWrapper _instance = new();

        public static CLRSearchManagerWrapper GetInstance() => _instance;

        public string GetShortCutKey(SearchMgrShortCutKeyInputStatesWrapper state) => ShortcutTable.Get(Owner, (int)state);

        public void UpdateShortCutKey(SearchMgrShortCutKeyInputStatesWrapper state, string key1, string key2, string key3) =>
            ShortcutTable.Set(Owner, (int)state, ShortcutTable.Join(key1, key2, key3));
    }
}
