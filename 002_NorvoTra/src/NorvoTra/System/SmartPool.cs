/*
 * Pool of reusable objects, matched by exact runtime type.
 */
using System;
using System.Collections.Generic;

namespace NorvoTra.System
{
    public class SmartPool<T> where T : new ()
    {
        private List<T> _list;

        public void Clear()
        {
            _list.Clear();
        }

        public int Count
        {
            get { return _list.Count; }
        }

        public SmartPool()
        {
            _list = new List<T>();
        }

        public SmartPool(int size)
        {
            _list = new List<T>(size);
            for (int i = 0; i < size; i++)
            {
                _list.Add(new T());
            }
        }

        /// <summary>
        /// Scans for the first item whose runtime type equals objType exactly, so subclasses don't
        /// match, and removes that item. If none matches, a new one is built with objType's
        /// parameterless constructor, and the cast throws if objType isn't a T. For example, asking
        /// for ParticleLinePlayer from a pool holding only ParticleExplosion objects creates a new
        /// one.
        /// </summary>
        public T Fetch(Type objType)
        {
            for (int i = 0; i < _list.Count; i++)
            {
                if (_list[i].GetType() == objType)
                {
                    T obj = _list[i];
                    _list.RemoveAt(i);
                    return obj;
                }
            }
            return (T)Activator.CreateInstance(objType);
        }

        /// <summary>
        /// Items are appended at the end, and Fetch takes the earliest match.
        /// </summary>
        public void Insert(T item)
        {
            _list.Add(item);
        }
    }
}
