/*
 * Three control states numbered 0 to 2, with Idle as the default zero value.
 */
namespace Data.Enums
{
    public enum ProgramControl
    {
        Idle = 0,
        Heating = 1,
        Cooling = 2
    }
}
