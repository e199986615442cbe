// One row of the leaderboard, as DataStorgeApi reads it.
public class Leaderboard
{
	public string Name;
	public string Money;
	public string Score;
}
