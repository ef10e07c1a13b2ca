namespace Data.Enums;

public enum ProgramResponse
{
    /// <summary>
    /// Members carry implicit values from zero in declaration order, so inserting one renumbers
    /// every later result.
    /// </summary>
    AddProgramOK,
    NonPrograms,
    ProgramStarted,
    OtherProgramAlreadyRunning,
    ProgramStartError,
    ProgramDelayedStartError,
    ProgramStoped,
    NoPermissionToStopProgram,
    ProgramStopError,
    DeleteProgramOK,
    CantDeleteRunningProgram,
    DeleteProgramError,
    AllSpaceUsed,
    AddProgramError,
    UpdateProgramOK,
    UpdateProgramError,
}
