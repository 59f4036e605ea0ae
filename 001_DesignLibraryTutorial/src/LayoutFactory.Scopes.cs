using System;
using Android.Content;
using DesignLibrary_Tutorial.Material;

namespace DesignLibrary_Tutorial
{
    public static partial class LayoutFactory
    {
        // What the qualifying offer buttons of LayoutFactory.2 see: the contract row they were opened from and their dialog.
        private sealed partial class ej
        {
            public ContractRowScope bmr;
            public FlatDialog alert;
        }

        private sealed class ContractRowScope
        {
            public ContractRowIndex bmi;
        }

        private sealed class ContractRowIndex
        {
            public int e;
        }

        // The shared "NO" handler of the custom teams dialog: it only closes the dialog.
        private sealed class aw
        {
            public static readonly aw acv = new aw();
            public static EventHandler<DialogClickEventArgs> apd;

            internal void bbr(object sender, DialogClickEventArgs args)
            {
            }
        }
    }
}
