/*
 * One message for listeners; Colour keeps only the bits of NewDrawInfo.ColourMask.
 */
using System;
using CrossfireCore.NewClient;

namespace CrossfireCore.Managers
{
    public class MessageInfo : EventArgs
    {
        public MsgTypes MessageType { get; set; }
        public int SubType { get; set; }
        public NewDrawInfo Colour { get; set; }
        public string Message { get; set; }
    }
}
