/*
 * Start modes stored as a single byte, with explicit values 0, 1 and 2.
 */
namespace Data.Enums;

public enum StartProgramType : byte
{
    Auto = 0x00,
    Delay = 0x01,
    SevenDay = 0x02
}
