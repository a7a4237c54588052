// Stand-in for the applet framework's delegate that a closing applet calls.
using System;
using Welririx.Core;

namespace Welririx.UI.Web.Events
{
    public delegate Result EventDelegate(params Object[] p_arrInfo);
}
