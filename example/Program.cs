// The start: plays the host that opens the applet on an address, then closes its Account Contacts page.
using System;
using Welririx.Billing;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.UI.Web;

// Two active owner accounts at addresses 10 and 20, so a copy of either gets key 3.
BillingDatabase.Accounts.Add(new AccountRow { AccountKey = 1, AddressKey = 10, Status = AccountStatus.Active });
BillingDatabase.Accounts.Add(new AccountRow { AccountKey = 2, AddressKey = 20, Status = AccountStatus.Active });

ChildVisualApplet l_cHost = new ChildVisualApplet();
// The first argument is the address key handed to the new applet. The callback prints the key of
// the account it is handed when the page closes.
Result l_enmResults = l_cHost.CallChildApplet("Welririx.Billing.CreateModelNewOwnerAccountApplet", p_arrInfo => { Console.WriteLine("New owner account: " + ((IAccount)p_arrInfo[0]).AccountKey); return Result.Success; }, int.Parse(args[0]));
// Holds only when the new applet opened a Contacts page under itself; otherwise nothing is closed.
if (l_cHost.Child.Child is ManageAccountContactsApplet l_cContacts)
{
    // A second argument gives the activation date, and without it null is passed.
    l_enmResults += l_cContacts.Close(args.Length > 1 ? DateTime.Parse(args[1]) : null);
}
Console.WriteLine(l_enmResults.IsSuccess ? "Success" : l_enmResults.Message);
BillingDatabase.Accounts.ForEach(Console.WriteLine);
