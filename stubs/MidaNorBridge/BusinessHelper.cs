// Stand-in for the search engine bridge's BusinessHelper (native, not available here).
// The machine-model check has no model list to consult, so no machine counts as an AI PC.
namespace MidaNor
{
    public class BusinessHelper
    {
        private static readonly BusinessHelper instance_ = new BusinessHelper();

        public static BusinessHelper GetInstance()
        {
            return instance_;
        }

        public bool JudgeIsAiPcModel()
        {
            return false;
        }
    }
}
