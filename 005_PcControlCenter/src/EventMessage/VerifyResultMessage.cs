/*
 * Message pairing an IdHash string with a MiracastVerifyResultWrapper result.
 */
using SolleRa;

namespace PcControlCenter.EventMessage
{
    public class VerifyResultMessage
    {
        public string IdHash { get; set; }
        public MiracastVerifyResultWrapper Result { get; set; }
    }
}
