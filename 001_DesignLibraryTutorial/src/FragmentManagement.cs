namespace DesignLibrary_Tutorial
{
    /// <summary>
    /// PUBLIC_ID is copied from Link.FreeAgentID at compile time.
    /// </summary>
    public static class FragmentManagement
    {
        // The team of the players nobody owns: the free agents.
        public const int PUBLIC_ID = Link.FreeAgentID;
    }
}
