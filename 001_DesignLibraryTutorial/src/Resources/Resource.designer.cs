#pragma warning disable 1591

namespace DesignLibrary_Tutorial {
	
	
	/// <summary>
	///  Resource è un'aggregazione delle risorse Android trovate nell'applicazione corrente. 
	/// </summary>
	public partial class Resource {
		
		public class Attribute {
			
			public const int cardViewStyle = 2130771968;
			
			public const int flatCard = 2130771969;
			
			public const int HLMCard = 2130771970;
			
			public const int HLMOutlineCard = 2130771971;
			
			public const int itemBox = 2130771972;
			
			static Attribute()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Attribute()
			{
			}
		}
		
		public class Drawable {
			
			public const int bannernewport8 = 2130837504;
			
			public const int block = 2130837505;
			
			public const int blockcanada = 2130837506;
			
			public const int blockczech = 2130837507;
			
			public const int blockfinland = 2130837508;
			
			public const int blockrussia = 2130837509;
			
			public const int blockswede = 2130837510;
			
			public const int blocksweden = 2130837511;
			
			public const int blockusa = 2130837512;
			
			public const int bronze = 2130837513;
			
			public const int bust = 2130837514;
			
			public const int circleC = 2130837515;
			
			public const int circleCPlus = 2130837516;
			
			public const int circleD = 2130837517;
			
			public const int circleE = 2130837518;
			
			public const int circleF = 2130837519;
			
			public const int circleUnrated = 2130837520;
			
			public const int cover = 2130837521;
			
			public const int custom_injured = 2130837522;
			
			public const int gold = 2130837523;
			
			public const int gradient1 = 2130837524;
			
			public const int ic_dashboard_black_24dp = 2130837525;
			
			public const int ic_gavel_black_24dp = 2130837526;
			
			public const int ic_layers_clear_black_24dp = 2130837527;
			
			public const int ic_loop_black_24dp = 2130837528;
			
			public const int ic_menu = 2130837529;
			
			public const int ic_notifications_black_24dp = 2130837530;
			
			public const int ic_perm_contact_calendar_black_24dp = 2130837531;
			
			public const int ic_speed_black_24dp = 2130837532;
			
			public const int ic_swap_horizontal_circle_black_24dp = 2130837533;
			
			public const int ic_tradeoffer = 2130837534;
			
			public const int icon = 2130837535;
			
			public const int icon_act_contract = 2130837536;
			
			public const int icon_act_draft = 2130837537;
			
			public const int icon_act_fa = 2130837538;
			
			public const int icon_act_lottery = 2130837539;
			
			public const int icon_act_retire = 2130837540;
			
			public const int icon_act_scouting = 2130837541;
			
			public const int layouttransparent = 2130837542;
			
			public const int loadgameicon = 2130837543;
			
			public const int newgameicon = 2130837544;
			
			public const int platinum = 2130837545;
			
			public const int proicon = 2130837546;
			
			public const int rateusicon = 2130837547;
			
			public const int rosterButtonIcon = 2130837548;
			
			public const int silhouette = 2130837549;
			
			public const int silver = 2130837550;
			
			public const int stats_text_value_default = 2130837551;
			
			public const int stats_text_value_elite = 2130837552;
			
			public const int stats_text_value_legacy = 2130837553;
			
			public const int steel = 2130837554;
			
			static Drawable()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable()
			{
			}
		}
		
		public class Id {
			
			public const int ALT = 2131492926;
			
			public const int CTRL = 2131492927;
			
			public const int CardActivityLinearLayout = 2131493025;
			
			public const int ColItem1 = 2131493157;
			
			public const int ColItem10 = 2131493158;
			
			public const int ColItem11 = 2131493159;
			
			public const int ColItem12 = 2131493160;
			
			public const int ColItem13 = 2131493161;
			
			public const int ColItem2 = 2131493162;
			
			public const int ColItem3 = 2131493163;
			
			public const int ColItem4 = 2131493164;
			
			public const int ColItem5 = 2131493165;
			
			public const int ColItem6 = 2131493166;
			
			public const int ColItem7 = 2131493167;
			
			public const int ColItem8 = 2131493168;
			
			public const int ColItem9 = 2131493169;
			
			public const int FUNCTION = 2131492928;
			
			public const int ForegroundHolder = 2131493170;
			
			public const int ForegroundHolder1 = normalContent;
			
			public const int Fragment1 = normalContent;
			
