using System;
using System.Collections.Generic;

namespace WinDockCLR
{
    /// <summary>
    /// The user's profiles in order; Form1 keeps which one is active (p_ActiveProfile).
    /// </summary>
    public class ProfileList : List<USERPROFILE>
    {
    }
}
