/*
 * Clears the chunk fetch cache on start, then, while the network runs, sends one queued chunk
 * coordinate per frame as packet 5.
 */
using UnityEngine;
using BlitzBit;
using Torlelix.ChunkLoading;

public class ChunkStreamFeed : MonoBehaviour {

	void Start(){
		ChunkFetcher.ClearCache();
	}
	
	void Update(){
		if(Network.Running)
		if(ChunkFetcher.FetchQueueCount() != 0){
			var chunkLoc = ChunkFetcher.PopFetchQueue();
			BlitPacket p = new BlitPacket();
			p.Append(chunkLoc.X);
			p.Append(chunkLoc.Y);
			p.Append(chunkLoc.Z);
			Network.tcpClient.Send(5, p.ToArray());
		}
	}
	
}