			public const int FragmentLinear1 = normalContent;
			
			public const int FragmentLinear2 = normalContent;
			
			public const int FragmentLineup1 = normalContent;
			
			public const int FragmentLineup2 = normalContent;
			
			public const int FragmentLineup3 = 2131493177;
			
			public const int Here = 2131493178;
			
			public const int LogoLayout = 2131493179;
			
			public const int META = 2131492929;
			
			public const int SHIFT = 2131492930;
			
			public const int SYM = 2131492931;
			
			public const int action0 = 2131493094;
			
			public const int action_bar = 2131493004;
			
			public const int action_bar_activity_content = 2131492865;
			
			public const int action_bar_container = 2131493003;
			
			public const int action_bar_root = 2131492999;
			
			public const int action_bar_spinner = 2131492866;
			
			public const int action_bar_subtitle = 2131492972;
			
			public const int action_bar_title = 2131492971;
			
			public const int action_container = 2131493091;
			
			public const int action_context_bar = 2131493005;
			
			public const int action_divider = 2131493098;
			
			public const int action_filter = 2131493122;
			
			public const int action_help = 2131493123;
			
			public const int action_hlmogul_help = 2131493180;
			
			public const int action_hlmogul_share = 2131493181;
			
			public const int action_image = 2131493092;
			
			public const int action_menu_divider = 2131492867;
			
			public const int action_menu_presenter = 2131492868;
			
			public const int action_mode_bar = 2131493001;
			
			public const int action_mode_bar_stub = 2131493000;
			
			public const int action_mode_close_button = 2131492973;
			
			public const int action_searchbox = 2131493182;
			
			public const int action_settings = 2131493156;
			
			public const int action_text = 2131493093;
			
			public const int actions = 2131493107;
			
			public const int activity_chooser_view_content = 2131492974;
			
			public const int @add = 2131492915;
			
			public const int adjust_height = 2131492897;
			
			public const int adjust_width = 2131492898;
			
			public const int alertTitle = 2131492992;
			
			public const int all = 2131492957;
			
			public const int always = 2131492932;
			
			public const int app_bar = 2131493183;
			
			public const int app_bar_layout = 2131493184;
			
			public const int appbar = 2131493020;
			
			public const int appbarlayout = 2131493185;
			
			public const int @async = 2131492961;
			
			public const int auto = 2131492903;
			
			public const int avatar = 2131493072;
			
			public const int backdrop = 2131493186;
			
			public const int beginning = 2131492923;
			
			public const int blocking = 2131492962;
			
			public const int bottom = 2131492937;
			
			public const int buttonPanel = 2131492980;
			
			public const int cancel_action = 2131493095;
			
			public const int cardList1 = normalContent;
			
			public const int cardList3 = offContent;
			
			public const int card_content = 2131493189;
			
			public const int center = 2131492944;
			
			public const int center_horizontal = 2131492945;
			
			public const int center_vertical = 2131492946;
			
			public const int checkbox = 2131492995;
			
			public const int chronometer = 2131493103;
			
			public const int circle = 2131492965;
			
			public const int clip_horizontal = 2131492953;
			
			public const int clip_vertical = 2131492954;
			
			public const int colCinq = 2131493079;
			
			public const int colDeux = 2131493076;
			
			public const int colDix = 2131493084;
			
			public const int colDouze = 2131493086;
			
			public const int colHuit = 2131493082;
			
			public const int colNeuf = 2131493083;
			
			public const int colOnze = 2131493085;
			
			public const int colQuatre = 2131493078;
			
			public const int colSept = 2131493081;
			
			public const int colSix = 2131493080;
			
			public const int colTrois = 2131493077;
			
			public const int colUn = 2131493075;
			
			public const int colZero = 2131493074;
			
			public const int collapseActionView = 2131492933;
			
			public const int collapsing = 2131493190;
			
			public const int collapsingToolbarLayout = 2131493191;
			
			public const int collapsing_toolbar = 2131493021;
			
			public const int columnTeams = normalContent;
			
			public const int container = 2131493045;
			
			public const int contentLinear3 = normalContent;
			
			public const int contentLinearHorizontal1 = normalContent;
			
			public const int contentPanel = 2131492983;
			
			public const int coordinator = 2131493046;
			
			public const int cpv_arrow_right = 2131493034;
			
			public const int cpv_color_image_view = 2131493033;
			
			public const int cpv_color_panel_new = 2131492895;
			
