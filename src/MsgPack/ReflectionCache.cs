/*
 * Caches one ReflectionCacheEntry per Type in a static dictionary, and every read and write takes
 * a lock on that dictionary.
 */
using System;
using System.Collections.Generic;

namespace MsgPack {
public static class ReflectionCache {
	private static Dictionary<Type, ReflectionCacheEntry> _cache = new Dictionary<Type, ReflectionCacheEntry>();
	
	public static ReflectionCacheEntry Lookup( Type type )
	{
		ReflectionCacheEntry entry;
		lock ( _cache )
		{
			if ( _cache.TryGetValue( type, out entry ) )
			{
				return entry;
			}
		}

		// The entry is built outside the lock, so other lookups are not blocked by it. Two threads
		// that miss at the same time may each build an entry, and the last one stored wins.
		entry = new ReflectionCacheEntry( type );

		lock ( _cache )
		{
			_cache[ type ] = entry;
		}

		return entry;
	}

	public static void RemoveCache( Type type )
	{
		lock ( _cache )
		{
			_cache.Remove( type );
		}
	}

	public static void Clear()
	{
		lock ( _cache )
		{
			_cache.Clear();
		}
	}
}
}
