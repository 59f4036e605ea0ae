/*
 * Builds the league's static data from semicolon-separated text sources: players, rookies, teams,
 * draft picks, career stats and the season calendar. Each loader splits a line on ';', converts
 * the columns by fixed position, and fills a shared static list such as SkaterList, GoalieList,
 * TeamList, PickList or GameList. Later loaders look up records in earlier lists, so LoadPlayers2
 * must run before LoadTeams, and TeamList must exist before LoadStats, LoadPick, LoadGame,
 * GetCustomPickFromString and CreateRookie2 run. LoadRookies fills GeneratedRookieList, which
 * CreateRookie2 merges with factory-made rookies into the draft pool. GetCustomPlayerFromString
 * and GetCustomPickFromString rebuild one edited record each from a single line.
 */
using Hockey_Legacy_2.Enumerable;
using Hockey_Legacy_2.Trophies;
using System;
using System.Collections.Generic;
using System.Linq;


namespace Hockey_Legacy_2.Model
{
	public static partial class League
	{
        /// <summary>
        /// Parses one player line of at least 25 fields into a Skater or a Goalie. Field 0 is the
        /// custom flag, and fields 1 to 24 follow a fixed order; potential and motivation sit at 19
        /// and 20. An optional field 25 holds injury resistance. A line with fewer fields, or a
        /// non-numeric numeric field, throws.
        /// </summary>
        public static Player GetCustomPlayerFromString(string content)
		{
			char[] separator = new char[1];
			separator[0] = ';';
			string[] parts = content.Split(separator);
			var custom = parts[0];
			int id = Convert.ToInt32(parts[1]);
			string strFirstName = parts[2];
			string strLastName = parts[3];
			int height = Convert.ToInt16(parts[4]);
			int weight = Convert.ToInt32(parts[5]);
			int birthYear = Convert.ToInt32(parts[6]);
			int birthMonth = Convert.ToInt32(parts[7]);
			int birthDay = Convert.ToInt32(parts[8]);
			int draftYear = Convert.ToInt32(parts[9]);
			int draftRound = Convert.ToInt32(parts[10]);
			int draftPick = Convert.ToInt32(parts[11]);
			Position position = League.GetPositionFromString(parts[12]);
			Handed handed = League.GetHandedFromChar(Convert.ToChar(parts[13]));
			Potential potential = League.GetPotFromInt(Convert.ToInt32(parts[19]));
			Motivation motivation = League.GetMotFromInt(Convert.ToInt32(parts[20]));
			int draftTeamId = Convert.ToInt16(parts[14]);
			int teamid = Convert.ToInt16(parts[15]);
			string country = parts[16];
			int offense = Convert.ToInt16(parts[17]);
			// Goalies have no separate defense column, so their offense value is reused.
			int defense = position != Position.G ? Convert.ToInt16(parts[18]) : offense;
			int yearSigned = Convert.ToInt16(parts[21]);
			int contractLength = Convert.ToInt16(parts[22]);
			int contractYearlyPay = Convert.ToInt32(parts[23]);
			PlayerType playerType = League.GetTypeFromInt(Convert.ToInt32(parts[24]));
			// Without a 26th field, injury resistance defaults to 1.
			float injuryResistance = parts.Length >= 26 ? (float)Convert.ToInt32(parts[25]) : 1f;
			Contract contract;
			Skater skater;
			if (position != Position.G)
			{
				// A player gets no contract only if both pay and length are zero and the player is
				// under 21 by YEAR; for example, born 2005 with YEAR 2024 gives 19, so the
				// contract is null.
				contract = YEAR - birthYear >= 21 || contractYearlyPay != 0 || contractLength != 0 ? new Contract(teamid, contractYearlyPay, contractLength) : (Contract)null;
				skater = new Skater(id, teamid, strFirstName, strLastName, position, handed, potential, motivation, playerType, offense, defense, 0, contract, new DateTime(birthYear, birthMonth, birthDay), new int[4]
				{
					draftYear,
					draftRound,
					draftPick,
					draftTeamId
				}, new List<Trophy>(), height, weight, country, injuryResistance, 0);
				if (contract != null)
				{
					skater.Contract.YearSigned = yearSigned;
					// A contract of 0 pay and 0 length on a team other than 100 is replaced by a
					// 1-for-1 placeholder marked RFA, and the player is flagged QA.
					if (contractYearlyPay == 0 && contractLength == 0 && teamid != 100)
					{
						skater.QA = true;
						skater.Contract = new Contract(teamid, 1, 1);
						skater.Contract.SetToRFA();
					}
				}
				// "1" marks a player as custom and "2" as edited; any other value leaves both
				// flags unset.
				if (custom == "1")
				{
					skater.Custom = true;
				}
				else if (custom == "2")
				{
					skater.Edited = true;
				}
				return (Player)skater;
			}
			// The goalie branch applies the same contract rule as skaters but forces position G
			// and left hand.
			contract = YEAR - birthYear >= 21 || contractYearlyPay != 0 || contractLength != 0 ? new Contract(teamid, contractYearlyPay, contractLength) : (Contract)null;
			Goalie goalie = new Goalie(id, teamid, strFirstName, strLastName, Position.G, Handed.L, potential, motivation, offense, 0, contract, new DateTime(birthYear, birthMonth, birthDay), new int[4]
			{
				draftYear,
				draftRound,
				draftPick,
				draftTeamId
			}, new List<Trophy>(), height, weight, country, injuryResistance, 0);
			if (contract != null)
			{
				goalie.Contract.YearSigned = yearSigned;
				if (contractYearlyPay == 0 && contractLength == 0 && teamid != 100)
				{
					goalie.QA = true;
					goalie.Contract = new Contract(teamid, 1, 1);
					goalie.Contract.SetToRFA();
				}
			}
			// Goalies are always set to HYB, whatever field 24 contains.
			goalie.PlayerType = PlayerType.HYB;
			if (custom == "1")
			{
				goalie.Custom = true;
			}
			else if (custom == "2")
			{
				goalie.Edited = true;
			}
			return (Player)goalie;
		}



