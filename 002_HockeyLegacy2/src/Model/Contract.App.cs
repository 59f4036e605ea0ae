namespace Hockey_Legacy_2.Model
{
    public partial class Contract
    {
        // A real deal still running, not a qualifying offer waiting for an answer
        public bool Signed
        {
            // A contract set by SetToRFA keeps Lenght 1, so only Temporary excludes it.
            get { return !IsExpired && !Temporary; }
        }
    }
}