			public const int cpv_color_panel_old = 2131492894;
			
			public const int cpv_color_panel_view = 2131493032;
			
			public const int cpv_color_picker_view = 2131492893;
			
			public const int cpv_hex = 2131493035;
			
			public const int cpv_preference_preview_color_panel = 2131492896;
			
			public const int custom = 2131492969;
			
			public const int customPanel = 2131492989;
			
			public const int dark = 2131492904;
			
			public const int date = 2131493028;
			
			public const int decor_content_parent = 2131493002;
			
			public const int default_activity_button = 2131492977;
			
			public const int design_bottom_sheet = 2131493048;
			
			public const int design_menu_item_action_area = 2131493055;
			
			public const int design_menu_item_action_area_stub = 2131493054;
			
			public const int design_menu_item_text = 2131493053;
			
			public const int design_navigation_view = 2131493052;
			
			public const int dice = 2131493195;
			
			public const int disableHome = 2131492909;
			
			public const int drawer_layout = 2131493087;
			
			public const int drawerlayout = 2131493196;
			
			public const int edit_query = 2131493006;
			
			public const int end = 2131492924;
			
			public const int end_padder = 2131493109;
			
			public const int enterAlways = 2131492939;
			
			public const int enterAlwaysCollapsed = 2131492940;
			
			public const int exitUntilCollapsed = 2131492941;
			
			public const int expand_activities_button = 2131492975;
			
			public const int expanded_menu = 2131492994;
			
			public const int fab = 2131493071;
			
			public const int fabie = 2131493197;
			
			public const int fav = 2131493198;
			
			public const int fill = 2131492955;
			
			public const int fill_horizontal = 2131492956;
			
			public const int fill_vertical = 2131492947;
			
			public const int filter = 2131493199;
			
			public const int filteredContent = normalContent;
			
			public const int @fixed = 2131492959;
			
			public const int forever = 2131492963;
			
			public const int frag1 = normalContent;
			
			public const int frag1_content = normalContent;
			
			public const int frag1_scroll = 2131493058;
			
			public const int fragment1 = normalContent;
			
			public const int fragment1_viewGroup = normalContent;
			
			public const int fragmentContainer2 = normalContent;
			
			public const int fragmentContainer3 = normalContent;
			
			public const int fragmentLayout = normalContent;
			
			public const int game = 2131493031;
			
			public const int game_layout = normalContent;
			
			public const int ghost_view = 2131492874;
			
			public const int gridView = 2131493036;
			
			public const int header = 2131493209;
			
			public const int headerLayout = 2131493022;
			
			public const int hlmLogo = 2131493068;
			
			public const int home = 2131492869;
			
			public const int homeAsUp = 2131492910;
			
			public const int homeContent = 2131493210;
			
			public const int icon = 2131492979;
			
			public const int icon_frame = 2131493110;
			
			public const int icon_group = 2131493108;
			
			public const int icon_only = 2131492900;
			
			public const int ifRoom = 2131492934;
			
			public const int image = 2131492976;
			
			public const int imageContainer = 2131493023;
			
			public const int imgViewHeader = 2131493090;
			
			public const int info = 2131493104;
			
			public const int insideLineup = 2131493211;
			
			public const int italic = 2131492964;
			
			public const int item_touch_helper_previous_elevation = 2131492864;
			
			public const int large = 2131492967;
			
			public const int largeLabel = 2131493044;
			
			public const int layout = 2131493027;
			
			public const int left = 2131492948;
			
			public const int light = 2131492905;
			
			public const int line1 = 2131492887;
			
			public const int line3 = 2131492888;
			
			public const int lineContainer2 = 2131493212;
			
			public const int linearFragment1 = normalContent;
			
			public const int linearFragment3 = 2131493214;
			
			public const int linearLayout = 2131493059;
			
			public const int linearLayout2 = 2131493061;
			
			public const int linearLayout3 = 2131493063;
			
			public const int linearLayoutNoScroll = normalContent;
			
			public const int linearLayoutNoScroll2 = 2131493062;
			
			public const int linearLayoutNoScroll3 = 2131493064;
			
			public const int list = 2131493112;
			
			public const int listMode = 2131492906;
			
			public const int list_item = 2131492978;
			
			public const int ll1 = normalContent;
			
			public const int ll3 = 2131493216;
			
			public const int mainContent = linearLayout;
			
			public const int mainLayout = 2131493218;
			
			public const int main_content = 2131493019;
			
