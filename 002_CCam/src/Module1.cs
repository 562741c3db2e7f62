namespace CCam
{
    public static class Module1
    {
        public enum Events
        {
            Connected,
            Disconnected
        }

        public class EventArgs
        {
            public Events EventT;

            public EventArgs(Events EventT, object Arg)
            {
                this.EventT = EventT;
            }
        }
    }
}
