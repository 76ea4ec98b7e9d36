// Stand-in for the script runtime's UnityScript.Lang (Array and UnityRuntimeServices), which can't
// be had here: the members Checkpoint calls.
using System.Collections;
using System.Collections.Generic;

namespace UnityScript.Lang
{
    public class Array
    {
        internal readonly List<object> items = new List<object>();

        public void Add(object value)
        {
            this.items.Add(value);
        }
    }

    public static class UnityRuntimeServices
    {
        public static IEnumerator GetEnumerator(object array)
        {
            return new Slots(((Array)array).items);
        }

        /// <summary>Writes the value back into the array at the enumerator's place.</summary>
        public static void Update(IEnumerator enumerator, object value)
        {
            Slots slots = (Slots)enumerator;
            slots.items[slots.index] = value;
        }

        private class Slots : IEnumerator
        {
            internal readonly List<object> items;

            internal int index = -1;

            internal Slots(List<object> items)
            {
                this.items = items;
            }

            public object Current
            {
                get { return this.items[this.index]; }
            }

            public bool MoveNext()
            {
                return ++this.index < this.items.Count;
            }

            public void Reset()
            {
                this.index = -1;
            }
        }
    }
}
