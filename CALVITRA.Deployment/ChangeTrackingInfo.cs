/*
 * Holds one changed column's name with its new and old values as strings.
 */
using System;

namespace CALVITRA.Deployment
{
    public class ChangeTrackingInfo
    {
        public String SourceColumn { get; set; }

        public String NewValue { get; set; }

        public String OldValue { get; set; }
    }
}
