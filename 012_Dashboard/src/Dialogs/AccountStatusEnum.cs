namespace Dashboard.Dialogs
{
    /// <summary>
    /// Which form the login dialog shows: sign in, or create an account.
    /// </summary>
    public enum AccountStatusEnum
    {
        ExistingAccount,
        NewAccount
    }
}
