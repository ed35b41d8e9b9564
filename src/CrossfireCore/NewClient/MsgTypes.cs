/*
 * Values of the second word of drawextinfo. The parser casts that number straight to this enum, so
 * numbers outside 1 to 20 still get through. Each Description gives the type's display name.
 */
using System.ComponentModel;

namespace CrossfireCore.NewClient
{
    /// <summary>
    /// Message types of drawextinfo.
    /// </summary>
    public enum MsgTypes
    {
        [Description("Book")]
        Book = 1,
        [Description("Card")]
        Card = 2,
        [Description("Paper")]
        Paper = 3,
        [Description("Sign")]
        Sign = 4,
        [Description("Monument")]
        Monument = 5,
        [Description("Dialog")]
        Dialog = 6,
        [Description("Message of the Day")]
        MOTD = 7,
        [Description("Admin")]
        Admin = 8,
        [Description("Shop")]
        Shop = 9,
        [Description("Command")]
        Command = 10,
        [Description("Attribute")]
        Attribute = 11,
        [Description("Skill")]
        Skill = 12,
        [Description("Apply")]
        Apply = 13,
        [Description("Attack")]
        Attack = 14,
        [Description("Communication")]
        Communication = 15,
        [Description("Spell")]
        Spell = 16,
        [Description("Item")]
        Item = 17,
        [Description("Misc")]
        Misc = 18,
        [Description("Victim")]
        Victim = 19,
        /// <summary>
        /// Client messages take their subtypes from MsgSubTypeClient.
        /// </summary>
        [Description("Client")]
        Client = 20,
    }
}
