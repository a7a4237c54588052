using System;

using Welririx.UI.Web;
using Welririx.Core;

namespace Welririx.Billing
{
    /// <summary>
    /// The Account Contacts page of an account.
    /// </summary>
    public class ManageAccountContactsApplet : ChildVisualApplet
    {
        private const string m_svAccountKey = "AccountKey";

        /// <summary>
        /// Call from the parent to pass the account whose contacts are shown.
        /// </summary>
        public Result InitView(int p_iAccountKey, Boolean p_bShowAccountGroups, Boolean p_bStandAloneView, Boolean p_bShowForAddress)
        {
            Result l_enmResults = Result.Success;

            SaveStateValue(m_svAccountKey, p_iAccountKey);
            return l_enmResults;
        }

        /// <summary>
        /// Closes the page, handing the parent the account key and the activation date, null when there is none.
        /// </summary>
        public Result Close(DateTime? p_dtActivationDate)
        {
            Result l_enmResults = Result.Success;

            l_enmResults += CallParentDelegate("OnCloseAccountContacts", GetStateValue(m_svAccountKey), p_dtActivationDate);
            return l_enmResults;
        }
    }
}
