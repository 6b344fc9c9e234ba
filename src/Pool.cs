/*
 * Reuses instances of T through one static stack per T. Instantiate pops a stored instance or
 * constructs a new one, and Destroy resets an instance with Dispose and pushes it back for a later
 * Instantiate.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Pool<T> : IDisposable where T : IDisposable, new() {
    private static Stack<T> _pool;
    
    private static Stack<T> _Pool {
        get {
            if (_pool == null) {
                _pool = new Stack<T>();
            }
            
            return _pool;
        }
    }

    public static T Instantiate() {
        T item;
        if (_Pool.Count > 0) {
            item = _Pool.Pop();
        } else {
            item = new T();
        }
        
        return item;
    }
    
    public static void Destroy(T pooled) {
        // Contains scans the whole stack so that an item destroyed twice is not pushed twice and
        // later handed to two callers at once.
        if (_Pool.Contains(pooled)) {
            return;
        }
        
        pooled.Dispose();
        _Pool.Push(pooled);
    }

    public virtual void Dispose() {
    }
}
