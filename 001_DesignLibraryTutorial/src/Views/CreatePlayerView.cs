/*
 * Builds and drives an Android form for creating a hockey player or draft prospect, or for editing
 * an existing Player or Rookie. Build lays out four sections of TextMenu pickers, text fields and
 * switches; when editing, SetPlayer or SetRookie then copies the existing values into them. Menu
 * handlers keep dependent fields in step: the days in a month, the type and potential lists for
 * each position, and which sections are shown. On the button click, Validate marks missing fields.
 * The Player is then either changed in place (in-game mode) or written as a semicolon-separated
 * record that SavePlayer stores and upserts by ID into one of the League lists; for edits, Compare
 * first decides whether anything changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using DesignLibrary_Tutorial.Material;
using Hockey_Legacy_2.Enumerable;
using Hockey_Legacy_2.Model;
using Plugin.CurrentActivity;
using Application = Android.App.Application;
using AlertDialog = Android.App.AlertDialog;
using DateTime = System.DateTime;
using Random = System.Random;
using Switch = Android.Widget.Switch;
using TextInputLayout = Android.Support.Design.Widget.TextInputLayout;
using PlayerPosition = Hockey_Legacy_2.Enumerable.Position;
using PlayerMotivation = Hockey_Legacy_2.Enumerable.Motivation;

namespace DesignLibrary_Tutorial.Views
{
    /// <summary>
    /// Every control is created once by Build1 and kept in the properties below; the menu handlers,
    /// Validate, Compare and Create_Click read them back, so Build must run before any other
    /// instance method is used.
    /// </summary>
    public class CreatePlayerView
    {
        private float DP { get; set; }
        private LinearLayout Layout { get; set; }
        private Context Context { get; set; }
        private View View { get; set; }
        private TextMenu Country { get; set; }
        private TextMenu Position { get; set; }
        private TextMenu PlayerType { get; set; }
        private TextMenu Potential { get; set; }
        private TextMenu Motivation { get; set; }
        private TextMenu ProjectedDraft { get; set; }
        private MaterialButton Create { get; set; }
        /// <summary>
        /// Holds the player type, draft projection, potential, motivation and rating pickers. It
        /// stays Gone until a position is chosen, because the type and potential item lists depend
        /// on the position.
        /// </summary>
        private LinearLayout NotPositionLayout { get; set; }
        private TextMenu Year { get; set; }
        private TextMenu Month { get; set; }
        private TextMenu Day { get; set; }
        private TextMenu Handeness { get; set; }
        private TextMenu Status { get; set; }
        private TextMenu Injury { get; set; }
        private TextInputLayout FirstnameTIL { get; set; }
        private TextInputLayout LastnameTIL { get; set; }
        private EditText Firstname { get; set; }
        private EditText Lastname { get; set; }
        private TextInputLayout WeightTIL { get; set; }
        private EditText Weight { get; set; }
        private TextMenu Height { get; set; }
        private TextMenu Offense { get; set; }
        private TextMenu Defense { get; set; }
        /// <summary>
        /// When checked, DraftInfo is hidden, the draft pickers are no longer required by Validate,
        /// and Create_Click writes fixed draft values instead of the picked ones.
        /// </summary>
        private Switch Undrafted { get; set; }
        private LinearLayout DraftInfo { get; set; }
        private TextMenu YearDraft { get; set; }
        private TextMenu Round { get; set; }
        private TextMenu Pick { get; set; }
        private TextMenu TeamDraft { get; set; }
        /// <summary>
        /// Free-agent and qualified switches: either one being checked hides ContractInfo and lifts
        /// the length and salary requirements in Validate.
        /// </summary>
        private Switch FreeAgent { get; set; }
        /// <summary>
        /// Only added to the layout when an existing Player or Rookie is edited, so for a new
        /// record it stays unchecked.
        /// </summary>
        private Switch Qualified { get; set; }
        private LinearLayout ContractInfo { get; set; }
        private EditText Salary { get; set; }
        private TextMenu Lenght { get; set; }
        private TextMenu TeamContract { get; set; }
        private TextInputLayout SalaryTIL { get; set; }
        private LinearLayout DraftLayout { get; set; }
        private LinearLayout ContractLayout { get; set; }
        private Block DraftBlock { get; set; }
        private Block ContractBlock { get; set; }
        /// <summary>
        /// The record being edited. When both Player and Rookie are null the form creates a new
        /// record; when Player is set it takes precedence over Rookie in Build1 and Compare.
        /// </summary>
        private Player Player { get; set; }
        private Rookie Rookie { get; set; }
        /// <summary>
        /// Used as the upper bound (exclusive) of the birth-year list for new records, as the
        /// signed year for contracted players, and as the lower bound of the value computed into
        /// the rookie record after the projection.
        /// </summary>
        private const int YEAR = 2019;
        /// <summary>
        /// Switches the form to a reduced mode: most pickers and the draft and contract sections
        /// are hidden, potential and salary are not validated, and Create_Click edits the Player
        /// object directly instead of writing a record.
        /// </summary>
        private bool InGame { get; set; }
        /// <summary>
        /// Placeholder text every TextMenu shows until something is picked; Validate treats a menu
        /// still showing it as missing.
        /// </summary>
        private const string DEFAULT = "SELECT";

        public static void Reset()
        {

        }
        /// <summary>
        /// Used for creating a new record: Player and Rookie stay null and InGame stays false.
        /// </summary>
        public CreatePlayerView(View view)
        {
            View = view;
            Context = view.Context;
            DP = Context.Resources.DisplayMetrics.Density;
        }

        /// <summary>
        /// Used for editing; p or r is the record to load, and inGame selects the reduced mode. The
        /// values are only read once Build1 runs.
        /// </summary>
        public CreatePlayerView(View view, Player p, Rookie r, bool inGame)
        {
            InGame = inGame;
            Player = p;
            Rookie = r;
            View = view;
            Context = view.Context;
            DP = Context.Resources.DisplayMetrics.Density;
        }

        /// <summary>
        /// Clears the host fragment, builds the whole form into layout and, when editing, fills it
        /// from Player or Rookie.
        /// </summary>
        public void Build(LinearLayout layout)
        {
            Build1(layout);
        }

        /// <summary>
        /// Copies the Player into the controls and locks fields that can't change on an edit. It
        /// runs only after all controls exist (end of Build1), since it touches every section.
        /// </summary>
        private void SetPlayer()
        {
            Firstname.Text = Player.FirstName;
            Lastname.Text = Player.LastName;
            Year.UpdateText(Player.Birthday.Year);
            Month.UpdateText(Conv.GetMonthString(Player.Birthday.Month));
            // Day starts with an empty item list, so the days of the loaded month are built before
            // the day can be shown: for year 2000 and February, Month.SelectedIndex is 1, so
            // DaysInMonth(2000, 2) is 29, giving items "1" to "29".
            List<string> list = new List<string>();
            for (int i = 0; i < DateTime.DaysInMonth(Convert.ToInt32(Year.SelectedText), Month.SelectedIndex + 1); i++)
            {
                list.Add((i + 1).ToString());
            }
            Day.Enable();
            Day.SetItemList(list);
            Day.UpdateText(Player.Birthday.Day);
            Day.Enable();

            // The stored country code is shown through the same menu of names that Create_Click
            // maps back with Conv.GetCodeFromCountry.
            Country.UpdateText(Conv.GetCountryFromCode(Player.Country));
            Injury.UpdateText(Conv.GetInjury(Player.InjuryResistance));
            Handeness.UpdateText(Player.Handed == Handed.Left ? "Left" : "Right");
            // Height is stored as digits with the feet first, so the first character becomes feet
            // and the rest inches: 511 shows as 5'11'' and 60 as 6'0'', matching the Height menu
            // items that Create_Click strips of quotes.
            Height.UpdateText(Player.Height.ToString()[0] + "'" + Player.Height.ToString().Substring(1) + "''");
            Weight.Text = Player.Weight.ToString();
            // An existing player is always "Eligible to play"; disabling Status keeps Validate's
            // draft/contract path and the visible sections from being switched.
            Status.UpdateText("Eligible to play");
            Status.Disable();
            Position.UpdateText(Conv.ToPositionString(Player.Position));
            // The position menu never offers Goaltender when editing, so a goalie's position is
            // shown but locked.
            if (Player.Position == PlayerPosition.Goalie)
            {
                Position.Disable();
            }
            // ShowRosterField resets PlayerType and Potential to the placeholder, so it must run
            // before their saved values are written below; calling it afterwards would wipe them.
            ShowRosterField();
            Potential.UpdateText(Player.GetPotentialString());
            // Balanced motivation has no item of its own and is shown as "Medium"; Compare skips
            // the motivation check for Balanced players for the same reason.
            Motivation.UpdateText(Player.Motivation == PlayerMotivation.Balanced ? "Medium" : Player.Motivation.ToString());
            // Goalies keep a single overall rating in the Offense menu, whose placeholder
            // ShowRosterField has already switched to "Overall"; they have no player type or
            // defense rating.
            if (Player.Position == PlayerPosition.Goalie)
            {
                Offense.UpdateText(Player.Overall);
            }
            else
            {
                PlayerType.UpdateText(Conv.ToString(Player.PlayerType));
                Offense.UpdateText(Player.Offense);
                Defense.UpdateText(Player.Defense);
            }
            // The draft section is never editable for an existing player; Create_Click copies
            // Player.Drafted unchanged into the record instead.
            DraftLayout.Visibility = ViewStates.Gone;
            DraftBlock.SetVisibility(ViewStates.Gone);
            // Free-agent status can only be shown, not toggled, when editing.
            FreeAgent.Enabled = false;
            if (Player.TeamID == Link.FreeAgentID)
            {
                FreeAgent.Checked = true;
                Qualified.Visibility = ViewStates.Gone;
            }
            else
            {
                Qualified.Visibility = ViewStates.Visible;
                // A one-year contract with zero salary is shown as Qualified; any other contract
                // fills length and salary; no contract at all relabels the switch "Unsigned" and
                // checks it, which hides ContractInfo through Qualified_CheckedChange.
                if (Player.Contract != null && Player.Contract.Lenght == 1 && Player.Contract.Salary == 0)
                {
                    Qualified.Checked = true;
                }
                else if (Player.Contract != null)
                {
                    Lenght.UpdateText(Player.Contract.Lenght);
                    Salary.Text = Player.Contract.Salary.ToString();
                }
                else
                {
                    Qualified.Text = "Unsigned";
                    Qualified.Checked = true;
                }
            }
            // Players more than 26 years past their birth year lose the Qualified switch: with
            // League.YEAR at 2020, a 1993 birth year gives 27 and hides it, while 1994 gives 26
            // and keeps it. The same rule is applied by YearItems_MenuItemClick.
            if (League.YEAR - Player.Birthday.Year > 26)
            {
                Qualified.Visibility = ViewStates.Gone;
            }
            // An edit keeps Player.TeamID, so the contract team picker is hidden.
            TeamContract.SetVisibility(ViewStates.Gone);
            // The button is relabelled so the edit reads as an update; Create_Click picks the
            // Compare path because Player is set.
            Create.SetText("Update");
        }

        /// <summary>
        /// Copies the Rookie into the controls. Both the draft and contract sections are hidden,
        /// since a prospect only has a draft projection, which is made visible here.
        /// </summary>
        private void SetRookie()
        {
            Firstname.Text = Rookie.FirstName;
            Lastname.Text = Rookie.LastName;
            Year.UpdateText(Rookie.Birthday.Year);
            Month.UpdateText(Conv.GetMonthString(Rookie.Birthday.Month));
            Day.UpdateText(Rookie.Birthday.Day);
            Day.Enable();

            Country.UpdateText(Conv.GetCountryFromCode(Rookie.Country));
            Injury.UpdateText(Conv.GetInjury(Rookie.InjuryResistance));
            Handeness.UpdateText(Rookie.Handed == Handed.Left ? "Left" : "Right");
            Height.UpdateText(Rookie.Height.ToString()[0] + "'" + Rookie.Height.ToString().Substring(1) + "''");
            Weight.Text = Rookie.Weight.ToString();
            // A prospect is always "Eligible to draft" and the status is locked, so Validate
            // checks the projection instead of draft and contract fields.
            Status.UpdateText("Eligible to draft");
            Status.Disable();
            Position.UpdateText(Conv.ToPositionString(Rookie.Position));
            if (Rookie.Position == PlayerPosition.Goalie)
            {
                Position.Disable();
            }
            // As in SetPlayer, this must come before Potential and PlayerType are restored,
            // because ShowRosterField resets both to the placeholder.
            ShowRosterField();
            ProjectedDraft.SetVisibility(ViewStates.Visible);
            Potential.UpdateText(Rookie.GetPotentialString());
            Motivation.UpdateText(Rookie.Motivation.ToString());
            // The stored draft class is cast to int and turned into one of the projection labels;
            // Create_Click converts the label back with Conv.ToProjectionInt.
            ProjectedDraft.UpdateText(Conv.ToProjectionString((int)Rookie.DraftClass));
            if (Rookie.Position == PlayerPosition.Goalie)
            {
                Offense.UpdateText(Rookie.Overall);
            }
            else
            {
                PlayerType.UpdateText(Conv.ToString(Rookie.PlayerType));
                Offense.UpdateText(Rookie.Offense);
                Defense.UpdateText(Rookie.Defense);
            }
            DraftLayout.Visibility = ViewStates.Gone;
            DraftBlock.SetVisibility(ViewStates.Gone);
            ContractLayout.Visibility = ViewStates.Gone;
            ContractBlock.SetVisibility(ViewStates.Gone);
            Create.SetText("Update");
        }

        /// <summary>
        /// Returns true when any visible field differs from the loaded Player or Rookie, by turning
        /// each stored value into the same text the menu shows and comparing strings. Create_Click
        /// uses it to skip saving, and shows a "No changes" dialog instead, when it returns false.
        /// </summary>
        public bool Compare()
        {
            if (Player != null)
            {

                // A missing or expired contract means the contract fields are not compared
                // directly; the branches below handle those two cases separately.
                bool negotiation = Player.Contract == null || Player.Contract.IsExpired;
                bool firstname = Player.FirstName != Firstname.Text;
                bool lastname = Player.LastName != Lastname.Text;
                bool year = Player.Birthday.Year.ToString() != Year.SelectedText;
                bool month = Conv.GetMonthString(Player.Birthday.Month) != Month.SelectedText;
                bool day = Player.Birthday.Day.ToString() != Day.SelectedText;
                bool country = Conv.GetCountryFromCode(Player.Country) != Country.SelectedText;
                bool injury = Conv.GetInjury(Player.InjuryResistance) != Injury.SelectedText;
                bool hand = Player.Handed.ToString() != Handeness.SelectedText[0].ToString();
                // The menu text has its quote marks removed to get the stored digit form: "6'1''"
                // becomes "61", which is compared to Player.Height.ToString().
                bool height = Player.Height.ToString() != Height.SelectedText.Replace("'", "");
                bool weight = Player.Weight.ToString() != Weight.Text;
                bool pos = Conv.ToPositionString(Player.Position) != Position.SelectedText;
                bool type = Conv.ToString(Player.PlayerType) != PlayerType.SelectedText;
                bool potential = Player.GetPotentialString() != Potential.SelectedText;
                // Balanced motivation is shown as "Medium" by SetPlayer, so for Balanced players
                // this flag is always false rather than comparing "Balanced" with "Medium".
                bool motivation = Player.Motivation != PlayerMotivation.Balanced ? Player.Motivation.ToString() != Motivation.SelectedText : false;
                // For goalies the Offense menu holds the overall rating, so it is compared with
                // Overall and the defense flag is forced to false.
                bool offense = Player.Position != PlayerPosition.Goalie ? Player.Offense.ToString() != Offense.SelectedText : Player.Overall.ToString() != Offense.SelectedText;
                bool defense = Player.Position != PlayerPosition.Goalie ? Player.Defense.ToString() != Defense.SelectedText : false;
                bool lenght = false;
                bool salary = false;
                // With a live contract, length and salary are compared as text. A checked
                // Qualified switch over an existing one-year zero-salary contract counts as
                // unchanged; checking Qualified over any other contract counts as a change.
                if (!negotiation)
                {
                    lenght = Player.Contract.Lenght.ToString() != Lenght.SelectedText;
                    salary = Player.Contract.Salary.ToString() != Salary.Text;
                    if (Qualified.Checked && Player.Contract.Salary == 0 && Player.Contract.Lenght == 1)
                    {
                        lenght = false;
                        salary = false;
                    }
                    else if (Qualified.Checked)
                    {
                        lenght = true;
                        salary = true;
                    }
                }
                else if (Player.Contract == null)
                {

                    // Without any contract, a change is reported only once both a length has been
                    // picked and some salary has been typed; filling in just one of them is not a
                    // change.
                    if (Lenght.SelectedText != DEFAULT && Salary.Text != "")
                    {
                        lenght = true;
                        salary = true;
                    }
                }

                // Any single differing field is enough to return true.
                return (firstname || lastname || year || month || day || country ||
                    injury || hand || height || weight || pos || type || potential || motivation || offense || defense || lenght || salary);
            }
            else
            {
                // The rookie path mirrors the player one, but has no contract fields and adds the
                // draft projection; motivation is compared directly with no Balanced special case.
                bool firstname = Rookie.FirstName != Firstname.Text;
                bool lastname = Rookie.LastName != Lastname.Text;
                bool year = Rookie.Birthday.Year.ToString() != Year.SelectedText;
                bool month = Conv.GetMonthString(Rookie.Birthday.Month) != Month.SelectedText;
                bool day = Rookie.Birthday.Day.ToString() != Day.SelectedText;
                bool country = Conv.GetCountryFromCode(Rookie.Country) != Country.SelectedText;
                bool injury = Conv.GetInjury(Rookie.InjuryResistance) != Injury.SelectedText;
                bool hand = Rookie.Handed.ToString() != Handeness.SelectedText[0].ToString();
                bool height = Rookie.Height.ToString() != Height.SelectedText.Replace("'", "");
                bool weight = Rookie.Weight.ToString() != Weight.Text;
                bool pos = Conv.ToPositionString(Rookie.Position) != Position.SelectedText;
                bool type = Conv.ToString(Rookie.PlayerType) != PlayerType.SelectedText;
                bool potential = Rookie.GetPotentialString() != Potential.SelectedText;
                bool motivation = Rookie.Motivation.ToString() != Motivation.SelectedText;
                bool projection = ProjectedDraft.SelectedText != Conv.ToProjectionString((int)Rookie.DraftClass);
                bool offense = Rookie.Position != PlayerPosition.Goalie ? Rookie.Offense.ToString() != Offense.SelectedText : Rookie.Overall.ToString() != Offense.SelectedText;
                bool defense = Rookie.Position != PlayerPosition.Goalie ? Rookie.Defense.ToString() != Defense.SelectedText : false;
                return (firstname || lastname || year || month || day || country ||
                    injury || hand || height || weight || pos || type || potential || motivation || offense || defense || projection);

            }
        }

        /// <summary>
        /// Checks every required control, sets or clears its error text, and returns false if any
        /// check failed. Each check runs even after a failure, so the user sees all missing fields
        /// at once rather than one at a time.
        /// </summary>
        private bool Validate()
        {
            bool res = true;

            // True only when creating a brand-new record; the draft pickers and contract team are
            // required only then, since SetPlayer and SetRookie hide those for edits.
            bool noCustom = Player == null && Rookie == null;
            // A name made only of whitespace counts as missing, the same as an empty one.
            if (string.IsNullOrEmpty(Firstname.Text) || string.IsNullOrWhiteSpace(Firstname.Text))
            {
                res = false;
                FirstnameTIL.Error = "Required";
            }
            else
            {
                FirstnameTIL.Error = "";
            }
            if (string.IsNullOrEmpty(Lastname.Text) || string.IsNullOrWhiteSpace(Lastname.Text))
            {
                res = false;
                LastnameTIL.Error = "Required";
            }
            else
            {
                LastnameTIL.Error = "";
            }
            if (Year.SelectedText == DEFAULT)
            {
                res = false;
                Year.SetError("Required");
            }
            else
            {
                Year.ClearError();
            }
            if (Month.SelectedText == DEFAULT)
            {
                res = false;
                Month.SetError("Required");
            }
            else
            {
                Month.ClearError();
            }
            // Day can also be an empty string, because the year and month handlers clear it
            // whenever the month's day list is rebuilt.
            if (Day.SelectedText == DEFAULT || Day.SelectedText == "")
            {
                res = false;
                Day.SetError("Required");
            }
            else
            {
                Day.ClearError();
            }
            if (Country.SelectedText == DEFAULT)
            {
                res = false;
                Country.SetError("Required");
            }
            else
            {
                Country.ClearError();
            }
            if (Injury.SelectedText == DEFAULT)
            {
                res = false;
                Injury.SetError("Required");
            }
            else
            {
                Injury.ClearError();
            }
            if (Handeness.SelectedText == DEFAULT)
            {
                res = false;
                Handeness.SetError("Required");
            }
            else
            {
                Handeness.ClearError();
            }
            if (string.IsNullOrEmpty(Weight.Text) || string.IsNullOrWhiteSpace(Weight.Text))
            {
                res = false;
                WeightTIL.Error = "Required";
            }
            else
            {
                WeightTIL.Error = "";
            }
            if (Height.SelectedText == DEFAULT)
            {
                res = false;
                Height.SetError("Required");
            }
            else
            {
                Height.ClearError();
            }
            if (Status.SelectedText == DEFAULT)
            {
                res = false;
                Status.SetError("Required");
            }
            else
            {
                Status.ClearError();
            }
            if (Position.SelectedText == DEFAULT)
            {
                res = false;
                Position.SetError("Required");
            }
            else
            {
                Position.ClearError();
            }
            // The player type is optional for goaltenders, whose type menu ShowRosterField hides.
            if (PlayerType.SelectedText == DEFAULT && Position.SelectedText != "Goaltender")
            {
                res = false;
                PlayerType.SetError("Required");
            }
            else
            {
                PlayerType.ClearError();
            }
            // In-game mode hides Potential, so it is only required outside it.
            if (!InGame && Potential.SelectedText == DEFAULT)
            {
                res = false;
                Potential.SetError("Required");
            }
            else
            {
                Potential.ClearError();
            }
            if (Motivation.SelectedText == DEFAULT)
            {
                res = false;
                Motivation.SetError("Required");
            }
            else
            {
                Motivation.ClearError();
            }
            // Defense is required only while its menu is visible; ShowRosterField makes it
            // Invisible for goaltenders, whose single rating sits in Offense.
            if (Defense.IsVisible() && Defense.SelectedText == DEFAULT)
            {
                res = false;
                Defense.SetError("Required");
            }
            else
            {
                Defense.ClearError();
            }
            if (Offense.SelectedText == DEFAULT)
            {
                res = false;
                Offense.SetError("Required");
            }
            else
            {
                Offense.ClearError();
            }
            // Any status other than the first item ("Eligible to draft") needs the draft and
            // contract checks; the first item needs a draft projection instead.
            if (Status.SelectedIndex != 0)
            {
                // Draft year, round, pick and team are required only for new records that are not
                // marked Undrafted.
                if (noCustom && !Undrafted.Checked && YearDraft.SelectedText == DEFAULT)
                {
                    res = false;
                    YearDraft.SetError("Required");
                }
                else
                {
                    YearDraft.ClearError();
                }
                if (noCustom && !Undrafted.Checked && Round.SelectedText == DEFAULT)
                {
                    res = false;
                    Round.SetError("Required");
                }
                else
                {
                    Round.ClearError();
                }
                if (noCustom && !Undrafted.Checked && Pick.SelectedText == DEFAULT)
                {
                    res = false;
                    Pick.SetError("Required");
                }
                else
                {
                    Pick.ClearError();
                }
                if (noCustom && !Undrafted.Checked && TeamDraft.SelectedText == DEFAULT)
                {
                    res = false;
                    TeamDraft.SetError("Required");
                }
                else
                {
                    TeamDraft.ClearError();
                }
                // Contract length is required on edits as well as new records, unless the player
                // is a free agent or qualified.
                if (!FreeAgent.Checked && !Qualified.Checked && Lenght.SelectedText == DEFAULT)
                {
                    res = false;
                    Lenght.SetError("Required");
                }
                else
                {
                    Lenght.ClearError();
                }
                // The contract team is required only for new contracted players, since SetPlayer
                // hides it on edits.
                if (noCustom && !FreeAgent.Checked && !Qualified.Checked && TeamContract.SelectedText == DEFAULT)
                {
                    res = false;
                    TeamContract.SetError("Required");
                }
                else
                {
                    TeamContract.ClearError();
                }
                // Salary must parse as an integer within [League.MinSalary, BASE_CAP × 0.2 rounded
                // by Convert.ToInt32]; for example a BASE_CAP of 1000 gives an upper limit of 200.
                // Text that does not parse and a value out of range both end in the catch below
                // and get the same error.
                if (!InGame && !FreeAgent.Checked && !Qualified.Checked)
                {
                    string salary = Salary.Text;
                    try
                    {
                        int s = Convert.ToInt32(salary);
                        if (s < League.MinSalary || s > Convert.ToInt32(League.BASE_CAP * 0.2f))
                        {

                            throw new Exception("exception to remove");
                        }
                        SalaryTIL.Error = "";
                    }
                    catch (Exception)
                    {
                        SalaryTIL.Error = "Respect the range";
                        res = false;
                    }
                }
            }
            else if (Status.SelectedIndex == 0)
            {
                // Prospects need a draft projection; that menu is only shown while Status is on
                // its first item.
                if (ProjectedDraft.SelectedText == DEFAULT)
                {
                    res = false;
                    ProjectedDraft.SetError("Required");
                }
                else
                {
                    ProjectedDraft.ClearError();
                }
            }
            return res;
        }

        /// <summary>
        /// Builds the page top to bottom: player information, roster information, draft, contract,
        /// then the button. Each section is a titled Block followed by a white padded container.
        /// Existing values are loaded last because SetPlayer and SetRookie reach into every
        /// section.
        /// </summary>
        private void Build1(LinearLayout layout)
        {
            // Clears whatever the host fragment showed before, so repeated builds don't stack
            // forms.
            LayoutFactory.ClearFragment1(View);
            Layout = new LinearLayout(Context);
            Layout.Orientation = Android.Widget.Orientation.Vertical;
            Layout.LayoutParameters = new LinearLayout.LayoutParams(-1, -1);
            Layout.SetPadding(25, 0, 25, 20);

            new Block(Context, Layout, "PLAYER INFORMATION");
            LinearLayout playerInformationLayout = new LinearLayout(Context);
            playerInformationLayout.SetPadding(25, 15, 25, 25);
            playerInformationLayout.Orientation = Android.Widget.Orientation.Vertical;
            playerInformationLayout.SetBackgroundColor(Color.White);
            // Making the section container focusable in touch mode lets it, not the first text
            // field, take focus.
            playerInformationLayout.Focusable = true;
            playerInformationLayout.FocusableInTouchMode = true;
            SetPlayerInformationLayout(playerInformationLayout);
            Layout.AddView(playerInformationLayout);

            new Block(Context, Layout, "ROSTER INFORMATION");
            LinearLayout rosterInformationLayout = new LinearLayout(Context);
            rosterInformationLayout.SetPadding(25, 15, 25, 25);
            rosterInformationLayout.Orientation = Android.Widget.Orientation.Vertical;
            rosterInformationLayout.SetBackgroundColor(Color.White);
            rosterInformationLayout.Focusable = true;
            rosterInformationLayout.FocusableInTouchMode = true;
            SetPlayerRosterLayout(rosterInformationLayout);
            Layout.AddView(rosterInformationLayout);

            // The draft and contract Block titles are kept in properties so
            // StatusItems_MenuItemClick1, SetPlayer and SetRookie can hide or show them together
            // with their sections.
            DraftBlock = new Block(Context, Layout, "DRAFT INFORMATION");
            DraftLayout = new LinearLayout(Context);
            DraftLayout.SetPadding(25, 15, 25, 25);
            DraftLayout.Orientation = Android.Widget.Orientation.Vertical;
            DraftLayout.SetBackgroundColor(Color.White);
            DraftLayout.Focusable = true;
            DraftLayout.FocusableInTouchMode = true;
            SetDraftLayout(DraftLayout);
            Layout.AddView(DraftLayout);
            // In-game mode never shows the draft or contract sections; StatusItems_MenuItemClick1
            // can't reveal them because Status is hidden in that mode too.
            if (InGame)
            {
                DraftBlock.SetVisibility(ViewStates.Gone);
                DraftLayout.Visibility = ViewStates.Gone;
            }
            ContractBlock = new Block(Context, Layout, "CONTRACT INFORMATION");
            ContractLayout = new LinearLayout(Context);
            ContractLayout.SetPadding(25, 15, 25, 25);
            ContractLayout.Orientation = Android.Widget.Orientation.Vertical;
            ContractLayout.SetBackgroundColor(Color.White);
            ContractLayout.Focusable = true;
            ContractLayout.FocusableInTouchMode = true;
            SetContractLayout(ContractLayout);
            if (InGame)
            {
                ContractBlock.SetVisibility(ViewStates.Gone);
                ContractLayout.Visibility = ViewStates.Gone;
            }
            Layout.AddView(ContractLayout);
            new Block(Context, Layout, "");

            Create = new MaterialButton("createPlayer", Context);
            Create.SetText("CREATE");
            Create.SetBackgroundColor(Link.PrimaryColor);
            Create.SetLayoutParams(new LinearLayout.LayoutParams(-1, -2));
            Create.Build(Layout);
            // Subscribed once here; all saving goes through Create_Click.
            Create.Button.Click += Create_Click;
            new Block(Context, Layout, "");

            layout.AddView(Layout);

            // Runs only after every control exists; Player wins when both are set.
            if (Player != null) { SetPlayer(); }
            else if (Rookie != null) { SetRookie(); }
        }

        /// <summary>
        /// Writes the record through SaveUtil, then parses it and puts the result into one of the
        /// League lists chosen by its first character: '1' custom players, '0' custom rookies, '2'
        /// edited players, '3' edited prospects. Every caller builds the record with one of these
        /// prefixes.
        /// </summary>
        private  void SavePlayer(string content)
        {
            SaveUtil.WriteCustomPlayer(content);

            if (content[0] == '1') //Custom player
            {
                Player p = League.GetCustomPlayerFromString(content);
                // Upsert by ID: a new ID is appended; an existing one is replaced at the same
                // index, so list order is kept.
                if (League.CustomPlayer.Count(x => x.ID == p.ID) == 0)
                {
                    League.CustomPlayer.Add(p);
                }
                else
                {
                    Player old = League.CustomPlayer.First(x => x.ID == p.ID);
                    League.CustomPlayer[League.CustomPlayer.IndexOf(old)] = p;
                }
                // Custom players get a Drafted history entry built from their draft data each time
                // they are saved.
                p.AddHistory(HistoryTransaction.Drafted, p.GetDraft());
            }
            else if (content[0] == '0') //Custom rookie
            {
                Rookie p = League.GetCustomProspectFromString(content);
                if (League.CustomRookie.Count(x => x.ID == p.ID) == 0)
                {
                    League.CustomRookie.Add(p);
                }
                else
                {
                    Rookie old = League.CustomRookie.First(x => x.ID == p.ID);
                    League.CustomRookie[League.CustomRookie.IndexOf(old)] = p;
                }
            }
            else if (content[0] == '2') //Edit player
            {
                Player p = League.GetCustomPlayerFromString(content);
                if (League.EditedPlayer.Count(x => x.ID == p.ID) == 0)
                {
                    League.EditedPlayer.Add(p);
                }
                else
                {
                    Player old = League.EditedPlayer.First(x => x.ID == p.ID);
                    League.EditedPlayer[League.EditedPlayer.IndexOf(old)] = p;
                }
                // Edited players have their history cleared first, so the Drafted entry is
                // re-created instead of being added next to an older one.
                p.History.Clear();
                p.AddHistory(HistoryTransaction.Drafted, p.GetDraft());
            }
            else if (content[0] == '3') //Edit rookie
            {
                Rookie p = League.GetCustomProspectFromString(content);
                if (League.EditedProspect.Count(x => x.ID == p.ID) == 0)
                {
                    League.EditedProspect.Add(p);
                }
                else
                {
                    Rookie old = League.EditedProspect.First(x => x.ID == p.ID);
                    League.EditedProspect[League.EditedProspect.IndexOf(old)] = p;
                }
            }
        }

        /// <summary>
        /// Handles the Create/Update button. If validation fails, an "Oops" dialog is shown.
        /// In-game mode writes a few fields onto Player and navigates back. Otherwise it builds a
        /// new record or, if Compare found changes, an edited one; it saves the record, shows a
        /// success dialog and navigates back.
        /// </summary>
        private void Create_Click(object sender, EventArgs e)
        {
            // wasTriggered marks the no-changes path so the form stays open; ok suppresses the
            // success dialog on that same path.
            bool wasTriggered = false;
            bool ok = true;
            if (Validate())
            {

                // In-game edits change only the name, height, weight, forward position, type,
                // handedness and country directly on the Player; nothing is written through
                // SavePlayer.
                if (InGame)
                {
                    // Semicolons in free text become commas because ";" separates the fields of
                    // the saved records.
                    Player.FirstName = Firstname.Text.Replace(";", ",");
                    Player.LastName = Lastname.Text.Replace(";", ",");
                    Player.Height = Convert.ToInt32(Height.SelectedText.Replace("'", ""));
                    Player.Weight = Convert.ToInt32(Weight.Text.Replace(";", ","));
                    // Only forwards can switch position, and only among the three forward items
                    // that SetPlayerRosterLayout offers in this mode: 0 Center, 1 LW, 2 RW.
                    if (Player.Position != PlayerPosition.Goalie && Player.Position != PlayerPosition.Defense)
                    {
                        if (Position.SelectedIndex == 0)
                        {
                            Player.Position = PlayerPosition.Center;
                        }
                        else if (Position.SelectedIndex == 1)
                        {
                            Player.Position = PlayerPosition.LW;
                        }
                        else if (Position.SelectedIndex == 2)
                        {
                            Player.Position = PlayerPosition.RW;
                        }
                    }
                    // Goalies have no player type, so their type is left untouched.
                    if (Player.Position != PlayerPosition.Goalie)
                    {
                        Player.PlayerType = League.GetTypeFromInt(Conv.ToPlayerTypeInt(PlayerType.SelectedText));
                    }
                    Player.Handed = Handeness.SelectedIndex == 0 ? Handed.Left : Handed.Right;
                    Player.Country = Conv.GetCodeFromCountry(Country.SelectedText);
                    // Returns to the previous page immediately, with no success dialog in this
                    // mode.
                    MainActivity.Instance.OnBackPressed();
                }
                else
                {
                    string content = "";
                    // New record: the first Status item writes a prospect (prefix "0"), any other
                    // writes a player (prefix "1").
                    if (Player == null && Rookie == null)
                    {
                        if (Status.SelectedIndex == 0)
                        {
                            int id = 0;
                            int customPlayerId = 0;
                            int customRookieId = 0;
                            // New IDs are one more than the highest ID across both custom lists,
                            // so custom players and rookies never share an ID. For example, player
                            // IDs {3, 7} and rookie IDs {5} give 8; both lists empty gives 1.
                            if (League.CustomPlayer.Count() > 0)
                            {
                                customPlayerId = League.CustomPlayer.Max(x => x.ID);
                            }
                            if (League.CustomRookie.Count() > 0)
                            {
                                customRookieId = League.CustomRookie.Max(x => x.ID);
                            }
                            id = Math.Max(customRookieId, customPlayerId) + 1;
                            string fn = Firstname.Text.Replace(";", ",");
                            string ln = Lastname.Text.Replace(";", ",");
                            string h = Height.SelectedText.Replace("'", "");
                            string w = Weight.Text.Replace(";", ",");
                            string byear = Year.SelectedText;
                            // Month is stored as a number from the menu index: January (index 0)
                            // becomes "1", December becomes "12".
                            string bmonth = (Month.SelectedIndex + 1).ToString();
                            string bday = Day.SelectedText;
                            string pos = "";
                            // Position indexes follow the menu order built in
                            // SetPlayerRosterLayout: Center, Left Wing, Right Wing, Defensemen,
                            // Goaltender.
                            if (Position.SelectedIndex == 0)
                            {
                                pos = "C";
                            }
                            else if (Position.SelectedIndex == 1)
                            {
                                pos = "LW";
                            }
                            else if (Position.SelectedIndex == 2)
                            {
                                pos = "RW";
                            }
                            else if (Position.SelectedIndex == 3)
                            {
                                pos = "D";
                            }
                            else if (Position.SelectedIndex == 4)
                            {
                                pos = "G";
                            }
                            string hand = Handeness.SelectedIndex == 0 ? "L" : "R";
                            string country = Conv.GetCodeFromCountry(Country.SelectedText);
                            int injury = Conv.GetInjury(Injury.SelectedText);
                            string off = Offense.SelectedText;
                            // deff starts as the Offense value, so goalies, who have no defense
                            // menu, write their overall rating in both rating slots.
                            string deff = Offense.SelectedText;
                            string type = Conv.ToPlayerTypeInt(PlayerType.SelectedText).ToString();
                            if (pos != "G")
                            {
                                deff = Defense.SelectedText;
                            }
                            // Potential labels repeat across positions (for example "Top 6" for
                            // forwards and defensemen), so the position text is passed along to
                            // resolve the number.
                            string pot = Conv.ToPotentialInt(Potential.SelectedText, Position.SelectedText).ToString();
                            string mot = Conv.ToMotivationInt(Motivation.SelectedText).ToString();
                            // Age is measured at the fixed date 2020-09-15. Born 2002-10-01: 2020
                            // − 2002 = 18, but the birthday falls after 2002-09-15, so age is 17;
                            // share = Max(2037 − 17, 2019) = 2020. Anyone aged 18 or more gets
                            // YEAR (2019).
                            DateTime s = new DateTime(2020, 9, 15);
                            DateTime b = new DateTime(Convert.ToInt32(byear), Convert.ToInt32(bmonth), Convert.ToInt32(bday));
                            int age = s.Year - b.Year;
                            if (b.Date > s.AddYears(-age)) age--;
                            int share = Math.Max(2037 - age, YEAR);
                            string projection = Conv.ToProjectionInt(ProjectedDraft.SelectedText).ToString();
                            string sep = ";";
                            // Prospect record of 20 fields: prefix, id, first, last, height,
                            // weight, year, month, day, position, hand, country, offense, defense,
                            // potential, motivation, type, projection, share, injury.
                            content = "0" + sep + id + sep + fn + sep + ln + sep + h + sep + w + sep + byear + sep + bmonth + sep + bday + sep + pos
                                + sep + hand + sep + country + sep + off + sep + deff + sep + pot + sep + mot + sep + type + sep + projection + sep + share + sep + injury;
                        }
                        else
                        {
                            int maxid = 0;
                            int maxPID = 0;
                            int maxRID = 0;
                            if (League.CustomPlayer.Count() > 0)
                            {
                                maxPID = League.CustomPlayer.Max(x => x.ID);
                            }
                            if (League.CustomRookie.Count() > 0)
                            {
                                maxRID = League.CustomRookie.Max(x => x.ID);
                            }
                            maxid = Math.Max(maxRID, maxPID) + 1;
                            string fn = Firstname.Text.Replace(";", ",");
                            string ln = Lastname.Text.Replace(";", ",");
                            string h = Height.SelectedText.Replace("'", "");
                            string w = Weight.Text.Replace(";", ",");
                            string byear = Year.SelectedText;
                            string bmonth = (Month.SelectedIndex + 1).ToString();
                            string bday = Day.SelectedText;
                            string drafty = "";
                            string draftr = "";
                            string draftt = "";
                            string draftp = "";
                            // An undrafted player writes the fixed values 404, 1, 1, 1 for draft
                            // year, round, team and pick.
                            if (Undrafted.Checked)
                            {
                                drafty = "404";
                                draftr = "1";
                                draftt = "1";
                                draftp = "1";
                            }
                            else
                            {
                                drafty = YearDraft.SelectedText;
                                draftr = Round.SelectedText;
                                draftp = Pick.SelectedText;
                                // The picked city is mapped back to a team ID with First on City,
                                // so the first team with that city supplies the ID.
                                draftt = League.TeamList.First(x => x.City == TeamDraft.SelectedText).ID.ToString();
                            }
                            string pos = "";
                            if (Position.SelectedIndex == 0)
                            {
                                pos = "C";
                            }
                            else if (Position.SelectedIndex == 1)
                            {
                                pos = "LW";
                            }
                            else if (Position.SelectedIndex == 2)
                            {
                                pos = "RW";
                            }
                            else if (Position.SelectedIndex == 3)
                            {
                                pos = "D";
                            }
                            else if (Position.SelectedIndex == 4)
                            {
                                pos = "G";
                            }
                            string hand = Handeness.SelectedIndex == 0 ? "L" : "R";
                            string country = Conv.GetCodeFromCountry(Country.SelectedText);
                            int injury = Conv.GetInjury(Injury.SelectedText);
                            string off = Offense.SelectedText;
                            string deff = Offense.SelectedText;
                            if (pos != "G")
                            {
                                deff = Defense.SelectedText;
                            }
                            string pot = Conv.ToPotentialInt(Potential.SelectedText, Position.SelectedText).ToString();
                            string mot = Conv.ToMotivationInt(Motivation.SelectedText).ToString();
                            // Free agents write the literal 2018 as signed year, length 0, salary
                            // 0; others write YEAR with the picked length and typed salary.
                            string signed = FreeAgent.Checked ? 2018.ToString() : YEAR.ToString();
                            string lenght = (FreeAgent.Checked ? "0" : Lenght.SelectedText).Replace(";", ",");
                            string sal = FreeAgent.Checked ? "0" : Salary.Text;
                            // A qualified player also writes length 0 and salary 0, whatever the
                            // contract fields hold.
                            if (Qualified.Checked)
                            {
                                lenght = "0";
                                sal = "0";
                            }
                            string type = Conv.ToPlayerTypeInt(PlayerType.SelectedText).ToString();
                            // Free agents write the fixed team ID 100 instead of a looked-up team.
                            string teamid = FreeAgent.Checked ? "100" : League.TeamList.First(x => x.City == TeamContract.SelectedText).ID.ToString();
                            string sep = ";";
                            // Player record of 26 fields: prefix, id, first, last, height, weight,
                            // birth year, month, day, draft year, round, pick, position, hand,
                            // draft team, team, country, offense, defense, potential, motivation,
                            // signed, length, salary, type, injury.
                            content = "1" + sep + maxid + sep + fn + sep + ln + sep + h + sep + w + sep + byear + sep + bmonth + sep + bday + sep + drafty + sep + draftr + sep +
                                draftp + sep + pos + sep + hand + sep + draftt + sep + teamid + sep + country + sep + off + sep + deff + sep + pot + sep + mot + sep + signed + sep + 
                                lenght + sep + sal + sep + type + sep + injury;
                        }
                        SavePlayer(content);
                    }
                    else if (Compare())
                    {
                        // Edited player: same field layout as a new player, but the ID, draft data
                        // and team come from the existing Player because those controls are hidden
                        // on edits.
                        if (Player != null)
                        {
                            int id = Player.ID;
                            string fn = Firstname.Text.Replace(";", ",");
                            string ln = Lastname.Text.Replace(";", ",");
                            string h = Height.SelectedText.Replace("'", "");
                            string w = Weight.Text.Replace(";", ",");
                            string byear = Year.SelectedText;
                            string bmonth = (Month.SelectedIndex + 1).ToString();
                            string bday = Day.SelectedText;
                            // Drafted is read by index into the draft year, round, pick and team
                            // slots of the record.
                            string drafty = Player.Drafted[0].ToString();
                            string draftr = Player.Drafted[1].ToString();
                            string draftp = Player.Drafted[2].ToString();
                            string draftt = Player.Drafted[3].ToString();
                            string pos = "";
                            if (Position.SelectedIndex == 0)
                            {
                                pos = "C";
                            }
                            else if (Position.SelectedIndex == 1)
                            {
                                pos = "LW";
                            }
                            else if (Position.SelectedIndex == 2)
                            {
                                pos = "RW";
                            }
                            else if (Position.SelectedIndex == 3)
                            {
                                pos = "D";
                            }
                            else if (Position.SelectedIndex == 4)
                            {
                                pos = "G";
                            }
                            string hand = Handeness.SelectedIndex == 0 ? "L" : "R";
                            string country = Conv.GetCodeFromCountry(Country.SelectedText);
                            int injury = Conv.GetInjury(Injury.SelectedText);
                            string off = Offense.SelectedText;
                            string deff = Offense.SelectedText;
                            if (pos != "G")
                            {
                                deff = Defense.SelectedText;
                            }
                            string pot = Conv.ToPotentialInt(Potential.SelectedText, Position.SelectedText).ToString();
                            string mot = Conv.ToMotivationInt(Motivation.SelectedText).ToString();
                            string signed = FreeAgent.Checked ? 2018.ToString() : YEAR.ToString();
                            string lenght = FreeAgent.Checked ? "0" : Lenght.SelectedText;
                            string sal = (FreeAgent.Checked ? "0" : Salary.Text).Replace(";", ",");
                            if (Qualified.Checked)
                            {
                                lenght = "0";
                                sal = "0";
                            }
                            // Age here is taken from League.Today instead of a fixed date. Today
                            // 2020-03-01 and born 1994-06-10: 26, but June 10 falls after March 1,
                            // so 25 and motivation is kept; one more year would give 26 and force
                            // motivation to "5".
                            DateTime b = new DateTime(Convert.ToInt32(byear), Convert.ToInt32(bmonth), Convert.ToInt32(bday));
                            int age = League.Today.Date.Year - b.Year;
                            if (b > League.Today.Date.AddYears(-age)) age--;
                            if (age >= 26)
                            {
                                mot = "5";
                            }
                            string type = Conv.ToPlayerTypeInt(PlayerType.SelectedText).ToString();
                            string teamid = Player.TeamID.ToString();
                            string sep = ";";
                            // Custom players keep prefix "1", so SavePlayer updates CustomPlayer
                            // and appends history; others get "2" and go to EditedPlayer with
                            // their history rebuilt.
                            string prefix = Player.Custom ? "1" : "2";
                            content = prefix + sep + id + sep + fn + sep + ln + sep + h + sep + w + sep + byear + sep + bmonth + sep + bday + sep + drafty + sep + draftr + sep +
                                draftp + sep + pos + sep + hand + sep + draftt + sep + teamid + sep + country + sep + off + sep + deff + sep + pot + sep + mot + sep + signed + sep +
                                lenght + sep + sal + sep + type + sep + injury;
                            SavePlayer(content);
                        }
                        else
                        {
                            // Edited prospect: same 20-field layout as a new prospect, keeping the
                            // Rookie's ID.
                            int id = Rookie.ID;
                            string fn = Firstname.Text.Replace(";", ",");
                            string ln = Lastname.Text.Replace(";", ",");
                            string h = Height.SelectedText.Replace("'", "");
                            string w = Weight.Text.Replace(";", ",");
                            string byear = Year.SelectedText;
                            string bmonth = (Month.SelectedIndex + 1).ToString();
                            string bday = Day.SelectedText;
                            string pos = "";
                            if (Position.SelectedIndex == 0)
                            {
                                pos = "C";
                            }
                            else if (Position.SelectedIndex == 1)
                            {
                                pos = "LW";
                            }
                            else if (Position.SelectedIndex == 2)
                            {
                                pos = "RW";
                            }
                            else if (Position.SelectedIndex == 3)
                            {
                                pos = "D";
                            }
                            else if (Position.SelectedIndex == 4)
                            {
                                pos = "G";
                            }
                            string hand = Handeness.SelectedIndex == 0 ? "L" : "R";
                            string country = Conv.GetCodeFromCountry(Country.SelectedText);
                            int injury = Conv.GetInjury(Injury.SelectedText);
                            string off = Offense.SelectedText;
                            string deff = Offense.SelectedText;
                            if (pos != "G")
                            {
                                deff = Defense.SelectedText;
                            }
                            string pot = Conv.ToPotentialInt(Potential.SelectedText, Position.SelectedText).ToString();
                            string mot = Conv.ToMotivationInt(Motivation.SelectedText).ToString();
                            string type = Conv.ToPlayerTypeInt(PlayerType.SelectedText).ToString();
                            DateTime s = new DateTime(2020, 9, 15);
                            DateTime b = new DateTime(Convert.ToInt32(byear), Convert.ToInt32(bmonth), Convert.ToInt32(bday));
                            int age = s.Year - b.Year;
                            if (b.Date > s.AddYears(-age)) age--;
                            int share = Math.Max(2037 - age, YEAR);
                            string projection = Conv.ToProjectionInt(ProjectedDraft.SelectedText).ToString();
                            string sep = ";";
                            // A non-negative ID is saved as a custom rookie ("0"), a negative one
                            // as an edited prospect ("3"); SavePlayer upserts by that ID either
                            // way.
                            content = (id >= 0 ? "0" : "3") + sep + id + sep + fn + sep + ln + sep + h + sep + w + sep + byear + sep + bmonth + sep + bday + sep + pos
                                + sep + hand + sep + country + sep + off + sep + deff + sep + pot + sep + mot + sep + type + sep + projection + sep + share + sep + injury;
                            SavePlayer(content);
                        }
                    }
                    else
                    {
                        // Nothing changed: show the dialog and stay on the form so the user can
                        // keep editing.
                        wasTriggered = true;
                        AlertDialog.Builder noChanges = new AlertDialog.Builder(MainActivity.Instance);
                        noChanges.SetTitle("No changes!");
                        noChanges.SetMessage("No changes were made!");
                        // The OK button only dismisses the dialog.
                        noChanges.SetPositiveButton("OK", async (sender2, args) =>
                        {

                        });
                        ok = false;
                        noChanges.Show();
                    }
                    // Reached for both new records and real edits; the wording depends on whether
                    // a record was loaded.
                    if (ok)
                    {
                        AlertDialog.Builder success = new AlertDialog.Builder(MainActivity.Instance);
                        success.SetTitle("Success!");
                        success.SetMessage("The player has been " + (Player == null && Rookie == null ? "created!" : "updated!"));
                        success.SetPositiveButton("Close", async (sender2, args) =>
                        {

                        });
                        success.Show();
                    }
                    // Every path except the no-changes one leaves the form; the flag is set before
                    // OnBackPressed runs.
                    if (!wasTriggered)
                    {
                        MainActivity.SecondaryPageOpen = true;
                        MainActivity.Instance.OnBackPressed();
                    }
                }
            }
            else
            {
                // Validate has already marked each missing field; this dialog only tells the user
                // to look for them.
                AlertDialog.Builder builder = new AlertDialog.Builder(MainActivity.Instance);
                builder.SetTitle("Oops!");
                builder.SetMessage("Some field are missing!");
                builder.SetPositiveButton("OK", async (sender2, args) =>
                {

                });
                builder.Show();
            }
        }

        /// <summary>
        /// Builds the free-agent and qualified switches and, under them, ContractInfo with the
        /// salary range hint, salary field, length menu and contract team menu. ContractInfo is
        /// shown or hidden by the two switch handlers.
        /// </summary>
        private void SetContractLayout(LinearLayout layout)
        {
            FreeAgent = new Switch(View.Context);
            FreeAgent.Checked = false;
            FreeAgent.SetTextColor(new Color(0, 0, 0, 99));
            FreeAgent.Text = "Free Agent";
            FreeAgent.CheckedChange += FreeAgent_CheckedChange;
            layout.AddView(FreeAgent);

            Qualified = new Switch(View.Context);
            Qualified.Checked = false;
            Qualified.SetTextColor(new Color(0, 0, 0, 99));
            Qualified.Text = "Qualified";
            Qualified.CheckedChange += Qualified_CheckedChange;

            // Qualified is created for every form but placed in the layout only when editing; for
            // new records it stays unchecked and has no effect on Validate or Create_Click.
            if (Player != null || Rookie != null) { layout.AddView(Qualified); }

            layout.AddView(GetSpacer());
            ContractInfo = new LinearLayout(Context);
            ContractInfo.Orientation = Android.Widget.Orientation.Vertical;
            LinearLayout contractInfo1 = new LinearLayout(Context);
            contractInfo1.LayoutParameters = new LinearLayout.LayoutParams(-1, -2);
            contractInfo1.Orientation = Android.Widget.Orientation.Vertical;
            ContractInfo.AddView(GetSpacer());

            TextView rangeInfo = new TextView(Context);
            rangeInfo.SetTypeface(rangeInfo.Typeface, TypefaceStyle.Italic);
            rangeInfo.SetTextSize(Android.Util.ComplexUnitType.Sp, 13);
            rangeInfo.SetTextColor(Color.LightGray);
            // The hint uses the same bounds that Validate enforces: League.MinSalary up to
            // BASE_CAP × 0.2, rounded by Convert.ToInt32.
            rangeInfo.Text = "Salary must be between " + Conv.ToString(League.MinSalary) + " and " + Conv.ToString(Convert.ToInt32(League.BASE_CAP * 0.2f));
            rangeInfo.SetPadding(0, 5, 0, 5);
            ContractInfo.AddView(rangeInfo);

            LinearLayout salaryLayout = new LinearLayout(Context);
            salaryLayout.Orientation = Android.Widget.Orientation.Vertical;
            salaryLayout.LayoutParameters = new LinearLayout.LayoutParams(-1, -2);
            salaryLayout.SetGravity(GravityFlags.Bottom);

            SalaryTIL = new TextInputLayout(Context);
            Salary = new EditText(Context);
            Salary.LayoutParameters = new LinearLayout.LayoutParams(-1, -2);
            Salary.Hint = "Salary";
            Salary.Text = "";
            Salary.SetSingleLine(true);

            // Digits only, at most 8 of them, so any typed salary fits in an int before Validate's
            // range check.
            Salary.SetFilters(new IInputFilter[] { new InputFilterLengthFilter(8) });
            Salary.InputType = Android.Text.InputTypes.ClassNumber;
            Salary.ClearFocus();
            SalaryTIL.AddView(Salary);
            salaryLayout.AddView(SalaryTIL);
            contractInfo1.AddView(salaryLayout);

            LinearLayout lenghtLayout = new LinearLayout(Context);
            lenghtLayout.Orientation = Android.Widget.Orientation.Vertical;
            lenghtLayout.LayoutParameters = new LinearLayout.LayoutParams(-1, -2);
            lenghtLayout.SetGravity(GravityFlags.Bottom);
            List<string> years = new List<string>();
            // Contract lengths of 1 to 8 years; i stops before 9.
            for (int i = 1; i < 9; i++)
            {
                years.Add(i.ToString());
            }
            Lenght = new TextMenu(View, "Length", DEFAULT, "Contract Length");
            Lenght.SetItemList(years);
            Lenght.Dialog.Positive.Click += LenghtItems_MenuItemClick1;
            Lenght.Build(lenghtLayout);
            contractInfo1.AddView(GetSpacer());
            contractInfo1.AddView(lenghtLayout);
            ContractInfo.AddView(contractInfo1);
            ContractInfo.AddView(GetSpacer());

            List<string> teams = new List<string>();

            // Team cities are listed alphabetically; the order doesn't matter to Create_Click,
            // which looks the team up by city name.
            var myTeams = League.TeamList.OrderBy(x => x.City).ToList();
            for (int i = 0; i < myTeams.Count; i++)
            {
                teams.Add(myTeams[i].City);
            }

            TeamContract = new TextMenu(View, "With", DEFAULT, "Contract With");
            TeamContract.SetItemList(teams);
            TeamContract.Dialog.Positive.Click += TeamContractItems_MenuItemClick1;
            TeamContract.Build(ContractInfo);
            
            ContractInfo.AddView(GetSpacer()); 
            layout.AddView(ContractInfo);
        }
        /// <summary>
        /// Like every *_MenuItemClick handler here, it copies the item picked in the dialog into
        /// the menu's text; a negative SelectedIndex means nothing was picked, so the text is left
        /// as it was.
        /// </summary>
        private void TeamContractItems_MenuItemClick1(object sender, EventArgs e)
        {
            if (TeamContract.Dialog.SelectedIndex >= 0)
            {
                TeamContract.UpdateText(TeamContract.ItemsList[TeamContract.Dialog.SelectedIndex]);
            }
        }

        private void LenghtItems_MenuItemClick1(object sender, EventArgs e)
        {
            if (Lenght.Dialog.SelectedIndex >= 0)
            {
                Lenght.UpdateText(Lenght.ItemsList[Lenght.Dialog.SelectedIndex]);
            }
        }

        /// <summary>
        /// Checking Free Agent hides both Qualified and ContractInfo. Unchecking shows Qualified
        /// again, but keeps ContractInfo hidden while Qualified is still visible and checked, so
        /// the contract fields only return when neither switch applies.
        /// </summary>
        private void FreeAgent_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            Qualified.Visibility = FreeAgent.Checked ? ViewStates.Gone : ViewStates.Visible;
            ContractInfo.Visibility = FreeAgent.Checked ? ViewStates.Gone : ViewStates.Visible;
            if (Qualified.Visibility == ViewStates.Visible && Qualified.Checked)
            {
                ContractInfo.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// Qualified players take no length or salary, so their fields are hidden while it is
        /// checked.
        /// </summary>
        private void Qualified_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            ContractInfo.Visibility = Qualified.Checked ? ViewStates.Gone : ViewStates.Visible;
        }

        /// <summary>
        /// Builds the Undrafted switch and DraftInfo, a row of year, round and pick columns
        /// weighted 0.30/0.05/0.30/0.05/0.30 (zero width plus weight shares the row), followed by
        /// the drafting team menu.
        /// </summary>
        private void SetDraftLayout(LinearLayout layout)
        {
            Undrafted = new Switch(View.Context);
            Undrafted.Checked = false;
            Undrafted.SetTextColor(new Color(0, 0, 0, 99));
            Undrafted.Text = "Undrafted";
            Undrafted.CheckedChange += Undrafted_CheckedChange;
            layout.AddView(Undrafted);

            layout.AddView(GetSpacer());
            DraftInfo = new LinearLayout(Context);
            DraftInfo.Orientation = Android.Widget.Orientation.Vertical;

            LinearLayout temp = new LinearLayout(Context);
            temp.LayoutParameters = new LinearLayout.LayoutParams(-1, -2);
            temp.WeightSum = 1;
            LinearLayout draftYearColumn = new LinearLayout(Context);
            draftYearColumn.Orientation = Android.Widget.Orientation.Vertical;
            draftYearColumn.LayoutParameters = new LinearLayout.LayoutParams(0, -2, .30f);
            List<string> years = new List<string>();
            // Draft years run from 1909 to 2019 and are reversed so the most recent year is first.
            for (int i = 1909; i < 2020; i++)
            {
                years.Add(i.ToString());
            }
            years.Reverse();
            YearDraft = new TextMenu(View, "Year", DEFAULT, "Draft Year");
            YearDraft.SetItemList(years);
            YearDraft.Dialog.Positive.Click += YearDraftItems_MenuItemClick;
            YearDraft.Build(draftYearColumn);
            temp.AddView(draftYearColumn);

            LinearLayout spacer1 = new LinearLayout(Context);
            spacer1.LayoutParameters = new LinearLayout.LayoutParams(0, -1, 0.05f);
            temp.AddView(spacer1);

            LinearLayout draftRoundColumn = new LinearLayout(Context);
            draftRoundColumn.Orientation = Android.Widget.Orientation.Vertical;
            draftRoundColumn.LayoutParameters = new LinearLayout.LayoutParams(0, -2, .30f);
            List<string> rounds = new List<string>();
            rounds.Add("1");
            rounds.Add("2");
            rounds.Add("3");
            rounds.Add("4");
            rounds.Add("5");
            rounds.Add("6");
            rounds.Add("7");
            Round = new TextMenu(View, "Round", DEFAULT, "Draft Round");
            Round.SetItemList(rounds);
            Round.Dialog.Positive.Click += RoundItems_MenuItemClick;
            Round.Build(draftRoundColumn);
            temp.AddView(draftRoundColumn);

            LinearLayout spacer2 = new LinearLayout(Context);
            spacer2.LayoutParameters = new LinearLayout.LayoutParams(0, -1, 0.05f);
            temp.AddView(spacer2);

            LinearLayout draftPickColumn = new LinearLayout(Context);
            draftPickColumn.Orientation = Android.Widget.Orientation.Vertical;
            draftPickColumn.LayoutParameters = new LinearLayout.LayoutParams(0, -2, .30f);
            List<string> picks = new List<string>();
            // One pick number per team, 1 to TeamList.Count.
            for (int i = 0; i < League.TeamList.Count; i++)
            {
                picks.Add((i + 1).ToString());
            }
            Pick = new TextMenu(View, "Pick", DEFAULT, "Draft Pick");
            Pick.SetItemList(picks);
            Pick.Dialog.Positive.Click += PickItems_MenuItemClick;
            Pick.Build(draftPickColumn);
            temp.AddView(draftPickColumn);

            DraftInfo.AddView(temp);
            DraftInfo.AddView(GetSpacer());
            List<string> teams = new List<string>();

            var myTeams = League.TeamList.OrderBy(x => x.City).ToList();
            for (int i = 0; i < myTeams.Count; i++)
            {
                teams.Add(myTeams[i].City);
            }

            TeamDraft = new TextMenu(View, "By", DEFAULT, "Draft Team");
            TeamDraft.SetItemList(teams);
            TeamDraft.Dialog.Positive.Click += TeamDraftItems_MenuItemClick;
            TeamDraft.Build(DraftInfo);
            layout.AddView(DraftInfo);
        }

        /// <summary>
        /// Pick, team, round and year handlers below follow the same copy-if-picked pattern; only
        /// the menus they update differ.
        /// </summary>
        private void PickItems_MenuItemClick(object sender, EventArgs e)
        {
            if (Pick.Dialog.SelectedIndex >= 0)
            {
                Pick.UpdateText(Pick.ItemsList[Pick.Dialog.SelectedIndex]);
            }
        }

        private void TeamDraftItems_MenuItemClick(object sender, EventArgs e)
        {
            if (TeamDraft.Dialog.SelectedIndex >= 0)
            {
                TeamDraft.UpdateText(TeamDraft.ItemsList[TeamDraft.Dialog.SelectedIndex]);
            }
        }

        private void RoundItems_MenuItemClick(object sender, EventArgs e)
        {
            if (Round.Dialog.SelectedIndex >= 0)
            {
                Round.UpdateText(Round.ItemsList[Round.Dialog.SelectedIndex]);
            }
        }

        private void YearDraftItems_MenuItemClick(object sender, EventArgs e)
        {
            if (YearDraft.Dialog.SelectedIndex >= 0)
            {
                YearDraft.UpdateText(YearDraft.ItemsList[YearDraft.Dialog.SelectedIndex]);
            }
        }

        /// <summary>
        /// Undrafted hides the draft pickers; Validate and Create_Click check Undrafted.Checked
        /// rather than this visibility.
        /// </summary>
        private void Undrafted_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            DraftInfo.Visibility = Undrafted.Checked ? ViewStates.Gone : ViewStates.Visible;
        }

        /// <summary>
        /// Builds the position menu, then NotPositionLayout with the type, projection, potential,
        /// motivation and rating menus. Each part sits in its own try block that logs which part
        /// failed and then rethrows.
        /// </summary>
        private void SetPlayerRosterLayout(LinearLayout layout)
        {
            try
            {
                List<string> positions = new List<string>();
                Position = new TextMenu(View, "Position", DEFAULT, "Position");
                // In-game, only forwards get position items, limited to the three forward
                // positions; for goalies and defensemen the menu is hidden and left empty, and
                // Create_Click leaves their position alone.
                if (InGame)
                {
                    if (Player.Position != PlayerPosition.Goalie && Player.Position != PlayerPosition.Defense)
                    {
                        positions.Add("Center");
                        positions.Add("Left Wing");
                        positions.Add("Right Wing");
                    }
                    else
                    {
                        Position.Content.Visibility = ViewStates.Gone;
                    }
                }
                else
                {
                    positions.Add("Center");
                    positions.Add("Left Wing");
                    positions.Add("Right Wing");
                    positions.Add("Defensemen");
                    // Goaltender is offered only for new records, so an existing skater can't be
                    // changed into a goalie.
                    if (Player == null && Rookie == null)
                    {
                        positions.Add("Goaltender");
                    }
                }
                Position.SetItemList(positions);
                Position.Dialog.Positive.Click += PositionItems_MenuItemClick;
                Position.Build(layout);
            }
            catch (Exception e)
            {
                // The label passed to the log names the failing part; the exception is still
                // rethrown to the caller.
                Link.FirebaseHelper.Log(Enum.Page.CreatePlayer, "0", "Position");
                throw e;
            }
            try
            {
                layout.AddView(GetSpacer());
                NotPositionLayout = new LinearLayout(Context);
                NotPositionLayout.Orientation = Android.Widget.Orientation.Vertical;
                NotPositionLayout.Visibility = ViewStates.Gone;
                List<string> playerTypes = new List<string>();
                PlayerType = new TextMenu(View, "Player Type", DEFAULT, "Player Type");
                // Type and potential start disabled with empty lists; ShowRosterField fills and
                // enables them once a position is known.
                PlayerType.Disable();
                PlayerType.SetItemList(playerTypes);
                PlayerType.Dialog.Positive.Click += PlayerTypeItems_MenuItemClick;
                PlayerType.Build(NotPositionLayout);
                NotPositionLayout.AddView(GetSpacer());
            }
            catch (Exception e)
            {
                Link.FirebaseHelper.Log(Enum.Page.CreatePlayer, "0", "Playertype");
                throw e;
            }

            try
            {
                List<string> projections = new List<string>();
                projections.Add("TOP 1");
                projections.Add("TOP 3");
                projections.Add("TOP 5");
                projections.Add("TOP 10");
                projections.Add("TOP 20");
                projections.Add("ROUND 1");
                projections.Add("ROUND 2");
                projections.Add("ROUND 3");
                projections.Add("ROUND 4");
                projections.Add("ROUND 5");
                projections.Add("ROUND 6");
                projections.Add("ROUND 7");
                ProjectedDraft = new TextMenu(View, "Draft Projection", DEFAULT, "Draft Projection");
                // The projection menu starts hidden; it appears only while Status is on "Eligible
                // to draft" (see StatusItems_MenuItemClick1 and PositionItems_MenuItemClick).
                ProjectedDraft.SetVisibility(ViewStates.Gone);
                ProjectedDraft.SetItemList(projections);
                ProjectedDraft.Dialog.Positive.Click += ProjectedDraftItems_MenuItemClick;
                ProjectedDraft.Build(NotPositionLayout);
                if (InGame) { ProjectedDraft.Content.Visibility = ViewStates.Gone; }

                NotPositionLayout.AddView(GetSpacer());
            }
            catch (Exception e)
            {
                Link.FirebaseHelper.Log(Enum.Page.CreatePlayer, "0", "Draftprojection");
                throw e;
            }
            try
            {
                List<string> potentials = new List<string>();
                Potential = new TextMenu(View, "Potential", DEFAULT, "Potential");
                Potential.Disable();
                Potential.SetItemList(potentials);
                Potential.Dialog.Positive.Click += PotentialItems_MenuItemClick;
                Potential.Build(NotPositionLayout);
                if (InGame) { Potential.Content.Visibility = ViewStates.Gone; }

                NotPositionLayout.AddView(GetSpacer());
            }
            catch (Exception e)
            {
                Link.FirebaseHelper.Log(Enum.Page.CreatePlayer, "0", "Potential");
                throw e;
            }
            try
            {
                List<string> motivation = new List<string>();
                motivation.Add("Elite");
                motivation.Add("High");
                motivation.Add("Medium");
                motivation.Add("Low");
                motivation.Add("Poor");
                Motivation = new TextMenu(View, "Motivation", DEFAULT, "Motivation");
                Motivation.SetItemList(motivation);
                Motivation.Dialog.Positive.Click += MotivationItems_MenuItemClick;
                Motivation.Build(NotPositionLayout);
                if (InGame) { Motivation.Content.Visibility = ViewStates.Gone; }

                NotPositionLayout.AddView(GetSpacer());
            }
            catch (Exception e)
            {
                Link.FirebaseHelper.Log(Enum.Page.CreatePlayer, "0", "Motivation");
                throw e;
            }
            try
            {
                LinearLayout LL1 = new LinearLayout(Context);
                LL1.Orientation = Android.Widget.Orientation.Horizontal;
                LL1.LayoutParameters = new LinearLayout.LayoutParams(-1, -2);
                LL1.WeightSum = 1f;

                LinearLayout offenseColumn = new LinearLayout(Context);
                offenseColumn.Orientation = Android.Widget.Orientation.Vertical;
                offenseColumn.LayoutParameters = new LinearLayout.LayoutParams(0, -2, 0.475f);
                if (InGame) { offenseColumn.Visibility = ViewStates.Gone; }

                List<string> offense = new List<string>();
                // Ratings run from 40 to 99, reversed so 99 is first; Defense reuses this same
                // list.
                for (int i = 40; i < 100; i++)
                {
                    offense.Add(i.ToString());
                }
                offense.Reverse();
                Offense = new TextMenu(View, "Offense", DEFAULT, "Offense");
                Offense.SetItemList(offense);
                Offense.Dialog.Positive.Click += OffenseItems_MenuItemClick;
                Offense.Build(offenseColumn);
                LL1.AddView(offenseColumn);

                LinearLayout spacer1 = new LinearLayout(Context);
                spacer1.LayoutParameters = new LinearLayout.LayoutParams(0, -1, 0.05f);
                LL1.AddView(spacer1);

                LinearLayout defenseColumn = new LinearLayout(Context);
                defenseColumn.Orientation = Android.Widget.Orientation.Vertical;
                defenseColumn.LayoutParameters = new LinearLayout.LayoutParams(0, -2, .475f);
                if (InGame) { defenseColumn.Visibility = ViewStates.Gone; }

                Defense = new TextMenu(View, "Defense", DEFAULT, "Defense");
                // Defense shares the offense item list, so both menus offer the same 40–99 range.
                Defense.SetItemList(offense);
                Defense.Dialog.Positive.Click += Items_MenuItemClick;
                Defense.Build(defenseColumn);
                LL1.AddView(defenseColumn);


                NotPositionLayout.AddView(LL1);
                layout.AddView(NotPositionLayout);
                layout.AddView(GetSpacer());
            }
            catch (Exception e)
            {
                Link.FirebaseHelper.Log(Enum.Page.CreatePlayer, "0", "Overall");
                throw e;
            }
        }
        /// <summary>
        /// Copies the picked Defense rating into its menu.
        /// </summary>
        private void Items_MenuItemClick(object sender, EventArgs e)
        {
            if (Defense.Dialog.SelectedIndex >= 0)
            {
                Defense.UpdateText(Defense.ItemsList[Defense.Dialog.SelectedIndex]);
            }
        }

        private void OffenseItems_MenuItemClick(object sender, EventArgs e)
        {
            if (Offense.Dialog.SelectedIndex >= 0)
            {
                Offense.UpdateText(Offense.ItemsList[Offense.Dialog.SelectedIndex]);
            }
        }

        /// <summary>
        /// Returns the player type labels for the chosen position, or null for "Goaltender";
        /// ShowRosterField hides the type menu when it gets null. Anything other than "Defensemen"
        /// or "Goaltender", including the placeholder, gets the forward types.
        /// </summary>
        public List<string> PlayerTypeFromPosition()
        {
            List<string> res = new List<string>();
            if (Position.SelectedText == "Defensemen")
            {
                res.Add("Offensive Defensemen");
                res.Add("Two Way Defensemen");
                res.Add("Defensive Defensemen");
            }
            else if (Position.SelectedText == "Goaltender")
            {
                return null;
            }
            else
            {
                res.Add("Sniper");
                res.Add("Playmaker");
                res.Add("Two Way Forward");
                res.Add("Power Forward");
                res.Add("Enforcer");
            }
            return res;
        }

        /// <summary>
        /// Returns seven potential labels for the chosen position, from "Franchise" down to
        /// "Minor"; the middle labels differ between forwards, defensemen and goaltenders.
        /// </summary>
        public List<string> PotentialFromPosition()
        {
            List<string> positions = new List<string>();
            if (Position.SelectedText == "Defensemen")
            {
                positions.Add("Franchise");
                positions.Add("Elite");
                positions.Add("Top 4");
                positions.Add("Top 6");
                positions.Add("7th D");
                positions.Add("Depth");
                positions.Add("Minor");
            }
            else if (Position.SelectedText == "Goaltender")
            {
                positions.Add("Franchise");
                positions.Add("Elite");
                positions.Add("Starter");
                positions.Add("Low Starter");
                positions.Add("Backup");
                positions.Add("Depth");
                positions.Add("Minor");
            }
            else
            {
                positions.Add("Franchise");
                positions.Add("Elite");
                positions.Add("Top 6");
                positions.Add("Top 9");
                positions.Add("4th line");
                positions.Add("Depth");
                positions.Add("Minor");
            }
            return positions;
        }

        private void PlayerTypeItems_MenuItemClick(object sender, EventArgs e)
        {
            if (PlayerType.Dialog.SelectedIndex >= 0)
            {
                PlayerType.UpdateText(PlayerType.ItemsList[PlayerType.Dialog.SelectedIndex]);
            }
        }

        private void ProjectedDraftItems_MenuItemClick(object sender, EventArgs e)
        {
            if (ProjectedDraft.Dialog.SelectedIndex >= 0)
            {
                ProjectedDraft.UpdateText(ProjectedDraft.ItemsList[ProjectedDraft.Dialog.SelectedIndex]);
            }
        }
        private void PotentialItems_MenuItemClick(object sender, EventArgs e)
        {
            if (Potential.Dialog.SelectedIndex >= 0)
            {
                Potential.UpdateText(Potential.ItemsList[Potential.Dialog.SelectedIndex]);
            }
        }

        private void MotivationItems_MenuItemClick(object sender, EventArgs e)
        {
            if (Motivation.Dialog.SelectedIndex >= 0)
            {
                Motivation.UpdateText(Motivation.ItemsList[Motivation.Dialog.SelectedIndex]);
            }
        }

        /// <summary>
        /// After a position is picked, the type and potential lists are rebuilt for it, and the
        /// projection is shown again if the status calls for it.
        /// </summary>
        private void PositionItems_MenuItemClick(object sender, EventArgs e)
        {
            if (Position.Dialog.SelectedIndex >= 0)
            {
                Position.UpdateText(Position.ItemsList[Position.Dialog.SelectedIndex]);
                ShowRosterField();
                // The projection stays visible only while Status is on its first item, so picking
                // a position doesn't reveal it for players.
                ProjectedDraft.SetVisibility(Status.SelectedIndex == 0 ? ViewStates.Visible : ViewStates.Gone);
            }
        }

        /// <summary>
        /// Shows the roster fields for the current position. Goalies get an "Overall" rating and an
        /// Invisible Defense menu, which keeps its column width in the row. Type and potential
        /// lists are refreshed, and both picks are reset to the placeholder.
        /// </summary>
        private void ShowRosterField()
        {
            NotPositionLayout.Visibility = ViewStates.Visible;
            if (Position.SelectedText == "Goaltender")
            {
                Offense.SetPlaceholder("Overall");
                Defense.SetVisibility(ViewStates.Invisible);
            }
            else
            {
                Offense.SetPlaceholder("Offense");
                Defense.SetVisibility(ViewStates.Visible);
            }
            // A null list means a goaltender, so the type menu is hidden instead of being given an
            // empty list.
            var types = PlayerTypeFromPosition();
            if (types == null)
            {
                PlayerType.Content.Visibility = ViewStates.Gone;
            }
            else
            {
                PlayerType.Content.Visibility = ViewStates.Visible;
                PlayerType.SetItemList(types);
                PlayerType.Dialog.Positive.Click += PlayerTypeItems_MenuItemClick;
            }
            PlayerType.Enable();
            Potential.SetItemList(PotentialFromPosition());
            Potential.Dialog.Positive.Click += PotentialItems_MenuItemClick;
            Potential.Enable();
            // Both picks are reset because the previous label may not exist in the new list, for
            // example "Sniper" after switching to Defensemen; SetPlayer and SetRookie restore
            // saved values only after calling this.
            PlayerType.UpdateText(DEFAULT);
            Potential.UpdateText(DEFAULT);
        }

        /// <summary>
        /// Builds the name fields, the birth date row, country, injury resistance, handedness,
        /// height, weight and status. In-game mode hides the birth date, injury and status
        /// controls, which Create_Click does not write in that mode.
        /// </summary>
        private void SetPlayerInformationLayout(LinearLayout layout)
        {
            FirstnameTIL = new TextInputLayout(Context);
            FirstnameTIL.ErrorEnabled = true;
            Firstname = new EditText(Context);
            Firstname.LayoutParameters = new LinearLayout.LayoutParams(-1, -2);
            Firstname.Hint = "First name";
            Firstname.Text = "";
            Firstname.InputType = Android.Text.InputTypes.TextFlagCapWords;
            Firstname.SetSingleLine(true);
            Firstname.ClearFocus();
            FirstnameTIL.ClearFocus();
            FirstnameTIL.AddView(Firstname);

            LastnameTIL = new TextInputLayout(Context);
            LastnameTIL.ErrorEnabled = true;
            Lastname = new EditText(Context);
            Lastname.LayoutParameters = new LinearLayout.LayoutParams(-1, -2);
            Lastname.Hint = "Last name";
            Lastname.Text = "";
            Lastname.InputType = Android.Text.InputTypes.TextFlagCapWords;
            Lastname.SetSingleLine(true);
            LastnameTIL.AddView(Lastname);
            layout.AddView(FirstnameTIL);
            layout.AddView(LastnameTIL);

            LinearLayout nameDim = new LinearLayout(Context);
            nameDim.Orientation = Android.Widget.Orientation.Horizontal;
            nameDim.LayoutParameters = new LinearLayout.LayoutParams(-1, -2);
            nameDim.WeightSum = 1f;
            if (InGame) { nameDim.Visibility = ViewStates.Gone; }

            LinearLayout birthYearColumn = new LinearLayout(Context);
            birthYearColumn.Orientation = Android.Widget.Orientation.Vertical;
            birthYearColumn.LayoutParameters = new LinearLayout.LayoutParams(0, -2, .30f);
            // Birth years run from 1975 up to the year before s, newest first: for a new record
            // that is 2018 down to 1975; when editing, 2004 down to 1975.
            int s = Player != null || Rookie != null ? 2005 : YEAR;
            List<string> years = new List<string>();
            for (int i = 1975; i < s; i++)
            {
                years.Add(i.ToString());
            }
            years.Reverse();
            Year = new TextMenu(View, "Year", "", "Birth Year");
            Year.SetItemList(years);
            Year.Dialog.Positive.Click += YearItems_MenuItemClick;
            Year.Build(birthYearColumn);
            nameDim.AddView(birthYearColumn);

            LinearLayout spacer1 = new LinearLayout(Context);
            spacer1.LayoutParameters = new LinearLayout.LayoutParams(0, -1, 0.05f);
            nameDim.AddView(spacer1);

            LinearLayout birthMonthColumn = new LinearLayout(Context);
            birthMonthColumn.Orientation = Android.Widget.Orientation.Vertical;
            birthMonthColumn.LayoutParameters = new LinearLayout.LayoutParams(0, -2, .40f);
            List<string> months = new List<string>();
            months.Add("January");
            months.Add("February");
            months.Add("March");
            months.Add("April");
            months.Add("May");
            months.Add("June");
            months.Add("July");
            months.Add("August");
            months.Add("September");
            months.Add("October");
            months.Add("November");
            months.Add("December");
            Month = new TextMenu(View, "Month", "", "Birth Month");
            Month.SetItemList(months);
            Month.Dialog.Positive.Click += MonthItems_MenuItemClick;
            Month.Build(birthMonthColumn);
            nameDim.AddView(birthMonthColumn);

            LinearLayout spacer2 = new LinearLayout(Context);
            spacer2.LayoutParameters = new LinearLayout.LayoutParams(0, -1, 0.05f);
            nameDim.AddView(spacer2);

            LinearLayout birthDayColumn = new LinearLayout(Context);
            birthDayColumn.Orientation = Android.Widget.Orientation.Vertical;
            birthDayColumn.LayoutParameters = new LinearLayout.LayoutParams(0, -2, .20f);
            List<string> days = new List<string>();
            Day = new TextMenu(View, "Day", "", "Birth Day");
            // Day stays disabled with no items until both year and month are picked; the year and
            // month handlers then fill it.
            Day.Disable();
            Day.SetItemList(days);
            Day.Dialog.Positive.Click += DayItems_MenuItemClick;
            Day.Build(birthDayColumn);
            nameDim.AddView(birthDayColumn);

            layout.AddView(nameDim);
            layout.AddView(GetSpacer());

            var myCountries = GetCountryList().ToList();
            Country = new TextMenu(View, "Country", DEFAULT, "Country");
            Country.SetItemList(myCountries);
            Country.Dialog.Positive.Click += CountryItems_MenuItemClick;
            Country.Build(layout);

            List<string> injuries = new List<string>() { "Low", "Medium", "High"};
            Injury = new TextMenu(View, "Injury Resistance", DEFAULT, "Injury Resistance");
            Injury.SetItemList(injuries);
            Injury.Dialog.Positive.Click += InjuryItems_MenuItemClick;
            Injury.Build(layout);
            if (InGame) { Injury.Content.Visibility = ViewStates.Gone; }

            layout.AddView(GetSpacer());
            List<string> handednesses = new List<string>();
            handednesses.Add("Left");
            handednesses.Add("Right");
            Handeness = new TextMenu(View, "Handeness", DEFAULT, "Handeness");
            Handeness.SetItemList(handednesses);
            Handeness.Dialog.Positive.Click += HandenessItems_MenuItemClick;
            Handeness.Build(layout);
            layout.AddView(GetSpacer());
            LinearLayout heightdim = new LinearLayout(Context);
            heightdim.LayoutParameters = new LinearLayout.LayoutParams(-1, -2);
            heightdim.Orientation = Android.Widget.Orientation.Vertical;
            LinearLayout heightColumn = new LinearLayout(Context);
            heightColumn.Orientation = Android.Widget.Orientation.Vertical;
            heightColumn.LayoutParameters = new LinearLayout.LayoutParams(-1, -2);
            heightColumn.SetGravity(GravityFlags.Bottom);
            List<string> heights = new List<string>();
            // Heights from 4'0'' to 6'11'', 36 items, reversed so the tallest is first;
            // Create_Click strips the quotes, so 6'1'' is stored as 61.
            for (int j = 4; j < 7; j++)
            {
                for (int k = 0; k < 12; k++)
                {
                    heights.Add(j + "'" + k + "''");
                }
            }
            heights.Reverse();
            Height = new TextMenu(View, "Height", DEFAULT, "Height");
            Height.SetItemList(heights);
            Height.Dialog.Positive.Click += HeightItems_MenuItemClick;
            Height.Build(heightColumn);

            heightdim.AddView(heightColumn);

            LinearLayout weightColumn = new LinearLayout(Context);
            weightColumn.Orientation = Android.Widget.Orientation.Vertical;
            weightColumn.LayoutParameters = new LinearLayout.LayoutParams(-1, -2);
            weightColumn.SetGravity(GravityFlags.Bottom);
            WeightTIL = new TextInputLayout(Context);
            Weight = new EditText(Context);
            Weight.LayoutParameters = new LinearLayout.LayoutParams(-1, -2);
            Weight.Hint = "Weight (lbs)";
            Weight.Text = "";
            Weight.SetSingleLine(true);

            // At most three digits of weight in pounds.
            Weight.SetFilters(new IInputFilter[] { new InputFilterLengthFilter(3) });
            Weight.InputType = Android.Text.InputTypes.ClassNumber;
            Weight.ClearFocus();
            WeightTIL.AddView(Weight);
            weightColumn.AddView(WeightTIL);
            heightdim.AddView(weightColumn);
            layout.AddView(heightdim);
            layout.AddView(GetSpacer());
            // The order matters: index 0 ("Eligible to draft") means a prospect and index 1 a
            // player, throughout Validate, Create_Click and the handlers.
            List<string> stats = new List<string>();
            stats.Add("Eligible to draft");
            stats.Add("Eligible to play");
            Status = new TextMenu(View, "Status", DEFAULT, "Status");
            Status.SetItemList(stats);
            Status.Dialog.Positive.Click += StatusItems_MenuItemClick1;
            Status.Build(layout);
            if (InGame) { Status.Content.Visibility = ViewStates.Gone; }
            layout.AddView(GetSpacer());
        }

        private void HeightItems_MenuItemClick(object sender, EventArgs e)
        {
            if (Height.Dialog.SelectedIndex >= 0)
            {
                Height.UpdateText(Height.ItemsList[Height.Dialog.SelectedIndex]);
            }
        }

        /// <summary>
        /// Switching status swaps the page between a prospect form (draft projection only) and a
        /// player form (draft and contract sections).
        /// </summary>
        private void StatusItems_MenuItemClick1(object sender, EventArgs e)
        {
            if (Status.Dialog.SelectedIndex >= 0)
            {
                Status.UpdateText(Status.ItemsList[Status.Dialog.SelectedIndex]);
                if (Status.SelectedIndex == 0)
                {
                    ContractLayout.Visibility = ViewStates.Gone;
                    DraftLayout.Visibility = ViewStates.Gone;
                    ContractBlock.SetVisibility(ViewStates.Gone);
                    DraftBlock.SetVisibility(ViewStates.Gone);
                    ProjectedDraft.SetVisibility(ViewStates.Visible);
                }
                else
                {
                    ContractLayout.Visibility = ViewStates.Visible;
                    DraftLayout.Visibility = ViewStates.Visible;
                    ContractBlock.SetVisibility(ViewStates.Visible);
                    DraftBlock.SetVisibility(ViewStates.Visible);
                    ProjectedDraft.SetVisibility(ViewStates.Gone);
                }
            }
        }

        private void HandenessItems_MenuItemClick(object sender, EventArgs e)
        {
            if (Handeness.Dialog.SelectedIndex >= 0)
            {
                Handeness.UpdateText(Handeness.ItemsList[Handeness.Dialog.SelectedIndex]);
            }
        }

        private void DayItems_MenuItemClick(object sender, EventArgs e)
        {
            if (Day.Dialog.SelectedIndex >= 0)
            {
                Day.UpdateText(Day.ItemsList[Day.Dialog.SelectedIndex]);
            }
        }

        /// <summary>
        /// Picking a month rebuilds the day list when a year is also set, and always clears Day,
        /// because the old day may not exist in the new month; for example, 31 is dropped when
        /// switching from January to February 2001, which has 28 days.
        /// </summary>
        private void MonthItems_MenuItemClick(object sender, EventArgs e)
        {
            if (Month.Dialog.SelectedIndex >= 0)
            {
                Month.UpdateText(Month.ItemsList[Month.Dialog.SelectedIndex]);

                if (Month.SelectedText != "" && Year.SelectedText != "")
                {
                    List<string> days = new List<string>();
                    // Month.SelectedIndex + 1 turns the zero-based menu index into a calendar
                    // month; DaysInMonth accounts for leap years through the picked year.
                    for (int i = 0; i < DateTime.DaysInMonth(Convert.ToInt32(Year.SelectedText), Month.SelectedIndex + 1); i++)
                    {
                        days.Add((i + 1).ToString());
                    }
                    Day.Enable();
                    Day.SetItemList(days);
                    Day.Dialog.Positive.Click += DayItems_MenuItemClick;
                }
                else
                {
                    Day.Disable();
                }
                Day.UpdateText("");
            }
        }

        /// <summary>
        /// Picking a year rebuilds the day list like the month handler, updates Qualified
        /// visibility with the same more-than-26 rule SetPlayer uses, and clears Day.
        /// </summary>
        private void YearItems_MenuItemClick(object sender, EventArgs e)
        {
            if (Year.Dialog.SelectedIndex >= 0)
            {
                Year.UpdateText(Year.ItemsList[Year.Dialog.SelectedIndex]);
                if (Month.SelectedText != "" && Year.SelectedText != "")
                {
                    List<string> days = new List<string>();
                    for (int i = 0; i < DateTime.DaysInMonth(Convert.ToInt32(Year.SelectedText), Month.SelectedIndex + 1); i++)
                    {
                        days.Add((i + 1).ToString());
                    }
                    Day.Enable();
                    Day.SetItemList(days);
                    Day.Dialog.Positive.Click += DayItems_MenuItemClick;
                }
                else
                {
                    Day.Disable();
                }
                // Qualified is shown again only when the player is not a free agent, matching
                // FreeAgent_CheckedChange, which hides it for free agents.
                if (League.YEAR - Convert.ToInt32(Year.SelectedText) > 26)
                {
                    Qualified.Visibility = ViewStates.Gone;
                }
                else if (!FreeAgent.Checked)
                {
                    Qualified.Visibility = ViewStates.Visible;
                }
                Day.UpdateText("");
            }
        }

        private void CountryItems_MenuItemClick(object sender, EventArgs e)
        {
            if (Country.Dialog.SelectedIndex >= 0)
            {
                Country.UpdateText(Country.ItemsList[Country.Dialog.SelectedIndex]);
            }
        }

        private void InjuryItems_MenuItemClick(object sender, EventArgs e)
        {
            if (Injury.Dialog.SelectedIndex >= 0)
            {
                Injury.UpdateText(Injury.ItemsList[Injury.Dialog.SelectedIndex]);
            }
        }

        /// <summary>
        /// A full-width gap 10 pixels tall used between controls.
        /// </summary>
        private LinearLayout GetSpacer()
        {
            return new LinearLayout(Context) { LayoutParameters = new LinearLayout.LayoutParams(-1, 10) };
        }

        /// <summary>
        /// Country names offered in the menu; Create_Click converts the chosen name with
        /// Conv.GetCodeFromCountry, and SetPlayer and SetRookie show Conv.GetCountryFromCode's
        /// result in this menu.
        /// </summary>
        private string[] GetCountryList()
        {
            return new string[]
            {
                "Austria",
                "Australia",
                "Canada",
                "Czech Republic",
                "Denmark",
                "Estonia",
                "Finland",
                "France",
                "Germany",
                "Italy",
                "Kazakhstan",
                "Latvia",
                "Netherlands",
                "Norway",
                "Poland",
                "Russia",
                "Slovakia",
                "Slovenia",
                "Sweden",
                "Switzerland",
                "United Kingdom",
                "United States",
                "Other"
            };
        }
    }
}
