// Stand-in for Rewired: input players whose button actions are pressed by the host (StandIn.Engine.PressAction).
namespace Rewired
{
	public static class ReInput
	{
		public static readonly PlayerHelper players = new PlayerHelper();

		public sealed class PlayerHelper
		{
			// One input source here: every player id reads the host's actions.
			readonly Player _Player = new Player();

			public Player GetPlayer(int playerId)
			{
				return _Player;
			}
		}
	}

	public class Player
	{
		public bool GetButtonDown(string actionName)
		{
			return StandIn.Engine.IsActionDown(actionName);
		}
	}
}