			public const int main_coord = 2131493065;
			
			public const int masked = 2131493121;
			
			public const int media_actions = 2131493097;
			
			public const int menuAbout = 2131493149;
			
			public const int menuCalendar = 2131493126;
			
			public const int menuContract = 2131493133;
			
			public const int menuDraft = 2131493129;
			
			public const int menuDraftHistory = 2131493146;
			
			public const int menuEdit = 2131493152;
			
			public const int menuExit = 2131493155;
			
			public const int menuFreeAgency = 2131493134;
			
			public const int menuHelp = 2131493150;
			
			public const int menuInjuryReserve = 2131493137;
			
			public const int menuLineup = 2131493130;
			
			public const int menuLottery = 2131493127;
			
			public const int menuNews = 2131493125;
			
			public const int menuNumbers = 2131493139;
			
			public const int menuOffice = 2131493124;
			
			public const int menuOptions = 2131493153;
			
			public const int menuPlayerStats = 2131493142;
			
			public const int menuPlayoffs = 2131493141;
			
			public const int menuPlayoffsStats = 2131493143;
			
			public const int menuPro = 2131493151;
			
			public const int menuProspects = 2131493135;
			
			public const int menuRecords = 2131493147;
			
			public const int menuReddit = 2131493148;
			
			public const int menuRetirement = 2131493128;
			
			public const int menuRosterMove = 2131493131;
			
			public const int menuSave = 2131493154;
			
			public const int menuScouting = 2131493136;
			
			public const int menuSearch = 2131493145;
			
			public const int menuTeamStanding = 2131493140;
			
			public const int menuTrade = 2131493132;
			
			public const int menuTrophy = 2131493144;
			
			public const int menuWatchList = 2131493138;
			
			public const int message = 2131493117;
			
			public const int messageLayout1 = normalContent;
			
			public const int mfragment3Container = normalContent;
			
			public const int middle = 2131492925;
			
			public const int mini = 2131492958;
			
			public const int modalSheetLayout = 2131493089;
			
			public const int multiply = 2131492916;
			
			public const int myFrame = normalContent;
			
			public const int myNestedScrollView = 2131493222;
			
			public const int myTeamView = normalContent;
			
			public const int nav_drawer_FA = 2131493224;
			
			public const int nav_drawer_about = 2131493225;
			
			public const int nav_drawer_draft = 2131493226;
			
			public const int nav_drawer_exit = 2131493227;
			
			public const int nav_drawer_hof = 2131493228;
			
			public const int nav_drawer_leadingDefenders = 2131493229;
			
			public const int nav_drawer_leadingGoalies = 2131493230;
			
			public const int nav_drawer_leadingScorers = 2131493231;
			
			public const int nav_drawer_lottery = 2131493232;
			
			public const int nav_drawer_news = 2131493233;
			
			public const int nav_drawer_players = 2131493234;
			
			public const int nav_drawer_registers = 2131493235;
			
			public const int nav_drawer_reporthistory = 2131493236;
			
			public const int nav_drawer_reset_team = 2131493237;
			
			public const int nav_drawer_retirement = 2131493238;
			
			public const int nav_drawer_schedule = 2131493239;
			
			public const int nav_drawer_setRosters = 2131493240;
			
			public const int nav_drawer_setteams = 2131493241;
			
			public const int nav_drawer_staff = 2131493242;
			
			public const int nav_drawer_teams = 2131493243;
			
			public const int nav_drawer_tournament = 2131493244;
			
			public const int nav_drawer_trade = 2131493245;
			
			public const int nav_drawer_tryout = 2131493246;
			
			public const int nav_etl = 2131493247;
			
			public const int nav_etl_schedule = 2131493248;
			
			public const int nav_media = 2131493249;
			
			public const int nav_reports = 2131493250;
			
			public const int nav_reset_team = 2131493251;
			
			public const int nav_reset_team_open = 2131493252;
			
			public const int nav_save = 2131493253;
			
			public const int nav_sponsor = 2131493254;
			
			public const int nav_transfer = 2131493255;
			
			public const int nav_view = 2131493088;
			
			public const int navigation_header_container = 2131493051;
			
			public const int never = 2131492935;
			
			public const int none = 2131492899;
			
			public const int normal = 2131492907;
			
			public const int normalContent = 2131493060;
			
			public const int notification_background = 2131493106;
			
			public const int notification_main_column = 2131493100;
			
