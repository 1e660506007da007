/*
 * Id and bilingual name for a drop-down item; Name returns NameAr under an "ar" culture and NameEn
 * otherwise.
 */
using System;

namespace Dashboard.UiComponents.Dtos.DataRequest;

public class DdlDto
{
    public Guid Id { get; set; }
    public string Name => CultureHelper.GetCurrentLanguageString(NameAr, NameEn);
    public string NameEn { get; set; }
    public string NameAr { get; set; }
}
