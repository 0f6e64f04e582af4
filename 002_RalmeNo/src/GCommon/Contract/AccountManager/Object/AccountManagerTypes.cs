/*
 * Declares the Result and AccountType enums, neither with any value.
 */
namespace RalmeNo.GCommon.Contract.AccountManager.Object
{
    public enum Result
    {
    }

    public enum AccountType
    {
    }
}