		/// <summary>
		/// Rebuilds one pick from a line of draft year, original team short city, owner short city,
		/// round, an unused value, and total. Teams are matched on ShortCity. A city with no
		/// matching team makes the [0] index throw. The pick is marked Edited.
		/// </summary>
		public static Pick GetCustomPickFromString(string content)
		{
			char[] chArray = new char[1];
			chArray[0] = ';';
			string[] strArray = content.Split(chArray);
			var draftYear = Convert.ToInt32(strArray[0]);
			var originalCity = strArray[1];
			var owner = strArray[2];
			var round = Convert.ToInt32(strArray[3]);
			var estimatedVal = Convert.ToInt32(strArray[4]);
			var total = Convert.ToInt32(strArray[5]);
			int originalTeamID = TeamList.Where(x => x.ShortCity == originalCity).ToList()[0].ID;
			var ownerTeamID = TeamList.Where(x => x.ShortCity == owner).ToList()[0].ID;
			var pick = new Pick(total, draftYear, ownerTeamID, originalTeamID, round, 1)
			{
				Edited = true
			};
			return pick;
		}

		/// <summary>
		/// Appends the schedule games for League.Year that fall on or after Today to GameList. The
		/// list is created only when null and is not cleared, so calling this twice adds the games
		/// twice.
		/// </summary>
		public static void LoadGame()
		{
			if (GameList == null)
				GameList = new List<Game>();
			var file = GetCalendar(League.Year);
			int index = 0;
			while (!file.EndOfStream)
			{
				string equipe = file.ReadLine();
				char[] separator = { ';' };
				string[] parts = equipe.Split(separator);
				string[] dateString = parts[0].Split('-');
				var year = Convert.ToInt32(dateString[0]);
				// Calendar files hold fixed years; 2020 dates map to the year after League.Year
				// and 2019 dates map to League.Year, so the same file serves any season.
				if (year == 2020)
					year = League.Year + 1;
				if (year == 2019)
					year = League.Year;
				var month = Convert.ToInt32(dateString[1]);
				var day = Convert.ToInt32(dateString[2]);

				var awayId = Convert.ToInt32(parts[1]);
				var homeId = Convert.ToInt32(parts[2]);

				var date = new DateTime(year, month, day);
				// Games dated before Today are skipped, so a save loaded mid-season only gets the
				// remaining schedule.
				if (date.Date >= Today.Date.Date)
					GameList.Add(new Game(TeamList.Where(x => x.ID == homeId).ToList()[0], TeamList.Where(x => x.ID == awayId).ToList()[0], false, date));
				index++;
			}
			file.Close();
		}

