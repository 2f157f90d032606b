// Stand-in for the BlitzBit library: what its TCP and UDP clients share, the packet handlers and the queue of callbacks run on the main thread.
using System;
using System.Collections.Concurrent;

namespace BlitzBit
{
    public abstract class BlitChannel
    {
        public bool useCallBacks;
        public Action<string> onError;
        protected bool closed;
        readonly ConcurrentDictionary<int, Action<byte[]>> handlers = new ConcurrentDictionary<int, Action<byte[]>>();
        readonly ConcurrentQueue<Action> callbacks = new ConcurrentQueue<Action>();

        public void AddPacket(int packetId, Action<byte[]> handler)
        {
            handlers[packetId] = handler;
        }

        public void RunCallBacks()
        {
            while (callbacks.TryDequeue(out var callback)) callback();
        }

        protected static byte[] Frame(int packetId, byte[] data, bool withLength)
        {
            int head = withLength ? 6 : 2;
            var frame = new byte[head + data.Length];
            BitConverter.TryWriteBytes(new Span<byte>(frame, 0, 2), (ushort)packetId);
            if (withLength) BitConverter.TryWriteBytes(new Span<byte>(frame, 2, 4), data.Length);
            data.CopyTo(frame, head);
            return frame;
        }

        protected void Dispatch(int packetId, byte[] data)
        {
            Run(() => { if (handlers.TryGetValue(packetId, out var handler)) handler(data); });
        }

        protected void Fail(string message)
        {
            if (!closed && onError != null) Run(() => onError(message));
        }

        void Run(Action action)
        {
            if (useCallBacks) callbacks.Enqueue(action);
            else action();
        }
    }
}
