/// <summary>
/// Handed from the start of a level to GameHandler.BoostData.
/// </summary>
public class StartGameBoostData
{
}
