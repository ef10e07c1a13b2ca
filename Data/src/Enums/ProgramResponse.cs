/*
 * Outcome codes for adding, starting, stopping, updating and deleting programs; IProgramResponse
 * pairs one with a list of ProgramValue entries.
 */
namespace Data.Enums;

public enum ProgramResponse
{
    /// <summary>
    /// Values are implicit from 0 in declaration order, so inserting or reordering a member
    /// renumbers every later one.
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
    ProgramsNoData,
    StartSuccess,
    StartErrorDefrosting,
    StartWaitingMode,
    StartError,
    StopSuccess,
    StopNoAction,
    StopError,
    Success,
    ErrorExists,
    Error,
    EditSaveSuccess,
    EditSaveError,
    DeleteSuccess,
    DeleteBlockEdge,
    DeleteError,
}