			public const int notification_main_column_container = 2131493099;
			
			public const int offContent = normalContent;
			
			public const int officeMainLayout = normalContent;
			
			public const int parallax = 2131492951;
			
			public const int parentPanel = 2131492982;
			
			public const int parent_matrix = 2131492875;
			
			public const int pcFloatingButton = 2131493026;
			
			public const int pin = 2131492952;
			
			public const int preset = 2131492970;
			
			public const int primaryCoordinatorLayout = normalContent;
			
			public const int progressBarStyled = 2131493116;
			
			public const int progressRotate = 2131493119;
			
			public const int progress_circular = 2131492870;
			
			public const int progress_horizontal = 2131492871;
			
			public const int quickNaviguationLayout = normalContent;
			
			public const int radio = 2131492997;
			
			public const int regular = 2131492968;
			
			public const int right = 2131492949;
			
			public const int right_icon = 2131493105;
			
			public const int right_side = 2131493101;
			
			public const int root_view = 2131493057;
			
			public const int save_image_matrix = 2131492876;
			
			public const int save_non_transition_alpha = 2131492877;
			
			public const int save_scale_type = 2131492878;
			
			public const int screen = 2131492917;
			
			public const int scroll = 2131492942;
			
			public const int scrollIndicatorDown = 2131492988;
			
			public const int scrollIndicatorUp = 2131492984;
			
			public const int scrollView = 2131492985;
			
			public const int scrollable = 2131492960;
			
			public const int search = 2131493261;
			
			public const int searchBar = 2131493067;
			
			public const int search_badge = 2131493008;
			
			public const int search_bar = 2131493007;
			
			public const int search_button = 2131493009;
			
			public const int search_close_btn = 2131493014;
			
			public const int search_edit_frame = 2131493010;
			
			public const int search_go_btn = 2131493016;
			
			public const int search_mag_icon = 2131493011;
			
			public const int search_plate = 2131493012;
			
			public const int search_src_text = 2131493013;
			
			public const int search_voice_btn = 2131493017;
			
			public const int seekbar = 2131493113;
			
			public const int seekbar_value = 2131493114;
			
			public const int select_dialog_listview = 2131493018;
			
			public const int shades_divider = 2131493037;
			
			public const int shades_layout = 2131493038;
			
			public const int shortcut = 2131492996;
			
			public const int showCustom = 2131492911;
			
			public const int showHome = 2131492912;
			
			public const int showTitle = 2131492913;
			
			public const int smallLabel = 2131493043;
			
			public const int snackbar_action = 2131493050;
			
			public const int snackbar_text = 2131493049;
			
			public const int snap = 2131492943;
			
			public const int solidColorCircleShape = 2131493118;
			
			public const int spacer = 2131492981;
			
			public const int spinner = 2131493111;
			
			public const int split_action_bar = 2131492872;
			
			public const int square = 2131492966;
			
			public const int src_atop = 2131492918;
			
			public const int src_in = 2131492919;
			
			public const int src_over = 2131492920;
			
			public const int standard = 2131492901;
			
			public const int start = 2131492950;
			
			public const int status_bar_latest_event_content = 2131493096;
			
			public const int submenuarrow = 2131492998;
			
			public const int submit_area = 2131493015;
			
			public const int switchWidget = 2131493115;
			
			public const int tab1LL = normalContent;
			
			public const int tab3LL = 2131493263;
			
			public const int tabMode = 2131492908;
			
			public const int tabs = 2131493069;
			
			public const int tag_transition_group = 2131492889;
			
			public const int tb = 2131493066;
			
			public const int teamLogo = 2131493029;
			
			public const int teamLogoContent = 2131493030;
			
			public const int text = 2131492890;
			
			public const int text1 = 2131493073;
			
			public const int text2 = 2131492891;
			
			public const int textSpacerNoButtons = 2131492987;
			
			public const int textSpacerNoTitle = 2131492986;
			
			public const int text_input_password_toggle = 2131493056;
			
			public const int textinput_counter = 2131492884;
			
			public const int textinput_error = 2131492885;
			
			public const int time = 2131493102;
			
			public const int title = 2131492892;
			
			public const int titleDividerNoCustom = 2131492993;
			
			public const int title_template = 2131492991;
			
			public const int tool_bar = 2131493264;
			
			public const int toolbar = 2131493024;
			
			public const int toolbarHeader = 2131493265;
			
			public const int toolbar_layout = 2131493266;
			
