/*
 * Response bodies for command, card read and card write calls. Each carries Success and an
 * ErrorMessage, then its own fields: a PosKey, the card's chip, network, provider and dump, or the
 * written dump and a ResultId.
 */
namespace WorkerBusWayService.Dtos.ReaderDto
{
    public class SetCommandResponse
    {
        public bool Success { get; set; }
        public string? ErrorMessage { get; set; }
        public string? PosKey { get; set; }
    }

    public class CardReadResponse
    {
        public bool Success { get; set; }
        public string? ErrorMessage { get; set; }
        public long Chip { get; set; }
        public long Network { get; set; }
        public long Provider { get; set; }
        public string? Dump { get; set; }
    }

    public class CardWriteResponse
    {
        public bool Success { get; set; }
        public string? ErrorMessage { get; set; }
        public string? Dump { get; set; }
        public string? ResultId { get; set; }
    }
}
