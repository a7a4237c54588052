using System;

using Welririx.UI.Web;
using Welririx.UI.Web.Events;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.Billing
{
    /// <summary>
    /// This is a child visual applet that creates a new owner account cloned from the current one
    /// </summary>
    /// <purpose>
    /// This child visual applet clones the owner account of an address and shows its Account Contact Details.
    /// </purpose>
    /// <seealso cref="Welririx.Billing.ManageAccountContactsApplet"/>
    public class CreateModelNewOwnerAccountApplet : ChildVisualApplet
    {		
        #region State Values Names

        private const string m_svCloneAccount = "CloneAccount";
        private const string m_ACCOUNTMoniker = "Welririx.Billing.Account";
        private const string m_ACCOUNT_CONTACTApplet = "Welririx.Billing.ManageAccountContactsApplet";

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the CreateModelNewOwnerAccountApplet class.
        /// </summary>
        public CreateModelNewOwnerAccountApplet()
		{
		}

		#endregion


		#region Overrided methods

		/// <overrides>
		/// Sets the default values.
		/// </overrides>
		/// <returns><see cref="Result"/></returns>
		protected override Result SetDefaultValues()
		{
			Result l_enmResults = Result.Success;

			l_enmResults += base.SetDefaultValues();
			return l_enmResults;
		}

		/// <overrides>
		/// Clean up the state values.
		/// </overrides>
        protected override void CleanUpStateSettings()
        {
            base.CleanUpStateSettings();

            // Clears the stored copy so a later run of this applet cannot pick up an account from
            // an earlier one.
            this.ClearStateValue(m_svCloneAccount);
        }

        /// <summary>
        /// Call from PIS to pass the data required for this view.
        /// </summary>
        /// <returns><see cref="Result"/></returns>
        public Result InitView(int p_iAddressKey)
        {
            Result l_enmResults = Result.Success;

            IAccount l_cAccount = NewComponent(m_ACCOUNTMoniker, this.CurrentUser) as IAccount;
            if (l_cAccount != null)
            {
                IAccount l_cCloneAccount = null;
                // On failure nothing is saved to state and no child screen is opened, and the
                // failed Result is returned to the caller.
                l_enmResults += l_cAccount.GetClonedOwnerAccount(p_iAddressKey, out l_cCloneAccount);
                if (l_enmResults.IsSuccess)
                {
                    // The copy is kept in state because OnCloseAccountContacts runs later as a
                    // separate call and reads it back from there.
                    SaveStateValue(m_svCloneAccount, l_cCloneAccount);

                    Boolean                     l_bShowAccountGroups = true;
                    Boolean                     l_bStandAloneView = false;
                    Boolean                     l_bShowForAddress = true;

                    // The contact screen is opened on the copy's key, not the original account's,
                    // so any edits made there only touch the copy.
                    l_enmResults += CallChildApplet(m_ACCOUNT_CONTACTApplet, new EventDelegate(OnCloseAccountContacts), l_cCloneAccount.AccountKey, l_bShowAccountGroups, l_bStandAloneView, l_bShowForAddress);
                }
            }
            else
            {
                // NewComponent gave no IAccount, so an error Result is returned and no copy is
                // made.
                l_enmResults += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Account component is null in InitView");
            }
            return l_enmResults;
        }

        /// <overrides>
        /// Initial load of the applet
        /// </overrides>
        /// <returns><see cref="Result"/></returns>
        protected override Result InitialLoad()
		{
            Result l_enmResults = Result.Success;

            l_enmResults += base.InitialLoad();

			return l_enmResults;
		}

		/// <summary>
		/// This function is called when Account Contacts page closes
		/// </summary>
		/// <param name="p_arrInfo">The parameter information.</param>
		/// <returns>The result of the whole result</returns>
		public Result OnCloseAccountContacts( params Object[] p_arrInfo )
		{
			Result l_enmResults = Result.Success;
            IAccount l_cCloneAccount = GetStateValue(m_svCloneAccount) as IAccount;

            if (l_cCloneAccount != null)
            {
                // The contact screen may have changed the copy, so it is reloaded from its key
                // before activating or deleting it.
                l_enmResults += l_cCloneAccount.LoadByKey();

                if (l_enmResults.IsSuccess 
                    && p_arrInfo != null && p_arrInfo.Length > 1
                    && p_arrInfo[1] is DateTime)
                {
                    // p_arrInfo[1] is the activation date passed back by the contact screen; a
                    // missing, short or non-DateTime array means the screen closed without one, so
                    // the copy is deleted instead of activated.
                    DateTime l_dtDate = (DateTime)p_arrInfo[1];

                    l_enmResults += l_cCloneAccount.ActivateClonedOwnerAccount(l_dtDate);

                    if (l_enmResults.IsSuccess)
                    {
                        // The parent receives the copy only after it has been activated; every
                        // other path ends with the copy deleted.
                        l_enmResults += CallParentDelegate("OnCloseCreateNewOwnerAccount", l_cCloneAccount);
                    }
                    else
                    {
                        // Activation failed, so the copy is removed rather than left behind as an
                        // inactive account.
                        l_enmResults += l_cCloneAccount.DeleteGeneratingAccount();
                    }
                }
                else
                {
                    l_enmResults += l_cCloneAccount.DeleteGeneratingAccount();
                }
            }
            else
            {
                l_enmResults += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Account component is null in OnCloseAccountContacts");
            }
			return l_enmResults;
		}

        #endregion		
        #region Private Variables

        /// <summary>
        /// Result code list
        /// </summary>
        public struct ResultCodesApplet
        {
            public static Int64 NULLComponent = 0;
            public static Int64 INVALIDData = 1;
        }

		#endregion		
	}
}
