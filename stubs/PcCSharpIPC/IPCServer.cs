// Stand-in for PcCSharpIPC's pipe server (PcControlCenter's end of the clipboard pipe).
using System;
using System.IO.Pipes;
using System.Threading.Tasks;

namespace PcCSharpIPC
{
    /// <summary>
    /// One client at a time; when it goes away the server waits for the next one (a restarted clipboard process).
    /// </summary>
    public class IPCServer : IPCConnection, IAsyncDisposable
    {
        private NamedPipeServerStream _pipe;
        private bool _disposed;

        /// <summary>
        /// Returns once the pipe exists, so a client started afterwards finds it; clients are served in the background.
        /// </summary>
        public Task StartAsync(string pipeName)
        {
            _ = ServeAsync(pipeName, Create(pipeName));
            return Task.CompletedTask;
        }

        private async Task ServeAsync(string pipeName, NamedPipeServerStream pipe)
        {
            try
            {
                while (!_disposed)
                {
                    _pipe = pipe;
                    using (pipe)
                    {
                        await pipe.WaitForConnectionAsync();
                        await RunAsync(pipe);
                    }
                    pipe = Create(pipeName);
                }
            }
            catch (Exception ex) when (!_disposed)
            {
                PipeException?.Invoke(ex);
            }
        }

        /// <summary>
        /// Stops serving: closes the pipe (and with it the client's connection).
        /// </summary>
        public ValueTask DisposeAsync()
        {
            _disposed = true;
            _pipe?.Dispose();
            return ValueTask.CompletedTask;
        }

        private static NamedPipeServerStream Create(string pipeName) =>
            new(pipeName, PipeDirection.InOut, 1, PipeTransmissionMode.Byte, PipeOptions.Asynchronous);
    }
}
