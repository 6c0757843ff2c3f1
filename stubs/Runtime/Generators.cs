// Stand-in for the Boo runtime's generator base classes (Boo.Lang.GenericGenerator, GenericGeneratorEnumerator).
using System;
using System.Collections;
using System.Collections.Generic;

namespace Boo.Lang
{
    [Serializable]
    public abstract class GenericGenerator<T> : IEnumerable<T>
    {
        public abstract IEnumerator<T> GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    // Subclasses switch on _state in MoveNext and return Yield(nextState, value) to produce a value.
    [Serializable]
    public abstract class GenericGeneratorEnumerator<T> : IEnumerator<T>
    {
        protected int _state;
        protected T _current;

        public T Current { get { return _current; } }
        object IEnumerator.Current { get { return _current; } }

        public abstract bool MoveNext();

        protected bool Yield(int state, T value)
        {
            _state = state;
            _current = value;
            return true;
        }

        public void Reset() { throw new NotSupportedException(); }
        public void Dispose() { }
    }
}
