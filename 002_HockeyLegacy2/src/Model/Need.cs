/*
 * Represents a trade need in two shapes. The six-argument constructor sets two teams, a
 * NeedSurplus for each and a TradeType, which CompareNeed, Remove and ToString use. The
 * three-argument constructor sets Needs, Surplus and ID and derives the Serial that Compare
 * matches on.
 */
using Hockey_Legacy_2.Enumerable;
using Hockey_Legacy_2.Model;

namespace Hockey_Legacy_2.Model
{
	public class Need
	{
		public Team Needs { get; set; }
		public Team Surplus { get; set; }
		public int ID { get; set; }
		public string Serial { get; set; }

		public Team TeamOne { get; set; }
		public Team TeamTwo { get; set; }
		public NeedSurplus NeedOne { get; set; }
		public NeedSurplus NeedTwo { get; set; }

		public bool OneWay
		{
			get { return NeedTwo == NeedSurplus.Null; }
			set { }
		}

	    public int Instance { get; set; }

		public TradeType Type { get; set; }

		public Need(Team t1, Team t2, NeedSurplus n1, NeedSurplus n2, int instance, TradeType t)
		{
			TeamOne = t1;
			TeamTwo = t2;
			NeedOne = n1;
			NeedTwo = n2;
			Instance = 1;
			Type = t;
		}

		public bool Exist(Need n)
		{
			var exist = false;
			if (CompareNeed(n))
			{
				exist = true;
			}
			return exist;
		}

		public bool CompareNeed(Need n)
		{
			var compare = false;
			// Only the argument's Type is checked, so a match requires the other need to be Minor,
			// with the same TeamOne ID and the same NeedOne.
			if (n.Type == TradeType.Minor)
			{
				compare = (TeamOne.ID == n.TeamOne.ID && NeedOne == n.NeedOne);
			}
			return compare;
		}

		public bool Remove()
		{
			// Counts the instance down, e.g. Instance 2 becomes 1 and returns false; a second call
			// reaches 0 and returns true.
			var val = Instance - 1;
			Instance = val;
			if (val <= 0)
			{
				return true;
			}
			return false;
		}

		public Need(int id, Team n, Team s)
		{
			Needs = n;
			Surplus = s;
			ID = id;
			// Plain digit concatenation: Needs.ID 3, Surplus.ID 12 and ID 5 give "3125".
			Serial = Needs.ID.ToString() + Surplus.ID.ToString() + ID.ToString();
		}

		public bool Compare(Need n)
		{
			return Serial == n.Serial;
		}

		public override string ToString()
		{
			// Reads TeamOne and TeamTwo, which only the six-argument constructor sets.
			return $"{TeamOne.City} [{NeedOne}]  -  {TeamTwo.City} [{NeedTwo}]";
		}

		public static string NeedToString(int n)
		{
			// Maps codes 100 to 1200 in steps of 100 to position labels; any other value returns
			// an empty string.
			var need = "";
			if (n == 100)
			{
				need = "1ST LINE W";
			}
			else if (n == 200)
			{
				need = "1ST LINE C";
			}
			else if (n == 300)
			{
				need = "2ND LINE W";
			}
			else if (n == 400)
			{
				need = "2ND LINE C";
			}
			else if (n == 500)
			{
				need = "3RD LINE W";
			}
			else if (n == 600)
			{
				need = "3RD LINE C";
			}
			else if (n == 700)
			{
				need = "4TH LINE";
			}
			else if (n == 800)
			{
				need = "1ST LINE D";
			}
			else if (n == 900)
			{
				need = "2ND LINE D";
			}
			else if (n == 1000)
			{
				need = "3RD LINE D";
			}
			else if (n == 1100)
			{
				need = "SARTING GOALIE";
			}
			else if (n == 1200)
			{
				need = "BACKUP GOALIE";
			}
			return need;
		}

	}
}