			public const int top = 2131492938;
			
			public const int topPanel = 2131492990;
			
			public const int topteam_layout = 2131493267;
			
			public const int touch_outside = 2131493047;
			
			public const int trade = normalContent;
			
			public const int trade2 = 2131493269;
			
			public const int transition_current_scene = 2131492879;
			
			public const int transition_layout_save = 2131492880;
			
			public const int transition_position = 2131492881;
			
			public const int transition_scene_layoutid_cache = 2131492882;
			
			public const int transition_transform = 2131492883;
			
			public const int transparency_layout = 2131493040;
			
			public const int transparency_seekbar = 2131493041;
			
			public const int transparency_text = 2131493042;
			
			public const int transparency_title = 2131493039;
			
			public const int uniform = 2131492921;
			
			public const int up = 2131492873;
			
			public const int upperContainer = 2131493270;
			
			public const int useLogo = 2131492914;
			
			public const int view_offset_helper = 2131492886;
			
			public const int viewpager = 2131493070;
			
			public const int visible = 2131493120;
			
			public const int wide = 2131492902;
			
			public const int withText = 2131492936;
			
			public const int wrap_content = 2131492922;

			static Id()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id()
			{
			}
		}
		
		public class Integer {
			
			public const int google_play_services_version = 2131230720;
			
			public const int abc_config_activityDefaultDur = 2131230721;
			
			public const int abc_config_activityShortDur = 2131230722;
			
			public const int cancel_button_image_alpha = 2131230723;
			
			public const int config_tooltipAnimTime = 2131230724;
			
			public const int design_snackbar_text_max_lines = 2131230725;
			
			public const int app_bar_elevation_anim_duration = 2131230726;
			
			public const int bottom_sheet_slide_duration = 2131230727;
			
			public const int status_bar_notification_info_maxnum = 2131230730;
			
			public const int hide_password_duration = 2131230728;
			
			public const int show_password_duration = 2131230729;
			
			static Integer()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Integer()
			{
			}
		}
		
		public class Layout {
			
			public const int abc_action_bar_title_item = 2130903040;
			
			public const int abc_action_bar_up_container = 2130903041;
			
			public const int abc_action_menu_item_layout = 2130903042;
			
			public const int abc_action_menu_layout = 2130903043;
			
			public const int abc_action_mode_bar = 2130903044;
			
			public const int abc_action_mode_close_item_material = 2130903045;
			
			public const int abc_activity_chooser_view = 2130903046;
			
			public const int abc_activity_chooser_view_list_item = 2130903047;
			
			public const int abc_alert_dialog_button_bar_material = 2130903048;
			
			public const int abc_alert_dialog_material = 2130903049;
			
			public const int abc_alert_dialog_title_material = 2130903050;
			
			public const int abc_dialog_title_material = 2130903051;
			
			public const int abc_expanded_menu_layout = 2130903052;
			
			public const int abc_list_menu_item_checkbox = 2130903053;
			
			public const int abc_list_menu_item_icon = 2130903054;
			
			public const int abc_list_menu_item_layout = 2130903055;
			
			public const int abc_list_menu_item_radio = 2130903056;
			
			public const int abc_popup_menu_header_item_layout = 2130903057;
			
			public const int abc_popup_menu_item_layout = 2130903058;
			
			public const int abc_screen_content_include = 2130903059;
			
			public const int abc_screen_simple = 2130903060;
			
			public const int abc_screen_simple_overlay_action_mode = 2130903061;
			
			public const int abc_screen_toolbar = 2130903062;
			
			public const int abc_search_dropdown_item_icons_2line = 2130903063;
			
			public const int abc_search_view = 2130903064;
			
			public const int abc_select_dialog_material = 2130903065;
			
			public const int Activity_Detail = 2130903066;
			
			public const int activity_main = 2130903132;
			
			public const int calendar_view = 2130903067;
			
			public const int cpv_color_item_circle = 2130903068;
			
			public const int cpv_color_item_square = 2130903069;
			
			public const int cpv_dialog_color_picker = 2130903070;
			
			public const int cpv_dialog_presets = 2130903071;
			
			public const int cpv_preference_circle = 2130903072;
			
			public const int cpv_preference_circle_large = 2130903073;
			
			public const int cpv_preference_square = 2130903074;
			
			public const int cpv_preference_square_large = 2130903075;
			
			public const int custom_progressbar = 2130903133;
			
