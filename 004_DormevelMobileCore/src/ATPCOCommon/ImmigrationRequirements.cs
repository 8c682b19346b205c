/*
 * Bit flags for immigration requirements, where a value ORs together the items needed. For
 * example, Passport | PassportNumber | Nationality is 256 + 512 + 8192 = 8960. The values 8, 32,
 * 64 and 128 are not assigned to any member.
 */
using System;

namespace Dormevel.Mobile.Core.ATPCOCommon
{
    [Flags]
    public enum ImmigrationRequirements
    {
        UNDEFINED = 0,
        Entry = 1,
        Transit = 2,
        APIS = 4,
        CountryDependency = 16,
        Passport = 256,
        PassportNumber = 512,
        PassportIssueCountry = 1024,
        PassportIssueDate = 2048,
        PassportExpirationDate = 4096,
        Nationality = 8192,
        Gender = 16384,
        DateOfBirth = 32768,
        CountryOfResidence = 65536,
        CountryOfBirth = 131072,
        TemporaryAddressAtDestination = 262144,
        MultiTransferVisaWarning = 524288,
        TransferVisaRequired = 1048576
    }
}
