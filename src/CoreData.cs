/*
 * Event calls its subscribed handlers with its fixed sender and empty args. Promise hands its
 * value to callbacks queued before Resolve, or calls them at once if added after.
 */
namespace HyperCasual.Core.Data;

public class Event(object sender)
{
    System.EventHandler handlers;

    public void Subscribe(System.EventHandler handler) => handlers += handler;

    public void Invoke() => handlers?.Invoke(sender, System.EventArgs.Empty);
}

public class Promise<T>
{
    System.Action<T> callbacks;
    bool resolved;
    T value;

    public void Done(System.Action<T> callback)
    {
        if (resolved) { callback(value); }
        else { callbacks += callback; }
    }

    public void Resolve(T value)
    {
        this.value = value;
        resolved = true;
        callbacks?.Invoke(value);
    }
}
