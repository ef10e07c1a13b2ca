/*
 * Holds a compensation mode with a byte baud-rate id and limit.
 */
using System;
using Data.Enums;

namespace Data
{
    public class Compensation
    {
        public CompensationMode Mode { get; set; }
        public Byte BaudrateId { get; set; }
        public Byte Limit { get; set; }
    }
}
