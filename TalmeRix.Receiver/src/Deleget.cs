using TalmeRix.Receiver;
namespace TalmeRix.Receiver
{
    /// <summary>
    /// Callback signature that carries the outcome of finished work.
    /// </summary>
    public delegate void CompletedHandler(object o, WorkCompleted e);

    public delegate void ErrorHandler(object o, ErrorArrguments e);

    /// <summary>Raised when the service's work fails, with its message.</summary>
    public class ErrorArrguments : System.EventArgs
    {
        public ErrorArrguments(string Message)
        {
            this.Message = Message;
        }

        public string Message { get; private set; }
    }
}
