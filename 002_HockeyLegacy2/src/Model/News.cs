/*
 * Keeps a league-wide news feed in the static New list, where each entry is a four-field string
 * array: the current date as day-month-year, a category, the message, and the city it concerns or
 * "League". Each Add method checks GameConfig.EnableNews, trims the oldest entries from the front,
 * then appends. AddFA and AddTrade also write player history before that check, so history is
 * recorded even with news off. SetNews and GetNews swap the whole list in and out, and Stringify
 * serialises it.
 */
using System.Collections.Generic;
using System.Linq;
using Hockey_Legacy_2.Enumerable;
using HLMCore.Model;

namespace Hockey_Legacy_2.Model
{
	public class News
	{

		private News n = new News();

		private News()
		{
		}

		public static List<string[]> New = new List<string[]>();
		private const int MAX_NEWS = 200;

		public static void SetNews(List<string[]> n)
		{
			New = n;
		}

		public static List<string[]> GetNews()
		{
			return New;
		}

		public static void AddBuyout(Team t, Player p)
		{
			if (League.GameConfig.EnableNews)
			{
				// Removes the oldest entries from the front so the count falls back to MAX_NEWS
				// before the append; e.g. 205 entries lose 5.
				if (New.Count >= MAX_NEWS)
				{
					New.RemoveRange(0, New.Count - MAX_NEWS);
				}
				New.Add(new[] {
					$"{League.Today.Date.Day}-{League.Today.Date.Month}-{League.Today.Date.Year}",
					"BUYOUT",
					t.City + " has bought out " + p.FirstName + " " + p.LastName,
					t.City
				});
			}
		}

		public static void AddFA(Team t, Player p, Contract c)
		{
			p.AddHistory(HistoryTransaction.Sign, p.TeamID, League.Today.Date, c);
			p.ChangedTeam();
			p.SetHadContract();
			if (League.GameConfig.EnableNews)
			{
				if (New.Count > MAX_NEWS)
				{
					New.RemoveRange(0, New.Count - MAX_NEWS);
				}
				New.Add(new[] {
					$"{League.Today.Date.Day}-{League.Today.Date.Month}-{League.Today.Date.Year}",
					"SIGNING",

					GetContractMessage(t, p, c),
					t.City
				});
			}
		}

		private static string GetContractMessage(Team t, Player p, Contract c)
		{
			var msg = "";
			// Next(0, 2) yields 0 or 1, choosing one of two phrasings with equal odds.
			if (League.Generator.Next(0, 2) == 0)
			{
				msg = t.City + " has signed " + p.ShortFirstName + p.LastName + " for " + c;
			}
			else
			{
				msg = t.City + " agree to term with " + p.ShortFirstName + p.LastName + " on a " + c + " contract";
			}
			return msg;
		}

		public static void AddInformation(string s)
		{
			if (League.GameConfig.EnableNews)
			{
				if (New.Count > MAX_NEWS)
				{
					New.RemoveRange(0, New.Count - MAX_NEWS);
				}
				New.Add(new[] {
					$"{League.Today.Date.Day}-{League.Today.Date.Month}-{League.Today.Date.Year}",
					"NEWS",
					s,
					"League"
				});
			}
		}

		public static void AddInjury(Player p, Injury i)
		{
			// Only high-gravity injuries make the feed.
			if (League.GameConfig.EnableNews && i.Gravity == Motivation.High)
			{
				if (New.Count > MAX_NEWS)
				{
					New.RemoveRange(0, New.Count - MAX_NEWS);
				}
				// The city comes from the player's current team via First, which throws if no team
				// has that ID.
				New.Add(new[] {
					$"{League.Today.Date.Day}-{League.Today.Date.Month}-{League.Today.Date.Year}",
					"INJURY",
					$"{p.ShortFirstName}{p.LastName} {i.Description} and is expected to miss {i.Recovery} days.",
					League.TeamList.First(x => x.ID == p.TeamID).City
				});
			}
		}

		public static void AddTrade(Team t1, Team t2, List<Player> t1p, List<Player> t2p, List<Pick> t1pi, List<Pick> t2pi)
		{
			var s1 = "";
			var s2 = "";
			var p1 = "";
			var p2 = "";

			// Pick text gets a leading ", " when players precede it, so one player and two picks
			// read "A, pick1, pick2".
			for (var i = 0; i < t1pi.Count; i++)
			{
				if (i == 0 && t1p.Count > 0)
				{
					p1 += ", ";
				}
				p1 += t1pi[i];
				if (i < t1pi.Count - 1)
				{
					p1 += ", ";
				}
			}
			for (var i = 0; i < t2pi.Count; i++)
			{
				if (i == 0 && t2p.Count > 0)
				{
					p2 += ", ";
				}
				p2 += t2pi[i];
				if (i < t2pi.Count - 1)
				{
					p2 += ", ";
				}
			}

			for (var i = 0; i < t1p.Count; i++)
			{
				// Each traded player gets a Trade history entry carrying its current TeamID and
				// t1.ID.
				t1p[i].AddHistory(HistoryTransaction.Trade, t1p[i].TeamID, t1.ID, League.Today.Date);
				s1 += t1p[i].ShortFirstName + t1p[i].LastName;
				if (i < t1p.Count - 1)
				{
					s1 += ", ";
				}
			}
			for (var i = 0; i < t2p.Count; i++)
			{
				t2p[i].AddHistory(HistoryTransaction.Trade, t2p[i].TeamID, t2.ID, League.Today.Date);
				s2 += t2p[i].ShortFirstName + t2p[i].LastName;
				if (i < t2p.Count - 1)
				{
					s2 += ", ";
				}
			}
			if (New.Count > MAX_NEWS)
			{
				New.RemoveAt(0);
			}
			if (League.GameConfig.EnableNews)
			{
				if (New.Count > MAX_NEWS)
				{
					New.RemoveRange(0, New.Count - MAX_NEWS);
				}
				New.Add(new[] {
					$"{League.Today.Date.Day}-{League.Today.Date.Month}-{League.Today.Date.Year}",
					"TRADE",
					t1.City + " trades " + s1 + p1 + " to " + t2.City + " for " + s2 + p2,
					t1.City
				});
			}

		}

		public static void Clear()
		{
			New.Clear();
		}

		public string Stringify(string sep = ";", string sep2 = ",")
		{
			// Starts from the literal "11", then appends sep plus each entry, whose fields are
			// joined by sep2 with the last character cut to drop the trailing separator; an entry
			// {"a","b"} gives "11;a,b".
			var s = "11";
			var l = new List<object>();
			foreach (var n in New)
			{
				var s2 = "";
				foreach (var s1 in n)
				{
					s2 += s1 + sep2;
				}
				l.Add(s2.Substring(0, s2.Length - 1));
			}
			foreach (var n in l)
			{
				s += sep + n;
			}
			return s;
		}
	}
}
