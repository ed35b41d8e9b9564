/*
 * Holds the values that each addknowledge entry carries: ID, type, title and face.
 */
using System;

namespace CrossfireCore.Objects
{
    public class KnowledgeData
    {
        public UInt32 KnowledgeID { get; set; }
        public string Type { get; set; }
        public string Title { get; set; }
        public int Face { get; set; }
    }
}
