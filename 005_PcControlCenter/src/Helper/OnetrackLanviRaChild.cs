
/*
 * Declares an empty public class that has no members or behavior.
 */
namespace PcControlCenter.Helper
{
    public class OnetrackLanviRaChild
    {
    }
}
