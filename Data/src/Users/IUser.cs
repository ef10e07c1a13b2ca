/*
 * User record contract; NumberOfPrograms is a nullable byte, holding 0 to 255 or no value.
 */
using Data.Enums;

namespace Data.Users;

public interface IUser
{
    int Id { get; set; }

    UserRole BeforeEditUserRole { get; set; }

    UserRole UserRole { get; set; }

    string Name { get; set; }

    string Password { get; set; }

    byte? NumberOfPrograms { get; set; }
}
