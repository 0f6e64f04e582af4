/*
 * Plain result of an account check: a status plus an error text.
 */
using System;

namespace RalmeNo.GCommon.Contract.AccountManager.Object
{
    public class AccountValidateResultDto
    {
        public Result ResultStatus { get; set; }
        public string ErrorMessage { get; set; }
    }
}
