/*
 * Packets 7 and 9 each carry x, y, z and a block id, and go to the world's remote edit and toggle.
 * Any exception while reading or applying them is dropped.
 */
using BlitzBit;


public static class WorldEvents {
	public static void Setup(){
		Network.tcpClient.AddPacket(7, (e)=>{
			BlitPacket p = new BlitPacket(e);
			try {
				Torlelix.Core.World.EditBlockRemote(
					p.GetInt32(),
					p.GetInt32(),
					p.GetInt32(),
					p.GetUInt16()
				);
			} catch{}
		});
		Network.tcpClient.AddPacket(9, (e)=>{
			BlitPacket p = new BlitPacket(e);
			try {
				Torlelix.Core.World.ToggleBlockRemote(
					p.GetInt32(),
					p.GetInt32(),
					p.GetInt32(),
					p.GetUInt16()
				);
			} catch{}
		});
	}
}
