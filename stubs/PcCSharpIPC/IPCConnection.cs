// Stand-in for PcCSharpIPC: what the server and the client share — the services each end registers, the proxies
// to the other end's services, and the loop that reads calls from the pipe and runs them.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Threading.Tasks;
using PcCSharpIPC.Instances;
using PcCSharpIPC.Messages;

namespace PcCSharpIPC
{
    public abstract class IPCConnection
    {
        private readonly Dictionary<string, (Type Contract, object Service)> services = new();
        private readonly object writeLock = new();
        private StreamWriter writer;

        public Action PipeConntected { get; set; }

        public Action PipeDisConntected { get; set; }

        public Action<Exception> PipeException { get; set; }

        /// <summary>
        /// Makes <paramref name="service"/> answer the calls the other end makes on <typeparamref name="T"/>.
        /// </summary>
        public void RegisterService<T>(T service) where T : class
        {
            services[typeof(T).FullName] = (typeof(T), service);
        }

        /// <summary>
        /// A proxy to the other end's <typeparamref name="T"/>; it stays usable across reconnections.
        /// </summary>
        public T GetService<T>() where T : class
        {
            var proxy = DispatchProxy.Create<T, ServiceProxy>();
            var serviceProxy = (ServiceProxy)(object)proxy;
            serviceProxy.Connection = this;
            serviceProxy.ServiceName = typeof(T).FullName;
            return proxy;
        }

        internal void Send(IPCMessage message)
        {
            try
            {
                lock (writeLock)
                {
                    if (writer == null)
                    {
                        throw new IOException($"{message.Service}.{message.Method}: pipe not connected");
                    }
                    writer.WriteLine(JsonSerializer.Serialize(message));
                }
            }
            catch (Exception ex)
            {
                PipeException?.Invoke(ex);
            }
        }

        /// <summary>
        /// Serves a connected pipe until the other end closes it.
        /// </summary>
        protected async Task RunAsync(PipeStream pipe)
        {
            using var reader = new StreamReader(pipe);
            lock (writeLock)
            {
                writer = new StreamWriter(pipe) { AutoFlush = true };
            }
            PipeConntected?.Invoke();
            try
            {
                string line;
                while ((line = await reader.ReadLineAsync()) != null)
                {
                    Dispatch(line);
                }
            }
            catch (IOException ex)
            {
                PipeException?.Invoke(ex);
            }
            finally
            {
                lock (writeLock)
                {
                    writer = null;
                }
                PipeDisConntected?.Invoke();
            }
        }

        private void Dispatch(string line)
        {
            try
            {
                var message = JsonSerializer.Deserialize<IPCMessage>(line);
                if (!services.TryGetValue(message.Service, out var entry))
                {
                    throw new InvalidOperationException($"No service registered for {message.Service}");
                }
                var method = entry.Contract.GetMethod(message.Method);
                var args = method.GetParameters().Select((p, i) => message.Args[i].Deserialize(p.ParameterType)).ToArray();
                method.Invoke(entry.Service, args);
            }
            catch (Exception ex)
            {
                PipeException?.Invoke(ex is TargetInvocationException { InnerException: not null } ? ex.InnerException : ex);
            }
        }
    }
}
