/*
 * Carries a success flag and a message out of business operations; BusinessResult sets both once
 * in its constructor.
 */
namespace SoldeVex.Mobile.Business
{
    public interface IResult
    {
        bool IsSuccess { get; }
        string Message { get; }
    }

    public class BusinessResult : IResult
    {
        public BusinessResult(bool isSuccess, string message)
        {
            IsSuccess = isSuccess;
            Message = message;
        }

        public bool IsSuccess { get; private set; }
        public string Message { get; private set; }
    }
}
