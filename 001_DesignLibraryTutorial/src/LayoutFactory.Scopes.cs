using System;
using Android.Content;
using DesignLibrary_Tutorial.Material;

namespace DesignLibrary_Tutorial
{
    public static partial class LayoutFactory
    {
        // What the qualifying offer buttons of LayoutFactory.ClickHandlers see: the contract row they were opened from and their dialog.
        private sealed partial class QualifyingOfferScope
        {
            public ContractRowScope contractRow;
            public FlatDialog alert;
        }

        /// <summary>
        /// Shares one row index holder between the qualifying offer handlers of a contract row.
        /// </summary>
        private sealed class ContractRowScope
        {
            public ContractRowIndex rowIndex;
        }

        /// <summary>
        /// A class rather than a bare int, so every handler holding this instance sees the same
        /// position.
        /// </summary>
        private sealed class ContractRowIndex
        {
            public int position;
        }

        // The shared "NO" handler of the custom teams dialog: it only closes the dialog.
        private sealed class CloseDialogHandler
        {
            public static readonly CloseDialogHandler Instance = new CloseDialogHandler();
            public static EventHandler<DialogClickEventArgs> Handler;

            internal void OnNoClick(object sender, DialogClickEventArgs args)
            {
            }
        }
    }
}
