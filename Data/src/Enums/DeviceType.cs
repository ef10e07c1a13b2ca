/*
 * Device model codes with explicit numbers. The sequence jumps from 11 to 19 and from 22 to 100,
 * so the values cannot be treated as contiguous indexes.
 */
namespace Data.Enums
{
    public enum DeviceType
    {
        None = 0,
        ILW = 1,
        CLW = 2,
        CLN = 3,
        SLW = 4,
        SLN = 5,
        SRW = 6,
        SRN = 7,
        CHL = 8,
        ZLN = 9,
        IL = 10,
        ST = 11,
        KK = 19, // sterylizator K-K-1 and K-K-2
        Thermomat = 20,
        RT = 21,
        FreezersThermostaticLogger400DID = 22,
        IncuLine = 100
    }
}
