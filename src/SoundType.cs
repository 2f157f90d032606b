/// <summary>
/// Sound categories, with Unknown and None as the last two entries.
/// </summary>
public enum SoundType
{
	Stone, Grass, Gravel, Wood, Slime, Water, Snow, Sand, Unknown, None
}
