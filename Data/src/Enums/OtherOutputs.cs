/*
 * Extra segment outputs stored in a byte, where UVA is bit 1 and UVB is bit 2.
 */
namespace Data.Enums
{
    public enum OtherOutputs:byte
    {
        None = 0,
        SegmentUVA = 1,
        SegmentUVB = 2,
    }
}
