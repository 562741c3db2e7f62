namespace CCam
{
    public static class ClientEvents
    {
        public enum Events
        {
            Connected,
            Disconnected
        }

        public class EventArgs
        {
            public Events EventType;

            public EventArgs(Events EventType, object Arg)
            {
                this.EventType = EventType;
            }
        }
    }
}
