// Stand-in for PcCSharpIPC: the object GetService<T> hands out; each call of it is sent to the other end of the pipe.
using System.Linq;
using System.Reflection;
using System.Text.Json;
using PcCSharpIPC.Messages;

namespace PcCSharpIPC.Instances
{
    /// <summary>
    /// Calls are one-way: the contracts carried here return nothing, so the proxy does not wait for the other end.
    /// </summary>
    public class ServiceProxy : DispatchProxy
    {
        internal IPCConnection Connection { get; set; }

        internal string ServiceName { get; set; }

        protected override object Invoke(MethodInfo targetMethod, object[] args)
        {
            var parameters = targetMethod.GetParameters();
            Connection.Send(new IPCMessage
            {
                Service = ServiceName,
                Method = targetMethod.Name,
                Args = parameters.Select((p, i) => JsonSerializer.SerializeToElement(args[i], p.ParameterType)).ToArray()
            });
            return null;
        }
    }
}
