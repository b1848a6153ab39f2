/*
 * Generic server error shape: status, message, details and a typed value.
 */
namespace DATEN
{
    public class ServerErrorResponse<TValue>
    {
        public int Status { get; set; }

        public string Message { get; set; }

        public string MoreInfo { get; set; }

        public TValue Value { get; set; }
    }
}
