// STAND-IN for PipeClrWrapper.PipeClient, the client of the plugin host's named pipe, over
// System.IO.Pipes. A message travels as one frame: its ActionType and the payload's length
// (4 bytes each, little-endian), then the payload. The client connects in the background, keeps
// reconnecting until stopped, and hands on each frame it reads whole.
using System;
using System.Buffers.Binary;
using System.IO;
using System.IO.Pipes;
using System.Threading;
using System.Threading.Tasks;

namespace PipeClrWrapper
{
    public enum ActionType
    {
        Command = 1
    }

    public class PipeClient
    {
        private const string PipePrefix = @"\\.\pipe\";
        private const int HeaderSize = 8;
        private readonly string _pipeName;
        private readonly object _writeLock = new();
        private CancellationTokenSource _cts;
        private NamedPipeClientStream _stream;

        public event Action OnConnected;
        public event Action OnDisconnected;
        public event Action<byte[]> OnDataReceived;

        public PipeClient(string pipeName)
        {
            _pipeName = pipeName.StartsWith(PipePrefix, StringComparison.OrdinalIgnoreCase) ? pipeName.Substring(PipePrefix.Length) : pipeName;
        }

        public void Start()
        {
            if (_cts != null)
            {
                return;
            }
            _cts = new CancellationTokenSource();
            CancellationToken token = _cts.Token;
            Task.Run(() => RunAsync(token));
        }

        public void Stop()
        {
            _cts?.Cancel();
            _cts = null;
            _stream?.Dispose();
        }

        /// <summary>The payload of a frame that OnDataReceived handed on.</summary>
        public byte[] GetProtoData(byte[] data) => data.AsSpan(HeaderSize).ToArray();

        /// <summary>False when not connected or the write fails.</summary>
        public bool SendByteArrayWithType(ActionType type, byte[] data)
        {
            var frame = new byte[HeaderSize + data.Length];
            BinaryPrimitives.WriteInt32LittleEndian(frame, (int)type);
            BinaryPrimitives.WriteInt32LittleEndian(frame.AsSpan(4), data.Length);
            data.CopyTo(frame, HeaderSize);
            try
            {
                lock (_writeLock)
                {
                    if (_stream == null || !_stream.IsConnected)
                    {
                        return false;
                    }
                    _stream.Write(frame);
                    _stream.Flush();
                }
                return true;
            }
            catch (IOException)
            {
                return false;
            }
            catch (ObjectDisposedException)
            {
                return false;
            }
        }

        private async Task RunAsync(CancellationToken token)
        {
            while (!token.IsCancellationRequested)
            {
                var stream = new NamedPipeClientStream(".", _pipeName, PipeDirection.InOut, PipeOptions.Asynchronous);
                try
                {
                    await stream.ConnectAsync(token);
                    _stream = stream;
                    OnConnected?.Invoke();
                    var header = new byte[HeaderSize];
                    while (await stream.ReadAtLeastAsync(header, HeaderSize, false, token) == HeaderSize)
                    {
                        var frame = new byte[HeaderSize + BinaryPrimitives.ReadInt32LittleEndian(header.AsSpan(4))];
                        header.CopyTo(frame, 0);
                        if (await stream.ReadAtLeastAsync(frame.AsMemory(HeaderSize), frame.Length - HeaderSize, false, token) != frame.Length - HeaderSize)
                        {
                            break;
                        }
                        OnDataReceived?.Invoke(frame);
                    }
                    OnDisconnected?.Invoke();
                }
                catch (OperationCanceledException)
                {
                }
                catch (IOException)
                {
                    OnDisconnected?.Invoke();
                }
                catch (ObjectDisposedException)
                {
                }
                finally
                {
                    stream.Dispose();
                }
                if (!token.IsCancellationRequested)
                {
                    await Task.Delay(1000, token).ContinueWith(_ => { });
                }
            }
        }
    }
}