			public const int design_bottom_navigation_item = 2130903076;
			
			public const int design_bottom_sheet_dialog = 2130903077;
			
			public const int design_layout_snackbar = 2130903078;
			
			public const int design_layout_snackbar_include = 2130903079;
			
			public const int design_layout_tab_icon = 2130903080;
			
			public const int design_layout_tab_text = 2130903081;
			
			public const int design_menu_item_action_area = 2130903082;
			
			public const int design_navigation_item = 2130903083;
			
			public const int design_navigation_item_header = 2130903084;
			
			public const int design_navigation_item_separator = 2130903085;
			
			public const int design_navigation_item_subheader = 2130903086;
			
			public const int design_navigation_menu = 2130903087;
			
			public const int design_navigation_menu_item = 2130903088;
			
			public const int design_text_input_password_icon = 2130903089;
			
			public const int divider = 2130903134;
			
			public const int ErrorPage = 2130903090;
			
			public const int Fragment1 = 2130903091;
			
			public const int Fragment2 = 2130903092;
			
			public const int Fragment3 = 2130903093;
			
			public const int GameActivityView = 2130903135;
			
			public const int help_card = 2130903136;
			
			public const int include_list_viewpager = 2130903094;
			
			public const int List_Item = 2130903095;
			
			public const int listview_row = 2130903096;
			
			public const int Main = 2130903097;
			
			public const int modal_bottom_sheet = 2130903098;
			
			public const int moreInfo_header = 2130903137;
			
			public const int nav_header = 2130903099;
			
			public const int notification_action = 2130903100;
			
			public const int notification_action_tombstone = 2130903101;
			
			public const int notification_media_action = 2130903102;
			
			public const int notification_media_cancel_action = 2130903103;
			
			public const int notification_template_big_media = 2130903104;
			
			public const int notification_template_big_media_custom = 2130903105;
			
			public const int notification_template_big_media_narrow = 2130903106;
			
			public const int notification_template_big_media_narrow_custom = 2130903107;
			
			public const int notification_template_custom_big = 2130903108;
			
			public const int notification_template_icon_group = 2130903109;
			
			public const int notification_template_lines_media = 2130903110;
			
			public const int notification_template_media = 2130903111;
			
			public const int notification_template_media_custom = 2130903112;
			
			public const int notification_template_part_chronometer = 2130903113;
			
			public const int notification_template_part_time = 2130903114;
			
			public const int Page1 = 2130903138;
			
			public const int Page2 = 2130903139;
			
			public const int Page3 = 2130903140;
			
			public const int Panorama = 2130903141;
			
			public const int PlayerActivity = 2130903142;
			
			public const int preference = 2130903115;
			
			public const int preference_category = 2130903116;
			
			public const int preference_dialog_edittext = 2130903117;
			
			public const int preference_dropdown = 2130903118;
			
			public const int preference_information = 2130903119;
			
			public const int preference_list_fragment = 2130903120;
			
			public const int preference_recyclerview = 2130903121;
			
			public const int preference_widget_checkbox = 2130903122;
			
			public const int preference_widget_seekbar = 2130903123;
			
			public const int preference_widget_switch_compat = 2130903124;
			
			public const int progress_bar = 2130903125;
			
			public const int recycler_view = 2130903126;
			
			public const int RecyclerView = 2130903143;
			
			public const int ResponsibleListItem = 2130903144;
			
			public const int rookiecardactivity = 2130903145;
			
			public const int select_dialog_item_material = 2130903127;
			
			public const int select_dialog_multichoice_material = 2130903128;
			
			public const int select_dialog_singlechoice_material = 2130903129;
			
			public const int support_simple_spinner_dropdown_item = 2130903130;
			
			public const int TabCardLayout = 2130903146;
			
			public const int tooltip = 2130903131;
			
			static Layout()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout()
			{
			}
		}
		
		public class Menu {
			
			public const int action_menu = 2131623936;
			
			public const int action_search = 2131623939;
			
			public const int drawer_view = 2131623937;
			
			public const int sample_actions = 2131623938;
			
			static Menu()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Menu()
			{
			}
		}
		
		public class Mipmap {
			
			public const int @add = 2130968576;
			
			static Mipmap()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Mipmap()
			{
			}
		}
		
		public class String {
			
			public const int gcm_defaultSenderId = 2131165184;
			
			public const int google_app_id = 2131165185;
			
			public const int default_web_client_id = 2131165186;
			
