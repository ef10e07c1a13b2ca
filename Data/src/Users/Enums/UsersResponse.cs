/*
 * Outcome codes for adding, updating and deleting users; IUserResponse pairs one with a list of
 * UserValue entries.
 */
namespace Data.Users.Enums
{
    public enum UsersResponse
    {
        /// <summary>
        /// Values are implicit from 0 in declaration order, so adding or reordering a member shifts
        /// every later code.
        /// </summary>
        AddUserOK,
        NoneUsers,
        DeleteUserOK,
        CantDeleteUserOfRunningProgram,
        DeleteUserError,
        AllSpaceUsed,
        AddUserError,
        UpdateUserOK,
        UpdateUserError,
        NoProgramsToSet,
        NumberOfProgramToLow,
        UpdateUserFailed,
        OnlyOneAdminAccountLeft,
        UsersNoData,
        AddSuccess,
        IdExists,
        AddError,
        UpdateSuccess,
        UpdateNotFound,
        UpdateErrorLogged,
        UpdateEditor,
        UpdateError,
        DeleteSuccess,
        DeleteNotFound,
        DeleteError
    }
}
