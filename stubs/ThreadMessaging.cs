// Stands in for the outside ThreadMessaging library: a channel between threads whose Read
// waits until another thread writes.
namespace ThreadMessaging
{
    using System.Collections.Concurrent;

    public class ThreadChannel
    {
        private readonly BlockingCollection<object> queue = new BlockingCollection<object>();

        public void Write(object item)
        {
            queue.Add(item);
        }

        public object Read()
        {
            return queue.Take();
        }
    }
}
