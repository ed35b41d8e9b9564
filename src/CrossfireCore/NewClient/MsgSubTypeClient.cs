namespace CrossfireCore.NewClient
{
    /// <summary>
    /// Subtypes of MsgTypes.Client, for messages the client itself adds to the message stream.
    /// </summary>
    public enum MsgSubTypeClient
    {
        Config = 1,
        Login = 2,
        Server = 3,
        Command = 4,
        Query = 5,
        Debug = 6,
        Notice = 7,
        Metaserver = 8,
        Script = 9,
        Error = 10,
    }
}
