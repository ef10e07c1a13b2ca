/*
 * Defines a user record, and a response wrapper that pairs a UsersResponse code with a list of
 * such records. UserResponseClass implements IUserResponse and UserValue implements IUser, and
 * both only store what is assigned. UserValue keeps the role twice: the current role, and
 * BeforeEditUserRole as a separate field that changing UserRole does not touch, so a caller that
 * needs both must set each one.
 */
using Data.Enums;
using Data.Users;
using Data.Users.Enums;
using Data.View;
using System.Collections.Generic;

namespace Data
{
    public class UserResponseClass : IUserResponse
    {
        UsersResponse usersResponse;
        /// <summary>
        /// Null until assigned; the setter stores the given list reference, so later changes to
        /// that list show through UsersList.
        /// </summary>
        IList<UserValue> userList;

        public UserResponseClass()
        {

        }

        /// <summary>
        /// Holds the enum's zero value until assigned.
        /// </summary>
        public UsersResponse Response
        {
            get
            {
                return this.usersResponse;
            }
            set
            {
                this.usersResponse = value;
            }
        }

        public IList<UserValue> UsersList
        {
            get
            {
                return this.userList;
            }
            set
            {
                this.userList = value;
            }
        }
    }

    namespace Users
    {
        public class UserValue : IUser
        {
            private int id;
            private UserRole userRole;
            private string name;
            /// <summary>
            /// Stored and returned exactly as assigned.
            /// </summary>
            private string password;
            /// <summary>
            /// A nullable byte: null until set, otherwise 0..255.
            /// </summary>
            private byte? numberOfPrograms;
            /// <summary>
            /// Not updated by the UserRole setter; it holds whatever was last assigned to
            /// BeforeEditUserRole.
            /// </summary>
            private UserRole beforeEditUserRole;

            public UserValue()
            {

            }

            public int Id
            {
                get
                {
                    return this.id;
                }
                set
                {
                    this.id = value;
                }
            }

            public UserRole UserRole
            {
                get
                {
                    return this.userRole;
                }
                set
                {
                    this.userRole = value;
                }
            }

            public string Name
            {
                get
                {
                    return this.name;
                }
                set
                {
                    this.name = value;
                }
            }

            public string Password
            {
                get
                {
                    return this.password;
                }
                set
                {
                    this.password = value;
                }
            }

            public byte? NumberOfPrograms
            {
                get
                {
                    return this.numberOfPrograms;
                }
                set
                {
                    this.numberOfPrograms = value;
                }
            }

            public UserRole BeforeEditUserRole
            {
                get
                {
                    return this.beforeEditUserRole;
                }
                set
                {
                    this.beforeEditUserRole = value;
                }
            }
        }
    }
}
