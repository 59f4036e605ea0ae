/*
 * Holds a console prompt with one or two button labels. Show prints it only when the GameConfig
 * flag for its type is on, stops the simulation, reads a choice and hands it to Action. Action
 * maps 0 to true and 1 to resuming League.Sim with the last sim ID.
 */
using System;
using System.Linq;

namespace Hockey_Legacy_2.Model
{
	public class Notification
	{
		public string Message { get; set; }
		public bool OneButton { get; set; }
		public string[] ButtonMessage { get; set; }
		NotifType Type { get; set; }
		public int ID { get; set; }
		public int DayId { get; set; }
		public Team Team { get; set; }

		public Notification(int id, string message, string btnAccept, NotifType nt)
		{
			ID = id;
			OneButton = true;
			Message = message;
			ButtonMessage = new[] { btnAccept };
			Type = nt;
			// Constructors without a dayId store -1.
			DayId = -1;
		}

		public Notification(int id, string message, string btnAccept, string btnDecline, NotifType nt)
		{
			ID = id;
			OneButton = false;
			Message = message;
			ButtonMessage = new[] { btnAccept, btnDecline };
			Type = nt;
			DayId = -1;
		}

		public Notification(int id, string message, string btnAccept, string btnDecline, NotifType nt, int dayId)
		{
			ID = id;
			OneButton = false;
			Message = message;
			ButtonMessage = new[] { btnAccept, btnDecline };
			Type = nt;
			DayId = dayId;
		}

		public bool Show()
		{
			if ((League.GameConfig.Notification && Type == NotifType.Default) || (League.GameConfig.TradeAlert && Type == NotifType.Trade))
			{
				League.SimStop = true;
				Console.WriteLine("====NOTIFICATION====");
				Console.WriteLine(Message);

				for (var i = 0; i < ButtonMessage.Count(); i++)
				{
					Console.Write($"{i}: {ButtonMessage[i]}\t");
				}

				string input = Console.ReadLine();
				int btn;
				// Loops until the input parses as an integer or the stream ends; at end of input
				// TryParse leaves btn at 0, so Action(0) returns true.
				while (!int.TryParse(input, out btn) && input != null)
				{
					input = Console.ReadLine();
				}
				return Action(btn);
			}
			return false;
		}

		public bool Action(int btn)
		{
			if (btn == 1)
			{
				League.Sim(League.LastSimID);
				return false;
			}
			if (btn == 0)
			{
				return true;
			}
			return false;
		}
	}
}
