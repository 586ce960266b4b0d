// The three places a baccarat bet can go.
public enum BetType
{
    Player,
    banker,
    Tie
}