		/// <summary>
		/// Picks one of three calendar sources from the fourth character of the year, which is the
		/// last digit for four-digit years. For example, 2022 gives 2 and uses the 2019 file, 2023
		/// gives 3 and uses the 2018 file, and 2024 gives 4 and falls to the 2017 file, as do 1 and
		/// 7. Years with fewer than four digits make the index throw.
		/// </summary>
		public static System.IO.StreamReader GetCalendar(int year)
		{
			var rest = year.ToString()[3] - '0';
			switch (rest)
			{
				case 9:
				case 2:
				case 5:
					return new System.IO.StreamReader(FileLoad.LoadGames2019());
				case 0:
				case 3:
				case 6:
				case 8:
					return new System.IO.StreamReader(FileLoad.LoadGames2018());
				default:
					return new System.IO.StreamReader(FileLoad.LoadGames2017());
			}

		}


		/// <summary>
		/// For every skater and goalie whose TeamID is 100, calls GetAskContract. Each filter is
		/// copied with ToList before the loop runs.
		/// </summary>
		public static void LoadSave()
		{
			foreach (var player in SkaterList.Where(x => x.TeamID == 100).ToList())
			{
				player.GetAskContract();
			}

			foreach (var player in GoalieList.Where(x => x.TeamID == 100).ToList())
			{
				player.GetAskContract();
			}
		}


		/// <summary>
		/// Resets SkaterList and GoalieList to empty, then reads two asset files and advances
		/// PlayerID once per line read.
		/// </summary>
		private static void LoadPlayers()
		{
			SkaterList = new List<Skater>();
			// The path is built two directory levels above the current working directory, under
			// /Assets.
			var file = new System.IO.StreamReader(
				System.IO.Path.GetDirectoryName(
					System.IO.Path.GetDirectoryName(
						System.IO.Directory.GetCurrentDirectory())) +
				"/Assets/Skaters.txt");

			var index = 0;
			while (!file.EndOfStream)
			{
				string equipe = file.ReadLine();
				char[] separator = { ';' };
				string[] parts = equipe.Split(separator);
				var teamid = Convert.ToInt32(parts[0]);
				var firstName = parts[1];
				var lastName = parts[2];
				Position position = GetPositionFromString(parts[3]);
				PlayerType playerType = GetTypeFromInt(Convert.ToInt32(parts[4]));
				var height = Convert.ToInt32(parts[5]);
				var weight = Convert.ToInt32(parts[6]);
				Handed handed = GetHandedFromChar(Convert.ToChar(parts[7]));
				var pen = Convert.ToInt32(parts[8]);
				var end = Convert.ToInt32(parts[9]);
				var ovr = Convert.ToInt32(parts[10]);
				var date = parts[11].Split('-');
				var year = Convert.ToInt32(date[0]);
				var month = Convert.ToInt32(date[1]);
				var day = Convert.ToInt32(date[2]);
				Potential potential = GetPotFromInt(Convert.ToInt32(parts[12]));
				PlayerID++;
				index++;
			}
			file.Close();


			GoalieList = new List<Goalie>();
			var file2 = new System.IO.StreamReader(
				System.IO.Path.GetDirectoryName(
					System.IO.Path.GetDirectoryName(
						System.IO.Directory.GetCurrentDirectory())) +
				"/Assets/Goalies.txt");

			var index2 = 0;
			while (!file2.EndOfStream)
			{
				string equipe = file2.ReadLine();
				char[] separator = { ';' };
				string[] parts = equipe.Split(separator);
				var teamid = Convert.ToInt32(parts[0]);
				var firstName = parts[1];
				var lastName = parts[2];
				var skating = Convert.ToInt32(parts[3]);
				var scoring = Convert.ToInt32(parts[4]);
				var checking = Convert.ToInt32(parts[5]);
				var date = parts[6].Split('-');
				var year = Convert.ToInt32(date[0]);
				var month = Convert.ToInt32(date[1]);
				var day = Convert.ToInt32(date[2]);
				Potential potential = GetPotFromInt(Convert.ToInt32(parts[7]));
				PlayerID++;
				index2++;
			}
			file2.Close();
		}

