/*
 * Reply data for a CommonBusinessMessage: parameter text, product model and success flag.
 */
namespace PcControlCenter.EventMessage
{
    public class Business
    {
        public string Param { get; set; }
        public string ProductModel = string.Empty;
        public bool Success = false;

    }
}
