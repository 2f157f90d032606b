/*
 * Sets the local skin and renders the skins of other players by hash. A hash seen before renders
 * from the cache; otherwise the server is asked (packet 8) and every controller waiting for that
 * hash renders when Skindex passes on the answer. An empty hash renders the default skin.
 */
using System.Collections.Generic;
using BlitzBit;
using BufferSharp;

namespace EigenschaftkeitClient
{
    public static class EigenschaftkeitManager
    {
        private static Dictionary<string, byte[]> cache = new Dictionary<string, byte[]>();
        private static Dictionary<string, List<EigenschaftkeitRenderController>> waiting = new Dictionary<string, List<EigenschaftkeitRenderController>>();

        /// <summary>
        /// Returns -1 when the skin would not fit the handshake's frame, whose length is a ushort.
        /// </summary>
        public static int SetNewEigenschaft(int type, byte[] imageData)
        {
            BufferBuilder buffer = new BufferBuilder();
            buffer.Append(type);
            buffer.Append(imageData);
            byte[] data = buffer.ToArray();
            if (data.Length > ushort.MaxValue) { return -1; }
            EigenschaftkeitDatabaseSortieren.SetLocalData(data);
            return 0;
        }

        public static void HandleRender(string hashkey, EigenschaftkeitRenderController controller)
        {
            if (hashkey == "") { controller.Render(hashkey, new byte[0]); return; }
            if (cache.ContainsKey(hashkey)) { controller.Render(hashkey, cache[hashkey]); return; }
            if (!waiting.ContainsKey(hashkey)) { waiting[hashkey] = new List<EigenschaftkeitRenderController>(); }
            waiting[hashkey].Add(controller);
            BlitPacket packet = new BlitPacket();
            packet.Append(hashkey);
            Network.tcpClient.Send(8, packet.ToArray());
        }

        public static void Receive(string hashkey, byte[] data)
        {
            cache[hashkey] = data;
            if (!waiting.ContainsKey(hashkey)) { return; }
            foreach (var controller in waiting[hashkey])
            {
                // A player who left before the answer came has no controller any more.
                if (controller != null) { controller.Render(hashkey, data); }
            }
            waiting.Remove(hashkey);
        }
    }
}