		/// <summary>
		/// Rebuilds GeneratedRookieList from the rookie source. Each line has 18 fields; field 3 is
		/// the generated draft year, read after the birth date in fields 4 to 6.
		/// </summary>
		public static void LoadRookies()
		{
			GeneratedRookieList = new List<Rookie>();
			var file = new System.IO.StreamReader(FileLoad.LoadRookie());
			var index = 0;
			while (!file.EndOfStream)
			{
				string playerString = file.ReadLine();
				char[] separator = { ';' };
				string[] parts = playerString.Split(separator);
				var firstName = parts[0];
				var lastName = parts[1];
				var offense = Convert.ToInt16(parts[2]);
				var year = Convert.ToInt32(parts[4]);
				var month = Convert.ToInt32(parts[5]);
				var day = Convert.ToInt32(parts[6]);
				var generatedDraftYear = Convert.ToInt32(parts[3]);
				Position position = GetPositionFromString(parts[7]);
				Handed handed = GetHandedFromChar(Convert.ToChar(parts[8]));
				var country = parts[9];
				var height = Convert.ToInt16(parts[10]);
				var weight = Convert.ToInt16(parts[11]);
				Potential potential = GetPotFromInt(Convert.ToInt32(parts[12]));
				Motivation motivation = GetMotFromInt(Convert.ToInt32(parts[13]));
				PlayerType playerType = GetTypeFromInt(Convert.ToInt32(parts[14]));
				DraftClass draftClass = (DraftClass)Convert.ToInt32(parts[15]);
				var defense = Convert.ToInt32(parts[16]);
				var injuryResistance = Convert.ToInt32(parts[17]);
				// Goalie rookies are always stored as HYB, matching how GetCustomPlayerFromString
				// treats goalies.
				if (position == Position.G)
					playerType = PlayerType.HYB;
				// Rookie IDs are negative and follow file order (first line −1, second −2). The
				// last argument comes from Generator.Next(1, 100), so it is between 1 and 99.
				Rookie rookie = new Rookie(-(index + 1), firstName, lastName, position, handed, potential, motivation, playerType, height, weight, offense, generatedDraftYear, country, draftClass, new DateTime(year, month, day), defense, injuryResistance, Generator.Next(1, 100));
				GeneratedRookieList.Add(rookie);
				index++;
			}
			file.Close();
			file.Dispose();
		}

		/// <summary>
		/// Rebuilds SkaterList and GoalieList from the player source, one player per line. Salary
		/// is field 22 and contract length is field 21, the reverse of their order in
		/// GetCustomPlayerFromString. LoadTeams depends on these lists being filled first.
		/// </summary>
		public static void LoadPlayers2()
		{
			SkaterList = new List<Skater>();

			GoalieList = new List<Goalie>();
			var file = new System.IO.StreamReader(FileLoad.LoadPlayers());
			var index = 0;
			while (!file.EndOfStream)
			{
				string playerString = file.ReadLine();
				char[] separator = { ';' };
				string[] parts = playerString.Split(separator);
				var id = Convert.ToInt32(parts[0]);
				var firstName = parts[1];
				var lastName = parts[2];
				var height = Convert.ToInt16(parts[3]);
				var weight = Convert.ToInt32(parts[4]);
				var year = Convert.ToInt32(parts[5]);
				var month = Convert.ToInt32(parts[6]);
				var day = Convert.ToInt32(parts[7]);
				var draftYear = Convert.ToInt32(parts[8]);
				var draftRound = Convert.ToInt32(parts[9]);
				var draftPick = Convert.ToInt32(parts[10]);
				Position position = GetPositionFromString(parts[11]);
				Handed handed = GetHandedFromChar(Convert.ToChar(parts[12]));
				var draftTeamId = Convert.ToInt16(parts[13]);
				var teamid = Convert.ToInt16(parts[14]);
				var country = parts[15];
				var offense = Convert.ToInt16(parts[16]);
				var defense = Convert.ToInt16(parts[17]);
				Potential potential = GetPotFromInt(Convert.ToInt32(parts[18]));
				Motivation motivation = GetMotFromInt(Convert.ToInt32(parts[19]));
				var yearSigned = Convert.ToInt16(parts[20]);
				var salary = Convert.ToInt32(parts[22]);
				var length = Convert.ToInt16(parts[21]);
				PlayerType playerType = GetTypeFromInt(Convert.ToInt32(parts[23]));
				var injuryResistanceCode = Convert.ToInt16(parts[24]);
				// Maps the resistance code: 0 gives 3, 1 gives 2, and any other code gives 1.
				int injuryResistance = 1;
				if (injuryResistanceCode == 0) injuryResistance = 3;
				else if (injuryResistanceCode == 1) injuryResistance = 2;

				int edited = 0;
				// The edited flag is optional and defaults to 0 when the line has only 25 fields.
				if (parts.Count() > 25)
					edited = Convert.ToInt16(parts[25]);

				if (position != Position.G)
				{
					var c = new Contract(teamid, salary, length, true, yearSigned);
					var skater = new Skater(id, teamid, firstName, lastName, position, handed, potential, motivation, playerType, offense, defense, 0, c, new DateTime(year, month, day), new int[4] { draftYear, draftRound, draftPick, draftTeamId }, new List<Trophy>(), height, weight, country, injuryResistance, edited);
					SkaterList.Add(skater);
					// A 0 salary with 0 length is replaced after the player is added; the list
					// holds the same object, so the new contract is what it sees. Players 21 or
					// older become QA with a 1-for-1 RFA contract; younger ones get a 1,000,000,
					// 1-year contract and ContractType Unsigned.
					if (salary == 0 && length == 0)
					{
						if (skater.Age >= 21)
						{
							skater.QA = true;
							skater.Contract = new Contract(teamid, 1, 1);
							skater.Contract.SetToRFA();
						}
						else
						{
							skater.Contract = new Contract(teamid, 1000000, 1, true, 1017);
							skater.ContractType = ContractType.Unsigned;
						}
					}
				}
				else
				{
					var c = new Contract(teamid, salary, length, true, yearSigned);
					var goalie = new Goalie(id, teamid, firstName, lastName, Position.G, Handed.L, potential, motivation, offense, 0, c, new DateTime(year, month, day), new int[4] { draftYear, draftRound, draftPick, draftTeamId }, new List<Trophy>(), height, weight, country, injuryResistance, edited);
					GoalieList.Add(goalie);
					// Goalies follow the same zero-contract rule as skaters above.
					if (salary == 0 && length == 0)
					{
						if (goalie.Age >= 21)
						{
							goalie.QA = true;
							goalie.Contract = new Contract(teamid, 1, 1);
							goalie.Contract.SetToRFA();
						}
						else
						{
							goalie.Contract = new Contract(teamid, 1000000, 1, true, 1017);
							goalie.ContractType = ContractType.Unsigned;
						}
					}
				}
				index++;
			}
			file.Close();
			file.Dispose();
		}

