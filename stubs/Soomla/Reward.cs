// Stand-in for the economy SDK core's reward (Soomla.Reward): what a social action may give; the game's
// scripts only ever pass none.
namespace Soomla
{
	public abstract class Reward
	{
	}
}
