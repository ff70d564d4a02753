/*
 * Keeps a table from channel name to a list of handlers, which RegisterBroadcast fills and
 * PushBroadcast reads. Initialize must run first, because both methods lock the table and lock on
 * null throws; calling it again drops every registration. A push copies, under the lock, only the
 * handlers of that name that are Action<T> for the pushed T, then runs them outside the lock in
 * registration order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SimbaClientCommon.Common.Utils
{
    /// <summary>
    /// Named in-process channels. A push runs, on the pushing thread, every handler registered
    /// under that name for the entity's type.
    /// </summary>
    public static class Broadcast
    {
        private static Dictionary<string, List<Delegate>> _channels;

        public static void Initialize()
        {
            _channels = new Dictionary<string, List<Delegate>>();
        }

        public static void RegisterBroadcast<T>(string name, Action<T> handler)
        {
            lock (_channels)
            {
                if (!_channels.TryGetValue(name, out var handlers))
                {
                    _channels[name] = handlers = new List<Delegate>();
                }
                handlers.Add(handler);
            }
        }

        public static void PushBroadcast<T>(string name, T entity)
        {
            Action<T>[] handlers;
            lock (_channels)
            {
                handlers = _channels.TryGetValue(name, out var list) ? list.OfType<Action<T>>().ToArray() : [];
            }
            foreach (var handler in handlers)
            {
                handler(entity);
            }
        }
    }
}
