/*
 * Dig time and collectability both take the block's strength minus half the tool's sharpness for
 * that block's type. Only items with typeId 2 add sharpness, so other items and null count as
 * zero.
 */
using BlitzBit;
public static class DigValues {
	
	public static float GetDigTime(ItemBase tool, ushort targetId){
		float woodSharpness = 0;
		float stoneSharpness = 0;
		float soilSharpness = 0;
		
		float otherSharpness = 0;
		
		if(tool != null && tool.typeId == Types.Thing){
			woodSharpness = tool.WoodSharpness;
			stoneSharpness = tool.StoneSharpness;
			soilSharpness = tool.SoilSharpness;
			otherSharpness = tool.OtherSharpness;
		}
		
		var targettype = GetBlockType(targetId);
		var digtime = GetBlockDigTime(targetId);
		
		var sharpness = targettype switch {
			BlockType.Soil => soilSharpness,
			BlockType.Stone => stoneSharpness,
			BlockType.Wood => woodSharpness,
			_ => otherSharpness
		};
		
		// Strength 5 with sharpness 4 gives 3. Sharpness 20 on strength 2 gives exactly -8, which
		// becomes 0.40; sharpness 22 gives -9, which becomes 0.16.
		float a = digtime-sharpness/2;
		if(a < -8)a = 0.16f;
		else if(a <= 0)a = 0.40f;
		return a;
	}
	
	public static bool ToolCanCollect(ItemBase tool, ushort targetId){
		float woodSharpness = 0;
		float stoneSharpness = 0;
		float soilSharpness = 0;
		
		float otherSharpness = 0;
		
		if(tool != null && tool.typeId == Types.Thing){
			woodSharpness = tool.WoodSharpness;
			stoneSharpness = tool.StoneSharpness;
			soilSharpness = tool.SoilSharpness;
			otherSharpness = tool.OtherSharpness;
		}

		var targettype = GetBlockType(targetId);
		var digtime = GetBlockDigTime(targetId);

		var sharpness = targettype switch {
			BlockType.Soil => soilSharpness,
			BlockType.Stone => stoneSharpness,
			BlockType.Wood => woodSharpness,
			_ => otherSharpness
		};
		
		float d = digtime-sharpness/2;
		if(d <= 0)d = 0.1f;
		// Strength 6 with sharpness 6 gives 3, which can collect. A bare hand on strength 4 gives
		// 4, which cannot.
		return d < 4;
	}
	
	public static BlockType GetBlockType(ushort blockID){
		return Torlelix.Data.Blocks.Argosy.Get(blockID).Type;
	}
	
	public static float GetBlockDigTime(ushort blockID){
		return Torlelix.Data.Blocks.Argosy.Get(blockID).Strength;
	}
}
