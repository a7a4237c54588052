/*
 * Runs the owner account copy through the applet pair and through Account directly. Each test
 * starts from the shared table reset to one active owner row at address 10. Open builds the
 * new-owner applet, and Close closes the Contacts page that applet opened. The tests then compare
 * the table and the account handed to the callback with the expected rows.
 */
using System;
using Welririx.Billing;
using Welririx.Core;
using Welririx.Core.Business;
using static Welririx.Core.Business.BillingDatabase;
using Welririx.UI.Web;
using Xunit;

public class AccountTests
{
    private static readonly DateTime m_dtDate = new DateTime(2027, 1, 1);
    private static readonly AccountRow m_cOwner = new AccountRow { AccountKey = 1, AddressKey = 10, Status = AccountStatus.Active };
    private readonly ChildVisualApplet m_cHost = new ChildVisualApplet();
    private IAccount m_cReceived;

    public AccountTests()
    {
        Accounts.Clear();
        // The row is a copy, so updates to the table's rows leave m_cOwner unchanged for use as
        // the expected value. Records compare field by field.
        Accounts.Add(m_cOwner with { });
    }

    /// <summary>
    /// The callback keeps whatever account is handed on when the page closes.
    /// </summary>
    private Result Open(int p_iAddressKey) => m_cHost.CallChildApplet("Welririx.Billing.CreateModelNewOwnerAccountApplet", p_arrInfo => { m_cReceived = (IAccount)p_arrInfo[0]; return Result.Success; }, p_iAddressKey);

    private Result Close(DateTime? p_dtDate) => ((ManageAccountContactsApplet)m_cHost.Child.Child).Close(p_dtDate);

    [Fact]
    public void ClosedWithDateActivatesTheCopyAndHandsItOn()
    {
        Assert.True(Open(10).IsSuccess);
        Assert.True(Close(m_dtDate).IsSuccess);

        // The owner is closed as of the date. The copy, with key 1 + 1 = 2, is active and carries
        // the same date in place of today.
        Assert.Equal(new[] { m_cOwner with { Status = AccountStatus.Closed, StatusDate = m_dtDate }, m_cOwner with { AccountKey = 2, StatusDate = m_dtDate } }, Accounts);
        Assert.Equal(2, m_cReceived.AccountKey);
        // A second call to the close handler on the same applet fails with this message.
        Assert.Equal("Account component is null in OnCloseAccountContacts", ((CreateModelNewOwnerAccountApplet)m_cHost.Child).OnCloseAccountContacts(2, m_dtDate).Message);
    }

    [Fact]
    public void ClosedWithoutDateDeletesTheCopy()
    {
        Assert.True(Open(10).IsSuccess);
        // The generating copy follows the owner row in the table.
        Assert.Equal(AccountStatus.Generating, Accounts[1].Status);
        Assert.True(Close(null).IsSuccess);

        Assert.Equal(new[] { m_cOwner }, Accounts);
        // The callback is not called, so nothing is handed on.
        Assert.Null(m_cReceived);
    }

    [Fact]
    public void AddressWithoutOwnerAccountFails()
    {
        Assert.False(Open(30).IsSuccess);

        // The new-owner applet is made, but no Contacts page is opened under it.
        Assert.Null(m_cHost.Child.Child);
        Assert.Equal(new[] { m_cOwner }, Accounts);
    }

    [Fact]
    public void ActivatedAccountIsNeitherActivatedAgainNorDeleted()
    {
        // This is called on a fresh Account with no loaded row, which works because the copy comes
        // back bound to its own row.
        new Account().GetClonedOwnerAccount(10, out IAccount l_cClone);
        Assert.True(l_cClone.ActivateClonedOwnerAccount(m_dtDate).IsSuccess);

        // Once active, the copy is no longer generating, so both calls fail and leave its row
        // unchanged.
        Assert.False(l_cClone.ActivateClonedOwnerAccount(m_dtDate).IsSuccess);
        Assert.False(l_cClone.DeleteGeneratingAccount().IsSuccess);
        Assert.Equal(m_cOwner with { AccountKey = 2, StatusDate = m_dtDate }, Accounts[1]);
    }
}
