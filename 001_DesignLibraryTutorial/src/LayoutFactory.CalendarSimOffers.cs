/*
 * Helpers for the calendar simulation in the static LayoutFactory, run from the day-by-day loop.
 * The playoff helper rewrites the calendar adapter's day cells and refreshes it. The other three
 * set the shared PauseSim flag before opening an ad, a contract dialog or an alert. All of them
 * read and write static state held in League, Link and AdapterCalendar.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using DesignLibrary_Tutorial.Fragments;
using DesignLibrary_Tutorial.ListViews;
using DesignLibrary_Tutorial.Material;
using Hockey_Legacy_2.Model;
using Java.Lang;
using Newtonsoft.Json;
using Plugin.CurrentActivity;
using System;
using System.Collections.Generic;
using System.Linq;
using Exception = System.Exception;

namespace DesignLibrary_Tutorial
{
	public static partial class LayoutFactory
	{
		/// <summary>
		/// Acts only when the previous simulated day was a playoff day. It clears the user team's
		/// upcoming cells once its series is decided, and fills in the remaining games when a new
		/// round starts.
		/// </summary>
		private static void CalendarSimPlayoff(Day yesterday)
		{
			if (yesterday != null)
			{
				if (yesterday.Playoff)
				{
					// Takes the current round's series that has a winner and has the user team as
					// winner or loser.
					Serie serie = League.PlayoffList.Where(x => x.Round == League.PlayoffRound).FirstOrDefault(x => x.Winner != null && (x.Winner.ID == Link.UserTeamID || x.Looser.ID == Link.UserTeamID));
					if (serie != null)
					{
						int NotSimmed = serie.Games.Count(x => !x.Simmed);
						// Example: a series with four games, all simmed, gives NotSimmed 0 and
						// Count 4 < 7, so every cell after today is blanked.
						if (NotSimmed == 0 && serie.Games.Count < 7)
						{
							// Column 2 of each cell holds the day ID. Blanking empties columns 1
							// and 3 and keeps column 4.
							foreach (string[] item in AdapterCalendar.Data.Where(x => Convert.ToInt32(x[2]) > Link.Today.ID).ToList())
							{
								Day day = Link.DayList.First(x => x.ID == Convert.ToInt32(item[2]));
								// In the small layout, mItems holds only the active month and is
								// indexed by day of month (day 5 is index 4). Data is always
								// indexed by position in DayList.
								if (AdapterCalendar.SmallVersion)
								{
									if (day.Date.Day - 1 >= 0)
									{
										if (day.Date.Month == AdapterCalendar.ActiveMonth)
											AdapterCalendar.mItems[day.Date.Day - 1] = new string[] { day.Date.Day.ToString(), "", day.ID.ToString(), "", AdapterCalendar.mItems[day.Date.Day - 1][4], day.Date.Month.ToString() };
									}
									AdapterCalendar.Data[Link.DayList.IndexOf(day)] = new string[] { day.Date.Day.ToString(), "", day.ID.ToString(), "", AdapterCalendar.Data[Link.DayList.IndexOf(day)][4], day.Date.Month.ToString() };

								}
								else
								{
									AdapterCalendar.Data[Link.DayList.IndexOf(day)] = new string[] { day.Date.Day.ToString(), "", day.ID.ToString(), "", AdapterCalendar.Data[Link.DayList.IndexOf(day)][4], day.Date.Month.ToString() };
									AdapterCalendar.mItems[Link.DayList.IndexOf(day)] = new string[] { day.Date.Day.ToString(), "", day.ID.ToString(), "", AdapterCalendar.mItems[Link.DayList.IndexOf(day)][4], day.Date.Month.ToString() };

								}
							}
							AdapterCalendar.NotifyDataSetChanged();
						}
					}
					if (yesterday.NewPlayoffRound)
					{
						// Looks for the user's series in the new round. The break below stops
						// after the first match.
						foreach (Serie serieItem in League.PlayoffList.Where(x => x.Round == League.PlayoffRound))
						{
							if (serieItem.Higher.ID == Link.UserTeamID || serieItem.Lower.ID == Link.UserTeamID)
							{
								foreach (Game item in serieItem.Games.Where(x => !x.Simmed))
								{
									// Matches the day by day and month only, so the year is
									// ignored.
									Day day = Link.DayList.First(x => x.Date.Day == item.Date.Day && x.Date.Month == item.Date.Month);

									string opp = "";
									if (serieItem.Higher.ID == Link.UserTeamID)
										opp = serieItem.Lower.ShortCity;
									else
										opp = serieItem.Higher.ShortCity;

									string location = "";
									if (item.Home.ID == Link.UserTeamID)
										location = "vs " + item.Away.ShortCity;
									else
										location = "@ " + item.Home.ShortCity;

									// Cell layout is day, location, day ID, opponent, an empty
									// column 4, then month.
									AdapterCalendar.Data[Link.DayList.IndexOf(day)] = new string[] { day.Date.Day.ToString(), location, day.ID.ToString(), opp, "", day.Date.Month.ToString() };

									if (AdapterCalendar.SmallVersion)
									{
										if (day.Date.Month == AdapterCalendar.ActiveMonth)
											AdapterCalendar.mItems[day.Date.Day - 1] = new string[] { day.Date.Day.ToString(), location, day.ID.ToString(), opp, "", day.Date.Month.ToString() };
									}
									else
										AdapterCalendar.mItems[Link.DayList.IndexOf(day)] = new string[] { day.Date.Day.ToString(), location, day.ID.ToString(), opp, "", day.Date.Month.ToString() };
								}
								AdapterCalendar.NotifyDataSetChanged();
								break;
							}
						}
					}
				}
			}

		}

		/// <summary>
		/// Applies only to non-Pro users or when ads are forced, and only on day IDs 15 and 296. If
		/// AdShown is already set, it is reset instead of showing another ad.
		/// </summary>
		private static void CalendarSimCheckAds()
		{
			if (!MainActivity.Pro || MainActivity.ForceAds)
			{
				if (Link.Today.ID == 15 || Link.Today.ID == 296)
				{
					if (!AdShown)
					{
						PauseSim = true;
						GetInterstitial();
					}
					else
					{
						AdShown = false;
					}
				}
			}
		}

		/// <summary>
		/// Answers with "true" in column 3 are shown now. Answers with "false" are flipped in place
		/// and kept, so each answer is shown on the next call.
		/// </summary>
		private static void CalendarSimContractOffer()
		{
			if (League.ContractAnswer.Count > 0)
			{
				List<string[]> ContractList = League.ContractAnswer.Where(x => x[3] == "true").ToList();
				List<string[]> NewList = League.ContractAnswer.Where(x => x[3] == "false").ToList();
				foreach (string[] item in NewList)
				{
					item[3] = "true";
				}
				if (ContractList.Count > 0 && League.GameConfig.ContractNotification)
				{
					PauseSim = true;
					new FlatDialog(CrossCurrentActivity.Current.Activity, Fragment1.LaView, new List<Button>(), ContractList.ToList()).Show();
				}

				// Shown answers are dropped here. Only the flipped ones stay queued.
				League.ContractAnswer.Clear();
				League.ContractAnswer.AddRange(NewList);
			}
		}

		private static void CalendarSimRFAOffer()
		{
			// Only the first contract notification dated today is handled on each call.
			if (Link.Notifications.Count(x => x.DayID == Link.Today.ID && x.IsContract) > 0)
			{
				Alert alert = Link.Notifications.FirstOrDefault(x => x.DayID == Link.Today.ID && x.IsContract);
				if (alert != null)
				{
					PauseSim = true;
					RFAAlert(alert);
				}
			}
		}
	}
}
