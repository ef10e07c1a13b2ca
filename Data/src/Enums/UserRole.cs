/*
 * User roles numbered implicitly 0 to 3, so an unset UserRole is User.
 */
namespace Data.Enums;

public enum UserRole
{
    User,
    Admin,
    Service,
    Production
}
