/*
 * Base for the reader requests, carrying the shared company identifier.
 */
namespace WorkerBusWayService.Dtos
{
    public class BaseRequest
    {
        public int CompanyId { get; set; }
    }
}
