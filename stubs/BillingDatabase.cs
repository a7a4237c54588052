// Stand-in for the billing database: its accounts table, held in memory.
using System;
using System.Collections.Generic;

namespace Welririx.Core.Business
{
    public enum AccountStatus { Active, Generating, Closed }

    public record AccountRow
    {
        public int AccountKey, AddressKey;
        public AccountStatus Status;
        public DateTime StatusDate;
    }

    public static class BillingDatabase
    {
        public static readonly List<AccountRow> Accounts = new();
    }
}