			public const int firebase_database_url = 2131165187;
			
			public const int google_api_key = 2131165188;
			
			public const int google_crash_reporting_api_key = 2131165189;
			
			public const int google_storage_bucket = 2131165190;
			
			public const int common_google_play_services_unknown_issue = 2131165191;
			
			public const int common_google_play_services_enable_button = 2131165192;
			
			public const int common_google_play_services_enable_text = 2131165193;
			
			public const int common_google_play_services_enable_title = 2131165194;
			
			public const int common_google_play_services_install_button = 2131165195;
			
			public const int common_google_play_services_install_text = 2131165196;
			
			public const int common_google_play_services_install_title = 2131165197;
			
			public const int common_google_play_services_notification_ticker = 2131165198;
			
			public const int common_google_play_services_unsupported_text = 2131165199;
			
			public const int common_google_play_services_update_button = 2131165200;
			
			public const int common_google_play_services_update_text = 2131165201;
			
			public const int common_google_play_services_update_title = 2131165202;
			
			public const int common_google_play_services_updating_text = 2131165203;
			
			public const int common_google_play_services_wear_update_text = 2131165204;
			
			public const int common_open_on_phone = 2131165205;
			
			public const int common_signin_button_text = 2131165206;
			
			public const int common_signin_button_text_long = 2131165207;
			
			public const int abc_action_bar_home_description = 2131165210;
			
			public const int abc_action_bar_up_description = 2131165211;
			
			public const int abc_action_menu_overflow_description = 2131165212;
			
			public const int abc_action_mode_done = 2131165213;
			
			public const int abc_activity_chooser_view_see_all = 2131165214;
			
			public const int abc_activitychooserview_choose_application = 2131165215;
			
			public const int abc_capital_off = 2131165216;
			
			public const int abc_capital_on = 2131165217;
			
			public const int abc_search_hint = 2131165218;
			
			public const int abc_searchview_description_clear = 2131165219;
			
			public const int abc_searchview_description_query = 2131165220;
			
			public const int abc_searchview_description_search = 2131165221;
			
			public const int abc_searchview_description_submit = 2131165222;
			
			public const int abc_searchview_description_voice = 2131165223;
			
			public const int abc_shareactionprovider_share_with = 2131165224;
			
			public const int abc_shareactionprovider_share_with_application = 2131165225;
			
			public const int abc_toolbar_collapse_description = 2131165226;
			
			public const int abc_font_family_body_1_material = 2131165228;
			
			public const int abc_font_family_body_2_material = 2131165229;
			
			public const int abc_font_family_button_material = 2131165230;
			
			public const int abc_font_family_caption_material = 2131165231;
			
			public const int abc_font_family_display_1_material = 2131165232;
			
			public const int abc_font_family_display_2_material = 2131165233;
			
			public const int abc_font_family_display_3_material = 2131165234;
			
			public const int abc_font_family_display_4_material = 2131165235;
			
			public const int abc_font_family_headline_material = 2131165236;
			
			public const int abc_font_family_menu_material = 2131165237;
			
			public const int abc_font_family_subhead_material = 2131165238;
			
			public const int abc_font_family_title_material = 2131165239;
			
			public const int character_counter_pattern = 2131165242;
			
			public const int appbar_scrolling_view_behavior = 2131165240;
			
			public const int bottom_sheet_behavior = 2131165241;
			
			public const int password_toggle_content_description = 2131165243;
			
			public const int path_password_eye = 2131165244;
			
			public const int path_password_eye_mask_strike_through = 2131165245;
			
			public const int path_password_eye_mask_visible = 2131165246;
			
			public const int path_password_strike_through = 2131165247;
			
			public const int cpv_select = 2131165252;
			
			public const int cpv_custom = 2131165251;
			
			public const int cpv_presets = 2131165250;
			
			public const int cpv_default_title = 2131165249;
			
			public const int cpv_transparency = 2131165253;
			
			public const int ApplicationName = 2131165254;
			
			public const int search_menu_title = 2131165227;
			
			public const int status_bar_notification_info_overflow = 2131165248;
			
			public const int v7_preference_off = 2131165208;
			
			public const int v7_preference_on = 2131165209;
			
			public const int com_crashlytics_android_build_id = 2131165257;
			
			public const int menu_settings = 2131165256;
			
			public const int checkin = 2131165255;
			
			static String()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String()
			{
			}
		}
	}
}
#pragma warning restore 1591
