namespace renbetro.Base;

/// <summary>An event's sender and arguments, handed to a command as one parameter.</summary>
public class EventParameterObject
{
    public object Sender { get; }

    public EventArgs EventArgs { get; }

    public EventParameterObject(object sender, EventArgs eventArgs)
    {
        Sender = sender;
        EventArgs = eventArgs;
    }
}
