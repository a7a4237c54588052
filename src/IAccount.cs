using System;
using Welririx.Core;

namespace Welririx.Billing
{
    /// <summary>
    /// An account business component.
    /// </summary>
    public interface IAccount
    {
        int AccountKey { get; }

        /// <summary>Makes a new, still generating copy of the owner account of an address.</summary>
        Result GetClonedOwnerAccount(int p_iAddressKey, out IAccount p_cCloneAccount);

        /// <summary>Reads the account again from its key.</summary>
        Result LoadByKey();

        /// <summary>Makes this generating copy the owner account of its address as of a date.</summary>
        Result ActivateClonedOwnerAccount(DateTime p_dtDate);

        /// <summary>Deletes this account while it is still generating.</summary>
        Result DeleteGeneratingAccount();
    }
}
