/*
 * A dropdown entry whose Name is chosen by CultureHelper from NameAr and NameEn, in that order,
 * each time it is read.
 */
using System;

namespace Dashboard.Dto.DataRequest
{
    public class DdlDto
    {
        public Guid Id { get; set; }
        public string Name => CultureHelper.GetCurrentLanguageString(NameAr, NameEn);
        public string NameEn { get; set; }
        public string NameAr { get; set; }
    }
}
