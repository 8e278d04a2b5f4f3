using TalmeRix.Receiver;
namespace Concept
{
    /// <summary>
    /// Callback signature that carries the outcome of finished work.
    /// </summary>
    public delegate void CompletedHandler(object o, WorkCompleted e);
}
