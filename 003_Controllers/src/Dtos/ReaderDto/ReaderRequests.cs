/*
 * Request bodies: a command request adds PosId, and a card write adds chip, network, provider and
 * dump.
 */
namespace WorkerBusWayService.Dtos.ReaderDto
{
    public class SetCommandRequest : BaseRequest
    {
        public int PosId { get; set; }
    }

    public class CardWriteRequest : BaseRequest
    {
        public long Chip { get; set; }
        public long Network { get; set; }
        public long Provider { get; set; }
        public string? Dump { get; set; }
    }
}
