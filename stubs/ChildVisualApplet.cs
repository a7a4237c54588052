// Stand-in for the web framework that hosts applets: state values, components and applets made by
// type name, and a closing child's results handed to its parent's delegate. Nothing is rendered.
using System;
using System.Collections.Generic;
using Welririx.Core;
using Welririx.UI.Web.Events;

namespace Welririx.UI.Web
{
    public class ChildVisualApplet
    {
        private readonly Dictionary<string, Object> m_dicState = new();
        private EventDelegate m_delParent;

        public ChildVisualApplet Child { get; private set; }
        protected Object CurrentUser { get; }

        protected virtual Result SetDefaultValues() => Result.Success;
        protected virtual Result InitialLoad() => Result.Success;
        protected virtual void CleanUpStateSettings() { }

        protected void SaveStateValue(string p_sName, Object p_oValue) => m_dicState[p_sName] = p_oValue;
        protected Object GetStateValue(string p_sName) => m_dicState.GetValueOrDefault(p_sName);
        protected void ClearStateValue(string p_sName) => m_dicState.Remove(p_sName);

        protected Object NewComponent(string p_sMoniker, Object p_oUser) => Activator.CreateInstance(Type.GetType(p_sMoniker));

        public Result CallChildApplet(string p_sMoniker, EventDelegate p_delOnClose, params Object[] p_arrArgs)
        {
            Result l_enmResults = Result.Success;
            Child = (ChildVisualApplet)NewComponent(p_sMoniker, CurrentUser);
            Child.m_delParent = p_delOnClose;
            l_enmResults += Child.SetDefaultValues();
            l_enmResults += Child.InitialLoad();
            l_enmResults += (Result)Child.GetType().GetMethod("InitView").Invoke(Child, p_arrArgs);
            return l_enmResults;
        }

        protected Result CallParentDelegate(string p_sName, params Object[] p_arrArgs)
        {
            Result l_enmResults = m_delParent(p_arrArgs);
            CleanUpStateSettings();
            return l_enmResults;
        }
    }
}
