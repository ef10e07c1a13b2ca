/*
 * Result contract for user operations: a UsersResponse code plus a list of UserValue entries.
 */
using Data.Users;
using System.Collections.Generic;
using Data.Users.Enums;

namespace Data.View;

public interface IUserResponse
{
    UsersResponse Response { get; set; }
    IList<UserValue> UsersList { get; set; }
}
