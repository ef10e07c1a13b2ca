/*
 * Program phases. The number 2 is unused, so the values run 0, 1 and then 3 to 7.
 */
namespace Data.Enums
{
    public enum ProfilePhase
    {
        NonRunningProgram = 0,
        Delay = 1,
        AchievingSetValue = 3,
        SetValueAchieved = 4,
        DelayedStart = 5,
        ProgramEnded = 6,
        Freeze = 7,
    }
}
