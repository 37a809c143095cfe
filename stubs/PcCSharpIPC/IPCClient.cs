// Stand-in for PcCSharpIPC's pipe client (the clipboard window's end of the clipboard pipe).
using System.IO.Pipes;
using System.Threading.Tasks;

namespace PcCSharpIPC
{
    public class IPCClient : IPCConnection
    {
        /// <summary>
        /// Waits until the server's pipe accepts, then serves it in the background.
        /// </summary>
        public async Task ConnectAsync(string pipeName)
        {
            var pipe = new NamedPipeClientStream(".", pipeName, PipeDirection.InOut, PipeOptions.Asynchronous);
            await pipe.ConnectAsync();
            _ = RunAsync(pipe);
        }
    }
}
