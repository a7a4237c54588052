// Stand-in for the applet framework's Result: the outcome of a call; + keeps the worse of two.
using System;

namespace Welririx.Core
{
    public enum ResultSeverity { Success, Error }

    public class Result
    {
        public static readonly Result Success = new Result(null, 0, ResultSeverity.Success, null);
        public Result(Object p_oSource, long p_lCode, ResultSeverity p_enmSeverity, string p_sMessage)
        {
            IsSuccess = p_enmSeverity != ResultSeverity.Error;
            Message = p_sMessage;
        }

        public Boolean IsSuccess { get; }
        public string Message { get; }

        public static Result operator +(Result p_cLeft, Result p_cRight) => p_cLeft.IsSuccess ? p_cRight : p_cLeft;
    }
}
