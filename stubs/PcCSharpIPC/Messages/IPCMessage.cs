// Stand-in for PcCSharpIPC: one call of a service method as it travels over the pipe (one JSON line).
using System.Text.Json;

namespace PcCSharpIPC.Messages
{
    public class IPCMessage
    {
        /// <summary>
        /// Full name of the interface the call is made on.
        /// </summary>
        public string Service { get; set; }

        public string Method { get; set; }

        public JsonElement[] Args { get; set; }
    }
}