		/// <summary>
		/// Attaches career and playoff stat lines to players already in SkaterList and GoalieList.
		/// Field 0 equal to 1 means playoffs, and field 1 equal to 0 means a skater. Rows for IDs
		/// not in the lists are skipped.
		/// </summary>
		public static void LoadStats()
		{
			var file = new System.IO.StreamReader(FileLoad.LoadStats());
			// The last matched skater and goalie are kept between rows, so consecutive rows for
			// the same player skip the list search.
			Skater skater = null;
			Goalie goalie = null;
			var index = 0;
			while (!file.EndOfStream)
			{
				string playerString = file.ReadLine();
				char[] separator = { ';' };
				string[] parts = playerString.Split(separator);
				var isSkater = Convert.ToInt16(parts[1]) == 0;
				var isPlayoff = Convert.ToInt16(parts[0]) == 1;
				var playerId = Convert.ToInt32(parts[2]);
				var year = Convert.ToInt32(parts[3]);
				var teamId = Convert.ToInt32(parts[4]);
				var gamesPlayed = Convert.ToInt32(parts[5]);
				// Team IDs 11 and 27 are remapped to 52 and 53 before the ShortCity lookup; any
				// team ID still missing from TeamList makes First throw.
				if (teamId == 11)
					teamId = 52;
				else if (teamId == 27)
					teamId = 53;
				if (isSkater)
				{
					if (skater == null || skater.ID != playerId)
						skater = SkaterList.FirstOrDefault(x => x.ID == playerId);
					if (skater != null)
					{
						var goals = Convert.ToInt32(parts[6]);
						var passes = Convert.ToInt32(parts[7]);
						var penalty = Convert.ToInt32(parts[8]);
						var hits = Convert.ToInt32(parts[9]);
						var goalAssist = Convert.ToInt32(parts[10]);
						// Points are computed as goals plus passes, for example 20 and 30 give 50.
						var skaterStats = new SkaterStats(gamesPlayed, goals, passes, goals + passes, hits, goalAssist, year, TeamList.First(x => x.ID == teamId).ShortCity, penalty);
						if (!isPlayoff)
						{
							if (skater.CareerStats == null)
								skater.CareerStats = new List<SkaterStats>();
							skater.CareerStats.Add(skaterStats);
						}
						else
						{
							if (skater.CareerPOStats == null)
								skater.CareerPOStats = new List<SkaterStats>();
							skater.CareerPOStats.Add(skaterStats);
						}
					}
				}
				else
				{
					if (goalie == null || goalie.ID != playerId)
						goalie = GoalieList.FirstOrDefault(x => x.ID == playerId);
					if (goalie != null)
					{
						var win = Convert.ToInt32(parts[6]);
						var OTloss = Convert.ToInt32(parts[7]);
						var goalAgainst = Convert.ToInt32(parts[8]);
						var totalGames = Convert.ToInt32(parts[9]);
						// The fourth argument is totalGames minus OTloss (30 and 4 give 26), and
						// minutes are games times 60 (50 games give 3000).
						var goalieStats = new GoalieStats(gamesPlayed, win, OTloss, totalGames - OTloss, gamesPlayed * 60, goalAgainst, year, TeamList.First(x => x.ID == teamId).ShortCity);
						if (!isPlayoff)
						{
							if (goalie.CareerStats == null)
								goalie.CareerStats = new List<GoalieStats>();
							goalie.CareerStats.Add(goalieStats);
						}
						else
						{
							if (goalie.CareerPOStats == null)
								goalie.CareerPOStats = new List<GoalieStats>();
							goalie.CareerPOStats.Add(goalieStats);
						}

					}
				}
				index++;
			}
			file.Close();
		}

