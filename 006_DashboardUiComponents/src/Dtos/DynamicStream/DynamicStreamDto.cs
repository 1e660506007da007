/*
 * Basic stream record whose equality and hash use only Id; StreamName picks the Arabic or English
 * name by the current culture.
 */
using System;

namespace Dashboard.UiComponents.Dtos.DynamicStream
{
    public class DynamicStreamDto
    {
        public Guid Id { get; set; }

        public string TableName { get; set; }

        public string TableShortName { get; set; }

        public string StreamName => CultureHelper.GetCurrentLanguageString(StreamNameAr, StreamNameEn);

        public string StreamNameEn { get; set; }

        public string StreamNameAr { get; set; }

        public Guid DataSourceId { get; set; }

        public override bool Equals(object o)
        {
            // A null or non-stream argument yields a null Id, which never equals this Guid Id, so
            // Equals returns false.
            return (o as DynamicStreamDto)?.Id == Id;
        }

        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }
    }
}
