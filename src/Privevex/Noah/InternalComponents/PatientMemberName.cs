namespace Privevex.Noah.InternalComponents
{
    /// <summary>
    /// The patient fields that can be printed. None marks an empty slot. The members from Address1
    /// to FaxNo are the ones offered in the selection boxes and written to the print configuration
    /// XML; the last four (other spellings of fields above, and FamilyGroup, which has no printable
    /// value) are not, which is why PrintConfigurationXML counts the values minus five.
    /// </summary>
    public enum PatientMemberName
    {
        None,
        Address1,
        Address2,
        PostalCode,
        City,
        BirthDate,
        SSNumber,
        Referral,
        Province,
        PatientCode1,
        PatientCode2,
        PatientCode4,
        Country,
        GuardianName,
        KanaGuardianName,
        Note1,
        Note2,
        Note3,
        KanaName,
        BloodType,
        StartVisitDate,
        TelNo,
        MobileNo,
        FaxNo,
        Address,
        Prefecture,
        Birthday,
        FamilyGroup
    }
}
