// Stand-in for Il2CppInterop's runtime types and the Il2Cpp corlib (Il2CppSystem) that the
// loader generates for a Unity IL2CPP game: the object base with Cast/TryCast, the array
// wrappers and the generic collections. Each wraps the matching .NET type.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Il2CppInterop.Runtime.InteropTypes
{
    public class Il2CppObjectBase
    {
        /// <summary>
        /// Uses a managed type test and returns this same object, where Il2CppInterop checks the
        /// native class and returns a new wrapper of T over the same native object.
        /// </summary>
        public T Cast<T>() where T : class => this as T ?? throw new InvalidCastException(typeof(T).Name);

        public T TryCast<T>() where T : class => this as T;
    }
}

namespace Il2CppInterop.Runtime.InteropTypes.Arrays
{
    public class Il2CppArrayBase<T> : IEnumerable<T>
    {
        internal readonly T[] items;

        internal Il2CppArrayBase(T[] items) => this.items = items;

        public int Length => items.Length;

        public int Count => items.Length;

        public T this[int index] { get => items[index]; set => items[index] = value; }

        public IEnumerator<T> GetEnumerator() => ((IEnumerable<T>)items).GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();

        /// <summary>
        /// Hands back the wrapped array itself, so writes to it reach the wrapper, where
        /// Il2CppInterop copies the elements into a new managed array.
        /// </summary>
        public static implicit operator T[](Il2CppArrayBase<T> array) => array?.items;
    }

    public class Il2CppStructArray<T> : Il2CppArrayBase<T> where T : unmanaged
    {
        public Il2CppStructArray(T[] items) : base(items) { }

        public static implicit operator Il2CppStructArray<T>(T[] items) => items == null ? null : new Il2CppStructArray<T>(items);
    }

    public class Il2CppReferenceArray<T> : Il2CppArrayBase<T> where T : class
    {
        public Il2CppReferenceArray(T[] items) : base(items) { }

        public static implicit operator Il2CppReferenceArray<T>(T[] items) => items == null ? null : new Il2CppReferenceArray<T>(items);
    }
}

namespace Il2CppSystem
{
    public class Object : Il2CppInterop.Runtime.InteropTypes.Il2CppObjectBase
    {
    }
}

namespace Il2CppSystem.Collections.Generic
{
    public class List<T> : Object, IEnumerable<T>
    {
        private readonly System.Collections.Generic.List<T> items = new();

        public int Count => items.Count;

        public T this[int index] => items[index];

        public void Add(T item) => items.Add(item);

        public T[] ToArray() => items.ToArray();

        public IEnumerator<T> GetEnumerator() => items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();
    }

    public struct KeyValuePair<TKey, TValue>
    {
        public KeyValuePair(TKey key, TValue value) { Key = key; Value = value; }

        public TKey Key { get; }

        public TValue Value { get; }
    }

    public class Dictionary<TKey, TValue> : Object
    {
        private readonly System.Collections.Generic.Dictionary<TKey, TValue> items = new();

        public int Count => items.Count;

        public void Add(TKey key, TValue value) => items.Add(key, value);

        public bool ContainsKey(TKey key) => items.ContainsKey(key);

        public TValue this[TKey key] { get => items[key]; set => items[key] = value; }

        public Enumerator GetEnumerator() => new Enumerator(items.GetEnumerator());

        public class Enumerator
        {
            private System.Collections.Generic.Dictionary<TKey, TValue>.Enumerator inner;

            internal Enumerator(System.Collections.Generic.Dictionary<TKey, TValue>.Enumerator inner) => this.inner = inner;

            public bool MoveNext() => inner.MoveNext();

            public KeyValuePair<TKey, TValue> Current => new(inner.Current.Key, inner.Current.Value);
        }
    }
}
