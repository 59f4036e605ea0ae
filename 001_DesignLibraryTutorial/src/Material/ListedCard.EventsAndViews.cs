/*
 * Lets a ListedCard be handed around as the Card layout it wraps and then recovered from that
 * layout. The implicit conversion to View records the pairing in a weak table, and the explicit
 * conversion back looks it up. The text properties derive the card's labels from its Player, or
 * else its Pick, and the click events go straight to Card.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Content;
using Android.Content.Res;
using Android.Views;
using Android.Widget;
using Hockey_Legacy_2.Model;

namespace DesignLibrary_Tutorial.Material
{
    // A card stands in the trade and roster screens for its Card view: it converts to it, and back from it.
    public partial class ListedCard
    {
        /// <summary>
        /// Keyed by the Card layout. A ConditionalWeakTable keeps no key alive, so an entry lasts
        /// only as long as its view exists.
        /// </summary>
        private static readonly ConditionalWeakTable<View, ListedCard> Cards = new ConditionalWeakTable<View, ListedCard>();

        public enum DisplayForm
        {
            List,
            Card
        }

        public event EventHandler AddButtonClick;
        public event EventHandler AddButtonLongClick;

        public bool IsSelected { get; set; }
        public bool IsPlayer { get { return Player != null; } }
        /// <summary>
        /// False for the add card, which has neither a player nor a pick, so the text properties
        /// fall through to their default labels.
        /// </summary>
        public bool IsReal { get { return Player != null || Pick != null; } }
        /// <summary>
        /// A player counts as top when his TeamID is the user's team; a pick counts when it is
        /// owned by the user's team. A card with neither is never top.
        /// </summary>
        public bool IsTop { get { return IsPlayer ? Player.TeamID == Link.UserTeamID : IsReal && Pick.Owner == Link.UserTeamID; } }

        public string TopLeft
        {
            get
            {
                if (IsPlayer)
                    return Player.FirstName + " " + Player.LastName;
                if (Pick != null)
                    return Pick.Year + " " + Pick.Round + Lang.GetNumberSuffix(Pick.Round) + " Round Pick";
                return "ADD PLAYER";
            }
        }

        public string BottomLeft
        {
            get
            {
                if (IsPlayer)
                    return Player.Position + " | " + Player.Age + " years old | " + Player.Overall;
                // For a pick, shows the short city of the team that originally held it. If
                // Link.GetTeam finds no team, the null-conditional gives null.
                return Pick != null ? Link.GetTeam(Pick.Original)?.ShortCity : "";
            }
        }

        public string BottomRight
        {
            get
            {
                if (IsPlayer)
                    return Player.Contract != null ? Player.Contract.Lenght + "x" + Conv.ToString(Player.Contract.Salary) : Conv.ToString(0);
                return "";
            }
        }

        public ColorStateList BackgroundTintList
        {
            get { return Card.BackgroundTintList; }
            set { Card.BackgroundTintList = value; }
        }

        /// <summary>
        /// Handlers are attached to Card itself, so they fire on taps anywhere on the wrapped
        /// layout.
        /// </summary>
        public event EventHandler Click
        {
            add { Card.Click += value; }
            remove { Card.Click -= value; }
        }

        public event EventHandler<View.LongClickEventArgs> LongClick
        {
            add { Card.LongClick += value; }
            remove { Card.LongClick -= value; }
        }

        // The "add" card at the end of a trade list.
        public ListedCard(Context context, string kind) : base(context, null)
        {
            // Any other kind string leaves IsAddCard false.
            IsAddCard = kind == "add";
            Card = new LinearLayout(context);
            // -1 and -2 are Android's MatchParent and WrapContent: the card takes the full width
            // and the height of its content.
            Card.LayoutParameters = new LinearLayout.LayoutParams(-1, -2);
            Card.SetGravity(GravityFlags.Center);
        }

        public void AddView(View child)
        {
            Card.AddView(child);
        }

        public void SetDisplayForm(DisplayForm form)
        {
            // List lays children side by side; Card stacks them.
            Card.Orientation = form == DisplayForm.List ? Orientation.Horizontal : Orientation.Vertical;
        }

        public void OnAddButtonClick()
        {
            // Raised with the ListedCard as sender, not the Card view, so handlers can use it
            // directly.
            AddButtonClick?.Invoke(this, EventArgs.Empty);
        }

        public void OnAddButtonLongClick()
        {
            AddButtonLongClick?.Invoke(this, EventArgs.Empty);
        }

        public static implicit operator View(ListedCard card)
        {
            // The pairing is recorded on every conversion. AddOrUpdate replaces any earlier card
            // stored for the same view.
            Cards.AddOrUpdate(card.Card, card);
            return card.Card;
        }

        public static explicit operator ListedCard(View view)
        {
            // Returns null for a view that has never been converted from a ListedCard, or whose
            // entry is gone.
            return Cards.TryGetValue(view, out ListedCard card) ? card : null;
        }
    }
}
