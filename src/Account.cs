/*
 * Keeps rows of the shared in-memory accounts table behind one account object per row, so that the
 * active owner account of an address can be replaced by a copy. GetClonedOwnerAccount adds a
 * generating copy of that row and returns an Account already bound to it. That copy is then either
 * activated, which closes every other active row at its address, or deleted. Both steps go through
 * CheckGenerating, so each works only while the bound row is still generating. LoadByKey binds an
 * account to its row again by AccountKey.
 */
using System;
using System.Linq;
using Welririx.Core;
using Welririx.Core.Business;
using static Welririx.Core.Business.BillingDatabase;

namespace Welririx.Billing
{
    /// <summary>
    /// The account business component, on its row of the accounts table.
    /// </summary>
    public class Account : IAccount
    {
        /// <summary>
        /// The bound row. It is null until GetClonedOwnerAccount or a successful LoadByKey sets it,
        /// and field changes on it change the table's row itself.
        /// </summary>
        private AccountRow m_cRow;

        public int AccountKey { get; private set; }

        public Result GetClonedOwnerAccount(int p_iAddressKey, out IAccount p_cCloneAccount)
        {
            Result l_enmResults = Result.Success;
            // Takes the first active row at the address. Rows in other states, such as an earlier
            // generating copy, are not owners.
            AccountRow l_cOwner = Accounts.Find(r => r.AddressKey == p_iAddressKey && r.Status == AccountStatus.Active);
            // The out value must be set on every path, and it stays null when no owner is found.
            p_cCloneAccount = null;
            if (l_cOwner != null)
            {
                // The copy keeps the owner's address and gets the next key above the highest in
                // the table, so with keys 1 and 2 present it gets 3. The table cannot be empty
                // here, since it holds the owner.
                AccountRow l_cRow = l_cOwner with { AccountKey = Accounts.Max(r => r.AccountKey) + 1, Status = AccountStatus.Generating, StatusDate = DateTime.Today };
                Accounts.Add(l_cRow);
                p_cCloneAccount = new Account { AccountKey = l_cRow.AccountKey, m_cRow = l_cRow };
            }
            else
            {
                l_enmResults += new Result(this, 0, ResultSeverity.Error, "No owner account for address " + p_iAddressKey);
            }
            return l_enmResults;
        }

        public Result LoadByKey()
        {
            Result l_enmResults = Result.Success;
            // A null result leaves the account unbound, so later activate and delete calls fail in
            // CheckGenerating.
            m_cRow = Accounts.Find(r => r.AccountKey == AccountKey);
            if (m_cRow == null)
            {
                l_enmResults += new Result(this, 0, ResultSeverity.Error, "No account " + AccountKey);
            }
            return l_enmResults;
        }

        public Result ActivateClonedOwnerAccount(DateTime p_dtDate)
        {
            Result l_enmResults = CheckGenerating();
            if (l_enmResults.IsSuccess)
            {
                // Every active row at the copy's address is closed before the copy turns active.
                // In the other order the copy would match this filter and be closed too.
                foreach (AccountRow l_cOwner in Accounts.FindAll(r => r.AddressKey == m_cRow.AddressKey && r.Status == AccountStatus.Active))
                {
                    l_cOwner.Status = AccountStatus.Closed;
                    l_cOwner.StatusDate = p_dtDate;
                }
                m_cRow.Status = AccountStatus.Active;
                m_cRow.StatusDate = p_dtDate;
            }
            return l_enmResults;
        }

        public Result DeleteGeneratingAccount()
        {
            Result l_enmResults = CheckGenerating();
            if (l_enmResults.IsSuccess)
            {
                Accounts.Remove(m_cRow);
            }
            return l_enmResults;
        }

        /// <summary>
        /// An unbound account, with m_cRow null, and a copy that is already active or closed both
        /// fail here.
        /// </summary>
        private Result CheckGenerating() => m_cRow?.Status == AccountStatus.Generating ? Result.Success : new Result(this, 0, ResultSeverity.Error, "Account " + AccountKey + " is not generating");
    }
}
