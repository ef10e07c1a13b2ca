/*
 * Three modes numbered 0 to 2. Disabled is 2, so a default-initialized value reads as Measure.
 */
namespace Data.Enums
{
    public enum CompensationMode
    {
        Measure = 0,
        Compensation = 1,
        Disabled = 2
    }
}
