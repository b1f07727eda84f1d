/*
 * Asynchronous error logging from either a text message or an exception.
 */
namespace Logger.Library
{
    public interface ILogger
    {
        Task LogError( string message );
        Task LogError( Exception ex );
    }
}
