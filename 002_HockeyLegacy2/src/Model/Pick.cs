/*
 * Models a draft pick and prices it for trades. Value calls GetValue on every read. GetValue
 * estimates the pick's overall slot from the date, league standings or the original team's Status,
 * then turns that slot into points with the piecewise curve in GetValueFromTotal. Select attaches
 * a drafted player and registers it with the league and the owning team. ToText and ToString
 * render the pick for storage and display.
 */
using System;
using System.Linq;
using Hockey_Legacy_2.Enumerable;
using Hockey_Legacy_2.Model;

namespace Hockey_Legacy_2.Model
{
	[System.Serializable]
	public partial class Pick
	{
		public int Year { get; set; }
		public int Owner { get; set; }
		public int Original { get; private set; }
		public int Round { get; set; }
		public int Selection { get; set; }
		public int Total { get; set; }
		public int ID { get; set; }
		public Player Player { get; set; }
		public int Value => GetValue();

		public bool Tradeable { get; set; }
		public bool Edited { get; set; }

		public Pick(int id, int y, int ow, int or, int r, int s)
		{
			ID = id;
			Year = y;
			Owner = ow;
			Original = or;
			Round = r;
			Selection = s;
			Player = null;
			Tradeable = true;
		}

		public override string ToString()
		{
			var suf = "st";
			if (Round == 2)
			{
				suf = "nd";
			}
			if (Round == 3)
			{
				suf = "rd";
			}
			if (Round >= 4)
			{
				suf = "th";
			}
			return $"{Year} {Round}{suf} round ({League.TeamList.Where(x => x.ID.Equals(Original)).ToList()[0].ShortCity})";
		}

		public bool IsTradeable()
		{
			// Depends only on whether a player has been selected, not on the Tradeable flag.
			return Player == null;
		}

		private int GetValue()
		{
			var p = 0;
			// From April to June the stored Total is used; otherwise the slot is (Round - 1) * 31
			// plus the team count minus the original team's standing index, e.g. round 2 with 32
			// teams and index 0 gives 63.
			if (League.Today.Date.Month > 3 && League.Today.Date.Month <= 6)
			{
				p = Total;
			}
			else
			{
				var t1Pos = League.GetLeagueStanding().FindIndex(x => x.ID == Original);
				p = ((Round - 1) * 31) + (League.TeamList.Count() - t1Pos);
			}


			var val = 3500;

			if (Year == (League.Year + 1))
			{
				var e1 = 15;
				if (Round == 1)
				{
					e1 = 20;
				}

				var e = ((Round - 1) * 31) + e1;

				var maxPickValue = 3500;

				// In September and October next year's pick is valued purely from the original
				// team's Status.
				if (League.Today.Date.Month == 9 || League.Today.Date.Month == 10)
				{
					maxPickValue = 0;
					var teamOne = League.TeamList.Where(x => x.ID == Original).ToList()[0];
					int maxPosition;
					maxPosition = maxPosition = this.GetTotalFromStatus(teamOne.Status);
					val = this.GetValueFromTotal(maxPosition);
				}
				else
				{
					// Blends from the value at the expected slot e toward the value at the current
					// slot as the season advances: round 1 (e 20, value 683) against slot 5 (value
					// 1547) in January gives 683 + 518 = 1201.
					maxPickValue = this.GetValueFromTotal(e);
					val = this.GetValueFromTotal(p);
					var subVal = val - maxPickValue;
					var percentVal = (float)1;
					if (League.Today.Date.Month >= 7 && League.Today.Date.Month <= 10)
					{
						percentVal = (float)0.2;
					}
					if (League.Today.Date.Month == 11)
					{
						percentVal = (float)0.2;
					}
					else if (League.Today.Date.Month == 12)
					{
						percentVal = (float)0.4;
					}
					else if (League.Today.Date.Month == 1)
					{
						percentVal = (float)0.6;
					}
					else if (League.Today.Date.Month == 2)
					{
						percentVal = (float)0.8;
					}
					else if (League.Today.Date.Month >= 3 && League.Today.Date.Month < 7)
					{
						percentVal = (float)1;
					}

					val = maxPickValue + Convert.ToInt32(subVal * percentVal);
				}
			}
			else
			{
				var maxPosition = 0;
				var teamOne = League.TeamList.Where(x => x.ID == Original).ToList()[0];

				maxPosition = this.GetTotalFromStatus(teamOne.Status);

				// Later years lose ten percent per year past next season: League.Year + 2 gives
				// 0.9, while the current year gives a gap of -1 and 1.1.
				var gap = Year - 1 - League.Year;
				var per = 1f - (gap * 0.1f);
				val = Convert.ToInt32(this.GetValueFromTotal(maxPosition) * per);
			}

			return val;
		}

		public int GetValueFromTotal(int total)
		{
			var val = 3500;
			// Totals below 2 keep 3500; e.g. total 40 gives 439 and total 100 gives 151.
			if (total >= 2 && total < 32)
			{
				val = Convert.ToInt32(3999.2 * Math.Pow(total, -0.59));
			}
			else if (total >= 32 && total < 77)
			{
				val = Convert.ToInt32((-356.9 * Math.Log(total)) + 1755.3);
			}
			else if (total >= 77)
			{
				val = Convert.ToInt32(((0.0107 * total) * total) - ((4.4439 * total)) + 487.96);
			}
			return val;
		}

		public int GetTotalFromStatus(Status ts)
		{
			var s = 0;
			if (ts == Status.Rebuilding)
			{
				s = ((Round - 1) * 31) + 7;
			}
			else if (ts == Status.Retooling)
			{
				s = ((Round - 1) * 31) + 10;
			}
			else if (ts == Status.Pretender)
			{
				s = ((Round - 1) * 31) + 15;
			}
			else if (ts == Status.Contender)
			{
				s = ((Round - 1) * 31) + 20;
			}
			else if (ts == Status.Playoff)
			{
				s = ((Round - 1) * 31) + 25;
			}
			// Unknown statuses return 0, which GetValueFromTotal maps to 3500.
			return s;
		}

		public void SetOrder(int r, int s)
		{
			Round = r;
			Selection = s;
		}

		public void Select(Player p)
		{
			Player = p;
			p.TeamID = Owner;
			var t = League.TeamList.Where(x => x.ID == Owner).ToList()[0];
			// Exact type checks, so only Skater or Goalie instances themselves are registered.
			if (p.GetType() == typeof(Skater))
			{
				League.SkaterList.Add((Skater)p);
				t.Add((Skater)p, false);
			}
			if (p.GetType() == typeof(Goalie))
			{
				League.GoalieList.Add((Goalie)p);
				t.Add((Goalie)p, false);
			}
		}

		public Pick Copy()
		{
			// Player, Total and Edited are not carried over, and Tradeable is reset to true.
			return new Pick(ID, Year, Owner, Original, Round, Selection);
		}

		public string ToText()
		{
			return Year + ";" + League.TeamList.First(x => x.ID == Original).ShortCity + ";" + League.TeamList.First(x => x.ID == Owner).ShortCity + ";" + Round + ";" + Selection + ";" + ID;
		}

	}
}