		/// <summary>
		/// Rebuilds TeamList from the team source. Each team receives the skaters and goalies whose
		/// TeamID matches its ID, so the player lists must already be loaded. The numeric columns
		/// are converted with ToInt16, so values above 32767 throw.
		/// </summary>
		public static void LoadTeams()
		{
			TeamList = new List<Team>();
			var file = new System.IO.StreamReader(FileLoad.LoadTeams());
			var index = 0;
			while (!file.EndOfStream)
			{
				string teamStr = file.ReadLine();
				char[] separator = { ';' };
				char[] separatorDash = { '-' };
				string[] parts = teamStr.Split(separator);
				var id = Convert.ToInt32(parts[0]);
				var city = parts[1];
				var shortCity = parts[2];
				var color = parts[3];
				string[] divP = parts[4].Split(separatorDash);
				string[] divL = parts[5].Split(separatorDash);
				int cote = Convert.ToInt16(parts[6]);
				int arena = Convert.ToInt16(parts[7]);
				int scout = Convert.ToInt16(parts[8]);
				int doc = Convert.ToInt16(parts[9]);
				int inter = Convert.ToInt16(parts[10]);
				int capSpaceInf = Convert.ToInt16(parts[11]);
				int budget = Convert.ToInt16(parts[12]);
				var skaters = SkaterList.Where(x => x.TeamID == id).ToList();
				var goalies = GoalieList.Where(x => x.TeamID == id).ToList();
				TeamList.Add(new Team(id, city, shortCity, color, false, skaters, goalies, new TeamStats(), new List<Trophy>(), capSpaceInf, budget));
				index++;
			}
			file.Close();
		}

		/// <summary>
		/// Rebuilds PickList from the original-picks source and also adds each pick to its owner
		/// team's PickList. SetPickValue runs first, and TeamList must be loaded because teams are
		/// matched on OriginalShortCity.
		/// </summary>
		private static void LoadPick()
		{
			SetPickValue();
			PickList = new List<Pick>();
			var pickIndex = 1;
			var file = new System.IO.StreamReader(FileLoad.LoadOriginalPicks());
			var index = 0;
			int i;
			while (!file.EndOfStream)
			{
				string pickStr = file.ReadLine();
				char[] separator = { ';' };
				string[] parts = pickStr.Split(separator);
				var year = Convert.ToInt32(parts[0]);
				int originalTeamID = TeamList.Where(x => x.OriginalShortCity == parts[1]).ToList()[0].ID;
				int ownerTeamID = TeamList.Where(x => x.OriginalShortCity == parts[2]).ToList()[0].ID;
				int round = Convert.ToInt32(parts[3]);
				// The file stores two-digit years, so "25" becomes 2025. Picks get negative
				// indexes in file order.
				PickList.Add(new Pick(-pickIndex, 2000 + year, ownerTeamID, originalTeamID, round, 1));
				// pickIndex++ - 1 is the index of the pick just added, so the team and PickList
				// share the same Pick object.
				TeamList.Where(x => x.ID == ownerTeamID).ToList()[0].PickList.Add(PickList[pickIndex++ - 1]);
				index++;

			}
			file.Close();
			file.Dispose();
			int k = 1;
			// For each of the three years after Year, Total is renumbered 1..n by round. OrderBy
			// is stable, so file order is kept within a round; for example, rounds 1, 1, 2 get
			// totals 1, 2, 3. Picks for Year itself are not renumbered.
			for (i = 1; i < 4; i++)
			{
				k = 1;
				var h = PickList.Where(x => x.Year == Year + i).OrderBy(x => x.Round).ToList();
				foreach (var item in h.ToList())
				{
					item.Total = k++;
				}
			}
		}

