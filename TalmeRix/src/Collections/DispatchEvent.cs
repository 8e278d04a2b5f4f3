using System;
using System.Collections.Generic;
using System.Windows.Threading;

namespace TalmeRix.Collections
{
    /// <summary>
    /// The handlers of an event, each called on the thread of the dispatcher it was added on, so
    /// a collection changed on a worker thread updates the screens bound to it safely.
    /// </summary>
    public class DispatchEvent
    {
        private readonly List<KeyValuePair<Delegate, Dispatcher>> Handlers = new List<KeyValuePair<Delegate, Dispatcher>>();

        public void Add(Delegate Handler)
        {
            if (Handler != null)
                Handlers.Add(new KeyValuePair<Delegate, Dispatcher>(Handler, Dispatcher.CurrentDispatcher));
        }

        public void Remove(Delegate Handler)
        {
            int Index = Handlers.FindIndex(h => h.Key == Handler);
            if (Index >= 0)
                Handlers.RemoveAt(Index);
        }

        public void Fire(object Sender, EventArgs E)
        {
            foreach (KeyValuePair<Delegate, Dispatcher> Handler in Handlers.ToArray())
            {
                if (Handler.Value.CheckAccess())
                    Handler.Key.DynamicInvoke(Sender, E);
                else
                    Handler.Value.Invoke(Handler.Key, Sender, E);
            }
        }
    }
}
