/// <summary>
/// Material groups, matching the four sharpness values that items carry.
/// </summary>
public enum BlockType
{

	Wood, Stone, Soil, Other

}
