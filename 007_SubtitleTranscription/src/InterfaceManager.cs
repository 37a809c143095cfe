/*
 * Lazily created singleton that hands out the current UI and business implementations. The
 * constructor pairs UIFunctionImplement with BusinessImplement, and the public setters let callers
 * swap either one for every later GetInstance caller.
 */
namespace SubtitleTranscription
{
    public class InterfaceManager
    {
        private static InterfaceManager instance;

        private UIManager.IUIFunction _uiFunction;
        private WorkManager.IBusiness _businessFunction;

        public static InterfaceManager GetInstance()
        {
            if (instance == null)
            {
                instance = new InterfaceManager();
            }
            return instance;
        }
        private InterfaceManager()
        {
            _uiFunction = new UIManager.UIFunctionImplement();
            // Constructing BusinessImplement also sets up its native callback delegates and its
            // messenger handler.
            _businessFunction = new WorkManager.BusinessImplement();
        }

        public UIManager.IUIFunction UIFunction
        {
            get { return _uiFunction; }
            set { _uiFunction = value; }
        }

        public WorkManager.IBusiness BusinessFunction
        {
            get { return _businessFunction; }
            set { _businessFunction= value; }
        }
    }
}
