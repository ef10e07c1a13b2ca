namespace Data.Enums
{
    /// <summary>
    /// The numeric order matters; 0 is used for the connection failure.
    /// </summary>
    public enum LoginResponse
    {
        ConnectError = 0,
        SomeoneLoggedLocally = 1,
        SomeoneLoggedRemotely = 2,
        LoggedOK = 3,
        LoggedAsUser = 4,
        LoggedAsAdmin = 5,
        /// <summary>
        /// if someone logged as admin then not admin try to login
        /// </summary>
        NoPermisionToLogin = 6,
        Success = 7,
        AdministratorLogin = 8,
        ErrorIncorrectDetails = 9,
        ErrorLimit = 10,
        UnknownResponse = 11,
        ErrorConnectNetwork = 12
    }
}
