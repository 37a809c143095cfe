namespace PcManagerSharedLib
{
    /// <summary>
    /// A request from the control center to the web layer, sent as JSON inside a
    /// CommonBusinessMessage. Params carries the method's parameters, most often as JSON text.
    /// </summary>
    public class JsPcControlMessage
    {
        public long Id { get; set; }
        public string Method { get; set; }
        public object Params { get; set; }
    }
}