		/// <summary>
		/// Builds RookieList for the current Year's draft. For each class, the quota minus the
		/// pre-generated rookies of that class comes from RookieFactory, and the pre-generated
		/// rookies are added last. The quotas are 1 TOP1, 2 TOP3, 2 TOP5, 5 TOP10, 10 TOP20, 10 R1,
		/// one per team for R2 through R6, and two per team for R7. With 32 teams and no class over
		/// quota, that makes 30 + 224 = 254 rookies.
		/// </summary>
		public static void CreateRookie2()
		{
			RookieList = new List<Rookie>();
			if (GeneratedRookieList == null)
			{
				GeneratedRookieList = new List<Rookie>();
			}
			var listCurrent = GeneratedRookieList.Where(x => x.GeneratedDraftYear == Year).ToList();
			if (listCurrent.Count(x => x.DraftClass == DraftClass.TOP1) == 0)
				RookieList.Add(RookieFactory.GetRookie(DraftClass.TOP1));

			// When pre-generated rookies meet or exceed a quota, the bound is zero or negative and
			// the loop adds none. For example, with 3 generated R2 rookies and 32 teams, 29 R2
			// rookies are made.
			for (int i = 0; i < 2 - listCurrent.Count(x => x.DraftClass == DraftClass.TOP3); i++)
				RookieList.Add(RookieFactory.GetRookie(DraftClass.TOP3));
			for (int i = 0; i < 2 - listCurrent.Count(x => x.DraftClass == DraftClass.TOP5); i++)
				RookieList.Add(RookieFactory.GetRookie(DraftClass.TOP5));
			for (int i = 0; i < 5 - listCurrent.Count(x => x.DraftClass == DraftClass.TOP10); i++)
				RookieList.Add(RookieFactory.GetRookie(DraftClass.TOP10));
			for (int i = 0; i < 10 - listCurrent.Count(x => x.DraftClass == DraftClass.TOP20); i++)
				RookieList.Add(RookieFactory.GetRookie(DraftClass.TOP20));
			for (int i = 0; i < 10 - listCurrent.Count(x => x.DraftClass == DraftClass.R1); i++)
				RookieList.Add(RookieFactory.GetRookie(DraftClass.R1));
			for (int i = 0; i < TeamList.Count - listCurrent.Count(x => x.DraftClass == DraftClass.R2); i++)
				RookieList.Add(RookieFactory.GetRookie(DraftClass.R2));
			for (int i = 0; i < TeamList.Count - listCurrent.Count(x => x.DraftClass == DraftClass.R3); i++)
				RookieList.Add(RookieFactory.GetRookie(DraftClass.R3));
			for (int i = 0; i < TeamList.Count - listCurrent.Count(x => x.DraftClass == DraftClass.R4); i++)
				RookieList.Add(RookieFactory.GetRookie(DraftClass.R4));
			for (int i = 0; i < TeamList.Count - listCurrent.Count(x => x.DraftClass == DraftClass.R5); i++)
				RookieList.Add(RookieFactory.GetRookie(DraftClass.R5));
			for (int i = 0; i < TeamList.Count - listCurrent.Count(x => x.DraftClass == DraftClass.R6); i++)
				RookieList.Add(RookieFactory.GetRookie(DraftClass.R6));
			for (int i = 0; i < TeamList.Count * 2 - listCurrent.Count(x => x.DraftClass == DraftClass.R7); i++)
				RookieList.Add(RookieFactory.GetRookie(DraftClass.R7));
			foreach (var item in listCurrent)
			{
				RookieList.Add(RookieFactory.GetGeneratedRookie(item));
			}
		}


	}
}
